// Plain stand-in of the Unity engine: rays, bounds, colliders, rigidbodies and the raycast over box colliders.

namespace UnityEngine {

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit {
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
	}

	public struct Bounds {
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }

		public Bounds (Vector3 center, Vector3 size) {
			this.center = center;
			this.size = size;
		}

		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public bool Contains (Vector3 p) {
			Vector3 a = min, b = max;
			return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
		}
	}

	public static class Physics {

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) {
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
		}

		// The nearest enabled collider of an active object that the ray enters within maxDistance.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) {
			hitInfo = default(RaycastHit);
			Vector3 d = direction.normalized;
			if (d.magnitude == 0f) {
				return false;
			}
			bool found = false;
			foreach (GameObject go in Host.SceneObjects()) {
				if (!go.activeInHierarchy) {
					continue;
				}
				foreach (Collider c in go.GetComponents<Collider>()) {
					float t;
					if (c.enabled && Enters(origin, d, c.bounds, out t) && t <= maxDistance && (!found || t < hitInfo.distance)) {
						found = true;
						hitInfo.point = origin + d * t;
						hitInfo.distance = t;
						hitInfo.collider = c;
					}
				}
			}
			return found;
		}

		// Slab test: the distance at which the ray enters the box; a box holding the origin is not entered.
		static bool Enters (Vector3 o, Vector3 d, Bounds b, out float enter) {
			enter = float.NegativeInfinity;
			float exit = float.PositiveInfinity;
			Vector3 lo = b.min, hi = b.max;
			return Slab(o.x, d.x, lo.x, hi.x, ref enter, ref exit) && Slab(o.y, d.y, lo.y, hi.y, ref enter, ref exit)
				&& Slab(o.z, d.z, lo.z, hi.z, ref enter, ref exit) && enter >= 0f && enter <= exit;
		}

		static bool Slab (float o, float d, float lo, float hi, ref float enter, ref float exit) {
			if (d == 0f) {
				return o >= lo && o <= hi;
			}
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			enter = System.Math.Max(enter, System.Math.Min(t1, t2));
			exit = System.Math.Min(exit, System.Math.Max(t1, t2));
			return true;
		}
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger;

		public virtual Bounds bounds {
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// Axis-aligned: rotation is not taken into account.
		public override Bounds bounds {
			get { return new Bounds(transform.position + center, Vector3.Scale(size, transform.lossyScale)); }
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic { get; set; }
		// The sum of every AddForce so far.
		public Vector3 force { get; private set; }

		/// <summary>
		/// The force only adds to the total here and moves nothing, unlike Unity, which applies it
		/// to the body in the physics step.
		/// </summary>
		public void AddForce (float x, float y, float z) {
			force = force + new Vector3(x, y, z);
		}
	}

	public class Camera : Behaviour {
	}
}
