// Plain stand-in of the Unity engine: navigation. There is no baked NavMesh; an agent walks straight to its destination.
namespace UnityEngine {

	public struct NavMeshHit {
		public Vector3 position { get; internal set; }
	}

	public static class NavMesh {
		// No NavMesh is baked, so no point is ever found.
		public static bool SamplePosition (Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask) {
			hit = default(NavMeshHit);
			return false;
		}
	}

	public enum NavMeshPathStatus {
		PathComplete = 0,
		PathPartial,
		PathInvalid
	}

	public sealed class NavMeshPath {
		public Vector3[] corners { get; internal set; } = new Vector3[0];
	}

	public class NavMeshAgent : Behaviour {
		public float speed { get; set; } = 3.5f;
		public float acceleration { get; set; } = 8f;
		Vector3 target;
		bool hasDestination;
		bool stopped;

		public Vector3 destination {
			get { return hasDestination ? target : transform.position; }
			set { SetDestination(value); }
		}

		public float remainingDistance {
			get { return hasDestination ? Vector3.Distance(transform.position, target) : 0f; }
		}

		public NavMeshPathStatus pathStatus {
			get { return NavMeshPathStatus.PathComplete; }
		}

		// The straight path: where it stands and where it goes.
		public NavMeshPath path {
			get {
				NavMeshPath p = new NavMeshPath();
				if (hasDestination) {
					p.corners = new Vector3[] { transform.position, target };
				}
				return p;
			}
		}

		// Where the next step takes it.
		public Vector3 nextPosition {
			get { return Moving() ? Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime) : transform.position; }
		}

		public bool SetDestination (Vector3 target) {
			this.target = target;
			hasDestination = true;
			return true;
		}

		public void Resume () {
			stopped = false;
		}

		public void Stop () {
			stopped = true;
		}

		bool Moving () {
			return enabled && hasDestination && !stopped;
		}

		internal override void EngineUpdate () {
			if (Moving()) {
				transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
			}
		}
	}
}
