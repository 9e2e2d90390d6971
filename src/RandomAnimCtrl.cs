/*
 * Repeatedly plays the Animation's default clip, first one second after Start and then a random
 * from–to seconds after each stop. Each play lasts the length of animName's clip. Objects on
 * UI-prefixed layers never play.
 */
using UnityEngine;

public class RandomAnimCtrl : MonoBehaviour {
	public string animName;
	public float from = 5f;
	public float to = 10f;
	
	void Start()
	{
		Animation animation = gameObject.GetComponent<Animation>();
		
		Invoke("StartAnim", 1.0f);
	}
	
	void StartAnim()
	{
		string layer = LayerMask.LayerToName(gameObject.layer);
		
		// 暂时不需要在UI层进行右键扇藏效果
		if (layer.StartsWith("UI"))
		{
			return;
		}
	
		Animation animation = gameObject.GetComponent<Animation>();
		
		if(!animation)
		{
			return;
		}
		
		animation.Play();
		float time = animation.GetClip(animName).length;
		
		Invoke("StopAnim", time);
	}
	
	void StopAnim()
	{
	    Animation animation = gameObject.GetComponent<Animation>();
		
		if(!animation)
		{
			return;
		}
		
		animation.Stop();
		
		float timeNeedToStart = Random.Range(from, to);
		
		Invoke("StartAnim", timeNeedToStart);
	}
}
