// A stand-in of the Unity engine: plain physics, moved by the Engine's frame.
namespace UnityEngine {
	/// <summary>
	/// No gravity acts here, unlike a default Unity Rigidbody.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		bool kinematic;
		public float mass = 1f;
		internal Vector3 force, torque;

		// a kinematic body is moved by hand alone, and has no velocity of its own
		public bool isKinematic {
			get { return kinematic; }
			set {
				kinematic = value;
				if (value) {
					velocity = angularVelocity = Vector3.zero;
				}
			}
		}

		public void AddForce(Vector3 force) { this.force += force; }
		public void AddTorque(Vector3 torque) { this.torque += torque; }
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public class Collision {
		public Vector3 relativeVelocity;
	}

	public class ParticleEmitter : Component {
		public bool emit = true;
	}
}
