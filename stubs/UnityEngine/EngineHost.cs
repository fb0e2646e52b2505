// Stand-in for the Unity engine's player loop: scene loading, the life cycle of the scripts
// (Awake, Start, Update, coroutines), trigger contacts between colliders standing in for the
// physics engine, and end-of-frame destruction. The host program drives it one frame at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Every object alive, in creation order.
        /// </summary>
        public static IEnumerable<GameObject> Objects
        {
            get { return objects.Where(o => !o.destroyed); }
        }

        public static void RegisterScene(string sceneName, Action build)
        {
            sceneBuilders[sceneName] = build;
        }

        public static bool HasScene(string sceneName)
        {
            return sceneBuilders.ContainsKey(sceneName);
        }

        /// <summary>
        /// Destroys every object, kept ones too, and sets time and input back, for a fresh start.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in objects.ToList())
            {
                gameObject.MarkDestroyed();
            }
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            contacts.Clear();
            SceneManager.pendingScene = null;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Input.Clear();
        }

        /// <summary>
        /// Advances one frame of frameTime seconds.
        /// </summary>
        public static void Step(float frameTime)
        {
            if (SceneManager.pendingScene != null)
            {
                LoadPendingScene();
            }
            Input.BeginFrame();
            Time.deltaTime = frameTime * Time.timeScale;
            Time.timeSinceLevelLoad += Time.deltaTime;

            List<MonoBehaviour> waiting;
            while ((waiting = behaviours.Where(b => !b.started && IsLive(b)).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in waiting)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.ToList())
            {
                if (behaviour.started && IsLive(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                // Each coroutine advances one step every frame whatever it yields, so a
                // WaitForSeconds waits one frame here, unlike Unity, which honours the wait.
                if (!coroutine.owner.gameObject.activeInHierarchy || !coroutine.routine.MoveNext())
                {
                    coroutines.Remove(coroutine);
                }
            }
            SendTriggers();
            FlushDestroyed();
        }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour behaviour && !behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
        }

        private static bool IsLive(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        private static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == arguments.Length);
                }
                messages[(type, message)] = method;
            }
            if (method != null)
            {
                try
                {
                    method.Invoke(behaviour, arguments);
                }
                catch (TargetInvocationException e)
                {
                    // An exception from a script leaves Step at once and skips the rest of the
                    // frame, whereas Unity logs it and goes on with the other scripts.
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        /// <summary>
        /// Two active colliders that come to overlap send OnTriggerEnter to the scripts of both
        /// objects, once per entry.
        /// </summary>
        private static void SendTriggers()
        {
            List<Collider> live = colliders.Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy).ToList();
            Vector3[] centres = live.Select(c => c.transform.TransformPoint(c.center)).ToArray();
            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Vector3 distance = centres[i] - centres[j];
                    Vector3 reach = (live[i].size + live[j].size) / 2f;
                    // Any two enabled colliders count, with no Rigidbody or trigger flag needed,
                    // and box sizes are not scaled or rotated. Only OnTriggerEnter is sent,
                    // whereas Unity needs a Rigidbody and also sends Stay and Exit.
                    if (Math.Abs(distance.x) < reach.x && Math.Abs(distance.y) < reach.y && Math.Abs(distance.z) < reach.z)
                    {
                        touching.Add((live[i], live[j]));
                    }
                }
            }
            foreach ((Collider a, Collider b) in touching)
            {
                if (!contacts.Contains((a, b)))
                {
                    SendTrigger(a, b);
                    SendTrigger(b, a);
                }
            }
            contacts = touching;
        }

        private static void SendTrigger(Collider receiver, Collider other)
        {
            if (!receiver.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in receiver.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, "OnTriggerEnter", other);
            }
        }

        private static void FlushDestroyed()
        {
            List<Object> destroying = pendingDestroy.ToList();
            pendingDestroy.Clear();
            foreach (Object obj in destroying)
            {
                if (obj is GameObject gameObject)
                {
                    gameObject.MarkDestroyed();
                }
                else if (obj is Component component)
                {
                    component.destroyed = true;
                    component.gameObject.components.Remove(component);
                }
                else
                {
                    obj.destroyed = true;
                }
            }
            Forget();
        }

        private static void Forget()
        {
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
        }

        private static void LoadPendingScene()
        {
            string sceneName = SceneManager.pendingScene;
            SceneManager.pendingScene = null;
            foreach (GameObject gameObject in objects.ToList())
            {
                if (!gameObject.destroyed && gameObject.transform.parent == null && !gameObject.keptOnLoad)
                {
                    gameObject.MarkDestroyed();
                }
            }
            Forget();
            SceneManager.activeScene = new Scene(sceneName);
            Time.timeSinceLevelLoad = 0f;
            // An unregistered name throws KeyNotFoundException after the old scene's objects are
            // destroyed, whereas Unity logs an error and keeps the current scene.
            sceneBuilders[sceneName]();
        }
    }
}
