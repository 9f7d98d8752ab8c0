/*
 * On start, sizes this object's RectTransform to the screen's pixel width and height, and does
 * nothing if there is none.
 */
using UnityEngine;

namespace GARTADOR
{
	public class ScreenSizeSetter : MonoBehaviour
	{
		private void Start ()
		{
			RectTransform rectTransform = GetComponent<RectTransform>();
			if (rectTransform == null)
				return;
		
			rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width);
			rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Screen.height);
		}
	}
}
