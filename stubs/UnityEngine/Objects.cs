// Stand-in for the Unity engine (UnityEngine), not the engine: game objects, components and assets,
// plain enough that the game's scripts run. Transforms carry position and angle only: a parent moves
// its children but does not turn or scale them. Nothing is rendered; Describe feeds Host.View.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Unlike Unity, which destroys at the end of the frame and can also remove a single
		/// component, this stub drops a GameObject and its children at once and does nothing for
		/// any other object.
		/// </summary>
		public static void Destroy (Object obj)
		{
			var go = obj as GameObject;
			if (go == null)
				return;
			go.transform.parent = null;
			GameObject.all.Remove (go);
			foreach (var child in go.transform.children.ToArray ())
				Destroy (child.gameObject);
		}

		/// <summary>
		/// Empty here, since this stub loads no scenes that an object would need to survive.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) { }
	}

	public class Sprite : Object { }
	public class Material : Object { }
	public class AudioClip : Object { }

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;
		public int layer;

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		/// <summary>
		/// A Transform type among components (RectTransform) takes the place of the plain Transform.
		/// </summary>
		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			Type transformType = Array.Find (components, t => typeof(Transform).IsAssignableFrom (t));
			transform = (Transform)AddComponent (transformType ?? typeof(Transform));
			foreach (var t in components)
				if (t != transformType)
					AddComponent (t);
			all.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only a flag here; Unity would send Awake, OnEnable or OnDisable during the call, while
		/// this stub leaves Awake and Start to the next Host.Frame.
		/// </summary>
		public void SetActive (bool value) { active = value; }

		public T GetComponent<T> ()
		{
			foreach (var c in components)
				if (c is T found)
					return found;
			return default(T);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }

		/// <summary>
		/// Public List and array fields start empty, as Unity's serializer leaves them.
		/// </summary>
		public Component AddComponent (Type type)
		{
			// Unlike Unity, no Awake is sent during AddComponent; it waits for the next
			// Host.Frame.
			var c = (Component)Activator.CreateInstance (type);
			foreach (var f in type.GetFields (BindingFlags.Public | BindingFlags.Instance)) {
				Type t = f.FieldType;
				if (f.GetValue (c) == null && (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition () == typeof(List<>)))
					f.SetValue (c, t.IsArray ? Array.CreateInstance (t.GetElementType (), 0) : Activator.CreateInstance (t));
			}
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		/// <summary>
		/// A plain name match only, unlike Unity's Find, which also takes a path such as
		/// Parent/Child.
		/// </summary>
		public static GameObject Find (string name) { return all.Find (g => g.name == name && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		internal virtual string Describe () { return null; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		Vector3 angles;

		/// <summary>
		/// Read back in 0..360, as Unity does.
		/// </summary>
		public Vector3 eulerAngles {
			get { return angles; }
			set { angles = new Vector3 (Wrap (value.x), Wrap (value.y), Wrap (value.z)); }
		}

		static float Wrap (float degrees) { return (degrees % 360 + 360) % 360; }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// Setting the parent keeps the world position, as Unity does.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = world;
			}
		}
	}

	public class RectTransform : Transform
	{
		public enum Axis { Horizontal, Vertical }

		public Rect rect { get; private set; }

		public void SetSizeWithCurrentAnchors (Axis axis, float size)
		{
			Rect r = rect;
			if (axis == Axis.Horizontal)
				r.width = size;
			else
				r.height = size;
			rect = r;
		}

		internal override string Describe () { return rect.width == 0 && rect.height == 0 ? null : string.Format ("{0}x{1}", rect.width, rect.height); }
	}

	/// <summary>
	/// An orthographic camera looking along +z.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main {
			get {
				var go = GameObject.all.Find (g => g.activeInHierarchy && g.GetComponent<Camera> () != null);
				return go == null ? null : go.GetComponent<Camera> ();
			}
		}

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		internal override string Describe () { return string.Format ("sprite={0} a={1:0.##}", sprite?.name, color.a); }
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[0];
		public Color startColor = Color.white, endColor = Color.white;
		public float startWidth = 1, endWidth = 1;

		public int numPositions {
			get { return positions.Length; }
			set { Array.Resize (ref positions, value); }
		}

		public void SetPositions (Vector3[] p) { Array.Copy (p, positions, Math.Min (p.Length, positions.Length)); }

		internal override string Describe ()
		{
			if (!enabled || positions.Length == 0)
				return null;
			return string.Format ("line {0} pts {1}->{2} {3}", positions.Length, (Vector2)positions [0], (Vector2)positions [positions.Length - 1], (Color32)startColor);
		}
	}

	public class TextMesh : Component
	{
		public string text;

		internal override string Describe () { return "text=" + text; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;

		/// <summary>
		/// Prints the clip's name instead of playing it; a muted source prints nothing.
		/// </summary>
		public void Play ()
		{
			if (!mute)
				Console.WriteLine ("[sound] " + clip?.name);
		}

		internal override string Describe () { return "audio=" + clip?.name + (mute ? " muted" : ""); }
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);
	}

	/// <summary>
	/// Kept in a file, one key=value a line, so saved values survive a restart.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string path = "playerprefs.txt";

		static Dictionary<string, string> Load ()
		{
			var values = new Dictionary<string, string> ();
			if (File.Exists (path))
				foreach (var line in File.ReadAllLines (path)) {
					int eq = line.IndexOf ('=');
					if (eq > 0)
						values [line.Substring (0, eq)] = line.Substring (eq + 1);
				}
			return values;
		}

		public static int GetInt (string key)
		{
			string v;
			return Load ().TryGetValue (key, out v) ? int.Parse (v) : 0;
		}

		public static void SetInt (string key, int value)
		{
			var values = Load ();
			values [key] = value.ToString ();
			var lines = new List<string> ();
			foreach (var kv in values)
				lines.Add (kv.Key + "=" + kv.Value);
			File.WriteAllLines (path, lines);
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }
		internal static bool down, up;

		/// <summary>
		/// Only the left button (0) is known; any other number gives false.
		/// </summary>
		public static bool GetMouseButtonUp (int b) { return b == 0 && up; }
	}
}
