/*
 * Contract for drawing light segments, clearing them, and receiving the travelled distance.
 */
using GARTADOR.Models;
using UnityEngine;

namespace GARTADOR
{
	public interface ILightRenderer
	{
		void Draw (LightSegment segment);
		
		void Clear ();
		
		void SetDistanceTravelled (float dist);
	}
}
