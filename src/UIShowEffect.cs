/*
 * Slides this object between From and its Awake position with an ease-in-out TweenPosition and a
 * roll sound, then calls callWhenFinished on go.
 */
using UnityEngine;

public class UIShowEffect : MonoBehaviour
{
	public float Duration = 1.0f;
	public Vector3 From;
	Vector3 to;

	void Awake()
	{
		to = transform.localPosition;
	}

	public void Show(bool show, GameObject go, string callWhenFinished)
	{
		if (show)
		{
			AudioManager.PlayRollInAudio ();
			// Snapping to the start point first makes every show or hide play the full path, even
			// mid-tween.
			transform.localPosition = From;
			TweenPosition tp = TweenPosition.Begin(gameObject, Duration, to);
			tp.method = UITweener.Method.EaseInOut;
			tp.eventReceiver = go;
			tp.callWhenFinished = callWhenFinished;
		}
		else
		{
			AudioManager.PlayRollOutAudio ();
			transform.localPosition = to;
			TweenPosition tp = TweenPosition.Begin(gameObject, Duration, From);
			tp.method = UITweener.Method.EaseInOut;
			tp.eventReceiver = go;
			tp.callWhenFinished = callWhenFinished;
		}
	}
}
