// Stand-in for the Unity engine (UnityEngine), which can't be had here: only the members that the
// game's scripts call, and the frame loop that the start drives. No physics simulation, no rendering.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 right => new(1, 0, 0);
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
}

public class GameObject
{
    internal static readonly List<GameObject> scene = new();
    internal readonly List<Component> components = new();
    public string name;
    public string tag = "Untagged";
    public Transform transform;
    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        scene.Add(this);
    }
    public static GameObject Find(string name) => scene.FirstOrDefault(o => o.name == name);
    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public Rigidbody rigidbody => GetComponent<Rigidbody>();
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { internal bool started; }

public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

public class Transform : Component
{
    public Vector3 position, eulerAngles;
    public Transform parent;
    public Transform root => parent == null ? this : parent.root;
    public string name => gameObject.name;
    // Rotation is not simulated, so this moves along the world's axes.
    public void Translate(Vector3 translation) => position = position + translation;
}

public enum ForceMode { VelocityChange }
public enum RigidbodyConstraints { None, FreezeRotation }

public class Rigidbody : Component
{
    public Vector3 velocity;
    public RigidbodyConstraints constraints;
    // All the torque added so far; nothing turns the body.
    public Vector3 torque;
    // The one mode the game uses, VelocityChange, takes effect at the next physics step.
    internal Vector3 impulse;
    public void AddForce(float x, float y, float z, ForceMode mode) => impulse = impulse + new Vector3(x, y, z);
    public void AddTorque(Vector3 torque) => this.torque = this.torque + torque;
}

public class Collider : Component { }

public class Animator : Component
{
    readonly Dictionary<string, bool> bools = new();
    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
}

public enum TouchPhase { Began }

public struct Touch { public TouchPhase phase; }

public static class Input
{
    // This frame's input, set by the start and cleared when the frame ends.
    public static bool mouseDown, touchBegan;
    public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    public static int touchCount => touchBegan ? 1 : 0;
    public static Touch GetTouch(int index) => new Touch { phase = TouchPhase.Began };
}

public static class Time { public static float deltaTime => 0.02f; }

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public static class Screen
{
    public static int width => 1280;
    public static int height => 720;
}

// Kept in a small file in the working folder, so that they last from one launch to the next.
public static class PlayerPrefs
{
    const string file = "PlayerPrefs.txt";

    static Dictionary<string, int> Read() => !File.Exists(file) ? new()
        : File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));

    public static int GetInt(string key) => Read().TryGetValue(key, out var value) ? value : 0;

    public static void SetInt(string key, int value)
    {
        var ints = Read();
        ints[key] = value;
        File.WriteAllLines(file, ints.Select(p => p.Key + "=" + p.Value));
    }
}

public static class Application
{
    public static int loadedLevel;
    internal static int? next;
    // Builds a level's objects: the start's scenes.
    public static Action<int> build;
    public static void LoadLevel(int index) => next = index;
}

// The engine's frame loop, driven by the start.
public static class Engine
{
    // Drops the scene's objects and builds the level, as a level load does.
    public static void Load(int level)
    {
        GameObject.scene.Clear();
        Application.next = null;
        Application.loadedLevel = level;
        Application.build(level);
    }

    // Start once on each new script, then FixedUpdate, the physics step's contacts, Update and
    // LateUpdate, each over all scripts. Input lasts the frame; a level load ends it.
    public static void Frame(Action contacts = null)
    {
        foreach (var script in Scripts(GameObject.scene).Where(s => !s.started))
        {
            script.started = true;
            Send(script, "Start");
        }
        Send(GameObject.scene, "FixedUpdate");
        foreach (var body in GameObject.scene.SelectMany(o => o.components.OfType<Rigidbody>()))
            (body.velocity, body.impulse) = (body.velocity + body.impulse, new Vector3());
        contacts?.Invoke();
        Send(GameObject.scene, "Update");
        Send(GameObject.scene, "LateUpdate");
        Input.mouseDown = Input.touchBegan = false;
        if (Application.next is int level)
            Load(level);
    }

    // Sends the message, such as OnTriggerEnter with the other collider, to the objects' scripts.
    public static void Send(IEnumerable<GameObject> objects, string message, params object[] args) =>
        Scripts(objects).ForEach(script => Send(script, message, args));

    static List<MonoBehaviour> Scripts(IEnumerable<GameObject> objects) =>
        objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

    // Found by name, private or not, as SendMessage finds them.
    static void Send(MonoBehaviour script, string message, params object[] args) =>
        script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(script, args);
}
