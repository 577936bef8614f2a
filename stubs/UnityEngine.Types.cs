// Stand-in for the Unity engine's plain types, components and services that the game's scripts
// call: transforms and math, time, input, PlayerPrefs, WWW, the application, and the UI and scene
// manager namespaces. Outside effects (URLs, vibration, quitting) are printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition, eulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // Changing the parent keeps localPosition, so the world position moves with the
                // new parent, unlike Unity, whose parent setter keeps the world position.
                if (parentTransform == null) Engine.roots.Remove(gameObject); else parentTransform.children.Remove(this);
                parentTransform = value;
                if (value == null) Engine.roots.Add(gameObject); else value.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only direct children whose name matches exactly are found, unlike Unity's Find, which
        /// also follows paths such as "a/b".
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

        public Vector3 position
        {
            // Only the parents' positions are added, ignoring their rotation and scale, which
            // Unity applies.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = eulerAngles };
            set => eulerAngles = value.eulerAngles;
        }

        /// <summary>
        /// Turns about the axes. As in the engine, a pitch past 90 degrees reads back below 90 with
        /// heading and roll turned half round (a roll of 180 marks that reading), and turns on from there.
        /// </summary>
        public void Rotate(float x, float y, float z)
        {
            var e = eulerAngles.z == 180 ? new Vector3(180 - eulerAngles.x, eulerAngles.y + 180, 0) : eulerAngles;
            e = Quaternion.Normalize(e + new Vector3(x, y, z));
            eulerAngles = e.x > 90 && e.x < 270 ? Quaternion.Normalize(new Vector3(180 - e.x, e.y + 180, e.z + 180)) : e;
        }
        public void Translate(Vector3 translation) => position = position + rotation * translation;
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public class RectTransform : Transform { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    /// <summary>A rotation kept as its Euler angles in degrees (pitch x, then heading y).</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        internal static Vector3 Normalize(Vector3 e) => new Vector3((e.x % 360 + 360) % 360, (e.y % 360 + 360) % 360, (e.z % 360 + 360) % 360);

        public static Quaternion LookRotation(Vector3 forward)
        {
            double flat = Math.Sqrt(forward.x * forward.x + forward.z * forward.z);
            var e = new Vector3((float)(-Math.Atan2(forward.y, flat) * 180 / Math.PI), (float)(Math.Atan2(forward.x, forward.z) * 180 / Math.PI), 0);
            return new Quaternion { eulerAngles = Normalize(e) };
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float Turn(float from, float to) => from + (((to - from) % 360 + 540) % 360 - 180) * t;
            var e = new Vector3(Turn(a.eulerAngles.x, b.eulerAngles.x), Turn(a.eulerAngles.y, b.eulerAngles.y), Turn(a.eulerAngles.z, b.eulerAngles.z));
            return new Quaternion { eulerAngles = Normalize(e) };
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            double pitch = q.eulerAngles.x * Math.PI / 180, yaw = q.eulerAngles.y * Math.PI / 180;
            // Roll (z) is ignored here, unlike Unity's product, which uses the whole rotation.
            double y = v.y * Math.Cos(pitch) - v.z * Math.Sin(pitch), z = v.y * Math.Sin(pitch) + v.z * Math.Cos(pitch);
            return new Vector3((float)(v.x * Math.Cos(yaw) + z * Math.Sin(yaw)), (float)y, (float)(-v.x * Math.Sin(yaw) + z * Math.Cos(yaw)));
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public class Texture2D : Object
    {
        public int width, height;
        byte[] data = new byte[0];
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>Keeps the bytes as they are; nothing is decoded.</summary>
        public bool LoadImage(byte[] bytes) { data = bytes; return true; }
        public byte[] EncodeToJPG() => data;
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>
        /// Plays nothing and leaves isPlaying as it is, unlike Unity, which plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioListener : Behaviour { }
    public class Rigidbody : Component { public bool isKinematic; }
    public class Collider : Component { }
    public class Light : Behaviour { public float intensity = 1; }
    public class Camera : Behaviour { public float farClipPlane = 1000; }

    public class Animator : Behaviour
    {
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class HideInInspector : Attribute { }

    public static class Time
    {
        /// <summary>
        /// A fixed step read once from Engine.Step, unlike Unity's deltaTime, which is measured
        /// each frame.
        /// </summary>
        public static float deltaTime = Engine.Step;
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keyDown == key;
        public static bool GetKeyUp(KeyCode key) => Engine.keyUp == key;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public enum RuntimePlatform { Android }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>The folder of the game's saved data: GAME_DATA_PATH, else one under the user's data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "driving-game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Fixed answers whatever the machine: always Android here, and below always reachable over
        /// a local network and 512 of graphics memory.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int loadedLevel => Engine.loaded;
        public static string loadedLevelName => Engine.SceneName(Engine.loaded);
        public static void OpenURL(string url) => Debug.Log("Open URL " + url);
        public static void Quit() => Debug.Log("Quit");
        public static void LoadLevel(int index) => Engine.Load(index);
        public static void LoadLevel(string name) => Engine.Load(name);
        public static void LoadLevelAsync(int index) => Engine.Load(index);
    }

    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("Vibrate");
    }

    public static class SystemInfo
    {
        public static int graphicsMemorySize => 512;
    }

    /// <summary>Integers kept in a file under persistentDataPath, read again when that folder changes.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string file;

        static Dictionary<string, int> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "prefs.txt");
                if (path != file)
                {
                    file = path;
                    values = File.Exists(path)
                        ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Each SetInt rewrites the whole file at once, where Unity keeps changes until
            // PlayerPrefs.Save or quitting.
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>
    /// A GET, done when it is made: http(s) through HttpClient, file:// by reading the file. WWW_BASE,
    /// when set, replaces the scheme, host and port of every URL, so that runs fetch from this machine.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient http = new HttpClient();
        public string error, text = "";
        byte[] bytes = new byte[0];

        public WWW(string url)
        {
            string root = Environment.GetEnvironmentVariable("WWW_BASE");
            if (!string.IsNullOrEmpty(root)) url = root.TrimEnd('/') + new Uri(url).PathAndQuery;
            try
            {
                if (url.StartsWith("file:")) bytes = File.ReadAllBytes(new Uri(url).LocalPath);
                else
                {
                    var response = http.GetAsync(url).Result;
                    if (!response.IsSuccessStatusCode) throw new Exception((int)response.StatusCode + " " + response.ReasonPhrase);
                    bytes = response.Content.ReadAsByteArrayAsync().Result;
                }
                text = Encoding.UTF8.GetString(bytes);
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
        }

        public Texture2D texture
        {
            get { var t = new Texture2D(8, 8); t.LoadImage(bytes); return t; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int index) => Engine.Load(index);
        public static void LoadScene(string name) => Engine.Load(name);
        public static void LoadSceneAsync(string name) => Engine.Load(name);
    }
}

namespace UnityEngine.Networking { }

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour
    {
        public Sprite sprite;
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }

    public class Scrollbar : Behaviour { public float value; }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        internal override Component Clone()
        {
            var b = (Button)base.Clone();
            b.onClick = new ButtonClickedEvent();
            return b;
        }

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() { foreach (var call in listeners.ToList()) call(); }
        }
    }
}
