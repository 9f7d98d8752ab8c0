/*
 * Reflects the first incoming light about the hit normal from the hit point, keeping its motion
 * type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GARTADOR.Models;
using Light = GARTADOR.Models.Light;

namespace GARTADOR.Draggable
{
	public class Mirror : BaseDraggable
	{
		public LightProperties lightProperties;
		public Color filterColor = Color.white;

		public override DraggableType DraggableType {
			get {
				return DraggableType.Mirror;
			}
		}

		public override LightProperties LightProperties {
			get {
				return lightProperties;
			}
		}

		public override Color FilterColor
		{
			get
			{
				return filterColor;
			}
		}

		public override Light HitLight(List<Light> incomings, RaycastHit2D hit)
		{
			// With Normal properties the color and color type are copied; any other value
			// multiplies the color by filterColor and forces Single. For example, direction (1,-1)
			// on normal (0,1) reflects to (1,1).
			Light i = incomings[0];
			Light light = new Light()
            {
                from = hit.point,
                color = Utils.NextColor(i.color, lightProperties, filterColor),
                colorType = lightProperties == LightProperties.Normal ? i.colorType : LightColorType.Single,
                moveType = i.moveType,
                direction = Vector2.Reflect(i.direction, hit.normal)
			};
			
			return light;
		}
	}
}
