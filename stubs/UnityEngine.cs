// Stand-in for the Unity engine: only the members this game calls, done plainly.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    static int loaded;      //the scene now loaded
    int sceneNumber = loaded;
    public string name;
    public static List<GameObject> scene = new();

    //unloads the scene: its objects then equal null
    public static void NewScene()
    {
        loaded++;
        scene.Clear();
    }

    static bool Gone(Object o) => (object)o == null || o.sceneNumber != loaded;
    public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !Gone(o);

    public static T[] FindObjectsOfType<T>() => scene.SelectMany(g => g.components).OfType<T>().ToArray();
    public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name);
        foreach (var c in ((GameObject)original).components)
            copy.Attach((Component)c.MemberwiseClone());
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }
}

public class GameObject : Object
{
    internal List<Component> components = new();
    public Transform transform;
    public GameObject gameObject => this;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        scene.Add(this);
    }

    public T AddComponent<T>() where T : Component, new() => Attach(new T());

    internal T Attach<T>(T c) where T : Component
    {
        c.gameObject = this;
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// The options argument is ignored and every component gets the call, not only MonoBehaviours.
    /// </summary>
    public void SendMessage(string methodName, SendMessageOptions options) => components.ForEach(c => c.Call(methodName));
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);

    internal object Call(string method, params object[] args) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour
{
    static List<(MonoBehaviour owner, string name, IEnumerator routine)> routines = new();
    bool awoken, started;

    public void StartCoroutine(string methodName, object value)
    {
        var routine = (IEnumerator)Call(methodName, value);
        if (routine.MoveNext())
            routines.Add((this, methodName, routine));
    }

    public void StopCoroutine(string methodName) => routines.RemoveAll(r => r.owner == this && r.name == methodName);

    //one frame of the player loop; coroutines wait in scaled time
    public static void RunFrame(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        var behaviours = FindObjectsOfType<MonoBehaviour>();
        // Awake and Start both run on the first frame after a behaviour is added, and Update runs
        // on every frame, whether the behaviour is enabled or not. Unity calls Awake inside
        // AddComponent and skips Start and Update while a behaviour is disabled.
        foreach (var b in behaviours.Where(b => !b.awoken)) { b.awoken = true; b.Call("Awake"); }
        foreach (var b in behaviours.Where(b => !b.started)) { b.started = true; b.Call("Start"); }
        foreach (var b in behaviours) b.Call("Update");
        foreach (var r in routines.ToArray())
            if (!r.owner || !(r.routine.Current is WaitForSeconds w && (w.seconds -= Time.deltaTime) > 0) && !r.routine.MoveNext())
                routines.Remove(r);
    }
}

public class WaitForSeconds
{
    internal float seconds;     //left to wait
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 forward => new(0, 0, 1);     //nothing turns here
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
}

public struct Quaternion { }

public class Rigidbody : Component
{
    public Vector3 velocity;
    public void AddRelativeForce(Vector3 force, ForceMode mode) => velocity += force;
}

public class Flare : Object { }
public class Light : Behaviour { public Flare flare; }
public class Camera : Behaviour { }
public class FlareLayer : Behaviour { }
public enum SendMessageOptions { DontRequireReceiver }
public enum ForceMode { VelocityChange }
public static class Time { public static float timeScale = 1, deltaTime; }
public static class AudioListener { public static bool pause; }
public static class Debug { public static void Log(object message) => System.Console.WriteLine(message); }

//saved settings: key=value lines in PlayerPrefs.txt
public static class PlayerPrefs
{
    static Dictionary<string, int> Load() => File.Exists("PlayerPrefs.txt")
        ? File.ReadAllLines("PlayerPrefs.txt").Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();

    public static int GetInt(string key, int defaultValue = 0) => Load().GetValueOrDefault(key, defaultValue);

    public static void SetInt(string key, int value)
    {
        var prefs = Load();
        prefs[key] = value;
        File.WriteAllLines("PlayerPrefs.txt", prefs.Select(p => p.Key + "=" + p.Value));
    }
}
