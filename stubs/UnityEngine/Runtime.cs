// Stand-in for the Unity engine's runtime services (Time, Input, Screen, Application, Debug and
// SceneManager). Input comes from the host through EngineHost; Application's paths come from the
// UNITY_PERSISTENT_DATA_PATH and UNITY_DATA_PATH environment variables, with defaults.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        A,
        D,
        LeftArrow,
        RightArrow,
        Escape
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        WebGLPlayer
    }

    public static class Time
    {
        public static float timeScale = 1f;

        /// <summary>
        /// The frame's time multiplied by timeScale.
        /// </summary>
        public static float deltaTime { get; internal set; }

        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> queuedKeys = new HashSet<KeyCode>();
        private static readonly List<Touch> queuedTouches = new List<Touch>();
        private static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Touch[] touches { get; private set; } = new Touch[0];

        /// <summary>
        /// True only in the frame of the press.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        /// <summary>
        /// Presses a key for the next frame.
        /// </summary>
        public static void QueueKey(KeyCode key)
        {
            queuedKeys.Add(key);
        }

        /// <summary>
        /// Puts a touch on the screen for the next frame.
        /// </summary>
        public static void QueueTouch(Touch touch)
        {
            queuedTouches.Add(touch);
        }

        internal static void BeginFrame()
        {
            keysDown = new HashSet<KeyCode>(queuedKeys);
            touches = queuedTouches.ToArray();
            queuedKeys.Clear();
            queuedTouches.Clear();
        }

        internal static void Clear()
        {
            queuedKeys.Clear();
            queuedTouches.Clear();
            BeginFrame();
        }
    }

    public static class Screen
    {
        public static int width = 1080;
    }

    public static class Application
    {
        private static string persistentPath = Setting("UNITY_PERSISTENT_DATA_PATH",
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity-stand-in"));

        public static string dataPath = Setting("UNITY_DATA_PATH", Path.Combine(Directory.GetCurrentDirectory(), "Assets"));

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        /// <summary>
        /// The folder is made when it is missing.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(persistentPath);
                return persistentPath;
            }
            set
            {
                persistentPath = value;
            }
        }

        private static string Setting(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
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
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }

    public static class SceneManager
    {
        internal static string pendingScene;
        internal static Scene activeScene;

        /// <summary>
        /// The scene is built at the start of the next frame, after every object that is not kept
        /// is destroyed.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (!EngineHost.HasScene(sceneName))
            {
                throw new ArgumentException("Scene '" + sceneName + "' is not registered");
            }
            pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return activeScene;
        }
    }
}
