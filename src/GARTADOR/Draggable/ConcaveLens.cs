/*
 * Turns an incoming light at the hit point into a Photon light sent along the negated reflection,
 * with color following the same Normal-or-filter rule as the mirrors.
 */
using UnityEngine;
using GARTADOR.Models;
using Light = GARTADOR.Models.Light;
using System.Collections.Generic;

namespace GARTADOR.Draggable
{
	public class ConcaveLens : BaseDraggable
	{
		public LightProperties lightProperties;
		public Color filterColor = Color.white;

		public override DraggableType DraggableType {
			get {
				return DraggableType.ConcaveLens;
			}
		}

		public override LightProperties LightProperties {
			get {
				return lightProperties;
			}
		}

		public override Color FilterColor {
			get {
				return filterColor;
			}
		}

		public override Light HitLight (List<Light> incomings, RaycastHit2D hit)
		{
			Light i = incomings [0];

			// Negating Vector2.Reflect flips the mirrored ray. For a ray (1,0) hitting normal
			// (-1,0), the reflection is (-1,0), and negating it gives (1,0) again.
			Light light = new Light () {
				from = hit.point,
				color = Utils.NextColor (i.color, lightProperties, filterColor),
				colorType = lightProperties == LightProperties.Normal ? i.colorType : LightColorType.Single,
				moveType = LightMoveType.Photon,
				direction = -Vector2.Reflect (i.direction, hit.normal)
			};

			return light;
		}
	}
}
