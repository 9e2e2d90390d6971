// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget or panel (UIRect) on its object, or on
// its first child that has one, from 'from' to 'to'.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIRect mRect;

	UIRect rect
	{
		get
		{
			if (mRect == null) mRect = GetComponent<UIRect>();
			if (mRect == null) mRect = GetComponentInChildren<UIRect>();
			return mRect;
		}
	}

	protected override void Sample(float factor)
	{
		UIRect r = rect;
		if (r != null) r.alpha = from * (1f - factor) + to * factor;
	}

	/// <summary>Fades go from its alpha now to alpha over duration seconds.</summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		UIRect r = comp.rect;
		comp.from = r != null ? r.alpha : 1f;
		comp.to = alpha;
		return comp;
	}
}
