// A plain stand-in for the Unity engine, not the engine: bodies keep what is set, colliders are boxes, and no solver runs.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1;

        public Vector3 position => transform.position;
        public Quaternion rotation => transform.rotation;

        /// <summary>
        /// Velocity changes at once here, while Unity applies the force to the body during the next
        /// physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;
        public void MovePosition(Vector3 position) => transform.position = position;
        public void MoveRotation(Quaternion rotation) => transform.rotation = rotation;
    }

    // A box at its transform's position, sized by its localScale.
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal float Low(int axis) => transform.position[axis] - transform.localScale[axis] / 2;
        internal float High(int axis) => transform.position[axis] + transform.localScale[axis] / 2;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Host.Active<Collider>().Where(c => c.enabled).ToList();

        // The nearest box along the ray within maxDistance; a box that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float best = maxDistance;
            foreach (Collider c in Colliders())
            {
                float near = 0, far = float.MaxValue;
                bool inside = true;
                for (int k = 0; k < 3; k++)
                {
                    float low = c.Low(k), high = c.High(k);
                    bool inSlab = origin[k] >= low && origin[k] <= high;
                    inside &= inSlab;
                    if (direction[k] == 0)
                    {
                        near = inSlab ? near : float.MaxValue;
                        continue;
                    }
                    float t1 = (low - origin[k]) / direction[k], t2 = (high - origin[k]) / direction[k];
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (!inside && near <= far && near <= best)
                {
                    best = near;
                    hitInfo.transform = c.transform;
                }
            }
            return hitInfo.transform;
        }

        // One physics step: pairs that begin to touch get OnTriggerEnter or OnCollisionEnter on both objects.
        internal static void Step()
        {
            List<Collider> all = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    if (Enumerable.Range(0, 3).All(k => all[i].Low(k) <= all[j].High(k) && all[j].Low(k) <= all[i].High(k)))
                    {
                        now.Add((all[i], all[j]));
                    }
                }
            }
            (Collider, Collider)[] entered = now.Except(touching).ToArray();
            touching = now;
            foreach ((Collider a, Collider b) in entered)
            {
                // Every newly overlapping pair gets these messages even when neither object has a
                // Rigidbody, unlike Unity, which sends them only when at least one of the two has
                // one.
                bool trigger = a.isTrigger || b.isTrigger;
                Send(a, b, trigger);
                Send(b, a, trigger);
            }
        }

        static void Send(Collider to, Collider other, bool trigger)
        {
            foreach (MonoBehaviour m in to.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (trigger)
                {
                    m.Send("OnTriggerEnter", other);
                }
                else
                {
                    m.Send("OnCollisionEnter", new Collision { collider = other });
                }
            }
        }
    }
}
