// Stand-in for UnityEngine's Time, Input, Screen, Camera, Application, Debug, PlayerPrefs (a JSON file), Resources
// (files beside the assembly) and JsonUtility (System.Text.Json over fields); not the real engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine;

public static class Time
{
    // 1/60 s; 0.02 s inside FixedUpdate and WaitForFixedUpdate resumptions.
    public static float deltaTime { get; internal set; } = 1 / 60f;
    public static int frameCount => Engine.frame;
}

public enum KeyCode { Escape = 27 }
public enum TouchPhase { Moved, Ended, Canceled }

// Fed by EngineHost.SetPointer/PressKey; the edges of a frame are those set since the last frame.
public static class Input
{
    internal static Vector3 pos, nextPos;
    internal static bool held, down, up, nextHeld, nextDown, nextUp;
    internal static HashSet<KeyCode> keys = new(), nextKeys = new();
    public static Vector3 mousePosition => pos;
    /// <summary>
    /// Only button 0 is tracked, so every other button always gives false, unlike Unity.
    /// </summary>
    public static bool GetMouseButtonDown(int button) => button == 0 && down;
    public static bool GetMouseButton(int button) => button == 0 && held;
    public static bool GetMouseButtonUp(int button) => button == 0 && up;
    public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    internal static void Set(Vector3 p, bool h) { nextPos = p; nextDown |= h && !nextHeld; nextUp |= !h && nextHeld; nextHeld = h; }
    internal static void Next()
    {
        pos = nextPos; held = nextHeld; down = nextDown; up = nextUp; nextDown = nextUp = false;
        (keys, nextKeys) = (nextKeys, keys); nextKeys.Clear();
    }
    internal static void Reset() { pos = nextPos = default; held = down = up = nextHeld = nextDown = nextUp = false; keys.Clear(); nextKeys.Clear(); }
}

public static class Screen
{
    public static int width { get; internal set; } = 720;
    public static int height { get; internal set; } = 1280;
    public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
}

// Orthographic mapping over Screen.width x Screen.height centred on the camera; z is the distance from the camera.
public class Camera : Behaviour
{
    public bool orthographic = true;
    public float orthographicSize = 5;
    public static Camera main => Engine.cameras.Find(c => !c.dead && c.enabled && c.go.Live && c.go.activeInHierarchy && c.CompareTag("MainCamera"));
    float Unit => 2 * orthographicSize / Screen.height;
    /// <summary>
    /// The orthographic flag and the camera's rotation are ignored, so the mapping is always this
    /// unrotated orthographic one, unlike Unity, which uses the field of view when orthographic is
    /// false.
    /// </summary>
    public Vector3 ScreenToWorldPoint(Vector3 p) { var c = transform.position; return new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z + p.z); }
    public Vector3 WorldToScreenPoint(Vector3 p) { var c = transform.position; return new Vector3((p.x - c.x) / Unit + Screen.width / 2f, (p.y - c.y) / Unit + Screen.height / 2f, p.z - c.z); }
    internal override void Added() => Engine.cameras.Add(this);
}

public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
public enum SystemLanguage { Chinese, English, Japanese, Korean, Spanish, Thai, Vietnamese, ChineseSimplified, ChineseTraditional }

