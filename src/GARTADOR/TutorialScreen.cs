/*
 * Shows the current level's tutorial sprites one at a time. StartTutorial does nothing for an
 * empty list; otherwise it slides the background in from one screen height above while fading it
 * up from transparent. Skip advances to the next sprite and calls StopTutorial past the last one,
 * which slides the background up and deactivates it when the tween completes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

namespace GARTADOR
{
	public class TutorialScreen : MonoBehaviour
	{
		public Image background;
		public Button skipBtn;
		public Image tutorial;

		private int tindex = 0;

		public void StartTutorial ()
		{
			List<Sprite> tutorials = GameManager.instance.logic.Level.tutorials;
			if (tutorials.Count == 0)
				return;
		
			background.transform.localPosition = new Vector3 (0, Screen.height, 0);
			tutorial.sprite = tutorials [0];
			tindex = 0;
			background.gameObject.SetActive (true);
			LeanTween.moveLocalY (background.gameObject, 0, 0.4f).setEaseOutQuad ();
		
			Color color = background.color;
			color.a = 0.0f;
			background.color = color;
			LeanTween.alpha (background.rectTransform, 1.0f, 0.6f).setEaseOutQuad ().setRecursive (false);
		}

		public void Skip ()
		{
			List<Sprite> tutorials = GameManager.instance.logic.Level.tutorials;
			// For example, with three sprites the third Skip call stops instead of showing index
			// 3.
			int nextIndex = tindex + 1;
			if (nextIndex >= tutorials.Count) {
				StopTutorial();
				return;
			}

			tutorial.sprite = tutorials [nextIndex];
			tindex = nextIndex;
		}

		public void StopTutorial ()
		{
			LeanTween.moveLocalY (background.gameObject, Screen.height, 0.4f).setEaseInQuad ().setOnComplete (() => {
				background.gameObject.SetActive (false);
			});
		}
	}
}
