// Unity stand-in: Unity cannot run here. The engine's static services and plain types, with Unity's names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }

public enum RuntimeInitializeLoadType { BeforeSceneLoad }

[AttributeUsage(AttributeTargets.Method)]
public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
{
    public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { }
}

public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, LinuxPlayer, LinuxEditor }

public enum KeyCode { Space, A, Alpha1, Alpha2, Alpha3 }

public static class Application
{
    private static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Seldalia", "SPApp");

    public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

    public static string persistentDataPath
    {
        get => Directory.CreateDirectory(dataPath).FullName;
        internal set => dataPath = value;
    }

    public static void Quit()
    {
        Debug.Log("Application.Quit");
        UnityPlayer.HasQuit = true;
    }
}

public static class Screen
{
    private static bool current;
    private static bool? requested;

    /// <summary>A change is applied at the frame's end, as in Unity.</summary>
    public static bool fullScreen
    {
        get => current;
        set => requested = value;
    }

    internal static void Apply(bool reset = false)
    {
        current = !reset && (requested ?? current);
        requested = null;
    }
}

public static class Time
{
    public static float deltaTime => 1f / 60;

    public static float time { get; internal set; }

    public static int frameCount { get; internal set; }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);

    public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);
}

public static class Input
{
    internal static readonly HashSet<KeyCode> keysDown = new();

    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
}

public static class JsonUtility
{
    private static readonly JsonSerializerOptions Options = new() { IncludeFields = true };

    public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), Options);

    public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);
}

public static class Resources
{
    /// <summary>Reads Resources/&lt;path&gt;.json beside the program, named by its path; null when there is none.</summary>
    public static T Load<T>(string path) where T : Object
    {
        var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
        if (!File.Exists(file))
        {
            return null;
        }
        var asset = JsonUtility.FromJson<T>(File.ReadAllText(file));
        asset.name = path;
        return asset;
    }
}

public class ScriptableObject : Object { }

public class Sprite : Object
{
    /// <summary>Stand-in only: the atlas the sprite came from.</summary>
    public string atlas;
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static Color white => new Color(1, 1, 1, 1);

    public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
}

public class Canvas : Component
{
    public Camera worldCamera { get; set; }
}

public class Camera : Component
{
    public static Camera main => Object.FindObjectOfType<Camera>();
}
