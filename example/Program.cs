// The start: plays the engine's part. It builds the game's scene with the game's own classes, runs
// one frame for each line of standard input and prints a line of state after each frame.
using System;
using System.Linq;
using UnityEngine;

Scenes.Load(1);
for (string line; (line = Console.ReadLine()) != null;)
    Console.WriteLine(Scenes.Step(line));

public static class Scenes
{
    public static void Load(int level)
    {
        Application.build = Build;
        Engine.Load(level);
    }

    static void Build(int level)
    {
        var body = new GameObject("Char");
        body.transform.position = new Vector3(-37, 3.7f, 0);
        body.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        body.AddComponent<charMovement>().isGame = true;
        var foot = new GameObject("footCollider");
        foot.AddComponent<footCollide>();
        new GameObject("loseCollider").AddComponent<loseTrigger>();
        var model = new GameObject("Vincent");
        model.AddComponent<Animator>();
        var anim = model.AddComponent<VincentAnim>();
        anim.Char = body;
        anim.FootColli = foot;
        var camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 1, -10);
        camera.AddComponent<XAxisFollow>().target = body.transform;
    }

    // One line of input: its input or contact, then a frame. Returns the state line.
    public static string Step(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Action contact = null;
        switch (words.FirstOrDefault())
        {
            case "tap": Input.mouseDown = true; break;
            case "touch": Input.touchBegan = true; break;
            case "land":
            case "leave":
            case "hit":
                var trigger = GameObject.Find(words[0] == "hit" ? "loseCollider" : "footCollider");
                var message = words[0] == "leave" ? "OnTriggerExit" : "OnTriggerEnter";
                contact = () => Engine.Trigger(trigger, message, Other(words));
                break;
            case "continue": GameObject.Find("Char").GetComponent<charMovement>().ContinuePlay(); break;
        }
        Engine.Frame(contact);
        return State();
    }

    // The object NAME, tagged Platform or with the word after its name.
    static Collider Other(string[] words)
    {
        var other = GameObject.Find(words[1]) ?? new GameObject(words[1]);
        other.tag = words.Length > 2 ? words[2] : "Platform";
        return other.GetComponent<Collider>() ?? other.AddComponent<Collider>();
    }

    static string State()
    {
        var body = GameObject.Find("Char");
        var movement = body.GetComponent<charMovement>();
        var rigidbody = body.GetComponent<Rigidbody>();
        var model = GameObject.Find("Vincent");
        var animator = model.GetComponent<Animator>();
        return $"char {body.transform.position} velocity {rigidbody.velocity}"
            + $" isGround {GameObject.Find("footCollider").GetComponent<footCollide>().isGround}"
            + $" isLose {movement.isLose} lastWallName '{movement.lastWallName}'"
            + $" constraints {rigidbody.constraints} torque {rigidbody.torque}"
            + $" | animator isGame {animator.GetBool("isGame")} isGround {animator.GetBool("isGround")}"
            + $" | model {model.transform.position} camera {GameObject.Find("Main Camera").transform.position}";
    }
}
