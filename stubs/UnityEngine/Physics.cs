// Stand-in for the Unity engine's 2D physics queries (UnityEngine), not the engine: rays and points
// against the enabled BoxCollider2D of active objects, boxes turned by their transform's z angle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		/// <summary>
		/// The 32 layer names of the project settings; the scene names the layers it uses.
		/// </summary>
		public static readonly string[] names = new string[32];

		public int value { get; set; }

		public static int NameToLayer (string layerName) { return Array.IndexOf (names, layerName); }

		public static implicit operator int (LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask (int v) { return new LayerMask { value = v }; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		/// <summary>
		/// Outward normal of the side hit; against the ray when the ray starts inside.
		/// </summary>
		public Vector2 normal;
	}

	public static class Physics2D
	{
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			direction = direction.normalized;
			var best = new RaycastHit2D ();
			float bestT = distance;
			foreach (var box in Colliders ()) {
				float t;
				Vector2 normal;
				if ((layerMask & (1 << box.gameObject.layer)) != 0 && Cast (box, origin, direction, out t, out normal) && t <= bestT) {
					bestT = t;
					best = new RaycastHit2D { collider = box, point = origin + direction * t, normal = normal };
				}
			}
			return best;
		}

		/// <summary>
		/// The collider under a world point; the nearest to the camera, else the latest made.
		/// </summary>
		internal static Collider2D OverlapPoint (Vector2 point)
		{
			BoxCollider2D found = null;
			foreach (var box in Colliders ()) {
				Vector2 local = Local (box, point);
				if (Math.Abs (local.x) <= box.size.x / 2 && Math.Abs (local.y) <= box.size.y / 2 &&
					(found == null || box.transform.position.z <= found.transform.position.z))
					found = box;
			}
			return found;
		}

		static IEnumerable<BoxCollider2D> Colliders ()
		{
			foreach (var go in GameObject.all.ToArray ()) {
				var box = go.GetComponent<BoxCollider2D> ();
				if (box != null && box.enabled && go.activeInHierarchy)
					yield return box;
			}
		}

		static Vector2 Rotate (Vector2 v, float degrees)
		{
			float a = degrees * Mathf.Deg2Rad;
			return new Vector2 (v.x * Mathf.Cos (a) - v.y * Mathf.Sin (a), v.x * Mathf.Sin (a) + v.y * Mathf.Cos (a));
		}

		static Vector2 Local (BoxCollider2D box, Vector2 point)
		{
			float angle = box.transform.eulerAngles.z;
			return Rotate (point - (Vector2)box.transform.position - Rotate (box.offset, angle), -angle);
		}

		/// <summary>
		/// Slab test in the box's own frame; t is the distance along the ray to the side entered.
		/// </summary>
		static bool Cast (BoxCollider2D box, Vector2 origin, Vector2 direction, out float t, out Vector2 normal)
		{
			float angle = box.transform.eulerAngles.z;
			Vector2 o = Local (box, origin), d = Rotate (direction, -angle);
			float[] os = { o.x, o.y }, ds = { d.x, d.y }, half = { box.size.x / 2, box.size.y / 2 };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			var side = Vector2.zero;
			t = 0;
			normal = -direction;
			for (int i = 0; i < 2; i++) {
				if (Math.Abs (ds [i]) < 1e-6f) {
					if (Math.Abs (os [i]) > half [i])
						return false;
					continue;
				}
				float t1 = (-half [i] - os [i]) / ds [i], t2 = (half [i] - os [i]) / ds [i];
				if (Math.Min (t1, t2) > near) {
					near = Math.Min (t1, t2);
					float sign = ds [i] > 0 ? -1 : 1;
					side = i == 0 ? new Vector2 (sign, 0) : new Vector2 (0, sign);
				}
				far = Math.Min (far, Math.Max (t1, t2));
			}
			if (near >= 0) {
				t = near;
				normal = Rotate (side, angle);
			}
			return far >= t;
		}
	}
}
