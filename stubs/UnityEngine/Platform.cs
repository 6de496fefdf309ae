// Stand-in for the Unity engine's platform services (not available here): time, saved
// preferences, resources, application, log, input, camera, physics, images and Social.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled seconds of the last frame; the host gives each frame's length.</summary>
        public static float deltaTime, unscaledDeltaTime, time;
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        /// <summary>Every line logged so far; the host prints and clears them.</summary>
        public static readonly List<string> lines = new List<string>();
        public static void Log(object message) { lock (lines) lines.Add(message?.ToString()); }
        public static void LogError(object message) => Log("Error: " + message);
        public static void LogException(Exception e) => Log("Exception: " + e);
    }

    public enum SystemLanguage
    {
        Arabic, Chinese, Dutch, English, French, German, Greek, Hebrew, Indonesian, Italian, Japanese,
        Korean, Polish, Portuguese, Romanian, Russian, Spanish, Swedish, Turkish, Vietnamese, Unknown
    }

    public static class Application
    {
        public static string identifier = "com.ralvetro.game";
        /// <summary>Where PlayerPrefs and files are saved; UNITY_PERSISTENT_DATA_PATH sets it.</summary>
        public static string persistentDataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ralvetro-game");
        public static event Action quitting;

        /// <summary>The language of the process's UI culture.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                var culture = CultureInfo.CurrentUICulture;
                while (!culture.IsNeutralCulture && culture.Parent != CultureInfo.InvariantCulture) culture = culture.Parent;
                string name = culture.EnglishName.Split(' ')[0];
                return Enum.TryParse(name, out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        /// <summary>
        /// Unity's Quit raises quitting and then ends the player; here it only logs and raises the
        /// event, and the process goes on.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); quitting?.Invoke(); }
    }

    /// <summary>Saved to a JSON file under Application.persistentDataPath on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string loadedFrom;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (loadedFrom != File)
                {
                    loadedFrom = File;
                    prefs = System.IO.File.Exists(File)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File))
                        : new Dictionary<string, string>();
                }
                return prefs;
            }
        }
        static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Prefs));
        }
        static void Set(string key, string value) { Prefs[key] = value; Save(); }
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        /// <summary>
        /// Unity keeps int and string values as separate types, so GetInt on a key set with
        /// SetString gives the default there; this stub stores every value as a string and parses
        /// it, so "5" reads as 5.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => Set(key, value);
        public static void DeleteAll() { Prefs.Clear(); Save(); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Reads a text file shipped under Resources beside the program; null when missing.</summary>
        public static Object Load(string path)
        {
            // Unity's Load returns any asset type found under a Resources folder; this stub reads
            // only files as text and returns each as a TextAsset.
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = System.IO.File.ReadAllText(file) };
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Unity's JsonUtility fills public fields and fields marked SerializeField but not
        /// properties; System.Text.Json here also fills public properties and ignores
        /// SerializeField on private fields.
        /// </summary>
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    public static class Screen
    {
        public static int width = 480, height = 800;
    }

    /// <summary>The host sets the mouse for each frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool buttonDown, buttonUp;
        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && buttonUp;
    }

    /// <summary>A plain orthographic camera looking along +z.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        Vector3 Half => new Vector3(orthographicSize * Screen.width / Screen.height, orthographicSize, 1);
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position, h = Half;
            return new Vector3((d.x / h.x + 1) * Screen.width / 2, (d.y / h.y + 1) * Screen.height / 2, d.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 h = Half;
            return transform.position + new Vector3((p.x * 2 / Screen.width - 1) * h.x, (p.y * 2 / Screen.height - 1) * h.y, p.z);
        }
    }

    public class Collider : Component { }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
    }
    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>Against the axis-aligned boxes of active BoxColliders; the nearest hit wins.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            hitInfo.distance = maxDistance;
            foreach (var box in Object.FindObjectsOfType<BoxCollider>())
            {
                Vector3 c = box.transform.TransformPoint(box.center), h = Vector3.Scale(box.size, box.transform.lossyScale) / 2;
                float near = 0, far = maxDistance;
                float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z }, d = { direction.x, direction.y, direction.z }, e = { h.x, h.y, h.z };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(d[i]) < 1e-6f) { if (Math.Abs(o[i]) > Math.Abs(e[i])) near = far + 1; continue; }
                    float t1 = (-Math.Abs(e[i]) - o[i]) / d[i], t2 = (Math.Abs(e[i]) - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < hitInfo.distance) { hitInfo.collider = box; hitInfo.distance = near; }
            }
            return hitInfo.collider != null;
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture
    {
        public readonly int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>A real PNG of the texture's (blank) pixels, 8-bit RGBA.</summary>
        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new MemoryStream();
            header.Write(BigEndian(width)); header.Write(BigEndian(height)); header.Write(new byte[] { 8, 6, 0, 0, 0 });
            Chunk(png, "IHDR", header.ToArray());
            var data = new MemoryStream();
            using (var z = new ZLibStream(data, CompressionLevel.Optimal, true))
                for (int y = 0; y < height; y++) z.Write(new byte[1 + width * 4]);
            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte[] BigEndian(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            s.Write(BigEndian(data.Length)); s.Write(body); s.Write(BigEndian((int)~crc));
        }
    }

    public static class ScreenCapture
    {
        /// <summary>No renderer here: the screen's size with blank pixels.</summary>
        public static Texture2D CaptureScreenshotAsTexture() => new Texture2D(Screen.width, Screen.height);
    }

    public static class Social
    {
        public class LocalUser { public bool authenticated = true; }
        /// <summary>The device's player, signed in unless a test says otherwise.</summary>
        public static readonly LocalUser localUser = new LocalUser();
        public static void ShowLeaderboardUI() => Debug.Log("Social: leaderboard UI shown");
        public static void ShowAchievementsUI() => Debug.Log("Social: achievements UI shown");
    }

    /// <summary>Calls the C# class in stubs/ that stands in for the Java class of that name.</summary>
    public class AndroidJavaClass : IDisposable
    {
        readonly Type type;
        public AndroidJavaClass(string className) { type = typeof(AndroidJavaClass).Assembly.GetType(className, true); }
        public void CallStatic(string methodName, params object[] args) => type.GetMethod(methodName).Invoke(null, args);
        public T CallStatic<T>(string methodName, params object[] args) => (T)type.GetMethod(methodName).Invoke(null, args);
        public void Dispose() { }
    }
}
