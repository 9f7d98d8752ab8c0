/*
 * Passes an incoming light straight through the hit point with the same direction and motion type,
 * multiplying its color by filterColor and marking it Single.
 */
using UnityEngine;
using GARTADOR.Models;
using Light = GARTADOR.Models.Light;
using System.Collections.Generic;

namespace GARTADOR.Draggable
{
	public class Filter : BaseDraggable
	{
		public Color filterColor = Color.white;

		public override DraggableType DraggableType {
			get {
				return DraggableType.Filter;
			}
		}

		public override LightProperties LightProperties {
			get {
				return LightProperties.Filter;
			}
		}

		public override Color FilterColor {
			get {
				return filterColor;
			}
		}

		public override Light HitLight(List<Light> incomings, RaycastHit2D hit)
		{
			Light i = incomings[0];

			// LightProperties.Filter is passed so NextColor multiplies. For example, white
			// (1,1,1,1) through filterColor (0,1,0,1) leaves green (0,1,0,1).
			Light light = new Light()
            {
                from = hit.point,
                color = Utils.NextColor(i.color, LightProperties.Filter, filterColor),
                colorType = LightColorType.Single,
                moveType = i.moveType,
                direction = i.direction
            };

			return light;
		}
	}
}
