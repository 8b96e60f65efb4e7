// Stand-in for UnityEngine's 2D physics: circle colliders, trigger messages for pairs that start to overlap
// (sent after each frame's Update), RaycastAll against the same circles, and layer masks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal virtual float WorldRadius { get { return 0; } }
		internal Vector2 Center { get { return (Vector2)transform.position; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
			}
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public int value;

		public static int NameToLayer(string layerName)
		{
			// An unknown name gets a new layer appended and its index returned, unlike Unity,
			// which returns -1.
			if (!names.Contains(layerName)) names.Add(layerName);
			return names.IndexOf(layerName);
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames) mask |= 1 << NameToLayer(n);
			return mask;
		}

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics2D
	{
		internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static Collider2D[] Colliders()
		{
			return Runtime.GameObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToArray();
		}

		internal static void Step()
		{
			Collider2D[] all = Colliders();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Length; i++)
			{
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider2D a = all[i], b = all[j];
					// Trigger messages go to every overlapping pair whatever isTrigger says, and
					// no exit message is ever sent. Unity sends OnTriggerEnter2D only when at
					// least one of the two colliders is a trigger.
					if (a.gameObject == b.gameObject || (a.Center - b.Center).magnitude >= a.WorldRadius + b.WorldRadius) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
					b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
				}
			}
			touching = now;
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = -5)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			Vector2 dir = direction.magnitude > 0 ? direction.normalized : Vector2.zero;
			foreach (Collider2D c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float along = Mathf.Clamp(Vector2Dot(c.Center - origin, dir), 0, distance);
				Vector2 closest = origin + dir * along;
				if ((closest - c.Center).magnitude > c.WorldRadius) continue;
				hits.Add(new RaycastHit2D { collider = c, distance = along });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		static float Vector2Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }
	}
}
