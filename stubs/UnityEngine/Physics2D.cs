// Stand-in for the game engine's 2D physics (UnityEngine). No solver: bodies and joints keep their
// values; the host delivers collisions and triggers with the Collision2D or Collider2D it builds.
using System.Collections.Generic;

namespace UnityEngine {
	public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1 }

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1f;
		public bool isKinematic;
		public RigidbodyConstraints2D constraints;
		public float rotation {
			get { return transform.rotation.eulerAngles.z; }
			set { transform.rotation = Quaternion.AngleAxis(value, Vector3.forward); }
		}
		// A force acts over one fixed step.
		public void AddForce(Vector2 force) { velocity = velocity + force * (Player.step / mass); }
		public void MovePosition(Vector2 p) { transform.position = new Vector3(p.x, p.y, transform.position.z); }
	}

	public struct JointMotor2D { public float motorSpeed, maxMotorTorque; }
	public struct JointAngleLimits2D { public float min, max; }

	public class Joint2D : Behaviour { }
	public class FixedJoint2D : Joint2D { }
	public class HingeJoint2D : Joint2D { public JointAngleLimits2D limits; }

	public class WheelJoint2D : Joint2D {
		JointMotor2D _motor;
		public bool useMotor;
		// Setting the motor turns it on, as in the engine.
		public JointMotor2D motor { get { return _motor; } set { _motor = value; useMotor = true; } }
	}

	public class PhysicsMaterial2D : Object { }

	public class Collider2D : Behaviour {
		public PhysicsMaterial2D sharedMaterial;
	}
	public class BoxCollider2D : Collider2D { }

	public class PolygonCollider2D : Collider2D {
		List<Vector2[]> _paths = new List<Vector2[]>();
		public int pathCount {
			get { return _paths.Count; }
			set { while (_paths.Count < value) _paths.Add(new Vector2[0]); _paths.RemoveRange(value, _paths.Count - value); }
		}
		public void SetPath(int index, Vector2[] points) { _paths[index] = points; }
		public Vector2[] GetPath(int index) { return _paths[index]; }
	}

	public struct ContactPoint2D { public Vector2 point, normal; }

	public class Collision2D {
		public GameObject gameObject;
		public Collider2D collider;
		public ContactPoint2D[] contacts;
	}

	public static class Physics2D {
		static HashSet<(Collider2D, Collider2D)> _ignored = new HashSet<(Collider2D, Collider2D)>();
		public static void IgnoreCollision(Collider2D a, Collider2D b) { _ignored.Add((a, b)); _ignored.Add((b, a)); }
		public static bool GetIgnoreCollision(Collider2D a, Collider2D b) { return _ignored.Contains((a, b)); }
	}
}
