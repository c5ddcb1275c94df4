// Stand-in for the Unity engine's physics: velocities move rigidbodies, and spheres that come into contact
// get OnTriggerEnter or OnCollisionEnter, once per new contact.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Rigidbody : Component {
        public Vector3 velocity;
    }

    public class Collider : Behaviour {
        public bool isTrigger;
    }

    public class SphereCollider : Collider {
        public float radius = 0.5f;
    }

    public class Collision {
        public Vector3 relativeVelocity;
    }

    static class Physics {
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Step() {
            foreach (Rigidbody body in Object.FindObjectsOfType(typeof(Rigidbody))) {
                // Velocity alone moves bodies here, with no gravity, drag or mass, unlike Unity.
                body.transform.position += body.velocity * Time.deltaTime;
            }
            SphereCollider[] spheres = Object.FindObjectsOfType(typeof(SphereCollider)).Cast<SphereCollider>().Where(c => c.enabled).ToArray();
            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < spheres.Length; i++) {
                for (int j = i + 1; j < spheres.Length; j++) {
                    SphereCollider a = spheres[i], b = spheres[j];
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    touching.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    // Messages go out here even when neither sphere has a Rigidbody, which Unity
                    // requires, and exit and stay messages are never sent.
                    if (a.isTrigger || b.isTrigger) {
                        SendAll(a, "OnTriggerEnter", b);
                        SendAll(b, "OnTriggerEnter", a);
                    } else {
                        Vector3 relative = Velocity(a) - Velocity(b);
                        SendAll(a, "OnCollisionEnter", new Collision { relativeVelocity = relative });
                        SendAll(b, "OnCollisionEnter", new Collision { relativeVelocity = -relative });
                    }
                }
            }
            contacts = touching;
        }

        static Vector3 Velocity(Collider collider) {
            Rigidbody body = collider.GetComponent<Rigidbody>();
            return body ? body.velocity : Vector3.zero;
        }

        static void SendAll(Collider collider, string message, object argument) {
            foreach (MonoBehaviour behaviour in collider.gameObject.components.OfType<MonoBehaviour>().ToList()) {
                if (behaviour.live) behaviour.Send(message, argument);
            }
        }
    }
}
