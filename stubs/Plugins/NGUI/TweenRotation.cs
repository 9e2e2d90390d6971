// Stand-in for NGUI's TweenRotation: tweens the local rotation of its object between two sets of Euler
// angles ('from', 'to', in degrees), each angle turning the short way round.
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		Vector3 angles = new Vector3(Turn(from.x, to.x, factor), Turn(from.y, to.y, factor), Turn(from.z, to.z, factor));
		Quaternion rot = new Quaternion();
		rot.eulerAngles = angles;
		transform.localRotation = rot;
	}

	static float Turn(float a, float b, float factor)
	{
		float delta = (b - a) % 360f;
		if (delta > 180f) delta -= 360f;
		if (delta < -180f) delta += 360f;
		return a + delta * factor;
	}

	/// <summary>Turns go from its rotation now to rot over duration seconds.</summary>
	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = Begin<TweenRotation>(go, duration);
		comp.from = go.transform.localRotation.eulerAngles;
		comp.to = rot.eulerAngles;
		return comp;
	}
}
