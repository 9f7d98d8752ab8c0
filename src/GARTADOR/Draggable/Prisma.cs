/*
 * Passes the first incoming light straight through the hit point as a Wave light. The color is
 * multiplied by filterColor whatever lightProperties holds, since Filter is passed to NextColor,
 * while the color type still depends on whether lightProperties is Normal.
 */
using UnityEngine;
using GARTADOR.Models;
using Light = GARTADOR.Models.Light;
using System.Collections.Generic;

namespace GARTADOR.Draggable
{
	public class Prisma : BaseDraggable
	{
		public LightProperties lightProperties;
		public Color filterColor = Color.white;

		public override DraggableType DraggableType {
			get {
				return DraggableType.Prisma;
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

			Light light = new Light () {
				from = hit.point,
				color = Utils.NextColor (i.color, LightProperties.Filter, filterColor),
				colorType = lightProperties == LightProperties.Normal ? i.colorType : LightColorType.Single,
				moveType = LightMoveType.Wave,
				direction = i.direction
			};

			return light;
		}
	}
}
