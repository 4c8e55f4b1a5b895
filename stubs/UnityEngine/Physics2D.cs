// Stand-in for Unity's 2D physics: not the engine's. Each fixed step a Rigidbody2D moves its object
// by its velocity, and two enabled circle colliders on active objects that start or stop
// overlapping send OnTriggerEnter2D / OnTriggerExit2D to the scripts of both objects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	static class PhysicsWorld
	{
		internal static Dictionary<long, CircleCollider2D[]> touching = new Dictionary<long, CircleCollider2D[]>();

		internal static void Step(float step)
		{
			foreach (Rigidbody2D body in Host.FindAll<Rigidbody2D>())
				body.transform.position += (Vector3)(body.velocity * step);
			List<CircleCollider2D> colliders = Host.FindAll<CircleCollider2D>().Where(c => c.enabled).ToList();
			Dictionary<long, CircleCollider2D[]> now = new Dictionary<long, CircleCollider2D[]>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (Overlap(colliders[i], colliders[j]))
						now[Key(colliders[i], colliders[j])] = new[] { colliders[i], colliders[j] };
			foreach (KeyValuePair<long, CircleCollider2D[]> pair in touching)
				if (!now.ContainsKey(pair.Key))
				{
					Send(pair.Value[0], "OnTriggerExit2D", pair.Value[1]);
					Send(pair.Value[1], "OnTriggerExit2D", pair.Value[0]);
				}
			foreach (KeyValuePair<long, CircleCollider2D[]> pair in now.ToList())
				if (!touching.ContainsKey(pair.Key))
				{
					// A pair whose one side an earlier contact of this step switched off never meets.
					if (!Live(pair.Value[0]) || !Live(pair.Value[1]))
					{
						now.Remove(pair.Key);
						continue;
					}
					Send(pair.Value[0], "OnTriggerEnter2D", pair.Value[1]);
					Send(pair.Value[1], "OnTriggerEnter2D", pair.Value[0]);
				}
			touching = now;
		}

		static long Key(Object a, Object b) { return ((long)a.id << 32) | (uint)b.id; }

		static bool Live(Collider2D c) { return c && c.enabled && c.gameObject.activeInHierarchy; }

		static bool Overlap(CircleCollider2D a, CircleCollider2D b)
		{
			float reach = a.radius * Scale(a) + b.radius * Scale(b);
			return (a.transform.TransformPoint(a.offset) - b.transform.TransformPoint(b.offset)).sqrMagnitude <= reach * reach;
		}

		static float Scale(Component c)
		{
			Vector3 s = c.transform.lossyScale;
			return Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
		}

		static void Send(Collider2D to, string message, Collider2D other)
		{
			if (!to || !to.gameObject.activeInHierarchy) return;
			foreach (Component c in to.gameObject.components.ToArray())
				if (c is MonoBehaviour b && b.awoken) Host.Send(b, message, other);
		}
	}
}
