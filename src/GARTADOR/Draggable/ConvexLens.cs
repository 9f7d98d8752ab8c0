/*
 * Emits a Photon light from the hit point along the negated reflection of the incoming direction.
 * With Normal properties the color passes through; otherwise it is multiplied by filterColor and
 * set to Single.
 */
using UnityEngine;
using GARTADOR.Models;
using Light = GARTADOR.Models.Light;
using System.Collections.Generic;

namespace GARTADOR.Draggable
{
	public class ConvexLens : BaseDraggable
	{
		public LightProperties lightProperties;
		public Color filterColor = Color.white;

		public override DraggableType DraggableType {
			get {
				return DraggableType.ConvexLens;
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
			// Only the first incoming light is read, and an empty list would throw.
			Light i = incomings [0];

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
