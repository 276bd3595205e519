// Stand-in for the LeanTween tween library (global namespace), not LeanTween's code: tweens advance
// every frame through the engine's loop and apply their ease; cancel stops an object's tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// LeanTween has many more ease types. Here only these two exist, and Eased treats every value
/// other than easeOutBack as linear.
/// </summary>
public enum LeanTweenType { linear, easeOutBack }

public class LTDescr {
	internal GameObject target;
	internal Action<float> onValue;
	internal Action onComplete;
	internal bool isScale, pingPong, cancelled;
	internal Vector3 fromScale, toScale;
	internal float from, to, time, delay, passed;
	internal LeanTweenType ease;

	public LTDescr setLoopPingPong() { pingPong = true; return this; }
	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }

	float Eased(float t) {
		if (ease != LeanTweenType.easeOutBack) return t;
		const float s = 1.70158f;
		t -= 1;
		return t * t * ((s + 1) * t + s) + 1;
	}

	// False once the tween has ended.
	internal bool Advance(float dt) {
		if (delay > 0) { delay -= dt; if (delay > 0) return true; dt = -delay; }
		if (passed == 0 && isScale) fromScale = target.transform.localScale;
		passed += dt;
		float ratio = time > 0 ? passed / time : 1;
		bool ended = !pingPong && ratio >= 1;
		if (pingPong) { ratio %= 2; if (ratio > 1) ratio = 2 - ratio; }
		float e = Eased(Mathf.Clamp01(ratio));
		if (isScale) target.transform.localScale = Vector3.LerpUnclamped(fromScale, toScale, e);
		if (onValue != null) onValue(from + (to - from) * e);
		if (ended && onComplete != null) onComplete();
		return !ended;
	}
}

public static class LeanTween {
	static List<LTDescr> tweens = new List<LTDescr>();

	static LTDescr Add(LTDescr tween) { tweens.Add(tween); return tween; }

	public static void cancel(GameObject go) {
		foreach (var t in tweens) if (ReferenceEquals(t.target, go)) t.cancelled = true;
		tweens.RemoveAll(t => t.cancelled);
	}

	public static LTDescr value(GameObject go, Action<float> callOnUpdate, float from, float to, float time) {
		return Add(new LTDescr { target = go, onValue = callOnUpdate, from = from, to = to, time = time });
	}

	public static LTDescr scale(GameObject go, Vector3 to, float time) {
		return Add(new LTDescr { target = go, isScale = true, toScale = to, time = time });
	}

	public static LTDescr delayedCall(GameObject go, float delayTime, Action callback) {
		return Add(new LTDescr { target = go, onComplete = callback, time = delayTime });
	}

	internal static void Update() {
		foreach (var t in tweens.ToArray())
			if (!t.cancelled && (!t.target || !t.Advance(Time.deltaTime))) { t.cancelled = true; tweens.Remove(t); }
	}

	internal static void Reset() { tweens.Clear(); }
}
