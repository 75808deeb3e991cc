// Stands in for the Unity engine: colliders, rigid bodies, joints and ray casts. There is no physics
// simulation: the components keep their values and a ray hits nothing.
namespace UnityEngine
{
	public class Collider : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}
	}

	public class BoxCollider : Collider
	{
		public BoxCollider()
		{
			size = Vector3.one;
		}

		public Vector3 size { get; set; }
	}

	public class SphereCollider : Collider
	{
		public SphereCollider()
		{
			radius = 0.5f;
		}

		public float radius { get; set; }
		public Vector3 center { get; set; }
	}

	public class CapsuleCollider : Collider
	{
		public CapsuleCollider()
		{
			radius = 0.5f;
		}

		public float radius { get; set; }
		public Vector3 center { get; set; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public float drag { get; set; }

		// Only a force's effect on velocity is kept (mass 1, ForceMode.Force over one frame).
		public void AddForce(Vector3 force)
		{
			velocity = velocity + force * Time.deltaTime;
		}
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody { get; set; }
		public Vector3 connectedAnchor { get; set; }
	}

	public class SpringJoint : Joint
	{
		public float spring { get; set; }
		public float damper { get; set; }
		public float maxDistance { get; set; }
	}

	public static class Physics
	{
		// No simulation, so there is no contact to ignore.
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}
}
