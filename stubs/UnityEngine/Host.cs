// Stand-in for the Unity engine's player loop (UnityEngine), not the engine: the example and the
// tests drive it. A frame sends Awake, then Start, to components that became active, then the mouse
// messages, then Update to every active one. An exception in a message is printed, as Unity's
// console would, and the frame goes on.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Host
	{
		public const float step = 0.02f;

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		static GameObject pressed;

		/// <summary>
		/// Drops every object and starts time again, for a fresh scene.
		/// </summary>
		public static void Reset ()
		{
			GameObject.all.Clear ();
			LeanTween.Reset ();
			Time.time = 0;
			Input.down = Input.up = false;
			pressed = null;
		}

		public static void Frame ()
		{
			Time.deltaTime = step;
			Time.time += step;
			var live = new List<MonoBehaviour> ();
			foreach (var go in GameObject.all.ToArray ())
				if (go.activeInHierarchy)
					foreach (var c in go.components.ToArray ())
						if (c is MonoBehaviour mb)
							live.Add (mb);
			foreach (var mb in live)
				if (!mb.awoken) {
					mb.awoken = true;
					Send (mb, "Awake");
				}
			foreach (var mb in live)
				if (!mb.started && mb.enabled) {
					mb.started = true;
					Send (mb, "Start");
				}
			if (Input.down) {
				var hit = Physics2D.OverlapPoint (Camera.main.ScreenToWorldPoint (Input.mousePosition));
				pressed = hit == null ? null : hit.gameObject;
				SendToAll (pressed, "OnMouseDown");
			}
			if (Input.up) {
				SendToAll (pressed, "OnMouseUp");
				pressed = null;
			}
			foreach (var mb in live)
				if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
					Send (mb, "Update");
			Input.down = Input.up = false;
		}

		public static void Run (float seconds)
		{
			for (float t = 0; t < seconds - step / 2; t += step)
				Frame ();
		}

		public static void MouseDown (float x, float y)
		{
			Input.mousePosition = new Vector3 (x, y);
			Input.down = true;
			Frame ();
		}

		public static void MouseMove (float x, float y)
		{
			Input.mousePosition = new Vector3 (x, y);
			Frame ();
		}

		public static void MouseUp ()
		{
			Input.up = true;
			Frame ();
		}

		static void SendToAll (GameObject go, string message)
		{
			if (go != null)
				foreach (var c in go.components.ToArray ())
					if (c is MonoBehaviour)
						Send (c, message);
		}

		static void Send (Component target, string message)
		{
			MethodInfo m;
			string key = target.GetType ().FullName + "." + message;
			if (!methods.TryGetValue (key, out m)) {
				for (Type t = target.GetType (); m == null && t != null; t = t.BaseType)
					m = t.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods [key] = m;
			}
			try {
				m?.Invoke (target, null);
			} catch (TargetInvocationException e) {
				var inner = e.InnerException;
				string[] trace = (inner.StackTrace ?? "").Split ('\n');
				Console.WriteLine ("{0}: {1}\n{2}", inner.GetType ().Name, inner.Message, trace [0].Trim ());
			}
		}

		/// <summary>
		/// What the screen would show: each active object, indented under its parent, with its
		/// position (x, y) and what its components show.
		/// </summary>
		public static string View ()
		{
			var text = new StringBuilder ();
			foreach (var go in GameObject.all)
				if (go.transform.parent == null)
					View (go, "", text);
			return text.ToString ();
		}

		static void View (GameObject go, string indent, StringBuilder text)
		{
			if (!go.activeSelf)
				return;
			text.Append (indent).Append (go.name).Append (' ').Append ((Vector2)go.transform.position);
			float angle = go.transform.eulerAngles.z;
			if (angle != 0)
				text.AppendFormat (" turned {0:0.#}", angle);
			foreach (var c in go.components) {
				string shown = c.Describe ();
				if (shown != null)
					text.Append ("  ").Append (shown);
			}
			text.AppendLine ();
			foreach (var child in go.transform.children)
				View (child.gameObject, indent + "  ", text);
		}
	}
}
