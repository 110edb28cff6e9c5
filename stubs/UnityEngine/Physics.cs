// Stand-in for UnityEngine.Physics, RaycastHit, Collision and ForceMode: plain physics stepped each fixed step.
// Rigidbodies move by velocity; trigger colliders send OnTriggerEnter(Collider) to a rigidbody's object that
// enters them; an active object named "ground" is a plane at its y that bodies bounce on (OnCollisionEnter).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static readonly HashSet<(Rigidbody, Collider)> inside = new HashSet<(Rigidbody, Collider)>();

		static IEnumerable<T> All<T>() where T : Component =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>());

		internal static void Simulate()
		{
			float dt = Time.fixedDeltaTime;
			GameObject ground = Engine.objects.FirstOrDefault(g => g.name == "ground" && g.activeInHierarchy);
			Collider[] triggers = All<Collider>().Where(c => c.isTrigger && c.enabled).ToArray();
			foreach (Rigidbody rb in All<Rigidbody>().ToArray())
			{
				if (rb.destroyed) continue;
				Transform t = rb.transform;
				if (!rb.isKinematic)
				{
					if (rb.useGravity) rb.velocity += gravity * dt;
					rb.velocity += rb.force * dt;
					t.position += rb.velocity * dt;
				}
				rb.force = Vector3.zero;
				if (ground != null && !rb.isKinematic)
				{
					float floor = ground.transform.position.y + ((rb.gameObject.Find(typeof(SphereCollider)) as SphereCollider)?.radius ?? 0) * t.lossyScale.y;
					if (t.position.y <= floor && rb.velocity.y <= 0)
					{
						t.position = new Vector3(t.position.x, floor, t.position.z);
						rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y < -1 ? -rb.velocity.y * 0.6f : 0, rb.velocity.z);
						if (!rb.grounded) rb.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = ground });
						rb.grounded = true;
					}
					else if (t.position.y > floor + 0.01f) rb.grounded = false;
				}
				foreach (Collider c in triggers)
				{
					if (c.destroyed || c.gameObject == rb.gameObject) continue;
					bool now = c.Contains(t.position);
					if (now && inside.Add((rb, c))) rb.gameObject.SendMessage("OnTriggerEnter", c);
					else if (!now) inside.Remove((rb, c));
				}
			}
		}

		/// <summary>The nearest collider the ray enters within maxDistance (a ray starting inside one passes it).</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in All<Collider>().Where(c => c.enabled))
			{
				float d = c.Enter(origin, direction);
				if (d >= 0 && d <= best)
				{
					best = d;
					hitInfo = new RaycastHit { collider = c, distance = d, point = origin + direction * d };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;

		public Transform transform => collider?.transform;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
		VelocityChange = 2,
		Acceleration = 5,
	}
}
