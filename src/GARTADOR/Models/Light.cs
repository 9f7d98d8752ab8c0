/*
 * One point of a light path: origin, direction, color and motion type, grouped into paths by
 * trackId.
 */
using System;
using UnityEngine;

namespace GARTADOR.Models
{
	[Serializable]
	public class Light
	{
		public Vector2 from;
		public Vector2 direction;
		public LightColorType colorType;
		public LightMoveType moveType;

		public Color color;

		public int trackId;
		public bool isComplation;
	}
}
