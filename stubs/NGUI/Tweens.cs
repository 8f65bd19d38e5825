// Small working replacement for NGUI's tweens (not the real NGUI): they move their values over game
// time; at factor f the value is from * (1 - f) + to * f, so a tween lands exactly on `to`.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public Style style = Style.Once;
	public float duration = 1f;
	public float delay;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float factor, direction = 1f, startAt;
	bool begun;

	protected abstract void Sample(float f);

	void Update()
	{
		if (!begun) { begun = true; startAt = Time.time + delay; }
		if (Time.time < startAt) return;
		factor += (duration > 0f ? Time.deltaTime / duration : 1f) * direction;
		if (style == Style.Loop && factor > 1f) factor -= 1f;
		else if (style == Style.PingPong && (factor > 1f || factor < 0f))
		{
			factor = factor > 1f ? 2f - factor : -factor;
			direction = -direction;
		}
		bool done = style == Style.Once && (factor >= 1f || factor <= 0f);
		if (factor > 1f) factor = 1f;
		if (factor < 0f) factor = 0f;
		Sample(factor);
		if (done)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	public void Play() { Play(true); }
	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		enabled = true;
	}
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }
	public void ResetToBeginning()
	{
		begun = false;
		factor = direction < 0f ? 1f : 0f;
		Sample(factor);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void Sample(float f)
	{
		float a = from * (1f - f) + to * f;
		var w = GetComponent<UIWidget>();
		if (w) { var c = w.color; c.a = a; w.color = c; }
		var p = GetComponent<UIPanel>();
		if (p) p.alpha = a;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localPosition = from * (1f - f) + to * f; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float f) { transform.localScale = from * (1f - f) + to * f; }
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	protected override void Sample(float f)
	{
		var w = GetComponent<UIWidget>();
		if (w) w.color = from * (1f - f) + to * f;
	}
}
