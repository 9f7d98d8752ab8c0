/*
 * Stops light: HitLight returns a light with zero direction placed at the hit point.
 */
using UnityEngine;
using GARTADOR.Models;
using Light = GARTADOR.Models.Light;

namespace GARTADOR.Objects
{
	public class Block : MonoBehaviour
	{
		public Light HitLight (RaycastHit2D hit)
		{
			Light l = new Light ();
			l.direction = Vector2.zero;
			l.from = hit.point;

			return l;
		}
	}
}
