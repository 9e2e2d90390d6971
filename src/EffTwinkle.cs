/*
 * Pulses the object's scale between minScale and maxScale times its Awake scale; PingPong makes
 * one full cycle last 2 × (maxScale − minScale) seconds.
 */
using UnityEngine;

public class EffTwinkle : MonoBehaviour
{
	public float minScale = 0.8f;
	public float maxScale = 1.2f;
	float maxDelta;

	Vector3 rawScale = Vector3.one;
	void Awake()
	{
		maxDelta = maxScale - minScale;
		rawScale = transform.localScale;
	}

	void Update()
	{
		float value = Mathf.PingPong(Time.time, maxDelta);
		transform.localScale = (minScale + value) * rawScale;
	}


}
