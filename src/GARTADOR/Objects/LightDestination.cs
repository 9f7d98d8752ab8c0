/*
 * Target that accepts light. CheckLight requires a matching motion type and, when colorType is
 * Single, each RGB channel within colorThreshold of expectedColor. HitLight marks its light with
 * isComplation, and FillTo sets every fill sprite's alpha to f.
 */
using UnityEngine;
using GARTADOR.Models;
using Light = GARTADOR.Models.Light;
using System.Collections.Generic;

namespace GARTADOR.Objects
{
	public class LightDestination : MonoBehaviour
	{
		public Color expectedColor = Color.white;
		public float colorThreshold = 0.05f;
		public LightColorType colorType;
		public LightMoveType moveType;
		public List<SpriteRenderer> fillSprites;

		public bool CheckLight (Light l)
		{
			if (colorType == LightColorType.Single) {
				return Utils.IsColorSimilar (l.color, expectedColor, colorThreshold) &&
					l.moveType == moveType;
			}

			return l.moveType == moveType;
		}

		public Light HitLight (RaycastHit2D hit)
		{
			Light l = new Light ();
			l.direction = Vector2.zero;
			l.isComplation = true;
			l.from = hit.point;

			return l;
		}

		public void FillTo (float f)
		{
			foreach (SpriteRenderer renderer in fillSprites) {
				Color c = renderer.color;
				c.a = f;
				renderer.color = c;
			}
		}

	}
}
