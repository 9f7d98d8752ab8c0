// Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events), not the engine: images
// and buttons keep their state; the example presses a button by invoking its onClick.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call) { listeners.Add (call); }

		public void Invoke ()
		{
			foreach (var call in listeners)
				call ();
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
		public Color color = Color.white;

		public RectTransform rectTransform { get { return transform as RectTransform; } }

		internal override string Describe () { return string.Format ("image={0} a={1:0.##}", sprite?.name, color.a); }
	}

	public class Button : Behaviour
	{
		public Image image;
		public Events.UnityEvent onClick = new Events.UnityEvent ();

		internal override string Describe () { return "[button]"; }
	}
}
