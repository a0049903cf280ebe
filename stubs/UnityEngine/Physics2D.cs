// Stand-in for the engine's 2D physics: axis-aligned boxes, rays and trigger entries. Nothing moves
// a body.
using System.Linq;

namespace UnityEngine {
	public class Rigidbody2D : Component {
		public bool isKinematic;
		public Vector2 velocity;
		public float angularVelocity;
	}

	public class Collider2D : Behaviour {
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1, 1);
		public bool isTrigger;
		internal Vector2 min => new Vector2 (transform.position.x - size.x / 2, transform.position.y - size.y / 2);
		internal Vector2 max => new Vector2 (transform.position.x + size.x / 2, transform.position.y + size.y / 2);
		internal bool Overlaps (BoxCollider2D other) => min.x < other.max.x && other.min.x < max.x && min.y < other.max.y && other.min.y < max.y;
		/// <summary>
		/// Where along the ray the box begins, or -1 for a miss; 0 from inside.
		/// </summary>
		internal float Cast (Vector2 origin, Vector2 direction, float distance)
		{
			float enter = 0, exit = distance;
			float[] o = { origin.x, origin.y }, d = { direction.x, direction.y }, lo = { min.x, min.y }, hi = { max.x, max.y };
			for (int i = 0; i < 2; i++) {
				if (d [i] == 0) {
					if (o [i] < lo [i] || o [i] > hi [i])
						return -1;
					continue;
				}
				float a = (lo [i] - o [i]) / d [i], b = (hi [i] - o [i]) / d [i];
				enter = System.Math.Max (enter, System.Math.Min (a, b));
				exit = System.Math.Min (exit, System.Math.Max (a, b));
			}
			return enter <= exit ? enter : -1;
		}
	}

	public struct RaycastHit2D {
		public float distance;
		public Collider2D collider;
	}

	public static class Physics2D {
		/// <summary>
		/// The nearest active box on a layer in layerMask; a miss is the default hit.
		/// </summary>
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var hit = new RaycastHit2D ();
			foreach (var box in Engine.scene.Where (o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0).SelectMany (o => o.components.OfType<BoxCollider2D> ())) {
				var at = box.Cast (origin, direction, distance);
				if (at >= 0 && (hit.collider == null || at < hit.distance))
					hit = new RaycastHit2D { distance = at, collider = box };
			}
			return hit;
		}
	}
}
