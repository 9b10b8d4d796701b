// Replacement for the LeanTween tween library, written from GameGUI's calls and not the library's
// code: LTRect, LeanTween.move and LeanTween.alpha, with an ease, a delay and a completion
// callback. Tweens run on unscaled time, so one can finish while Time.timeScale is 0.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTRect {
	public Rect rect;
	public float alpha = 1;

	public LTRect(float x, float y, float width, float height) {
		rect = new Rect(x, y, width, height);
	}
}

public enum LeanTweenType { linear, easeOutQuad }

public class LTDescr {
	internal LTRect target;
	internal bool isAlpha;
	internal float[] from, to;
	internal float time, delay, passed;
	LeanTweenType ease;
	Action<object> onComplete;
	object onCompleteParam;

	public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setOnComplete(Action<object> onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setOnCompleteParam(object onCompleteParam) { this.onCompleteParam = onCompleteParam; return this; }

	float[] Value() { return isAlpha ? new[] { target.alpha } : new[] { target.rect.x, target.rect.y }; }

	// Moves the tween on by dt; true once it has ended and called its callback.
	internal bool Update(float dt) {
		delay -= dt;
		if (delay > 0)
			return false;
		if (from == null)
			from = Value();
		passed = Math.Min(time, passed - Math.Min(delay, 0));
		delay = 0;
		float t = (time > 0) ? passed / time : 1;
		if (ease == LeanTweenType.easeOutQuad)
			t = t * (2 - t);
		float[] now = new float[to.Length];
		for (int i = 0; i < to.Length; i++)
			now[i] = from[i] + (to[i] - from[i]) * t;
		if (isAlpha)
			target.alpha = now[0];
		else {
			target.rect.x = now[0];
			target.rect.y = now[1];
		}
		if (passed < time)
			return false;
		if (onComplete != null)
			onComplete(onCompleteParam);
		return true;
	}
}

public class LeanTween : MonoBehaviour {
	const string RunnerName = "~LeanTween";
	static LeanTween runner;
	readonly List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr move(LTRect ltRect, Vector2 to, float time) {
		return Add(new LTDescr { target = ltRect, to = new[] { to.x, to.y }, time = time });
	}

	public static LTDescr alpha(LTRect ltRect, float to, float time) {
		return Add(new LTDescr { target = ltRect, isAlpha = true, to = new[] { to }, time = time });
	}

	// The runner lives in the level's scene: a level load drops it with its tweens, and the next
	// tween makes a new one.
	static LTDescr Add(LTDescr tween) {
		if (GameObject.Find(RunnerName) == null)
			runner = new GameObject(RunnerName).AddComponent<LeanTween>();
		runner.tweens.Add(tween);
		return tween;
	}

	public void Update() {
		foreach (LTDescr tween in tweens.ToArray())
			if (tween.Update(Time.unscaledDeltaTime))
				tweens.Remove(tween);
	}
}
