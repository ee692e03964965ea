// The start plays the engine's part: it builds scene 0 with the game's classes, runs a frame for each
// line of standard input and prints a line of state after each.
using System;
using System.Linq;
using UnityEngine;
using pumpkin.display;
using pumpkin.events;

// An argument of exactly "--no-overlay" turns the overlay camera off, and this must be set before
// Load because Build reads it only when scene 0 is made.
Scenes.overlay = !args.Contains("--no-overlay");
Scenes.Load(0);
// Each input line, even a blank one, runs exactly one frame, and the loop stops when ReadLine
// returns null at the end of input.
for (string line; (line = Console.ReadLine()) != null;)
    Console.WriteLine(Scenes.Step(line));

public static class Scenes
{
    public static bool overlay = true;

    public static void Load(int level)
    {
        // Build must be registered before Engine.Load, which calls Application.build; a level
        // requested through Application.LoadLevel during a frame is built through it too.
        Application.build = Build;
        Engine.Load(level);
    }

    static void Build(int level)
    {
        if (level == 0)
        {
            // Without the camera, this build does not set
            // MovieClipOverlayCameraBehaviour.instance, so it keeps whatever value it had.
            if (overlay)
                new GameObject("Overlay Camera").AddComponent<MovieClipOverlayCameraBehaviour>();
            new GameObject("Policy").AddComponent<PolicyMenu>();
            return;
        }
        var body = new GameObject("Char");
        // The start pose that the tests expect continue to restore.
        body.transform.position = new Vector3(-37, 3.7f, 0);
        body.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        body.AddComponent<charMovement>().isGame = true;
        new GameObject("footCollider").AddComponent<footCollide>();
        new GameObject("loseCollider").AddComponent<loseTrigger>();
        var model = new GameObject("Vincent").AddComponent<VincentAnim>();
        model.gameObject.AddComponent<Animator>();
        (model.Char, model.FootColli) = (body, GameObject.Find("footCollider"));
        var camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 1, -10);
        camera.AddComponent<XAxisFollow>().target = body.transform;
    }

    // One line of input: its input or contact, then a frame. Returns the state line.
    public static string Step(string line)
    {
        // RemoveEmptyEntries makes a blank line an empty array, so FirstOrDefault gives null, no
        // case matches and only a plain frame runs.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The contact is deferred so that Engine.Frame sends it after the physics step has applied
        // impulses and before Update.
        Action contact = null;
        switch (words.FirstOrDefault())
        {
            case "tap": Input.mouseDown = true; break;
            case "touch": Input.touchBegan = true; break;
            case "land":
            case "leave":
            case "hit":
                // "hit" goes to loseCollider, while "land" and "leave" go to footCollider; all
                // three need a NAME word after them.
                var trigger = GameObject.Find(words[0] == "hit" ? "loseCollider" : "footCollider");
                var message = words[0] == "leave" ? "OnTriggerExit" : "OnTriggerEnter";
                // Other runs when the frame invokes this, so the named object is found or created
                // at that point.
                contact = () => Engine.Send(new[] { trigger }, message, Other(words));
                break;
            // This is called directly, before the frame, and it needs level 1, where Char exists.
            case "continue": GameObject.Find("Char").GetComponent<charMovement>().ContinuePlay(); break;
            // The MOUSE_UP reaches the clip's listeners before the frame runs.
            case "click": Clip(words[1]).dispatchEvent(new MouseEvent(MouseEvent.MOUSE_UP)); break;
        }
        // The frame may end by loading another level, so State reports the level in force
        // afterwards.
        Engine.Frame(contact);
        return State();
    }

    // The object NAME, tagged Platform or with the word after its name.
    static Collider Other(string[] words)
    {
        // The tag is reapplied on every contact, so "land Rock Untagged" and then "land Rock"
        // leave Rock tagged Platform.
        var other = GameObject.Find(words[1]) ?? new GameObject(words[1]);
        other.tag = words.Length > 2 ? words[2] : "Platform";
        return other.GetComponent<Collider>() ?? other.AddComponent<Collider>();
    }

    // The policy screen's clip NAME; its buttons are inside policyDialog.
    public static MovieClip Clip(string name)
    {
        // getChildByName adds a blank child when a name is absent, so Clip never returns null, but
        // it needs an overlay camera instance.
        var ui = MovieClipOverlayCameraBehaviour.instance.stage.getChildByName("All");
        return name is "okBtn" or "noBtn" ? ui.getChildByName("policyDialog").getChildByName(name) : ui.getChildByName(name);
    }

    static string State()
    {
        // Level 0 reports the three dialog clips' visibility and the saved PolicyPass; level 1
        // reports the body, physics, model and camera.
        if (Application.loadedLevel == 0)
            return "level 0" + (MovieClipOverlayCameraBehaviour.instance == null ? " no overlay camera"
                : $" policyDialog {Clip("policyDialog").visible} cancelDialog {Clip("cancelDialog").visible}"
                    + $" nowLoading {Clip("nowLoading").visible}") + $" PolicyPass {PlayerPrefs.GetInt("PolicyPass")}";
        var movement = GameObject.Find("Char").GetComponent<charMovement>();
        var (rigidbody, model) = (movement.rigidbody, GameObject.Find("Vincent"));
        var animator = model.GetComponent<Animator>();
        return $"level 1 char {movement.transform.position} velocity {rigidbody.velocity}"
            + $" isGround {GameObject.Find("footCollider").GetComponent<footCollide>().isGround}"
            + $" isLose {movement.isLose} lastWallName '{movement.lastWallName}'"
            + $" constraints {rigidbody.constraints} torque {rigidbody.torque}"
            + $" | animator isGame {animator.GetBool("isGame")} isGround {animator.GetBool("isGround")}"
            + $" | model {model.transform.position} camera {GameObject.Find("Main Camera").transform.position}";
    }
}
