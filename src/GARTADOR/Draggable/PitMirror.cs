/*
 * Reflects the first incoming light about the hit normal from the hit point, keeping its motion
 * type. The color passes through under Normal properties; otherwise it is multiplied by
 * filterColor and the color type is set to Single.
 */
using UnityEngine;
using System.Collections.Generic;
using GARTADOR.Models;
using Light = GARTADOR.Models.Light;

namespace GARTADOR.Draggable
{
	public class PitMirror : BaseDraggable
	{
		public LightProperties lightProperties;
		public Color filterColor = Color.white;
		public float focal = 1.0f;

		public override DraggableType DraggableType {
			get {
				return DraggableType.PitMirror;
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
			// Reads only incomings[0], so any further entries are ignored.
			Light i = incomings [0];

			Light light = new Light () {
				from = hit.point,
				color = Utils.NextColor (i.color, lightProperties, filterColor),
				colorType = lightProperties == LightProperties.Normal ? i.colorType : LightColorType.Single,
				moveType = i.moveType,
				direction = Vector2.Reflect (i.direction, hit.normal)
			};

			return light;
		}
	}
}
