// Stand-in for NGUI's TweenAlpha: moves the alpha of the object's UIRect to a target over a duration, frame by frame (unscaled time, as NGUI tweens by default).
using UnityEngine;

public class TweenAlpha : MonoBehaviour
{
	public float from = 1f, to = 1f, duration = 1f, delay;
	float factor, startTime;
	bool started;

	public float value
	{
		get { UIRect rect = GetComponent<UIRect>(); return rect != null ? rect.alpha : 1f; }
		set { UIRect rect = GetComponent<UIRect>(); if (rect != null) rect.alpha = value; }
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
	{
		// NGUI adds a missing TweenAlpha; this stub needs one already present.
		TweenAlpha comp = go.GetComponent<TweenAlpha>();
		comp.from = comp.value;
		comp.to = alpha;
		comp.duration = duration;
		comp.delay = delay;
		comp.factor = 0f;
		comp.started = false;
		comp.enabled = true;
		if (duration <= 0f)
		{
			comp.value = alpha;
			comp.enabled = false;
		}
		return comp;
	}

	void Update()
	{
		if (!started) { started = true; startTime = Time.unscaledTime + delay; }
		if (Time.unscaledTime < startTime) return;
		factor = duration > 0f ? Mathf.Clamp01(factor + Time.unscaledDeltaTime / duration) : 1f;
		value = Mathf.Lerp(from, to, factor);
		if (factor >= 1f) enabled = false;
	}
}
