using UnityEngine;
using GARTADOR.Models;

namespace GARTADOR.Objects
{
	/// <summary>
	/// Where a beam starts; angle is in degrees, 0 pointing right.
	/// </summary>
	public class LightSource : MonoBehaviour
	{
		public float angle;
		public Color color = Color.white;
		public LightColorType colorType;
		public LightMoveType moveType;
	}
}
