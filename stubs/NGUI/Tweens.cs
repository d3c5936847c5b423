// Stand-in for NGUI's tweens: a tween moves its object over its duration after its delay, in real time
// whatever the time scale, ends exactly on its target, then calls its finished callback.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
	}

	public Method method;
	public float delay;
	public float duration = 1;
	protected float _time;
	Action _onFinished;

	public void SetOnFinished (Action callback)
	{
		_onFinished = callback;
	}

	void Update ()
	{
		_time += Time.unscaledDeltaTime;
		if (_time < delay) {
			return;
		}
		float f = duration > 0 ? Math.Min (1, (_time - delay) / duration) : 1;
		Sample (method == Method.EaseIn ? f * f : method == Method.EaseOut ? 1 - (1 - f) * (1 - f) : f, f >= 1);
		if (f >= 1) {
			enabled = false;
			_onFinished?.Invoke ();
		}
	}

	protected abstract void Sample (float factor, bool finished);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample (float factor, bool finished)
	{
		transform.position = finished ? to : from + (to - from) * factor;
	}

	/// <summary>
	/// Starts the object's tween anew from where it stands, reusing it and its finished callback.
	/// </summary>
	public static TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = go.GetComponent<TweenPosition> () ?? go.AddComponent<TweenPosition> ();
		tween.from = go.transform.position;
		tween.to = pos;
		tween.duration = duration;
		tween.delay = 0;
		tween._time = 0;
		tween.enabled = true;
		return tween;
	}
}
