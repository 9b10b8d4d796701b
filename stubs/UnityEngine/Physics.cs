// Stand-in for the Unity 4.6 engine's physics, plain: wheels push a rigidbody along +z, boxes are
// axis-aligned and only report their overlaps, rays meet boxes. No gravity, no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public float mass = 1;
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal Vector3 min { get { return transform.position + center - size * 0.5f; } }
		internal Vector3 max { get { return transform.position + center + size * 0.5f; } }
	}

	public class WheelCollider : Collider {
		/// <summary>
		/// steerAngle is never read by Step, so it turns nothing here, unlike Unity, whose wheels
		/// steer the body by it.
		/// </summary>
		public float motorTorque, brakeTorque, steerAngle;
		public float radius = 0.5f;
		public float rpm { get; internal set; }
	}

	public struct ContactPoint {
		public Collider otherCollider;
	}

	public class Collision {
		public ContactPoint[] contacts;
	}

	public struct RaycastHit {
		public Transform transform;
		public Vector3 point;
	}

	public static class Physics {
		internal static HashSet<Tuple<BoxCollider, BoxCollider>> touching = new HashSet<Tuple<BoxCollider, BoxCollider>>();

		static List<T> Live<T>() where T : Component {
			return Host.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
		}

		static bool Within(Transform t, Transform body) {
			for (; t != null; t = t.parent)
				if (t == body)
					return true;
			return false;
		}

		static float Axis(Vector3 v, int i) { return (i == 0) ? v.x : (i == 1) ? v.y : v.z; }

		internal static void Step() {
			float dt = Time.deltaTime;
			List<BoxCollider> boxes = Live<BoxCollider>();
			HashSet<Tuple<BoxCollider, BoxCollider>> now = new HashSet<Tuple<BoxCollider, BoxCollider>>();
			foreach (Rigidbody body in Live<Rigidbody>()) {
				List<WheelCollider> wheels = Live<WheelCollider>().Where(w => Within(w.transform, body.transform)).ToList();
				if (wheels.Count > 0) {
					float torque = wheels.Sum(w => w.motorTorque) - wheels.Sum(w => w.brakeTorque);
					float speed = body.velocity.z + torque / (wheels[0].radius * body.mass) * dt;
					// A brake stops the body but never drives it backwards.
					body.velocity.z = (torque < 0 && speed < 0) ? Math.Min(body.velocity.z, 0) : speed;
					foreach (WheelCollider wheel in wheels)
						wheel.rpm = body.velocity.z / (2 * (float)Math.PI * wheel.radius) * 60;
				}
				body.transform.position += body.velocity * dt;
				foreach (BoxCollider mine in boxes.Where(b => Within(b.transform, body.transform)))
					foreach (BoxCollider other in boxes.Where(b => !Within(b.transform, body.transform) && Overlap(mine, b))) {
						Tuple<BoxCollider, BoxCollider> pair = Tuple.Create(mine, other);
						now.Add(pair);
						if (touching.Contains(pair))
							continue;
						if (mine.isTrigger || other.isTrigger) {
							Send(mine.gameObject, "OnTriggerEnter", other);
							Send(other.gameObject, "OnTriggerEnter", mine);
						} else
							Send(body.gameObject, "OnCollisionEnter", Contact(other));
					}
			}
			// Trigger pairs that part send nothing here, where Unity calls OnTriggerExit; only
			// solid pairs get OnCollisionExit.
			foreach (Tuple<BoxCollider, BoxCollider> pair in touching.Where(p => !now.Contains(p) && !p.Item1.isTrigger && !p.Item2.isTrigger))
				Send(Body(pair.Item1), "OnCollisionExit", Contact(pair.Item2));
			touching = now;
		}

		static Collision Contact(Collider other) {
			return new Collision { contacts = new[] { new ContactPoint { otherCollider = other } } };
		}

		static GameObject Body(BoxCollider box) {
			Transform t = box.transform;
			while (t.GetComponent<Rigidbody>() == null)
				t = t.parent;
			return t.gameObject;
		}

		static void Send(GameObject target, string message, object argument) {
			foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
				if (behaviour.live)
					behaviour.Call(message, argument);
		}

		static bool Overlap(BoxCollider a, BoxCollider b) {
			for (int i = 0; i < 3; i++)
				if (Axis(a.max, i) <= Axis(b.min, i) || Axis(b.max, i) <= Axis(a.min, i))
					return false;
			return true;
		}

		// The nearest box that the ray meets within its length; boxes that hold the origin are skipped.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			float nearest = distance;
			Vector3 d = direction * (1 / direction.magnitude);
			foreach (BoxCollider box in Live<BoxCollider>()) {
				float enter = 0, exit = float.MaxValue;
				bool inside = true;
				for (int i = 0; i < 3; i++) {
					float o = Axis(origin, i), lo = Axis(box.min, i), hi = Axis(box.max, i), v = Axis(d, i);
					inside &= o >= lo && o <= hi;
					if (v == 0) {
						if (o < lo || o > hi)
							exit = -1;
						continue;
					}
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (!inside && enter <= exit && enter <= nearest) {
					nearest = enter;
					hitInfo = new RaycastHit { transform = box.transform, point = origin + d * enter };
				}
			}
			return hitInfo.transform != null;
		}
	}
}
