// Простая замена движка Unity: только то, что вызывают скрипты игры и что нужно хосту (example/, tests/).
using System.Reflection;

namespace UnityEngine;

public class Object { public string name; }
public class Sprite : Object { }
public class TextAsset : Object { public string text; }
public class SerializeField : Attribute { }
public enum KeyCode { Escape }
public enum SystemLanguage { German, French, Spanish, Russian, Belarusian, Ukrainian, English, Unknown }
public class Component : Object { public GameObject gameObject; }
public class RectTransform { public Vector2 sizeDelta; }

public class Transform : Component { public Vector3 position, eulerAngles, localScale = new Vector3(1, 1, 1); }

//Awake, Start и Update вызываются по имени, как в Unity
public class MonoBehaviour : Component
{
    internal bool started;

    internal void Call(string method, params object[] args) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class GameObject : Object
{
    internal static List<GameObject> scene = new();
    List<Component> components = new();
    public Transform transform;
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        scene.Add(this);
        transform = AddComponent<Transform>();
    }
    /// <summary>
    /// Only the flag changes in this stub, unlike Unity, which also calls OnEnable or OnDisable on
    /// the object's scripts.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        (component as MonoBehaviour)?.Call("Awake");
        return component;
    }

    /// <summary>
    /// A method that no component has is skipped silently in this stub, unlike Unity, whose default
    /// SendMessage logs an error.
    /// </summary>
    public void SendMessage(string method, params object[] value)
    {
        foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Call(method, value);
    }

    internal void Update()
    {
        foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
        {
            if (!b.started) b.Call("Start");
            b.started = true;
            if (activeSelf) b.Call("Update");
        }
    }
}

public static class Application
{
    public static bool quitRequested;

    /// <summary>
    /// Only a flag is set in this stub, unlike Unity, where a built player closes.
    /// </summary>
    public static void Quit() => quitRequested = true;

    public static SystemLanguage systemLanguage
    {
        get
        {
            int i = Array.IndexOf(new[] { "de", "fr", "es", "ru", "be", "uk", "en" }, (Environment.GetEnvironmentVariable("LANG") ?? "").Split('_')[0]);
            return i < 0 ? SystemLanguage.Unknown : (SystemLanguage)i;
        }
    }

    //для хоста
    public static void LoadEmptyScene()
    {
        foreach (GameObject go in GameObject.scene) go.SendMessage("OnDestroy");
        GameObject.scene.Clear();
        quitRequested = false;
    }

    public static void RunFrame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        for (int i = 0; i < GameObject.scene.Count; i++)
            if (GameObject.scene[i].activeSelf) GameObject.scene[i].Update();
        Input.released.Clear();
    }
}

public static class Input
{
    internal static HashSet<KeyCode> released = new();

    public static bool GetKeyUp(KeyCode key) => released.Contains(key);
    public static void Release(KeyCode key) => released.Add(key);
}

public static class Time
{
    public static float deltaTime { get; internal set; }
}

public static class PlayerPrefs
{
    static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

    static Dictionary<string, int> Load()
    {
        return File.Exists(file) ? File.ReadLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
    }
    public static bool HasKey(string key) => Load().ContainsKey(key);
    public static int GetInt(string key, int defaultValue) => Load().GetValueOrDefault(key, defaultValue);
    public static void DeleteAll() => File.Delete(file);

    public static void SetInt(string key, int value)
    {
        Dictionary<string, int> values = Load();
        values[key] = value;
        File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
    }
}

public static class Resources
{
    public static T Load<T>(string path) where T : Object, new()
    {
        string[] files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*");
        if (files.Length == 0) return null;
        T asset = new T { name = path };
        if (asset is TextAsset text) text.text = File.ReadAllText(files[0]);
        return asset;
    }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public record struct Color32(byte r, byte g, byte b, byte a);

public record struct Vector2(float x, float y)
{
    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2})");
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
}
