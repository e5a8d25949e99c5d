// Stand-in for the Unity engine's 2D physics as the scripts use it: box colliders, a point
// raycast and the contact normal of a new overlap. No bodies are moved by it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
	/// <summary>A box: the size of the sprite on its object unless a BoxCollider2D sets one,
	/// times the object's scale.</summary>
	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal Box Box
		{
			get
			{
				Vector3 size = this is BoxCollider2D box && box.size != Vector2.zero
					? Vector3.Scale(box.size, transform.lossyScale)
					: GetComponent<SpriteRenderer>()?.bounds.size ?? Vector3.zero;
				Vector3 p = transform.position;
				return new Box(p.x - Math.Abs(size.x) / 2, p.y - Math.Abs(size.y) / 2, p.x + Math.Abs(size.x) / 2, p.y + Math.Abs(size.y) / 2);
			}
		}

		internal static List<Collider2D> Live()
		{
			var list = new List<Collider2D>();
			foreach (GameObject go in Scene.Objects)
				if (go.activeInHierarchy)
					list.AddRange(go.components.OfType<Collider2D>().Where(c => c.enabled && !c.destroyed));
			return list;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size;
	}

	internal struct Box
	{
		public float left, bottom, right, top;
		public Box(float left, float bottom, float right, float top) { this.left = left; this.bottom = bottom; this.right = right; this.top = top; }
		public bool Contains(Vector2 p) { return p.x >= left && p.x <= right && p.y >= bottom && p.y <= top; }
		public bool Overlaps(Box o) { return left < o.right && o.left < right && bottom < o.top && o.bottom < top; }

		/// <summary>Points from the other box toward this one, along the axis of least overlap.</summary>
		public Vector2 Normal(Box o)
		{
			float dx = Math.Min(right, o.right) - Math.Max(left, o.left), dy = Math.Min(top, o.top) - Math.Max(bottom, o.bottom);
			if (dx < dy) return new Vector2(left + right > o.left + o.right ? 1 : -1, 0);
			return new Vector2(0, bottom + top > o.bottom + o.top ? 1 : -1);
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform { get { return collider?.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public struct ContactPoint2D
	{
		public Vector2 normal;
	}

	public class Collision2D
	{
		public ContactPoint2D[] contacts;
		internal Collision2D(Vector2 normal) { contacts = new[] { new ContactPoint2D { normal = normal } }; }
	}

	public static class Physics2D
	{
		/// <summary>As the scripts call it, with distance 0: the first collider that holds the point.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			return new RaycastHit2D { collider = Collider2D.Live().FirstOrDefault(c => c.Box.Contains(origin)) };
		}
	}
}
