// A plain stand-in for the Unity engine, not the engine: objects, components, the scripts' messages and coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, an Object that is null or destroyed tests false and equals null.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? (object)a == b : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only runs the constructor; Unity's CreateInstance also sends Awake and OnEnable to the
        /// new asset.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;

        /// <summary>
        /// Adding a script to an active object sends no Awake here, unlike Unity; the Awake waits
        /// for Host.Load or SetActive(true).
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && Host.loaded)
            {
                Awake();
            }
        }

        internal void Awake()
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour b && !b.awoken)
                {
                    b.awoken = true;
                    b.Send("Awake");
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() where T : Component => gameObject.components.OfType<T>().FirstOrDefault();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        /// <summary>
        /// The coroutine lives in the host's list, so deactivating its object doesn't stop it as
        /// Unity would; only a scene load clears it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine };
            c.Next();
            Host.coroutines.Add(c);
            return c;
        }

        // The engine's messages are the scripts' own methods, found by name.
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public Transform parent;

        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>
        /// Only stores the parent; the child's position doesn't follow it as it would in Unity.
        /// </summary>
        public void SetParent(Transform parent) => this.parent = parent;

        // Turns forward toward the point, keeping world up: pitch about x, then yaw about y.
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            float pitch = -System.MathF.Asin(d.y / System.MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z));
            rotation = Quaternion.Euler(new Vector3(pitch, System.MathF.Atan2(d.x, d.z), 0) * (180 / Mathf.PI));
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Task task;
    }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal bool done;
        int frame;
        float until;

        internal bool Ready() => routine.Current switch
        {
            WaitForSeconds _ => Time.time >= until,
            Coroutine c => c.done,
            AsyncOperation o => o.task.IsCompleted,
            _ => Host.frame > frame,
        };

        internal void Next()
        {
            done = !routine.MoveNext();
            frame = Host.frame;
            if (routine.Current is WaitForSeconds w)
            {
                until = Time.time + w.seconds;
            }
        }
    }
}
