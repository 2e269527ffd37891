// Stand-in for Unity's platform services: application state, preferences, log, JSON, web requests, the Android bridge, attributes and events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum SystemLanguage { ChineseSimplified, ChineseTraditional }

    /// <summary>
    /// Paths and network state, settable by the player and tests; Quit is recorded and ends the player.
    /// </summary>
    public static class Application
    {
        public static string dataPath = Path.GetFullPath("Assets");
        public static string persistentDataPath = Path.GetFullPath("PersistentData");
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool quitRequested;

        /// <summary>
        /// This stub only records the request; the player's read loop checks the flag and stops,
        /// where Unity ends the application.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitRequested = true;
        }

        internal static void Reset()
        {
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            quitRequested = false;
        }
    }

    /// <summary>
    /// Preferences kept for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object value) ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object value) ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        /// <summary>
        /// This stub writes nothing, so preferences last only for the run, where Unity writes them
        /// to storage.
        /// </summary>
        public static void Save()
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return System.Text.Json.JsonSerializer.Deserialize<T>(json, new System.Text.Json.JsonSerializerOptions { IncludeFields = true });
        }
    }

    /// <summary>
    /// A web request that fetches in the background.
    /// </summary>
    public class WWW : IDisposable
    {
        Task<string> request;

        public WWW(string url)
        {
            request = Fetch(url);
        }

        static async Task<string> Fetch(string url)
        {
            using (HttpClient client = new HttpClient())
            {
                return await client.GetStringAsync(url);
            }
        }

        public bool isDone { get { return request.IsCompleted; } }
        public string error { get { return request.IsFaulted ? request.Exception.InnerException.Message : null; } }
        public string text { get { return request.IsCompletedSuccessfully ? request.Result : null; } }

        /// <summary>
        /// Releases the finished request.
        /// </summary>
        public void Dispose()
        {
            request.Dispose();
        }
    }

    /// <summary>
    /// Stand-in for the Android SDK behind the game: each call is logged and recorded, and nothing answers.
    /// </summary>
    public class AndroidJavaObject
    {
        public static List<string> Calls = new List<string>();
        protected string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args) + ")";
            Debug.Log("[Android] " + className + "." + call);
            Calls.Add(call);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            // This stub gives a logging object named class.field rather than the Java field's
            // value, where Unity reads the static field; a T other than AndroidJavaObject or one
            // of its bases fails the cast.
            return (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            listeners.ToList().ForEach(call => call());
        }
    }

    /// <summary>
    /// This stub has no members, so listeners can't be added or invoked, unlike Unity's
    /// UnityEvent&lt;T0&gt;.
    /// </summary>
    public class UnityEvent<T0>
    {
    }
}

// Namespaces the game's files name in a using directive only.
namespace UnityEngine.EventSystems { class Placeholder { } }
namespace UnityEngine.Video { class Placeholder { } }
namespace UnityEngine.Networking { class Placeholder { } }
namespace UnityEngine.SocialPlatforms { class Placeholder { } }
