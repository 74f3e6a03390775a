// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): time, input, screen, application,
// saved preferences, scenes, the web request, and the components that only hold state (art, sound, colliders).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale = 1f;
        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale; time += deltaTime;
        }
        internal static void Reset() { deltaTime = time = 0; timeScale = 1; }
    }

    /// <summary>
    /// Unity numbers these keys differently (Escape 27, Mouse0 323), so casts to or from int
    /// differ.
    /// </summary>
    public enum KeyCode { None, Escape, Mouse0 }

    /// <summary>The host sets the player's input for the next frame.</summary>
    public static class Input
    {
        static bool down, held, up;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        public static void Press() { down = held = true; }
        public static void Release() { held = false; up = true; }
        /// <summary>
        /// A key set here counts only until EndFrame, unlike Unity, where GetKey stays true while
        /// the key is down.
        /// </summary>
        public static void Key(KeyCode k) { keys.Add(k); keysDown.Add(k); }
        internal static void EndFrame() { down = up = false; keys.Clear(); keysDown.Clear(); }
        internal static void Clear() { EndFrame(); held = false; }

        public static bool GetMouseButtonDown(int b) { return b == 0 && down; }
        public static bool GetMouseButtonUp(int b) { return b == 0 && up; }
        public static bool GetKey(KeyCode k) { return k == KeyCode.Mouse0 ? held : keys.Contains(k); }
    }

    public static class Debug
    {
        public static void Log(object m) { Host.Write("[log] " + m); }
        public static void LogWarning(object m) { Host.Write("[warning] " + m); }
        public static void LogError(object m) { Host.Write("[error] " + m + (Environment.GetEnvironmentVariable("GAME_TRACE") == null ? "" : "\n" + Environment.StackTrace)); }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed and writable here, where Unity reads them from the device and makes them
        /// read-only.
        /// </summary>
        public static int width = 720, height = 1280;
        public static float dpi = 320;
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, Spanish = 34, Unknown = 42, ChineseSimplified = 40, ChineseTraditional = 41 }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate;
        internal static bool quit;
        public static bool HasQuit { get { return quit; } }
        /// <summary>
        /// Unlike Unity, nothing ends the process: the call only sets HasQuit, logs, and sends
        /// OnApplicationQuit.
        /// </summary>
        public static void Quit()
        {
            if (quit) return;
            quit = true;
            Host.Write("[app] Quit");
            foreach (GameObject g in Host.AllLive().ToList()) g.SendMessage("OnApplicationQuit", null, SendMessageOptions.DontRequireReceiver);
        }
        public static void OpenURL(string url) { Host.Write("[app] OpenURL " + url); }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return new AsyncOperation(name); }
    }

    public class AsyncOperation : YieldInstruction
    {
        readonly string scene;
        bool loaded, allow = true;
        /// <summary>
        /// Unlike Unity, loading starts only when isDone is read or allowSceneActivation is set
        /// true, and progress stays at 0.9 until then.
        /// </summary>
        internal AsyncOperation(string scene) { this.scene = scene; }
        public bool allowSceneActivation { get { return allow; } set { allow = value; if (value) Load(); } }
        public float progress { get { return loaded ? 1f : 0.9f; } }
        public bool isDone { get { if (allow) Load(); return loaded; } }
        void Load() { if (!loaded) { loaded = true; SceneManagement.SceneManager.LoadScene(scene); } }
    }

    /// <summary>Kept in a file; Host sets its place (PlayerPrefs.FilePath), so a restart keeps it and each test can have its own.</summary>
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, string> data;
        public static string FilePath
        {
            get { return path ?? (path = Environment.GetEnvironmentVariable("GAME_PREFS") ?? "player.prefs"); }
            set { path = value; data = null; }
        }
        static Dictionary<string, string> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) data[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
                return data;
            }
        }
        public static void Save()
        {
            File.WriteAllLines(FilePath, Data.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }
        /// <summary>
        /// Each change rewrites the whole file, where Unity writes only on Save or on quit.
        /// </summary>
        static void Set(string k, string v) { Data[k] = v; Save(); }
        public static string GetString(string k, string d = "") { string v; return Data.TryGetValue(k, out v) ? v : d; }
        public static void SetString(string k, string v) { Set(k, v ?? ""); }
        public static bool HasKey(string k) { return Data.ContainsKey(k); }
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string n) { return Array.IndexOf(names, n); }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) { return LitJson.JsonMapper.ToObject<T>(json); }
    }

    // ---- components that hold state ----
    public class Camera : Behaviour
    {
        public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }
        public float orthographicSize = 5f, aspect = 9f / 16f;
        public Rect rect = new Rect(0, 0, 1, 1);
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = orthographicSize, w = h * aspect;
            // The camera is always treated as orthographic, with its rotation and rect ignored,
            // unlike Unity. With the screen at 720 by 1280, the point (360, 640) maps to the
            // camera's own x and y.
            return transform.position + new Vector3((p.x / Screen.width * 2 - 1) * w, (p.y / Screen.height * 2 - 1) * h, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float h = orthographicSize, w = h * aspect;
            Vector3 d = p - transform.position;
            return new Vector3((d.x / w + 1) / 2 * Screen.width, (d.y / h + 1) / 2 * Screen.height, d.z);
        }
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();
        public void SetBool(string n, bool v) { Parameters[n] = v; if (v) Host.FireClips(gameObject, n); }
        public bool GetBool(string n) { object v; return Parameters.TryGetValue(n, out v) && v is bool && (bool)v; }
        public void SetTrigger(string n) { Parameters[n] = true; Host.FireClips(gameObject, n); }
    }

    public class Texture : Object
    {
        public int width = 100, height = 100;
    }
    public class Texture2D : Texture
    {
        public Texture2D(int w, int h) { width = w; height = h; }
        /// <summary>
        /// Any non-empty bytes succeed and the size stays, where Unity decodes PNG or JPG data and
        /// resizes the texture to it.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
    }
    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect, textureRect;
        public static Sprite Create(Texture2D t, Rect r, Vector2 pivot) { return new Sprite { texture = t, rect = r, textureRect = r }; }
        /// <summary>A blank placeholder of the given size in pixels.</summary>
        public static Sprite Blank(int w, int h) { return Create(new Texture2D(w, h), new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f)); }
    }
    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureScale = new Vector2(1, 1), mainTextureOffset;

    }
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class LineRenderer : Renderer
    {
        public readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();
        public float widthMultiplier = 1;
        public void SetPosition(int i, Vector3 p) { positions[i] = p; }
        public void SetPositions(Vector3[] ps) { for (int i = 0; i < ps.Length; i++) positions[i] = ps[i]; }
    }
    public class MeshRenderer : Renderer { }
    public class TextAsset : Object
    {
        public string text = "";
        public override string ToString() { return text; }
    }

    public class AudioClip : Object { public float length = 1; }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, isPlaying;
        /// <summary>
        /// No sound plays, and isPlaying stays true until Stop, where Unity clears it when the clip
        /// ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Unity's Clear removes particles but leaves the system playing; this stub also marks it
        /// stopped.
        /// </summary>
        public void Clear() { isPlaying = false; }
    }

    // ---- colliders: 2D ones meet through Host; 3D ones and rigidbodies only hold their fields ----
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
        internal virtual Vector2[] LocalShape() { return new Vector2[0]; }
        internal Vector2[] WorldPolygon() { return LocalShape().Select(p => (Vector2)transform.TransformPoint(p + offset)).ToArray(); }
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2[] LocalShape()
        {
            float x = size.x / 2, y = size.y / 2;
            return new[] { new Vector2(-x, -y), new Vector2(x, -y), new Vector2(x, y), new Vector2(-x, y) };
        }
    }
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2[] LocalShape()
        {
            // Twelve points, one every 30 degrees, stand in for the circle that Unity treats
            // exactly.
            return Enumerable.Range(0, 12).Select(i => new Vector2(Mathf.Cos(i * Mathf.PI / 6), Mathf.Sin(i * Mathf.PI / 6)) * radius).ToArray();
        }
    }
    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public bool isKinematic;
    }
    public class Collider : Component { public bool enabled = true, isTrigger; }
    public class BoxCollider : Collider { }
    public class Rigidbody : Component
    {
        public bool isKinematic;
        /// <summary>
        /// The body moves at once, where Unity applies this at the next physics step.
        /// </summary>
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion r) { transform.rotation = r; }
    }
    public class Joint : Component { public Vector3 connectedAnchor; }
    public class UnityException : Exception { public UnityException(string m) : base(m) { } }

    // ---- network ----
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string key, string value) { fields.Add(new KeyValuePair<string, string>(key, value)); }
        public void AddField(string key, int value) { AddField(key, value.ToString()); }
    }

    /// <summary>A real HTTP request through HttpClient, so the proxy settings (http_proxy, HttpClient.DefaultProxy) apply.</summary>
    public class WWW : IDisposable
    {
        readonly Task<HttpResponseMessage> task;
        byte[] body;
        string err;
        bool finished;
        public string url { get; private set; }

        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url = url.Contains("://") ? url : "http://" + url;
            try
            {
                var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                task = form == null ? client.GetAsync(url) : client.PostAsync(url, new FormUrlEncodedContent(form.fields));
            }
            catch (Exception e) { err = e.Message; finished = true; }
        }
        /// <summary>
        /// The version is ignored and nothing is cached, so each call downloads again.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public bool isDone
        {
            get
            {
                if (finished) return true;
                if (!task.IsCompleted) return false;
                finished = true;
                if (task.IsFaulted || task.IsCanceled) { err = task.Exception != null ? task.Exception.GetBaseException().Message : "timed out"; return true; }
                if (!task.Result.IsSuccessStatusCode) err = ((int)task.Result.StatusCode) + " " + task.Result.ReasonPhrase;
                body = task.Result.Content.ReadAsByteArrayAsync().Result;
                return true;
            }
        }
        /// <summary>Blocks until the answer is in (for the host and its tests).</summary>
        public bool Wait() { try { task?.Wait(); } catch (Exception) { } return isDone; }
        public float progress { get { return isDone ? 1f : 0.5f; } }
        public string error { get { return isDone ? err : null; } }
        public byte[] bytes { get { return isDone && body != null ? body : new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { var t = new Texture2D(8, 8); t.LoadImage(bytes); return t; } }
        public AssetBundle assetBundle { get { return err == null && isDone ? new AssetBundle { data = bytes, name = url } : null; } }
        public void Dispose() { }
    }

    public class AssetBundle : Object { public byte[] data; }

    // ---- attributes ----
    public class PropertyAttribute : Attribute { }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string m) { } }
    /// <summary>
    /// The type is dropped, so AddComponent adds no required component, unlike Unity.
    /// </summary>
    public class RequireComponent : Attribute { public RequireComponent(Type t) { } }

    // ---- no Android here: no activity, nothing starts ----
    public static class AndroidJNI { public static IntPtr AttachCurrentThread() { return IntPtr.Zero; } }
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { Host.Write("[android] new " + className); }
        public void Call(string method, params object[] args) { Host.Write("[android] " + method + " (no activity)"); }
        public T Call<T>(string method, params object[] args) { return default(T); }
        public T GetStatic<T>(string field) { return default(T); }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) { Host.pendingScene = name; }
    }
}
