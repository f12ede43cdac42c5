// Stand-in for Unity's physics: collider shapes, raycasts and linecasts against them, trigger enter/exit messages, a plain character controller.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		private static List<Collider[]> touching = new List<Collider[]>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Cast(origin, direction.normalized, maxDistance, layerMask, null, true, out hitInfo);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			Vector3 line = end - start;
			return Cast(start, line.normalized, line.magnitude, layerMask, null, true, out hitInfo);
		}

		/// <summary>Nearest hit on the colliders of the masked layers (triggers too, as Unity's queries by default), skipping those under ignore.</summary>
		internal static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, Transform ignore, bool hitTriggers, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach(Collider c in LiveColliders())
			{
				if((c.isTrigger && !hitTriggers) || (layerMask & (1 << c.gameObject.layer)) == 0 || (ignore != null && c.transform.IsChildOf(ignore))) continue;
				float distance;
				Vector3 normal;
				if(c.Cast(origin, direction, out distance, out normal) && distance <= maxDistance)
				{
					maxDistance = distance;
					hitInfo.point = origin + direction * distance;
					hitInfo.normal = normal;
					hitInfo.collider = c;
					found = true;
				}
			}
			return found;
		}

		private static List<Collider> LiveColliders()
		{
			List<Collider> live = new List<Collider>();
			foreach(GameObject go in GameObject.all)
			{
				if(!go.activeInHierarchy) continue;
				foreach(Collider c in go.GetComponents<Collider>())
				{
					if(c.enabled) live.Add(c);
				}
			}
			return live;
		}

		/// <summary>Once a frame: OnTriggerEnter/OnTriggerExit to both objects of each pair, one a trigger, whose bounds start or stop overlapping.</summary>
		internal static void EngineStep()
		{
			List<Collider> live = LiveColliders();
			Vector3[] min = new Vector3[live.Count];
			Vector3[] max = new Vector3[live.Count];
			for(int i = 0; i < live.Count; i++) live[i].Extent(out min[i], out max[i]);
			List<Collider[]> now = new List<Collider[]>();
			for(int i = 0; i < live.Count; i++)
			{
				for(int j = i + 1; j < live.Count; j++)
				{
					// Here any overlapping pair with a trigger counts, unlike Unity, which also
					// needs a Rigidbody or CharacterController on one of the two. Shapes are
					// compared only by their bounds boxes, and only enter and exit messages are
					// sent, never Unity's OnTriggerStay.
					if((live[i].isTrigger || live[j].isTrigger) && live[i].gameObject != live[j].gameObject
						&& min[i].x < max[j].x && min[j].x < max[i].x && min[i].y < max[j].y && min[j].y < max[i].y && min[i].z < max[j].z && min[j].z < max[i].z)
					{
						now.Add(new Collider[] { live[i], live[j] });
					}
				}
			}
			List<Collider[]> before = touching;
			touching = now;
			foreach(Collider[] pair in before)
			{
				if(IndexOf(now, pair) < 0) Send("OnTriggerExit", pair);
			}
			foreach(Collider[] pair in now)
			{
				if(IndexOf(before, pair) < 0) Send("OnTriggerEnter", pair);
			}
		}

		private static int IndexOf(List<Collider[]> pairs, Collider[] pair)
		{
			return pairs.FindIndex(p => (ReferenceEquals(p[0], pair[0]) && ReferenceEquals(p[1], pair[1])) || (ReferenceEquals(p[0], pair[1]) && ReferenceEquals(p[1], pair[0])));
		}

		private static void Send(string message, Collider[] pair)
		{
			pair[0].gameObject.SendMessage(message, pair[1], SendMessageOptions.DontRequireReceiver);
			pair[1].gameObject.SendMessage(message, pair[0], SendMessageOptions.DontRequireReceiver);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Collider collider { get; internal set; }
	}

	public struct LayerMask
	{
		private int m_Mask;

		public int value
		{
			get { return m_Mask; }
		}

		public static implicit operator int(LayerMask mask)
		{
			return mask.m_Mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask;
			mask.m_Mask = intVal;
			return mask;
		}
	}

	/// <summary>A shape in the world: its box of bounds and where a ray enters it (a ray starting inside misses it, as in Unity).</summary>
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Bounds bounds
		{
			get
			{
				Vector3 min, max;
				Extent(out min, out max);
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}

		internal abstract void Extent(out Vector3 min, out Vector3 max);

		internal abstract bool Cast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal);

		internal Vector3 Scale()
		{
			Vector3 s = transform.lossyScale;
			return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
		}

		internal static void RoundExtent(Vector3 a, Vector3 b, float r, out Vector3 min, out Vector3 max)
		{
			min = new Vector3(Math.Min(a.x, b.x) - r, Math.Min(a.y, b.y) - r, Math.Min(a.z, b.z) - r);
			max = new Vector3(Math.Max(a.x, b.x) + r, Math.Max(a.y, b.y) + r, Math.Max(a.z, b.z) + r);
		}

		/// <summary>Ray against the capsule a-b of radius r (a sphere when a equals b): the nearer of its body and end spheres.</summary>
		internal static bool RoundCast(Vector3 o, Vector3 d, Vector3 a, Vector3 b, float r, out float distance, out Vector3 normal)
		{
			distance = float.PositiveInfinity;
			normal = Vector3.zero;
			Vector3 ab = b - a;
			float length = ab.magnitude;
			Vector3 n = length > 0f ? ab / length : Vector3.zero;
			float along = Math.Min(Math.Max(Vector3.Dot(o - a, n), 0f), length);
			if((o - (a + n * along)).sqrMagnitude <= r * r) return false;
			foreach(Vector3 end in new Vector3[] { a, b })
			{
				Vector3 oc = o - end;
				float half = Vector3.Dot(oc, d);
				float h = half * half - (oc.sqrMagnitude - r * r);
				float t = -half - (float)Math.Sqrt(h);
				if(h >= 0f && t >= 0f && t < distance)
				{
					distance = t;
					normal = (o + d * t - end) / r;
				}
			}
			Vector3 dp = d - n * Vector3.Dot(d, n);
			Vector3 op = (o - a) - n * Vector3.Dot(o - a, n);
			float qa = dp.sqrMagnitude;
			float qb = Vector3.Dot(op, dp);
			float qh = qb * qb - qa * (op.sqrMagnitude - r * r);
			if(length > 0f && qa > 1e-12f && qh >= 0f)
			{
				float t = (-qb - (float)Math.Sqrt(qh)) / qa;
				Vector3 p = o + d * t;
				float y = Vector3.Dot(p - a, n);
				if(t >= 0f && t < distance && y >= 0f && y <= length)
				{
					distance = t;
					normal = (p - (a + n * y)) / r;
				}
			}
			return !float.IsPositiveInfinity(distance);
		}
	}

	/// <summary>A box; its bounds hold the rotated box, and rays meet those bounds.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override void Extent(out Vector3 min, out Vector3 max)
		{
			Vector3 half = Vector3.Scale(Scale(), size) * 0.5f;
			Quaternion rotation = transform.rotation;
			Vector3 ex = rotation * new Vector3(half.x, 0f, 0f), ey = rotation * new Vector3(0f, half.y, 0f), ez = rotation * new Vector3(0f, 0f, half.z);
			Vector3 extents = new Vector3(Math.Abs(ex.x) + Math.Abs(ey.x) + Math.Abs(ez.x), Math.Abs(ex.y) + Math.Abs(ey.y) + Math.Abs(ez.y), Math.Abs(ex.z) + Math.Abs(ey.z) + Math.Abs(ez.z));
			Vector3 c = transform.TransformPoint(center);
			min = c - extents;
			max = c + extents;
		}

		internal override bool Cast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
		{
			Vector3 min, max;
			Extent(out min, out max);
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			for(int i = 0; i < 3; i++)
			{
				if(d[i] == 0f)
				{
					if(o[i] < lo[i] || o[i] > hi[i]) far = float.NegativeInfinity;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if(Math.Min(t1, t2) > near)
				{
					near = Math.Min(t1, t2);
					axis = i;
				}
				far = Math.Min(far, Math.Max(t1, t2));
			}
			float[] n = new float[3];
			n[axis] = d[axis] > 0f ? -1f : 1f;
			normal = new Vector3(n[0], n[1], n[2]);
			distance = near;
			return near >= 0f && near <= far;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override void Extent(out Vector3 min, out Vector3 max)
		{
			Vector3 s = Scale();
			Vector3 c = transform.TransformPoint(center);
			RoundExtent(c, c, radius * Math.Max(s.x, Math.Max(s.y, s.z)), out min, out max);
		}

		internal override bool Cast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
		{
			Vector3 s = Scale();
			Vector3 c = transform.TransformPoint(center);
			return RoundCast(origin, direction, c, c, radius * Math.Max(s.x, Math.Max(s.y, s.z)), out distance, out normal);
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		/// <summary>The segment a-b and radius r of the capsule along local axis direction (0 x, 1 y, 2 z).</summary>
		private void Capsule(out Vector3 a, out Vector3 b, out float r)
		{
			Vector3 s = Scale();
			Vector3 axis = direction == 0 ? Vector3.right : direction == 1 ? Vector3.up : Vector3.forward;
			float along = direction == 0 ? s.x : direction == 1 ? s.y : s.z;
			r = radius * (direction == 0 ? Math.Max(s.y, s.z) : direction == 1 ? Math.Max(s.x, s.z) : Math.Max(s.x, s.y));
			Vector3 half = transform.rotation * axis * Math.Max(height * along * 0.5f - r, 0f);
			Vector3 c = transform.TransformPoint(center);
			a = c - half;
			b = c + half;
		}

		internal override void Extent(out Vector3 min, out Vector3 max)
		{
			Vector3 a, b;
			float r;
			Capsule(out a, out b, out r);
			RoundExtent(a, b, r, out min, out max);
		}

		internal override bool Cast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
		{
			Vector3 a, b;
			float r;
			Capsule(out a, out b, out r);
			return RoundCast(origin, direction, a, b, r, out distance, out normal);
		}
	}

	/// <summary>
	/// An upright capsule collider standing on its transform's position. Move slides the object without walls; it lands on the
	/// first solid collider below (within a step), else on the ground plane y = 0, and is grounded when it moved down onto it.
	/// </summary>
	public class CharacterController : CapsuleCollider
	{
		[SerializeField] private float stepOffset = 0.3f;
		private bool grounded;

		public CharacterController()
		{
			center = new Vector3(0f, 1f, 0f);
		}

		public bool isGrounded
		{
			get { return grounded; }
		}

		public void Move(Vector3 motion)
		{
			Vector3 from = transform.position;
			Vector3 to = from + motion;
			float feet = Scale().y * (center.y - height * 0.5f);
			RaycastHit hit;
			float ground = Physics.Cast(new Vector3(to.x, Math.Max(from.y, to.y) + feet + stepOffset, to.z), -Vector3.up, float.PositiveInfinity, -1, transform, false, out hit) ? hit.point.y : 0f;
			grounded = false;
			if(to.y + feet <= ground)
			{
				to.y = ground - feet;
				grounded = motion.y < 0f;
			}
			transform.position = to;
		}
	}

	/// <summary>A body with no simulation: forces on it move nothing.</summary>
	public class Rigidbody : Component
	{
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
		}
	}
}
