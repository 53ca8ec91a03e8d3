// Stand-in for UnityEngine's runtime services: Time, Input, Debug, Screen, Application, PlayerPrefs,
// Resources (read from the Resources folder beside the game assembly), JsonUtility, WWW, yield
// instructions, attributes and enums. The host sets input, screen, language and platform.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = fixedDeltaTime;
            unscaledTime += fixedDeltaTime;
            // Every frame lasts exactly fixedDeltaTime, scaled by timeScale, whatever real time
            // passes, while Unity measures the real frame time.
            deltaTime = fixedDeltaTime * timeScale;
            time += deltaTime;
        }
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }

    /// <summary>The host sets the pointer, the buttons and the keys between frames.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        static readonly bool[] held = new bool[3], wasHeld = new bool[3];
        static readonly HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>(), keysThisFrame = new HashSet<KeyCode>();

        public static void SetMouseButton(int button, bool down) => held[button] = down;
        public static void PressKey(KeyCode key) => pressedKeys.Add(key);

        internal static void BeginFrame()
        {
            for (int i = 0; i < held.Length; i++) wasHeld[i] = current[i];
            Array.Copy(held, current, held.Length);
            keysThisFrame.Clear();
            keysThisFrame.UnionWith(pressedKeys);
            pressedKeys.Clear();
        }
        static readonly bool[] current = new bool[3];

        public static bool GetMouseButton(int button) => current[button];
        public static bool GetMouseButtonDown(int button) => current[button] && !wasHeld[button];
        public static bool GetMouseButtonUp(int button) => !current[button] && wasHeld[button];
        public static bool GetKeyDown(KeyCode key) => keysThisFrame.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log("[log] " + message);
        public static void LogWarning(object message) => Engine.Log("[warning] " + message);
        public static void LogError(object message) => Engine.Log("[error] " + message);
        public static void LogException(Exception exception)
        {
            while (exception is TypeInitializationException && exception.InnerException != null) exception = exception.InnerException;
            Engine.Log("[exception] " + exception.GetType().Name + ": " + exception.Message + " " + exception.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum SystemLanguage { English, Russian, Spanish, French, Portuguese, German, Italian, Chinese, Japanese, Unknown }

    public enum RuntimePlatform { Android, IPhonePlayer, WP8Player, WindowsPlayer, LinuxPlayer, OSXPlayer }

    public static class Application
    {
        /// <summary>The game ships to phones; the host may pretend to be any device.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.WP8Player;
        public static bool quitRequested { get; private set; }
        public static event Action quitting;
        /// <summary>
        /// The URL is only logged, while Unity opens it in the browser or the matching app.
        /// </summary>
        public static void OpenURL(string url) => Engine.Log("[app] OpenURL " + url);

        /// <summary>
        /// Quit only raises the flag and sends the quit messages, and the process keeps running,
        /// while a built Unity player closes.
        /// </summary>
        public static void Quit()
        {
            Engine.Log("[app] Quit");
            quitRequested = true;
            Engine.SendToAll("OnApplicationQuit");
            quitting?.Invoke();
        }
    }

    /// <summary>The device stand-in: a vibration is only reported.</summary>
    public static class Handheld
    {
        public static void Vibrate() => Engine.Log("[device] Vibrate");
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }

    /// <summary>Kept in a JSON file, as the player keeps them on the device, so they survive a restart.</summary>
    public static class PlayerPrefs
    {
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");

        static Dictionary<string, int> Read()
        {
            return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(path)) : new Dictionary<string, int>();
        }

        public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> values = Read();
            values[key] = value;
            File.WriteAllText(path, JsonSerializer.Serialize(values));
        }

        /// <summary>
        /// Empty because SetInt already writes the file on every call, while Unity keeps changes in
        /// memory until Save or quit.
        /// </summary>
        public static void Save() { }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }

        /// <summary>Reads the length of a PCM WAV file from its header.</summary>
        internal static AudioClip FromWav(string name, byte[] data)
        {
            int channels = BitConverter.ToInt16(data, 22), rate = BitConverter.ToInt32(data, 24), bits = BitConverter.ToInt16(data, 34);
            int pos = 12, size = 0;
            while (pos + 8 <= data.Length)
            {
                size = BitConverter.ToInt32(data, pos + 4);
                if (Encoding.ASCII.GetString(data, pos, 4) == "data") break;
                pos += 8 + size;
            }
            return new AudioClip { name = name, length = size / (float)(rate * channels * bits / 8) };
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir).OrderBy(f => f))
                if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path) && LoadFile(file) is T asset)
                    return asset;
            return null;
        }

        public static Object[] LoadAll(string path)
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f).Select(LoadFile).Where(a => a != null).ToArray();
        }

        static Object LoadFile(string file)
        {
            if (cache.TryGetValue(file, out Object asset)) return asset;
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".wav": asset = AudioClip.FromWav(name, File.ReadAllBytes(file)); break;
                case ".json": case ".txt": case ".xml": case ".csv": asset = new TextAsset { name = name, text = File.ReadAllText(file) }; break;
                // Only WAV audio and a few text extensions load, and any other file, such as an
                // image, gives null here, where Unity would load it as its asset type.
                default: return null;
            }
            cache[file] = asset;
            return asset;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    /// <summary>Downloads in the background; a coroutine that yields it waits until it is done.</summary>
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<string> download;

        public WWW(string url) => download = client.GetStringAsync(url);
        public bool isDone => download.IsCompleted;
        public string error => download.IsFaulted ? download.Exception.InnerException.Message : null;
        public string text => download.IsCompletedSuccessfully ? download.Result : "";
        public void Dispose() { }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public readonly RuntimeInitializeLoadType loadType;
        public RuntimeInitializeOnLoadMethodAttribute() : this(RuntimeInitializeLoadType.AfterSceneLoad) { }
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) => this.loadType = loadType;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type;
        public RequireComponent(Type requiredComponent) => m_Type = requiredComponent;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;

        public static bool Button(Rect position, string text)
        {
            Engine.Log("[gui] Button " + position + " " + text.Replace("\n", " "));
            // Only logs the button and never reports a click, so code behind it never runs, while
            // Unity draws it and returns true on the frame it is clicked.
            return false;
        }
    }
}
