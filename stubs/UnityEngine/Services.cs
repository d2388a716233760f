// Stand-in for the Unity engine's services (UnityEngine): logging, the application, JSON,
// PlayerPrefs (in memory), scene loading, yield instructions, events, web requests (a real HTTP
// GET), physics without simulation, plain renderers, UI components and the social platform.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("[Error] " + message);

        public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>
        /// Reachable unless a host or test sets NotReachable.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static class JsonUtility
    {
        /// <summary>
        /// The public fields of the object; a null string is written "" as Unity does.
        /// </summary>
        public static string ToJson(object obj)
        {
            if (obj == null)
                return "";
            var fields = new Dictionary<string, object>();
            // Only public instance fields are read here; Unity's JsonUtility also writes private
            // fields marked SerializeField.
            foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                fields[f.Name] = f.FieldType == typeof(string) ? f.GetValue(obj) ?? "" : f.GetValue(obj);
            return System.Text.Json.JsonSerializer.Serialize(fields);
        }
    }

    /// <summary>
    /// The player's saved values, kept in memory.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetString(string key, string value) => values[key] = value;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame { }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }

    // Physics: no simulation; the host makes the collisions and sends the messages.
    public enum ForceMode { Force, Impulse, VelocityChange, Acceleration }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        /// <summary>
        /// Only a velocity change is applied here: it adds to the velocity.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (mode == ForceMode.VelocityChange)
                velocity = velocity + force;
        }

        /// <summary>
        /// Moves the transform at once, while Unity applies MovePosition at the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => this.position = position;
    }

    public class Collider : Component { }

    public struct ContactPoint
    {
        public Vector3 normal;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;

        public Collision(GameObject other, Vector3 normal)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint { normal = normal } };
        }

        public Transform transform => gameObject.transform;
    }

    // Plain engine parts: no device, no drawing.
    public class Material : Object { }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>
        /// Returns the point unchanged, whereas Unity projects screen coordinates through the
        /// camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Ignores the trigger, where Unity's Animator sets it for its state machine.
        /// </summary>
        public void SetTrigger(string name) { }
    }

    public static class Social
    {
        static SocialPlatforms.ISocialPlatform active;

        /// <summary>
        /// With no platform activated, Authenticate answers false.
        /// </summary>
        public static SocialPlatforms.ISocialPlatform Active
        {
            get => active ?? (active = new SocialPlatforms.Local());
            set => active = value;
        }

        public static SocialPlatforms.ILocalUser localUser => Active.localUser;
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool, string> callback);

        bool authenticated { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }

    /// <summary>
    /// The platform before any is activated: no sign-in service.
    /// </summary>
    public class Local : ISocialPlatform, ILocalUser
    {
        public ILocalUser localUser => this;

        public bool authenticated => false;

        public void Authenticate(Action<bool, string> callback) => callback(false, "No social platform is active.");
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Unloads the scene's objects but the DontDestroyOnLoad ones, and tells the host which
        /// build index to load (Engine.RequestedScene).
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
    }
}

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (Action l in listeners.ToArray())
                l();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        readonly List<Action<T0>> listeners = new List<Action<T0>>();

        public void AddListener(Action<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg)
        {
            foreach (Action<T0> l in listeners.ToArray())
                l(arg);
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    /// <summary>
    /// A real HTTP GET, run outside the frame loop; the operation is done when it answers.
    /// </summary>
    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// All requests share one client with a fixed ten-second timeout, while Unity's default
        /// timeout of zero means no limit.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        string url;

        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri };

        public AsyncOperation Send()
        {
            var operation = new AsyncOperation();
            Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response = await client.GetAsync(url);
                    downloadHandler.text = await response.Content.ReadAsStringAsync();
                    isHttpError = !response.IsSuccessStatusCode;
                    if (isHttpError)
                        error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e)
                {
                    isNetworkError = true;
                    error = e.Message;
                }
                operation.isDone = true;
            });
            return operation;
        }

        /// <summary>
        /// Frees nothing, where Unity's Dispose releases the request's native resources.
        /// </summary>
        public void Dispose() { }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Scrollbar : MonoBehaviour { }

    public class ScrollRect : MonoBehaviour { }
}

namespace UnityEngine.Advertisements
{
    /// <summary>
    /// Placeholder so the scripts' using line resolves; no member of this package is called.
    /// </summary>
    internal static class NamespacePlaceholder { }
}
