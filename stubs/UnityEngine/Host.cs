// The host's part of this plain stand-in for the Unity engine: it registers scenes by build index, holds keys,
// sets serialized fields as a scene's loading does, and steps one frame at a fixed game time.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float step = 1f / 60;
        public static readonly Dictionary<int, System.Action> scenes = new Dictionary<int, System.Action>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool quit;

        internal static int frame, activeScene = -1, pendingScene = -1;
        internal static bool loaded;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();

        // Pairs of a field's name and its value, private [SerializeField] fields included.
        public static void Set(Object target, params object[] namesAndValues)
        {
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                target.GetType().GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .SetValue(target, namesAndValues[i + 1]);
            }
        }

        /// <summary>
        /// FixedUpdate runs exactly once per frame here, whereas Unity runs it zero or more times
        /// per frame to follow real time. OnEnable and LateUpdate are never sent.
        /// </summary>
        public static void Step()
        {
            frame++;
            keysDown.Clear();
            keysDown.UnionWith(keys.Except(keysBefore));
            keysBefore.Clear();
            keysBefore.UnionWith(keys);

            foreach (MonoBehaviour b in Running().Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (MonoBehaviour b in Running())
            {
                b.Send("FixedUpdate");
            }
            Physics.Step();
            foreach (MonoBehaviour b in Running())
            {
                b.Send("Update");
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.Ready())
                {
                    c.Next();
                }
            }
            coroutines.RemoveAll(c => c.done);

            if (pendingScene >= 0)
            {
                Load();
            }
        }

        // The components of the active objects, read as the caller goes, so a change made on the way is seen.
        internal static IEnumerable<T> Active<T>() =>
            objects.ToArray().Where(o => o.activeSelf).SelectMany(o => o.components.ToArray()).OfType<T>();

        static IEnumerable<MonoBehaviour> Running() => Active<MonoBehaviour>().Where(b => b.enabled && b.gameObject.activeSelf);

        static void Load()
        {
            foreach (GameObject o in objects)
            {
                foreach (Component c in o.components)
                {
                    if (c is MonoBehaviour b && b.awoken)
                    {
                        b.Send("OnDestroy");
                    }
                    c.destroyed = true;
                }
                o.destroyed = true;
            }
            objects = new List<GameObject>();
            coroutines.Clear();
            loaded = false;
            activeScene = pendingScene;
            pendingScene = -1;

            scenes[activeScene]();
            loaded = true;
            foreach (GameObject o in objects.ToArray())
            {
                if (o.activeSelf)
                {
                    o.Awake();
                }
            }
        }
    }
}
