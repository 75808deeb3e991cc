// Stands in for the Unity engine: colliders, rigid bodies, joints and ray casts. The physics step
// (Physics.Step, each frame after FixedUpdate) only moves rigid bodies by their velocity (no gravity:
// the scenes have no ground) and sends the trigger contacts: two enabled colliders of active objects,
// one of them a trigger and one with a rigid body (on it or a parent), that start to overlap get
// OnTriggerEnter(other), and OnTriggerExit(other) when they part; each message goes to the collider's
// object and to its rigid body's object. Shapes are spheres, capsules along their Y axis and boxes;
// nothing pushes anything apart. A ray cast hits the enabled colliders of active objects on the
// layers of its mask (triggers too, as Unity's default), nearest first; a collider the ray starts
// inside is not hit. A spring joint's body is pulled toward its anchor on the connected body.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool m_Enabled = true;

		// Set by the prefab or scene file, as in Unity's inspector.
		public bool isTrigger;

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
		public Vector3 center { get; set; }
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
			height = 2f;
		}

		public float radius { get; set; }
		public float height { get; set; }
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
		static readonly HashSet<KeyValuePair<Collider, Collider>> s_Ignored = new HashSet<KeyValuePair<Collider, Collider>>();
		static readonly HashSet<KeyValuePair<Collider, Collider>> s_Touching = new HashSet<KeyValuePair<Collider, Collider>>();

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			if (collider1 == null || collider2 == null)
				return;
			if (ignore)
			{
				s_Ignored.Add(Pair(collider1, collider2));
				s_Ignored.Add(Pair(collider2, collider1));
			}
			else
			{
				s_Ignored.Remove(Pair(collider1, collider2));
				s_Ignored.Remove(Pair(collider2, collider1));
			}
		}

		static KeyValuePair<Collider, Collider> Pair(Collider a, Collider b)
		{
			return new KeyValuePair<Collider, Collider>(a, b);
		}

		internal static void Step(IEnumerable<GameObject> roots, float delta)
		{
			List<Rigidbody> bodies = new List<Rigidbody>();
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject root in roots)
				Collect(root, bodies, colliders);

			foreach (Rigidbody body in bodies)
			{
				// A spring joint pulls its body toward its anchor on the connected body: spring times the
				// stretch past maxDistance, the damper slowing what the two move apart.
				SpringJoint joint = body.GetComponent<SpringJoint>();
				if (joint != null && joint.connectedBody != null && joint.spring > 0f)
				{
					Transform other = joint.connectedBody.transform;
					Vector3 stretch = other.position + other.rotation * joint.connectedAnchor - body.transform.position;
					float length = stretch.magnitude;
					if (length > joint.maxDistance)
						body.velocity = body.velocity + stretch * (joint.spring * (length - joint.maxDistance) / length * delta);
					body.velocity = body.velocity - (body.velocity - joint.connectedBody.velocity) * Mathf.Min(1f, joint.damper * delta);
				}
				body.transform.position = body.transform.position + body.velocity * delta;
				if (body.drag > 0f)
					body.velocity = body.velocity * Mathf.Max(0f, 1f - body.drag * delta);
			}

			// Pairs that no longer touch: an exit when both are still there, else forgotten.
			foreach (KeyValuePair<Collider, Collider> pair in new List<KeyValuePair<Collider, Collider>>(s_Touching))
			{
				bool live = colliders.Contains(pair.Key) && colliders.Contains(pair.Value);
				if (live && Overlap(pair.Key, pair.Value))
					continue;
				s_Touching.Remove(pair);
				if (live)
					Contact(pair.Key, pair.Value, "OnTriggerExit");
			}

			for (int i = 0; i < colliders.Count; ++i)
			{
				for (int j = i + 1; j < colliders.Count; ++j)
				{
					Collider a = colliders[i];
					Collider b = colliders[j];
					if (!a.isTrigger && !b.isTrigger)
						continue;
					Rigidbody bodyA = AttachedBody(a);
					Rigidbody bodyB = AttachedBody(b);
					if ((bodyA == null && bodyB == null) || bodyA == bodyB)
						continue;
					if (s_Ignored.Contains(Pair(a, b)) || s_Touching.Contains(Pair(a, b)) || s_Touching.Contains(Pair(b, a)))
						continue;
					if (!Overlap(a, b))
						continue;
					s_Touching.Add(Pair(a, b));
					Contact(a, b, "OnTriggerEnter");
				}
			}
		}

		static void Collect(GameObject go, List<Rigidbody> bodies, List<Collider> colliders)
		{
			if (!go.Live)
				return;
			foreach (Component c in go.m_Components)
			{
				if (c.m_Destroyed)
					continue;
				if (c is Rigidbody)
					bodies.Add((Rigidbody)c);
				else if (c is Collider && ((Collider)c).enabled)
					colliders.Add((Collider)c);
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				Collect(child.m_GameObject, bodies, colliders);
		}

		static Rigidbody AttachedBody(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.m_Parent)
			{
				Rigidbody body = t.m_GameObject.GetComponent<Rigidbody>();
				if (body != null)
					return body;
			}
			return null;
		}

		static void Contact(Collider a, Collider b, string message)
		{
			Send(a, b, message);
			Send(b, a, message);
		}

		static void Send(Collider to, Collider other, string message)
		{
			Messages.Send(to.gameObject, message, other, true, false);
			Rigidbody body = AttachedBody(to);
			if (body != null && body.gameObject != to.gameObject)
				Messages.Send(body.gameObject, message, other, true, false);
		}

		// ---- shapes in world space ----

		static float Scale(Transform t)
		{
			Vector3 s = t.LossyScale;
			return Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
		}

		static Vector3 World(Transform t, Vector3 local)
		{
			Vector3 s = t.LossyScale;
			return t.position + t.rotation * new Vector3(local.x * s.x, local.y * s.y, local.z * s.z);
		}

		// A sphere or capsule as a segment with a radius (a sphere's segment is a point).
		static bool Segment(Collider c, out Vector3 p0, out Vector3 p1, out float radius)
		{
			SphereCollider sphere = c as SphereCollider;
			if (sphere != null)
			{
				p0 = p1 = World(c.transform, sphere.center);
				radius = sphere.radius * Scale(c.transform);
				return true;
			}
			CapsuleCollider capsule = c as CapsuleCollider;
			if (capsule != null)
			{
				float scale = Scale(c.transform);
				radius = capsule.radius * scale;
				float half = Mathf.Max(0f, capsule.height * 0.5f * scale - radius);
				Vector3 center = World(c.transform, capsule.center);
				Vector3 up = c.transform.rotation * Vector3.up;
				p0 = center - up * half;
				p1 = center + up * half;
				return true;
			}
			p0 = p1 = Vector3.zero;
			radius = 0f;
			return false;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 a0, a1, b0, b1;
			float ra, rb;
			bool roundA = Segment(a, out a0, out a1, out ra);
			bool roundB = Segment(b, out b0, out b1, out rb);
			if (roundA && roundB)
				return SegmentDistance(a0, a1, b0, b1) <= ra + rb;
			if (roundA)
				return BoxTouches((BoxCollider)b, a0, a1, ra);
			if (roundB)
				return BoxTouches((BoxCollider)a, b0, b1, rb);
			// Two boxes: the second as the sphere round its corners.
			BoxCollider other = (BoxCollider)b;
			Vector3 s = other.transform.LossyScale;
			Vector3 half = new Vector3(other.size.x * s.x, other.size.y * s.y, other.size.z * s.z) * 0.5f;
			Vector3 c = World(other.transform, other.center);
			return BoxTouches((BoxCollider)a, c, c, half.magnitude);
		}

		// The box against a segment with a radius: the segment's point nearest the box centre.
		static bool BoxTouches(BoxCollider box, Vector3 p0, Vector3 p1, float radius)
		{
			Transform t = box.transform;
			Vector3 center = World(t, box.center);
			Vector3 nearest = NearestOnSegment(p0, p1, center);
			Vector3 local = Quaternion.Inverse(t.rotation) * (nearest - center);
			Vector3 s = t.LossyScale;
			Vector3 half = new Vector3(Mathf.Abs(box.size.x * s.x), Mathf.Abs(box.size.y * s.y), Mathf.Abs(box.size.z * s.z)) * 0.5f;
			Vector3 clamped = new Vector3(Mathf.Clamp(local.x, -half.x, half.x), Mathf.Clamp(local.y, -half.y, half.y), Mathf.Clamp(local.z, -half.z, half.z));
			return (local - clamped).magnitude <= radius;
		}

		static Vector3 NearestOnSegment(Vector3 p0, Vector3 p1, Vector3 point)
		{
			Vector3 d = p1 - p0;
			float length = Vector3.Dot(d, d);
			if (length <= 0f)
				return p0;
			return p0 + d * Mathf.Clamp01(Vector3.Dot(point - p0, d) / length);
		}

		static float SegmentDistance(Vector3 p0, Vector3 p1, Vector3 q0, Vector3 q1)
		{
			Vector3 d1 = p1 - p0;
			Vector3 d2 = q1 - q0;
			Vector3 r = p0 - q0;
			float a = Vector3.Dot(d1, d1);
			float e = Vector3.Dot(d2, d2);
			float f = Vector3.Dot(d2, r);
			float s, t;
			if (a <= 1e-6f && e <= 1e-6f)
				return r.magnitude;
			if (a <= 1e-6f)
			{
				s = 0f;
				t = Mathf.Clamp01(f / e);
			}
			else
			{
				float c = Vector3.Dot(d1, r);
				if (e <= 1e-6f)
				{
					t = 0f;
					s = Mathf.Clamp01(-c / a);
				}
				else
				{
					float b = Vector3.Dot(d1, d2);
					float denom = a * e - b * b;
					s = denom != 0f ? Mathf.Clamp01((b * f - c * e) / denom) : 0f;
					t = (b * s + f) / e;
					if (t < 0f)
					{
						t = 0f;
						s = Mathf.Clamp01(-c / a);
					}
					else if (t > 1f)
					{
						t = 1f;
						s = Mathf.Clamp01((b - c) / a);
					}
				}
			}
			return ((p0 + d1 * s) - (q0 + d2 * t)).magnitude;
		}

		// Every layer but "Ignore Raycast" (2), Unity's Physics.DefaultRaycastLayers.
		const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Raycast(ray.m_Origin, ray.m_Direction, out hitInfo, distance, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Raycast(ray.m_Origin, ray.m_Direction, out hitInfo, distance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.Normalized;
			if (dir == Vector3.zero)
				return false;
			bool hit = false;
			float nearest = distance;
			foreach (GameObject go in Engine.AllSceneObjects())
			{
				if (!go.Live || (layerMask & (1 << go.layer)) == 0)
					continue;
				foreach (Component c in go.m_Components)
				{
					Collider collider = c as Collider;
					if (collider == null || c.m_Destroyed || !collider.enabled)
						continue;
					float t;
					if (!RayHits(collider, origin, dir, out t) || t > nearest)
						continue;
					nearest = t;
					hit = true;
					hitInfo.collider = collider;
					hitInfo.distance = t;
					hitInfo.point = origin + dir * t;
				}
			}
			return hit;
		}

		// Distance along the ray (direction of length 1) to where it enters the collider.
		static bool RayHits(Collider c, Vector3 origin, Vector3 dir, out float t)
		{
			Vector3 p0, p1;
			float radius;
			if (Segment(c, out p0, out p1, out radius))
			{
				t = 0f;
				if ((NearestOnSegment(p0, p1, origin) - origin).magnitude <= radius)
					return false;
				bool hit = false;
				float nearest = float.MaxValue;
				float s;
				// The two end spheres, and the side of the tube between them.
				if (RaySphere(p0, radius, origin, dir, out s) && s < nearest) { nearest = s; hit = true; }
				if (RaySphere(p1, radius, origin, dir, out s) && s < nearest) { nearest = s; hit = true; }
				if (RayTube(p0, p1, radius, origin, dir, out s) && s < nearest) { nearest = s; hit = true; }
				t = nearest;
				return hit;
			}
			return RayBox((BoxCollider)c, origin, dir, out t);
		}

		static bool RaySphere(Vector3 center, float radius, Vector3 origin, Vector3 dir, out float t)
		{
			Vector3 m = origin - center;
			float b = Vector3.Dot(m, dir);
			float c = Vector3.Dot(m, m) - radius * radius;
			float disc = b * b - c;
			t = -b - (float)Math.Sqrt(Math.Max(0f, disc));
			return disc >= 0f && t >= 0f;
		}

		// The side of the cylinder round the segment p0-p1 (ends open).
		static bool RayTube(Vector3 p0, Vector3 p1, float radius, Vector3 origin, Vector3 dir, out float t)
		{
			t = 0f;
			Vector3 axis = p1 - p0;
			float length = axis.magnitude;
			if (length <= 1e-6f)
				return false;
			axis = axis * (1f / length);
			Vector3 m = origin - p0;
			Vector3 d = dir - axis * Vector3.Dot(dir, axis);
			Vector3 o = m - axis * Vector3.Dot(m, axis);
			float a = Vector3.Dot(d, d);
			if (a <= 1e-9f)
				return false;
			float b = Vector3.Dot(o, d);
			float c = Vector3.Dot(o, o) - radius * radius;
			float disc = b * b - a * c;
			if (disc < 0f)
				return false;
			t = (-b - (float)Math.Sqrt(disc)) / a;
			if (t < 0f)
				return false;
			float along = Vector3.Dot(origin + dir * t - p0, axis);
			return along >= 0f && along <= length;
		}

		// The box in its own space (slabs).
		static bool RayBox(BoxCollider box, Vector3 origin, Vector3 dir, out float t)
		{
			Transform tr = box.transform;
			Quaternion inverse = Quaternion.Inverse(tr.rotation);
			Vector3 o = inverse * (origin - World(tr, box.center));
			Vector3 d = inverse * dir;
			Vector3 s = tr.LossyScale;
			float[] half = { Math.Abs(box.size.x * s.x) * 0.5f, Math.Abs(box.size.y * s.y) * 0.5f, Math.Abs(box.size.z * s.z) * 0.5f };
			float[] from = { o.x, o.y, o.z };
			float[] way = { d.x, d.y, d.z };
			float enter = float.MinValue;
			float exit = float.MaxValue;
			bool inside = true;
			for (int i = 0; i < 3; ++i)
			{
				if (Math.Abs(from[i]) > half[i])
					inside = false;
				if (Math.Abs(way[i]) < 1e-9f)
				{
					if (Math.Abs(from[i]) > half[i])
					{
						t = 0f;
						return false;
					}
					continue;
				}
				float t0 = (-half[i] - from[i]) / way[i];
				float t1 = (half[i] - from[i]) / way[i];
				enter = Math.Max(enter, Math.Min(t0, t1));
				exit = Math.Min(exit, Math.Max(t0, t1));
			}
			t = enter;
			return !inside && enter <= exit && enter >= 0f;
		}
	}
}
