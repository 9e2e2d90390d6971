// Stand-in for NGUI's UIPlayTween: plays all the tweens on its GameObject together, forward or back,
// and runs onFinished once all of them have finished (on the first frame with none still running, so
// callbacks added right after Play are run too).
using System.Collections.Generic;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	UITweener[] mPlaying;

	public void Play(bool forward)
	{
		mPlaying = GetComponents<UITweener>();
		foreach (UITweener tw in mPlaying) tw.Play(forward);
	}

	protected void Update()
	{
		if (mPlaying == null) return;
		foreach (UITweener tw in mPlaying)
		{
			if (tw != null && tw.enabled) return;
		}
		mPlaying = null;
		EventDelegate.Execute(onFinished);
	}
}
