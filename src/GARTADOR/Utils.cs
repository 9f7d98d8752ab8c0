/*
 * Color helpers for light passing through pieces.
 */
using UnityEngine;
using GARTADOR.Models;

namespace GARTADOR
{
	public static class Utils
	{
		public static Color NextColor (Color previous, LightProperties props, Color filterColor)
		{
			if (props == LightProperties.Normal)
				return previous;
		
			// Channel-wise product: (1,1,1,1) times (1,0,0,1) is (1,0,0,1).
			return previous * filterColor;
		}

		public static bool IsColorSimilar (Color color, Color expected, float threshold)
		{
			Color t = expected + new Color (threshold, threshold, threshold, threshold);
			Color b = expected - new Color (threshold, threshold, threshold, threshold);

			// The bounds are strict and alpha is ignored. Expected 0.5 with threshold 0.05 accepts
			// only values between 0.45 and 0.55, exclusive.
			return color.r > b.r && color.r < t.r &&
				color.g > b.g && color.g < t.g &&
				color.b > b.b && color.b < t.b;
		}
	}
}
