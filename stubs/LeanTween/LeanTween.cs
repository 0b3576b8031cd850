// Replacement for the LeanTween tween library (no registry here serves it), written from the calls
// the game makes. Each tween moves, turns or scales its object a little every frame by
// Time.deltaTime with its ease, after its delay, lands exactly on the target, then calls its
// onComplete and destroys the object when asked. A destroyed object's tweens are dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutQuad, easeOutBounce }

public class LTDescr {
	// What is tweened: 0 position, 1 local position, 2 local scale, 3 the local angle about z (in z).
	internal GameObject target;
	internal int kind;
	// Only the axes whose mask is 1 are changed.
	internal Vector3 to, mask;
	internal float time;
	Vector3 from;
	float delay, passed;
	bool begun, destroyOnComplete;
	LeanTweenType ease;
	Action onComplete;

	public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
	public LTDescr setEaseOutQuad() { return setEase(LeanTweenType.easeOutQuad); }
	public LTDescr setEaseOutBounce() { return setEase(LeanTweenType.easeOutBounce); }
	public LTDescr setDelay(float seconds) { delay = seconds; return this; }
	public LTDescr setOnComplete(Action action) { onComplete = action; return this; }
	public LTDescr setDestroyOnComplete(bool destroy) { destroyOnComplete = destroy; return this; }

	Vector3 value {
		get {
			Transform t = target.transform;
			if (kind == 0) return t.position;
			if (kind == 1) return t.localPosition;
			if (kind == 2) return t.localScale;
			return new Vector3(0, 0, t.localRotation.angleZ);
		}
		set {
			Transform t = target.transform;
			if (kind == 0) t.position = value;
			else if (kind == 1) t.localPosition = value;
			else if (kind == 2) t.localScale = value;
			else t.localRotation = Quaternion.Euler(0, 0, value.z);
		}
	}

	// One frame; true once the tween is over.
	internal bool Advance(float deltaTime) {
		passed += deltaTime;
		if (passed < delay) return false;
		Vector3 current = value;
		if (!begun) {
			begun = true;
			from = current;
		}
		float t = time <= 0 ? 1 : Math.Min(1, (passed - delay) / time);
		Vector3 v = t >= 1 ? to : from + (to - from) * Eased(t);
		value = new Vector3(mask.x == 1 ? v.x : current.x, mask.y == 1 ? v.y : current.y, mask.z == 1 ? v.z : current.z);
		if (t < 1) return false;
		if (onComplete != null) onComplete();
		if (destroyOnComplete) UnityEngine.Object.DestroyImmediate(target);
		return true;
	}

	float Eased(float t) {
		if (ease == LeanTweenType.easeOutQuad) return t * (2 - t);
		if (ease != LeanTweenType.easeOutBounce) return t;
		// Four falling arcs, each bounce a quarter as high as the one before.
		const float n = 7.5625f, d = 2.75f;
		if (t < 1 / d) return n * t * t;
		if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
		t -= 2.625f / d;
		return n * t * t + 0.984375f;
	}
}

public static class LeanTween {
	static List<LTDescr> tweens = new List<LTDescr>();
	static readonly Vector3 all = new Vector3(1, 1, 1), flat = new Vector3(1, 1, 0);

	// A Vector2 target keeps the object's z.
	public static LTDescr move(GameObject obj, Vector3 to, float time) { return Add(obj, 0, to, all, time); }
	public static LTDescr move(GameObject obj, Vector2 to, float time) { return Add(obj, 0, to, flat, time); }
	public static LTDescr moveX(GameObject obj, float x, float time) { return Add(obj, 0, new Vector3(x, 0, 0), new Vector3(1, 0, 0), time); }
	public static LTDescr moveY(GameObject obj, float y, float time) { return Add(obj, 0, new Vector3(0, y, 0), new Vector3(0, 1, 0), time); }
	public static LTDescr moveLocal(GameObject obj, Vector2 to, float time) { return Add(obj, 1, to, flat, time); }
	public static LTDescr scale(GameObject obj, Vector2 to, float time) { return Add(obj, 2, to, flat, time); }
	public static LTDescr rotateZ(GameObject obj, float angle, float time) { return Add(obj, 3, new Vector3(0, 0, angle), new Vector3(0, 0, 1), time); }

	static LTDescr Add(GameObject obj, int kind, Vector3 to, Vector3 mask, float time) {
		LTDescr d = new LTDescr { target = obj, kind = kind, to = to, mask = mask, time = time };
		tweens.Add(d);
		return d;
	}

	// Called by the engine once a frame, after the behaviours' updates.
	internal static void Advance() {
		foreach (LTDescr d in tweens.ToArray())
			if (d.target == null || d.Advance(Time.deltaTime)) tweens.Remove(d);
	}
}
