// Stand-in for UnityEngine.Collider, BoxCollider and SphereCollider: shapes for triggers and raycasts.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		/// <summary>A plain Collider has no shape.</summary>
		internal virtual bool Contains(Vector3 p) => false;

		/// <summary>Distance along the (unit) ray to where it enters the shape, or -1.</summary>
		internal virtual float Enter(Vector3 origin, Vector3 dir) => -1;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		Vector3 Local(Vector3 p) => transform.InverseTransformPoint(p) - center;

		internal override bool Contains(Vector3 p)
		{
			Vector3 l = Local(p);
			return Math.Abs(l.x) <= size.x / 2 && Math.Abs(l.y) <= size.y / 2 && Math.Abs(l.z) <= size.z / 2;
		}

		internal override float Enter(Vector3 origin, Vector3 dir)
		{
			Vector3 o = Local(origin), d = Local(origin + dir) - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
				float h = (i == 0 ? size.x : i == 1 ? size.y : size.z) / 2;
				if (Math.Abs(di) < 1e-9f)
				{
					if (Math.Abs(oi) > h) return -1;
					continue;
				}
				float a = (-h - oi) / di, b = (h - oi) / di;
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far && near >= 0 ? near : -1;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}

		internal override bool Contains(Vector3 p) => (p - transform.TransformPoint(center)).sqrMagnitude <= WorldRadius * WorldRadius;

		internal override float Enter(Vector3 origin, Vector3 dir)
		{
			Vector3 m = origin - transform.TransformPoint(center);
			float r = WorldRadius, b = Vector3.Dot(m, dir), c = m.sqrMagnitude - r * r;
			if (c <= 0) return -1;
			float disc = b * b - c;
			return disc < 0 || b > 0 ? -1 : -b - (float)Math.Sqrt(disc);
		}
	}
}
