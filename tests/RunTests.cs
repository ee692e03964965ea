/*
 * Builds scene 1 afresh before each test and feeds it lines through Scenes.Step. The tests then
 * check the body's motion, jumps, ground sensing, losing, continuing, the model's animator and
 * position, and the camera. Parallel runs are disabled because the scene, Input and Application
 * are static and shared by every test.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The run scene (scene 1) as the start builds it, driven by the start's input lines.
public class RunTests
{
    readonly GameObject body;
    readonly charMovement movement;
    readonly Rigidbody rigidbody;

    public RunTests()
    {
        // Load clears the scene, so each test starts on new objects, which the fields then keep.
        Scenes.Load(1);
        body = GameObject.Find("Char");
        movement = body.GetComponent<charMovement>();
        rigidbody = body.GetComponent<Rigidbody>();
    }

    static void Steps(params string[] lines) => Array.ForEach(lines, line => Scenes.Step(line));

    [Fact]
    public void RunsForwardOnlyWhileTheGameIsOn()
    {
        // Over two frames the body goes from x -37 to -36.8, and that position must hold once
        // isGame is off.
        Steps("", "");
        Assert.Equal(-36.8, body.transform.position.x, 3);
        movement.isGame = false;
        Steps("");
        Assert.Equal(-36.8, body.transform.position.x, 3);
    }

    [Fact]
    public void JumpsOnceFromTheGroundAndOnceMoreInTheAir()
    {
        Steps("land Floor");
        // The mouse and touch arrive in the same frame, and a velocity of 10 shows they count as
        // one jump.
        Input.mouseDown = true;
        Steps("touch", "");
        Assert.Equal(10, rigidbody.velocity.y);
        Steps("leave Floor", "touch", "");
        Assert.Equal(20, rigidbody.velocity.y);
        // y is set to 5 to show that a third press leaves it unchanged; landing again makes the
        // jumps available once more.
        rigidbody.velocity = new Vector3(0, 5, 0);
        Steps("tap", "");
        Assert.Equal(5, rigidbody.velocity.y);
        Steps("land Floor", "", "leave Floor", "tap", "");
        Assert.Equal(20, rigidbody.velocity.y);
    }

    [Fact]
    public void SensesGroundOnlyOnPlatforms()
    {
        var foot = GameObject.Find("footCollider").GetComponent<footCollide>();
        Steps("land Rock Untagged");
        Assert.False(foot.isGround);
        // Ground holds while Step, a Platform, is still touched after Floor is left; the untagged
        // Rock never counts.
        Steps("land Floor", "leave Rock Untagged", "land Step", "leave Floor");
        Assert.True(foot.isGround);
        Steps("leave Step");
        Assert.False(foot.isGround);
    }

    [Fact]
    public void LosesOnAWallNamedByItsRoot()
    {
        Steps("hit Fence Untagged");
        Assert.False(movement.isLose);
        // Brick's root is Wall through its parent, and Wall is the name expected as lastWallName
        // and in the log.
        new GameObject("Brick").transform.parent = new GameObject("Wall").transform;
        // Console output is captured to read the logged wall name, then restored.
        var (console, log) = (Console.Out, new StringWriter());
        Console.SetOut(log);
        Steps("hit Brick", "");
        Console.SetOut(console);
        Assert.Equal(("Wall", "Wall"), (movement.lastWallName, log.ToString().Trim()));
        var x = body.transform.position.x;
        // After losing, one more frame must not move the body, rotation is unfrozen, and 30 torque
        // on z has been added.
        Steps("");
        Assert.Equal(x, body.transform.position.x);
        Assert.Equal(RigidbodyConstraints.None, rigidbody.constraints);
        Assert.Equal(30, rigidbody.torque.z);
    }

    [Fact]
    public void ContinuesFromTheStartPose()
    {
        body.transform.eulerAngles = new Vector3(0, 0, 90);
        Steps("", "hit Wall", "continue");
        Assert.Equal((-37f, 3.7f, 0f), (body.transform.position.x, body.transform.position.y, body.transform.eulerAngles.z));
    }

    [Fact]
    public void ModelFollowsTheCharacterState()
    {
        var model = GameObject.Find("Vincent");
        var animator = model.GetComponent<Animator>();
        Steps("land Floor");
        Assert.True(animator.GetBool("isGame") && animator.GetBool("isGround"));
        // The model's expected y is the body's 3.7 less 0.889.
        Assert.Equal(3.7 - 0.889, model.transform.position.y, 3);
        Steps("leave Floor");
        Assert.False(animator.GetBool("isGround"));
        movement.isGame = false;
        Steps("");
        Assert.False(animator.GetBool("isGame"));
    }

    [Fact]
    public void CameraFollowsOnXOnly()
    {
        var camera = GameObject.Find("Main Camera").transform;
        // The camera's x should be 5 + 2.1 = 7.1, while its y and z stay at 1 and -10.
        body.transform.position = new Vector3(5, 9, 3);
        Steps("");
        Assert.Equal(7.1, camera.position.x, 3);
        Assert.Equal((1f, -10f), (camera.position.y, camera.position.z));
    }
}
