// A plain stand-in for the Unity engine, not the engine: only the members that the game's scripts,
// its example and its tests call, and a small frame loop (Engine.Frame). Rotations are kept as
// their Euler angles, and Translate moves in world space.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661
namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object o) => o is object && !o.destroyed;
    public static bool operator ==(Object a, Object b) => a ? (object)a == b : !b;
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => original.Clone(position, rotation);
    public static void Destroy(Object obj) => Engine.destroying.Add(obj);
    public static T[] FindObjectsOfType<T>() where T : Component =>
        Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();
    internal virtual void Kill() => destroyed = true;
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    readonly bool prefab;
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }

    public GameObject(string name) : this(name, false) { }
    internal GameObject(string name, bool prefab)
    {
        this.name = name;
        this.prefab = prefab;
        transform = AddComponent<Transform>();
        if (!prefab) Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
    Component Add(Component c)
    {
        c.gameObject = this;
        components.Add(c);
        // Awake is sent even when the object is inactive, and OnEnable is never sent. Unity delays
        // Awake on an inactive object until it is activated, and it calls OnEnable.
        if (!prefab) Engine.Send(c, "Awake");
        return c;
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string tag) => this.tag == tag;
    public void SendMessage(string methodName, object value)
    {
        // Components without the method are skipped silently. Unity's SendMessage, with its
        // default options, logs an error when no component receives the message.
        foreach (var c in components) Engine.Send(c, methodName, value);
    }

    internal GameObject Clone(Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(name + "(Clone)") { tag = tag, activeSelf = activeSelf };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        foreach (var c in components.Where(c => !(c is Transform))) copy.Add(c.Copy());
        return copy;
    }

    internal override void Kill()
    {
        foreach (var c in components) Engine.Send(c, "OnDestroy");
        foreach (var c in components) c.destroyed = true;
        destroyed = true;
        Engine.objects.Remove(this);
    }
}

public class Component : Object
{
    internal bool started;
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    internal Component Copy() => (Component)MemberwiseClone();
}

public class MonoBehaviour : Component
{
    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        Engine.invokes.Add(new Engine.Invoke { target = this, method = methodName, due = Engine.clock + time, rate = repeatRate });
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public void Rotate(float x, float y, float z)
    {
        var e = rotation.eulerAngles;
        rotation = Quaternion.Euler(e.x + x, e.y + y, e.z + z);
    }
    public void Translate(Vector3 translation) => position += translation;
}

public static class Engine
{
    internal class Invoke { public MonoBehaviour target; public string method; public double due; public float rate; }
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<Object> destroying = new();
    internal static readonly List<Invoke> invokes = new();
    internal static double clock;

    // An asset: it stays out of the loop, its clones run.
    public static GameObject Prefab(string name) => new GameObject(name, true);

    public static void Reset()
    {
        objects.Clear();
        destroying.Clear();
        invokes.Clear();
        clock = 0;
    }

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        clock += deltaTime;
        var live = Object.FindObjectsOfType<Component>();
        foreach (var c in live.Where(c => !c.started))
        {
            c.started = true;
            Send(c, "Start");
        }
        foreach (var c in live.Where(c => c.gameObject.activeSelf)) Send(c, "Update");
        invokes.RemoveAll(i => !i.target);
        foreach (var i in invokes.Where(i => i.due <= clock + 1e-4).ToList())
        {
            i.due += i.rate;
            Send(i.target, i.method);
        }
        // Bodies only move by their velocity: there is no gravity and no contact, so
        // OnCollisionEnter2D is never raised here. Unity applies gravity by default and reports
        // collisions.
        foreach (var body in Object.FindObjectsOfType<Rigidbody2D>()) body.transform.position += (Vector3)body.velocity * deltaTime;
        while (destroying.Count > 0)
        {
            var o = destroying[0];
            destroying.RemoveAt(0);
            o.Kill();
        }
    }

    internal static void Send(Component c, string method, object arg = null)
    {
        var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
    }
}

public class Camera : Component
{
    public float orthographicSize = 5;
    public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.CompareTag("MainCamera"));

    public Vector3 ScreenToWorldPoint(Vector3 p)
    {
        // Always projects as an orthographic camera of size 5 and ignores the camera's rotation
        // and projection setting. Unity projects through the full transform and the chosen
        // projection.
        float h = orthographicSize, w = h * Screen.width / Screen.height;
        var c = transform.position;
        return new Vector3(c.x + (2 * p.x / Screen.width - 1) * w, c.y + (2 * p.y / Screen.height - 1) * h, c.z + p.z);
    }
    public Vector3 ViewportToWorldPoint(Vector3 p) => ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z));
}

public static class Screen
{
    public static int width { get; private set; }
    public static int height { get; private set; }
    public static void SetResolution(int width, int height, bool fullscreen)
    {
        Screen.width = width;
        Screen.height = height;
    }
}

public static class Time { public static float deltaTime { get; internal set; } }

public static class Random
{
    static System.Random random = new();
    public static void InitState(int seed) => random = new System.Random(seed);
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
}

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public static class Mathf
{
    public const float Rad2Deg = 57.29578f;
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
}

public struct Vector2 { public float x, y; public Vector2(float x, float y) { this.x = x; this.y = y; } }

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 down => new Vector3(0, -1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    public Vector3 eulerAngles;
    public static Quaternion identity => default;
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public struct LayerMask
{
    public int value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public class Rigidbody2D : Component { public Vector2 velocity; }
public class CircleCollider2D : Component { public float radius = 0.5f; public LayerMask excludeLayers; }
public class SpriteRenderer : Component { public Color color = new Color(1, 1, 1); }
public class AudioClip : Object { }

public class Animator : Component
{
    readonly Dictionary<string, bool> parameters = new();
    /// <summary>
    /// Any name can be set and read. In Unity, parameters come from the controller and a trigger
    /// resets once a transition consumes it; here it stays true.
    /// </summary>
    public void SetBool(string name, bool value) => parameters[name] = value;
    public void SetTrigger(string name) => parameters[name] = true;
    public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && value;
}

/// <summary>
/// Plays nothing and only logs the clip name, which the tests read back.
/// </summary>
public class AudioSource : Component { public void PlayOneShot(AudioClip clip) => Debug.Log($"AudioSource plays {clip.name}"); }

public class Collision2D
{
    public Collision2D(GameObject other) { gameObject = other; }
    public GameObject gameObject { get; }
    public Transform transform => gameObject.transform;
}

public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
public class SerializeField : Attribute { }
