// Stand-in for the Unity engine (not the engine): the types the scripts use and a plain player loop, Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed, kept;
    public static implicit operator bool(Object o) => o is not null && !o.destroyed;
    /// <summary>
    /// Here only a GameObject is destroyed, and at once; Unity also destroys components and waits
    /// until the current Update loop ends.
    /// </summary>
    public static void Destroy(Object o) { if (o is GameObject g) g.Kill(); }
    public static void DestroyImmediate(Object o) => Destroy(o);
    public static void DontDestroyOnLoad(Object o) => o.kept = true;
    public static T[] FindObjectsOfType<T>() => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray();
    internal Object Copy() => (Object)MemberwiseClone();

    // references inside the original point at the copies
    public static GameObject Instantiate(GameObject original)
    {
        var map = new Dictionary<Object, Object>();
        var copy = original.Clone(map, null);
        foreach (var c in map.Values.OfType<Component>())
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out var m)) f.SetValue(c, m);
                    else if (f.GetValue(c) is Events.UnityEvent) f.SetValue(c, new Events.UnityEvent());
        copy.name += "(Clone)";
        if (copy.activeInHierarchy) copy.Wake();
        return copy;
    }
}

public class GameObject : Object
{
    internal static List<GameObject> all = new();
    internal List<Component> comps = new();
    public Transform transform;
    public bool isStatic;
    bool active = true;

    public GameObject(string name = "New Game Object")
    {
        this.name = name;
        all.Add(this);
        comps.Add(transform = new Transform { gameObject = this });
    }

    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
    public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Deactivating calls no OnDisable here; Unity calls it on enabled scripts.
    /// </summary>
    public void SetActive(bool value)
    {
        bool was = activeInHierarchy;
        active = value;
        if (!was && activeInHierarchy) Wake();
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        comps.Add(c);
        if (activeInHierarchy && !SceneManager.loading) (c as MonoBehaviour)?.Wake();
        return c;
    }

    internal void Wake()
    {
        foreach (var c in comps.OfType<MonoBehaviour>().ToArray()) c.Wake();
        foreach (var t in transform.children.ToArray()) if (t.gameObject.active) t.gameObject.Wake();
    }

    internal void Kill()
    {
        transform.SetParent(null);
        destroyed = true;
        all.Remove(this);
        comps.ForEach(c => c.destroyed = true);
        foreach (var t in transform.children.ToArray()) t.gameObject.Kill();
    }

