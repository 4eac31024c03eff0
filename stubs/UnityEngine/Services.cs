// Stand-in for the Unity engine's services: Time, Input, Physics raycasts, PlayerPrefs (kept in a
// file), Resources (from Assets/Resources/), JsonUtility (on Newtonsoft.Json), Debug (to standard
// output), Application, GUI, the Android bridge, attributes and yield instructions. Input and
// raycast hits are what the start (host/) feeds them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        private static float _deltaTime;
        public static float time;
        public static int frameCount;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get => Engine.inFixedStep ? fixedDeltaTime * timeScale : _deltaTime; internal set => _deltaTime = value; }
    }

    public enum KeyCode { None = 0, Space = 32, LeftShift = 304 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        private static bool mouseDown;
        private static readonly List<Touch> touches = new List<Touch>();
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        /// <summary>
        /// Only button 0 can report a press here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetKey(KeyCode key) => keys.Contains(key);

        public static void Tap(Collider target)
        {
            mouseDown = true;
            touches.Add(new Touch { phase = TouchPhase.Began });
            Physics.pointerHit = target;
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) keys.Add(key); else keys.Remove(key);
        }

        internal static void EndFrame()
        {
            mouseDown = false;
            touches.Clear();
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        public static Collider pointerHit;

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            // Ignores ray and maxDistance and returns the pointerHit collider, set by Tap, if it
            // is active; Unity casts the ray against the scene.
            hit = new RaycastHit { collider = pointerHit && pointerHit.gameObject.activeInHierarchy ? pointerHit : null };
            return hit.collider != null;
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        public static string FilePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BottleJump", "PlayerPrefs.json");

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var kv in JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)))
                        values[kv.Key] = kv.Value is long l ? (object)(int)l : kv.Value is double d ? (float)d : kv.Value;
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) ? v is float f ? f : v is int i ? i : defaultValue : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        private static void Set(string key, object value)
        {
            Values[key] = value;
            // Writes the file on every set; Unity keeps changes in memory until Save or quit.
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, null);

        private static Object Load(string path, Type type)
        {
            var dir = System.IO.Path.Combine(Engine.Root, "Assets", "Resources", System.IO.Path.GetDirectoryName(path) ?? "");
            var name = System.IO.Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            var file = Directory.GetFiles(dir).FirstOrDefault(f => System.IO.Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta"));
            if (file == null) return null;
            var ext = System.IO.Path.GetExtension(file).ToLowerInvariant();
            if (type == typeof(TextAsset)) return new TextAsset { name = name, bytes = File.ReadAllBytes(file) };
            if (ext == ".wav" || ext == ".ogg" || ext == ".mp3") return new AudioClip { name = name };
            if (ext == ".png" || ext == ".jpg") return new Sprite { name = name };
            return type == null || type == typeof(Object) ? new TextAsset { name = name, bytes = File.ReadAllBytes(file) } : null;
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver
            {
                IgnoreSerializableAttribute = true
            }
        };

        /// <summary>
        /// Newtonsoft also writes public properties and skips private fields marked SerializeField;
        /// Unity's JsonUtility handles fields only, those included.
        /// </summary>
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);
    }

    public static class Debug
    {
        /// <summary>
        /// Fixed at true; Unity gives true only in the editor and development builds.
        /// </summary>
        public static bool isDebugBuild => true;
        public static event Action<string> Logged;

        private static void Write(string line)
        {
            Console.WriteLine(line);
            Logged?.Invoke(line);
        }

        public static void Log(object message) => Write(message?.ToString());
        public static void LogWarning(object message) => Write("Warning: " + message);
        public static void LogError(object message) => Write("Error: " + message);
        public static void LogException(Exception e) => Write("Exception: " + e);
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static void Quit() => Engine.Quit();

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }

        /// <summary>
        /// Always logs this error and loads nothing; Unity loads any scene in the build settings.
        /// </summary>
        public static void LoadLevel(string name) =>
            Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
    }

    public static class GUI
    {
        public static string clicked;

        public static bool Button(Rect position, string text)
        {
            // Ignores position; Unity's Button returns true only in the frame of a click.
            return clicked == text;
        }
    }

    public static class RenderSettings
    {
        public static Color ambientSkyColor = new Color(0.2f, 0.2f, 0.2f);
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => default;
        public T GetStatic<T>(string fieldName) => default;
        public T CallStatic<T>(string methodName, params object[] args) => default;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    [AttributeUsage(AttributeTargets.All)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.All)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.All)] public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
