// Stand-in for the LeanTween library: only the tweens the game's scripts call, run frame by frame by
// the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutSine, easeOutExpo }

public class LTDescr {
	public int uniqueId;
	internal float time, duration;
	internal LeanTweenType ease;
	internal bool pingPong;
	internal Action<float> apply;

	public LTDescr setEase(LeanTweenType easeType){
		ease = easeType;
		return this;
	}

	public LTDescr setLoopPingPong(){
		pingPong = true;
		return this;
	}
}

public static class LeanTween {
	static List<LTDescr> tweens = new List<LTDescr>();
	static int lastId;

	public static LTDescr move(GameObject gameObject, Vector3 to, float time){
		Transform t = gameObject.transform;
		Vector3 from = t.position;
		return add(time, p => t.position = from + (to - from) * p);
	}

	public static LTDescr move(RectTransform rectTransform, Vector3 to, float time){
		Vector3 from = rectTransform.anchoredPosition3D;
		return add(time, p => rectTransform.anchoredPosition3D = from + (to - from) * p);
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time){
		return scale(gameObject.transform, to, time);
	}

	public static LTDescr scale(Transform transform, Vector3 to, float time){
		Vector3 from = transform.localScale;
		return add(time, p => transform.localScale = from + (to - from) * p);
	}

	// Turns around z to the given angle.
	public static LTDescr rotate(RectTransform rectTransform, float to, float time){
		Vector3 from = rectTransform.rotation.eulerAngles;
		return add(time, p => rectTransform.rotation = Quaternion.Euler(from.x, from.y, from.z + (to - from.z) * p));
	}

	public static LTDescr rotateX(GameObject gameObject, float to, float time){
		Transform t = gameObject.transform;
		Vector3 from = t.rotation.eulerAngles;
		return add(time, p => t.rotation = Quaternion.Euler(from.x + (to - from.x) * p, from.y, from.z));
	}

	public static void cancel(int uniqueId){
		tweens.RemoveAll(d => d.uniqueId == uniqueId);
	}

	static LTDescr add(float time, Action<float> apply){
		var d = new LTDescr { uniqueId = ++lastId, duration = time, apply = apply };
		tweens.Add(d);
		return d;
	}

	internal static void update(float deltaTime){
		foreach (LTDescr d in tweens.ToArray()) {
			d.time += deltaTime;
			float p = d.time / d.duration;
			if (d.pingPong) {
				p %= 2f;
				if (p > 1f)
					p = 2f - p;
			} else if (p >= 1f) {
				p = 1f;
				tweens.Remove(d);
			}
			d.apply(d.ease == LeanTweenType.easeOutSine ? MathF.Sin(p * MathF.PI / 2f) : d.ease == LeanTweenType.easeOutExpo && p < 1f ? 1f - MathF.Pow(2f, -10f * p) : p);
		}
	}
}
