// Stand-in for NGUI's UIProgressBar: a bar filled from 0 to 1. The value is kept between 0 and 1;
// onDragFinished is called when a drag of the bar's thumb ends (only input drags it).
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public delegate void OnDragFinished();

	public OnDragFinished onDragFinished;

	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}

	/// <summary>Brings the bar's look up to date with its value; nothing is drawn here, so the value is all there is.</summary>
	public void ForceUpdate()
	{
	}
}
