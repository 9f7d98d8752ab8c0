/*
 * Enumerations describing light; LightMoveType picks straight (Photon) or wavy drawing in
 * VectorLight.
 */
using System;
using UnityEngine;


namespace GARTADOR.Models
{
	public enum LightMoveType
	{
		Photon = 0,
		Wave = 1
	}
	
	public enum LightColorType
	{
		All = 0,
		Single = 1
	}
	
	public enum LightProperties
	{
		Normal = 0,
		Filter = 1
	}
}