public static class Application
{
    /// <summary>
    /// Always "1.0" here, unlike Unity, which gives the version set for the build.
    /// </summary>
    public static string version => "1.0";
    /// <summary>
    /// Always LinuxPlayer, whatever machine runs it, unlike Unity, which reports the platform
    /// actually running.
    /// </summary>
    public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
    public static string dataPath { get; internal set; }
    public static string persistentDataPath { get; internal set; }
    public static int targetFrameRate { get; set; } = -1;
    public static SystemLanguage systemLanguage
    {
        get
        {
            var c = CultureInfo.CurrentUICulture; string n = c.Name;
            return c.TwoLetterISOLanguageName switch
            {
                "ko" => SystemLanguage.Korean, "ja" => SystemLanguage.Japanese, "es" => SystemLanguage.Spanish, "vi" => SystemLanguage.Vietnamese, "th" => SystemLanguage.Thai,
                "zh" => n.StartsWith("zh-Hans") || n is "zh-CN" or "zh-SG" ? SystemLanguage.ChineseSimplified
                    : n.StartsWith("zh-Hant") || n is "zh-TW" or "zh-HK" ? SystemLanguage.ChineseTraditional : SystemLanguage.Chinese,
                _ => SystemLanguage.English
            };
        }
    }
    // Sends OnApplicationQuit to every live object, then sets EngineHost.QuitRequested.
    public static void Quit()
    {
        foreach (var b in Engine.behaviours.ToArray()) if (b.awoken && !b.dead && b.go.Live) Msgs.Call(b, "OnApplicationQuit");
        EngineHost.QuitRequested = true;
    }
}

// Lines go to EngineHost.Log; warnings, errors and exceptions carry a "[Warning] ", "[Error] " or "[Exception] " prefix.
public static class Debug
{
    public static void Log(object message) => Engine.log.Add(message?.ToString() ?? "Null");
    public static void LogWarning(object message) => Engine.log.Add("[Warning] " + message);
    public static void LogError(object message) => Engine.log.Add("[Error] " + message);
    public static void LogException(Exception exception) => Engine.log.Add("[Exception] " + exception);
}

// Kept in persistentDataPath/PlayerPrefs.json, written on each change.
public static class PlayerPrefs
{
    static Dictionary<string, string> d = new();
    static string file;
    internal static void Load(string folder)
    {
        file = Path.Combine(folder, "PlayerPrefs.json");
        d = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
    }
    static string Get(string key, char kind) => d.TryGetValue(key, out var v) && v[0] == kind ? v.Substring(2) : null;
    static void Set(string key, char kind, string v) { d[key] = kind + ":" + v; Save(); }
    public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
    public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
    public static void Save() { Directory.CreateDirectory(Path.GetDirectoryName(file)); File.WriteAllText(file, JsonSerializer.Serialize(d)); }
}

public class TextAsset : Object
{
    public TextAsset(string text = "") { this.text = text; }
    public string text { get; }
    public override string ToString() => text;
}

public static class Resources
{
    public static Object Load(string path)
    {
        // Only .json or .txt files beside the assembly are found, and always as a TextAsset,
        // unlike Unity, which loads any kind of asset from its Resources folders.
        foreach (var ext in new[] { ".json", ".txt" })
        {
            var f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
            if (File.Exists(f)) return new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) };
        }
        return null;
    }
}

// Public and [SerializeField] fields only (no properties, no [NonSerialized]), as Unity's.
public static class JsonUtility
{
    static readonly JsonSerializerOptions O = new JsonSerializerOptions
    {
        IncludeFields = true, AllowTrailingCommas = true, ReadCommentHandling = JsonCommentHandling.Skip, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { Fields } }
    };
    static readonly JsonSerializerOptions P = new JsonSerializerOptions(O) { WriteIndented = true };
    static void Fields(JsonTypeInfo ti)
    {
        if (ti.Kind != JsonTypeInfoKind.Object) return;
        for (int i = ti.Properties.Count - 1; i >= 0; i--)
            if (ti.Properties[i].AttributeProvider is PropertyInfo || ti.Properties[i].AttributeProvider is FieldInfo f && f.IsDefined(typeof(NonSerializedAttribute))) ti.Properties.RemoveAt(i);
        for (var k = ti.Type; k != null && k != typeof(object); k = k.BaseType)
            foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (f.IsDefined(typeof(SerializeField)))
                {
                    var p = ti.CreateJsonPropertyInfo(f.FieldType, f.Name);
                    p.Get = f.GetValue; p.Set = f.SetValue;
                    ti.Properties.Add(p);
                }
    }
    /// <summary>
    /// Top-level arrays and dictionaries are read here, which Unity's JsonUtility does not support.
    /// </summary>
    public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, O);
    public static string ToJson(object obj, bool prettyPrint = false) => JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? P : O);
}
