// Stand-in for the Unity engine's physics, plain: rays and spheres test the enabled colliders' world bounds (a box as
// its axis-aligned bounds, a sphere as a sphere, a capsule as its box), nearest first, with the layer mask; once a
// frame, a trigger collider and another collider that begin or stop overlapping get OnTriggerEnter/OnTriggerExit
// where one of the two has a Rigidbody. No forces, no collision response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		const int AllLayers = ~0;
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			List<RaycastHit> hits = Hits(ray, distance, layerMask);
			hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
			return hits.Count > 0;
		}

		public static RaycastHit[] RaycastAll(Ray ray)
		{
			return Hits(ray, float.PositiveInfinity, AllLayers).ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders(AllLayers))
			{
				Shape s = ShapeOf(c);
				if (s.Distance(position) <= radius)
					found.Add(c);
			}
			return found.ToArray();
		}

		/// <summary>The enabled colliders on active objects of the scene, on a layer of the mask.</summary>
		static List<Collider> Colliders(int layerMask)
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in Scene.objects)
			{
				if (go.m_destroyed || (layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy)
					continue;
				foreach (Component c in go.m_components)
				{
					Collider col = c as Collider;
					if (col != null && !col.m_destroyed && col.enabled)
						found.Add(col);
				}
			}
			return found;
		}

		static List<RaycastHit> Hits(Ray ray, float distance, int layerMask)
		{
			List<KeyValuePair<float, RaycastHit>> hits = new List<KeyValuePair<float, RaycastHit>>();
			foreach (Collider c in Colliders(layerMask))
			{
				float t;
				if (ShapeOf(c).Intersect(ray, out t) && t <= distance)
					hits.Add(new KeyValuePair<float, RaycastHit>(t, new RaycastHit(c, ray.origin + ray.direction * t)));
			}
			hits.Sort((a, b) => a.Key.CompareTo(b.Key));
			return hits.ConvertAll(h => h.Value);
		}

		/// <summary>A collider's world shape: a sphere (center, radius) or an axis-aligned box (min, max).</summary>
		struct Shape
		{
			public bool sphere;
			public Vector3 center, min, max;
			public float radius;

			/// <summary>How far the point lies outside the shape (0 inside).</summary>
			public float Distance(Vector3 p)
			{
				if (sphere)
					return Mathf.Max(0f, (p - center).magnitude - radius);
				Vector3 q = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
				return (p - q).magnitude;
			}

			public bool Overlaps(Shape other)
			{
				if (other.sphere)
					return Distance(other.center) <= other.radius;
				if (sphere)
					return other.Distance(center) <= radius;
				return min.x <= other.max.x && max.x >= other.min.x && min.y <= other.max.y && max.y >= other.min.y
					&& min.z <= other.max.z && max.z >= other.min.z;
			}

			/// <summary>Where along the ray it first meets the shape (0 when it starts inside).</summary>
			public bool Intersect(Ray ray, out float t)
			{
				Vector3 o = ray.origin, d = ray.direction;
				t = 0f;
				if (sphere)
				{
					Vector3 oc = o - center;
					float b = Vector3.Dot(oc, d), c = oc.sqrMagnitude - radius * radius;
					float disc = b * b - c;
					if (disc < 0f)
						return false;
					float root = (float)Math.Sqrt(disc);
					t = -b - root >= 0f ? -b - root : -b + root >= 0f ? 0f : -1f;
					return t >= 0f;
				}
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					float oi = Axis(o, i), di = Axis(d, i), lo = Axis(min, i), hi = Axis(max, i);
					if (Math.Abs(di) < 1e-9f)
					{
						if (oi < lo || oi > hi)
							return false;
						continue;
					}
					float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > far || far < 0f)
					return false;
				t = Math.Max(near, 0f);
				return true;
			}
		}

		static float Axis(Vector3 v, int i)
		{
			return i == 0 ? v.x : i == 1 ? v.y : v.z;
		}

		/// <summary>A point of the object's own space in the world.</summary>
		static Vector3 Point(Transform t, Vector3 local)
		{
			return t.position + t.rotation * Vector3.Scale(t.lossyScale, local);
		}

		static Shape ShapeOf(Collider c)
		{
			Transform t = c.transform;
			Vector3 scale = t.lossyScale;
			float most = Mathf.Max(Math.Abs(scale.x), Mathf.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
			SphereCollider sc = c as SphereCollider;
			if (sc != null)
				return new Shape { sphere = true, center = Point(t, sc.center), radius = sc.radius * most };
			Vector3 center = Vector3.zero, size = Vector3.one;
			BoxCollider box = c as BoxCollider;
			CapsuleCollider capsule = c as CapsuleCollider;
			if (box != null)
			{
				center = box.center;
				size = box.size;
			}
			else if (capsule != null)
			{
				center = capsule.center;
				size = new Vector3(2f * capsule.radius, Mathf.Max(capsule.height, 2f * capsule.radius), 2f * capsule.radius);
			}
			Shape s = new Shape { min = Vector3.one * float.PositiveInfinity, max = Vector3.one * float.NegativeInfinity };
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f));
				Vector3 w = Point(t, corner);
				s.min = new Vector3(Math.Min(s.min.x, w.x), Math.Min(s.min.y, w.y), Math.Min(s.min.z, w.z));
				s.max = new Vector3(Math.Max(s.max.x, w.x), Math.Max(s.max.y, w.y), Math.Max(s.max.z, w.z));
			}
			return s;
		}

		static bool HasRigidbody(Collider c)
		{
			for (Transform t = c.transform; (object)t != null; t = t.m_parent)
				if (t.gameObject.GetComponent<Rigidbody>() != null)
					return true;
			return false;
		}

		/// <summary>The frame's trigger messages: Enter for pairs that began to overlap, Exit for those that stopped.</summary>
		internal static void Simulate()
		{
			List<Collider> all = Colliders(AllLayers);
			List<Shape> shapes = all.ConvertAll(ShapeOf);
			List<bool> bodies = all.ConvertAll(HasRigidbody);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && (bodies[i] || bodies[j]) && all[i].gameObject != all[j].gameObject
						&& shapes[i].Overlaps(shapes[j]))
						now.Add((all[i], all[j]));
			List<(Collider, Collider)> gone = new List<(Collider, Collider)>();
			foreach ((Collider, Collider) pair in touching)
				if (!now.Contains(pair))
					gone.Add(pair);
			foreach ((Collider, Collider) pair in gone)
			{
				touching.Remove(pair);
				if (all.Contains(pair.Item1) && all.Contains(pair.Item2))
					Tell(pair, "OnTriggerExit");
			}
			foreach ((Collider, Collider) pair in now)
				if (touching.Add(pair))
					Tell(pair, "OnTriggerEnter");
		}

		static void Tell((Collider, Collider) pair, string message)
		{
			Send(pair.Item1, message, pair.Item2);
			Send(pair.Item2, message, pair.Item1);
		}

		static void Send(Collider to, string message, Collider other)
		{
			if (to.m_destroyed || other.m_destroyed)
				return;
			foreach (Component c in to.gameObject.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_destroyed)
					Scene.Call(mb, message, true, other);
			}
		}

		internal static void Reset()
		{
			touching.Clear();
		}
	}
}
