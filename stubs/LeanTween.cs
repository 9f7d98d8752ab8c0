// Stand-in for the LeanTween tweening library: a small working replacement with only the calls the
// game makes. Tweens interpolate over frame time and are advanced by a component in the frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType { linear, easeOutCirc, easeOutQuad, easeInQuad, easeInOutQuad, once, clamp, pingPong }

public class LTDescr
{
	internal Func<Vector3> get;
	internal Action<Vector3> set;
	internal Vector3 from, to;
	internal float time, passed, delay;
	internal LeanTweenType ease = LeanTweenType.linear, loopType = LeanTweenType.once;
	internal int loops;
	internal bool started, recursive = true;
	internal Action onComplete;

	public LTDescr setEaseOutCirc () { ease = LeanTweenType.easeOutCirc; return this; }
	public LTDescr setEaseOutQuad () { ease = LeanTweenType.easeOutQuad; return this; }
	public LTDescr setEaseInQuad () { ease = LeanTweenType.easeInQuad; return this; }
	public LTDescr setEaseInOutQuad () { ease = LeanTweenType.easeInOutQuad; return this; }
	public LTDescr setDelay (float delay) { this.delay = delay; return this; }
	public LTDescr setOnComplete (Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setRecursive (bool recursive) { this.recursive = recursive; return this; }
	public LTDescr setLoopType (LeanTweenType loopType) { this.loopType = loopType; return this; }

	/// <summary>
	/// A count of zero or less loops for ever.
	/// </summary>
	public LTDescr setLoopPingPong (int loops) { this.loops = loops; return setLoopType (LeanTweenType.pingPong); }
	public LTDescr setLoopClamp (int loops) { this.loops = loops; return setLoopType (LeanTweenType.clamp); }

	static float Ease (LeanTweenType ease, float t)
	{
		switch (ease) {
		case LeanTweenType.easeOutCirc: return (float)Math.Sqrt (1 - (t - 1) * (t - 1));
		case LeanTweenType.easeOutQuad: return 1 - (1 - t) * (1 - t);
		case LeanTweenType.easeInQuad: return t * t;
		case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
		default: return t;
		}
	}

	/// <summary>
	/// Moves the tween on by dt; true once it has ended. The start value is read when the delay ends.
	/// </summary>
	internal bool Step (float dt)
	{
		if (delay > 0) {
			delay -= dt;
			if (delay > 0)
				return false;
			dt = -delay;
		}
		if (!started) {
			from = get ();
			started = true;
		}
		passed += dt;
		float t = time > 0 ? Math.Min (passed / time, 1) : 1;
		set (from + (to - from) * Ease (ease, t));
		if (t < 1 || loopType == LeanTweenType.once || loops > 0 && --loops == 0)
			return t >= 1;
		passed = 0;
		if (loopType == LeanTweenType.pingPong) {
			Vector3 back = from;
			from = to;
			to = back;
		}
		return false;
	}
}

public class LeanTween : MonoBehaviour
{
	static readonly List<LTDescr> tweens = new List<LTDescr> ();
	static LeanTween runner;

	internal static void Reset ()
	{
		tweens.Clear ();
		runner = null;
	}

	void Update ()
	{
		foreach (var tween in tweens.ToArray ())
			if (tween.Step (Time.deltaTime)) {
				tweens.Remove (tween);
				tween.onComplete?.Invoke ();
			}
	}

	static LTDescr Add (Func<Vector3> get, Action<Vector3> set, Vector3 to, float time)
	{
		if (runner == null)
			runner = new GameObject ("~LeanTween").AddComponent<LeanTween> ();
		var tween = new LTDescr { get = get, set = set, to = to, time = time };
		tweens.Add (tween);
		return tween;
	}

	static LTDescr Add (Func<float> get, Action<float> set, float to, float time)
	{
		return Add (() => new Vector3 (get (), 0, 0), v => set (v.x), new Vector3 (to, 0, 0), time);
	}

	static Vector3 With (Vector3 v, int axis, float value)
	{
		if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
		return v;
	}

	static LTDescr Move (Transform t, int axis, bool local, float to, float time)
	{
		Func<Vector3> get = () => local ? t.localPosition : t.position;
		Action<Vector3> set = v => {
			if (local) t.localPosition = v;
			else t.position = v;
		};
		return Add (() => axis == 0 ? get ().x : get ().y, v => set (With (get (), axis, v)), to, time);
	}

	public static LTDescr moveX (GameObject go, float to, float time) { return Move (go.transform, 0, false, to, time); }
	/// <summary>
	/// Here a RectTransform moves its localPosition, because this stub has no anchors; LeanTween's
	/// own moveX for a RectTransform tweens anchoredPosition.x.
	/// </summary>
	public static LTDescr moveX (RectTransform rt, float to, float time) { return Move (rt, 0, true, to, time); }
	public static LTDescr moveY (GameObject go, float to, float time) { return Move (go.transform, 1, false, to, time); }
	public static LTDescr moveLocalX (GameObject go, float to, float time) { return Move (go.transform, 0, true, to, time); }
	public static LTDescr moveLocalY (GameObject go, float to, float time) { return Move (go.transform, 1, true, to, time); }

	public static LTDescr move (GameObject go, Vector3 to, float time)
	{
		return Add (() => go.transform.position, v => go.transform.position = v, to, time);
	}

	public static LTDescr rotateZ (GameObject go, float to, float time)
	{
		return Add (() => go.transform.eulerAngles.z, z => go.transform.eulerAngles = With (go.transform.eulerAngles, 2, z), to, time);
	}

	/// <summary>
	/// Fades the Image on rt, and the Images under it unless setRecursive(false).
	/// </summary>
	public static LTDescr alpha (RectTransform rt, float to, float time)
	{
		LTDescr tween = null;
		Func<float> get = () => {
			var image = rt.GetComponent<Image> ();
			return image == null ? 1 : image.color.a;
		};
		tween = Add (get, a => SetAlpha (rt, a, tween.recursive), to, time);
		return tween;
	}

	static void SetAlpha (Transform t, float a, bool recursive)
	{
		var image = t.GetComponent<Image> ();
		if (image != null)
			image.color = new Color (image.color.r, image.color.g, image.color.b, a);
		if (recursive)
			foreach (var child in t.children)
				SetAlpha (child, a, true);
	}
}