    internal GameObject Clone(Dictionary<Object, Object> map, Transform parent)
    {
        var g = new GameObject(name) { active = active, isStatic = isStatic };
        map[this] = g;
        map[transform] = g.transform;
        g.transform.SetParent(parent);
        g.transform.localPosition = transform.localPosition;
        g.transform.rotation = transform.rotation;
        foreach (var c in comps.Where(c => c != transform))
        {
            // MemberwiseClone leaves lists shared between original and copy; Unity's Instantiate
            // gives the copy its own serialized lists.
            var k = (Component)c.Copy();
            k.gameObject = g;
            (k as MonoBehaviour)?.Fresh();
            g.comps.Add(k);
            map[c] = k;
        }
        foreach (var t in transform.children) t.gameObject.Clone(map, g.transform);
        return g;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour
{
    bool awoken;
    internal bool started;
    List<IEnumerator> routines = new();

    internal void Fresh() { awoken = started = false; routines = new(); }
    internal void Call(string method, params object[] args) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

    internal void Wake()
    {
        if (!awoken) { awoken = true; Call("Awake"); }
        if (enabled) Call("OnEnable");
    }

    public void StartCoroutine(IEnumerator routine) { if (routine.MoveNext()) routines.Add(routine); }

    internal void Step()
    {
        foreach (var r in routines.ToArray())
            if (!(r.Current is WaitForSeconds w && (w.seconds -= Time.deltaTime) > 0) && !r.MoveNext()) routines.Remove(r);
    }

    public static void print(object message) => Debug.Log(message);
}

public static class Engine
{
    /// <summary>
    /// Only Start, Update and coroutines run here; Unity also calls FixedUpdate and LateUpdate.
    /// </summary>
    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        SceneManager.Load();
        var live = Object.FindObjectsOfType<MonoBehaviour>();
        bool Live(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;
        foreach (var b in live.Where(b => Live(b) && !b.started)) { b.started = true; b.Call("Start"); }
        foreach (var b in live.Where(b => Live(b) && b.started)) { b.Call("Update"); b.Step(); }
        Input.EndFrame();
    }
}

public class Transform : Component
{
    internal List<Transform> children = new();
    Transform p;
    public Vector3 localPosition;
    public Quaternion rotation;
    public Transform parent => p;
    public int childCount => children.Count;
    public Vector3 eulerAngles => rotation.eulerAngles;
    public Transform GetChild(int index) => children[index];

    /// <summary>
    /// World position here is the parent's position plus localPosition; Unity also applies the
    /// parent's rotation and scale.
    /// </summary>
    public Vector3 position
    {
        get => p is null ? localPosition : p.position + localPosition;
        set => localPosition = p is null ? value : value - p.position;
    }

    public void SetParent(Transform parent)
    {
        var at = position;
        p?.children.Remove(this);
        p = parent;
        p?.children.Add(this);
        position = at;
    }

    public void LookAt(Transform target)
    {
        var d = target.position - position;
        rotation = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * 180 / MathF.PI, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0);
    }
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion
{
    public Vector3 eulerAngles;
    public static Quaternion Euler(float x, float y, float z) => new() { eulerAngles = new(x, y, z) };
    /// <summary>
    /// Angles are blended one by one here; Unity's Quaternion.Lerp blends the quaternions and
    /// normalizes the result.
    /// </summary>
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new() { eulerAngles = a.eulerAngles + (b.eulerAngles - a.eulerAngles) * Mathf.Clamp(t, 0, 1) };
}

public struct Color
{
    public float r, g, b, a;
    public static Color red => new() { r = 1, a = 1 };
    public static Color green => new() { g = 1, a = 1 };
    public static Color white => new() { r = 1, g = 1, b = 1, a = 1 };
}

public static class Mathf
{
    public const float PI = MathF.PI;
    public static float Abs(float f) => MathF.Abs(f);
    public static float Clamp(float value, float min, float max) => MathF.Min(MathF.Max(value, min), max);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
    /// <summary>
    /// A sine hash with no smoothness between nearby inputs, unlike Unity's smooth Perlin noise.
    /// </summary>
    public static float PerlinNoise(float x, float y) => MathF.Abs(MathF.Sin(x * 12.9898f + y * 78.233f) * 43758.547f % 1);
}

public static class Random
{
    static readonly System.Random rng = new();
    public static int Range(int min, int max) => rng.Next(min, max);
}

public static class Time { public static float deltaTime; }

public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, Q, E }

public static class Input
{
    static readonly HashSet<KeyCode> held = new(), down = new(), up = new();
    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    public static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
    public static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }
    internal static void EndFrame() { down.Clear(); up.Clear(); }
}

public enum RuntimePlatform { LinuxPlayer, Android }

public static class Application
{
    public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
    public static string version = "1.0";
    /// <summary>
    /// The system temp folder here; Unity gives a folder for each application.
    /// </summary>
    public static string persistentDataPath = System.IO.Path.GetTempPath();
    public static bool quitRequested;
    public static void Quit() => quitRequested = true;
}

public static class Debug { public static void Log(object message) => Console.Error.WriteLine(message); }

public static class Resources { public static void UnloadUnusedAssets() { } }

public static class JsonUtility
{
    class EngineObject : JsonConverter<GameObject>
    {
        public override GameObject Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options) { reader.Skip(); return null; }
        public override void Write(Utf8JsonWriter writer, GameObject value, JsonSerializerOptions options) => writer.WriteNullValue();
    }

    static readonly JsonSerializerOptions options = new() { IncludeFields = true, Converters = { new EngineObject() } };

    public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

    public static T FromJson<T>(string json)
    {
        var obj = (T)Activator.CreateInstance(typeof(T), true);
        FromJsonOverwrite(json, obj);
        return obj;
    }

    public static void FromJsonOverwrite(string json, object obj)
    {
        foreach (var p in JsonDocument.Parse(json).RootElement.EnumerateObject())
        {
            var field = obj.GetType().GetField(p.Name);
            field?.SetValue(obj, p.Value.Deserialize(field.FieldType, options));
        }
    }
}

public class WaitForSeconds(float seconds) { internal float seconds = seconds; }

public class Texture : Object { }
public class RenderTexture : Texture { public RenderTexture(int width, int height, int depth) { } }
public class MeshCollider : Component { }

/// <summary>
/// Render draws nothing here, so the texture stays blank; Unity renders the camera's view into it.
/// </summary>
public class Camera : Behaviour { public RenderTexture targetTexture; public void Render() { } }

public class AudioSource : Behaviour
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
    /// <summary>
    /// The delay is ignored here; Unity starts playback after it.
    /// </summary>
    public void PlayDelayed(float delay) => isPlaying = true;
}
