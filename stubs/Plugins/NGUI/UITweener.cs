// Stand-in for NGUI's UITweener: the base of the tweens. An enabled tween moves its factor from 0 to 1
// (or back, played in reverse) over duration seconds of game time, one frame at a time (Time.deltaTime),
// eased by method, and applies the value at that factor (Sample). On reaching the end it applies the
// final value, turns itself off, runs the onFinished callbacks, then sends callWhenFinished by name
// to eventReceiver.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseOut,
		EaseInOut,
	}

	public Method method = Method.Linear;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor;
	bool mForward = true;

	/// <summary>Plays from the start (from) toward the end (to).</summary>
	public void PlayForward()
	{
		Play(true);
	}

	/// <summary>
	/// Plays toward the end (forward) or back toward the start. A tween that already stands at the end
	/// it is asked to play toward starts over from the other end.
	/// </summary>
	public void Play(bool forward)
	{
		mForward = forward;
		if (forward && mFactor >= 1f) mFactor = 0f;
		if (!forward && mFactor <= 0f) mFactor = 1f;
		enabled = true;
	}

	protected void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		mFactor += mForward ? step : -step;
		bool done = mForward ? mFactor >= 1f : mFactor <= 0f;
		if (done) mFactor = mForward ? 1f : 0f;
		Sample(Ease(mFactor));
		if (!done) return;

		enabled = false;
		EventDelegate.Execute(onFinished);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
		{
			eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
		}
	}

	float Ease(float f)
	{
		switch (method)
		{
			case Method.EaseOut: return (float)Math.Sin(f * Math.PI * 0.5);
			case Method.EaseInOut: return (float)(0.5 - 0.5 * Math.Cos(f * Math.PI));
			default: return f;
		}
	}

	/// <summary>Applies the tweened value at the eased factor (0 gives from, 1 gives to).</summary>
	protected abstract void Sample(float factor);

	/// <summary>
	/// Gets the tween of type T on go, or adds one, and sets it to play forward from its start over
	/// duration seconds. The caller then sets from/to. The finish receiver is cleared; the onFinished
	/// list and the easing method stay as they were.
	/// </summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mForward = true;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = true;
		return comp;
	}
}
