/*
 * Reflects an incoming light off the hit surface, keeping its motion type. With Normal properties
 * the color and color type pass through; otherwise the color is multiplied by filterColor and
 * becomes Single.
 */
using UnityEngine;
using System.Collections.Generic;
using GARTADOR.Models;
using Light = GARTADOR.Models.Light;

namespace GARTADOR.Draggable
{
	public class BumpMirror : BaseDraggable
	{
		public LightProperties lightProperties;
		public Color filterColor = Color.white;

		public override DraggableType DraggableType {
			get {
				return DraggableType.BumpMirror;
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
			// Only the first incoming light is used, so the list must hold at least one entry.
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
