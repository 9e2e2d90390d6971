/*
 * Loops idle animation through Invoke. A second after Start it plays alwaysClipName. ChangeAnim
 * then alternates a random clip from randomClipNames with the idle clip, and adds a random from–to
 * second pause only after the idle clip. Objects on a layer whose name starts with UI never start
 * the loop.
 */
using UnityEngine;

public class AnimationCtrl : MonoBehaviour {
	public Animation animation;

	public string alwaysClipName;
	public string[] randomClipNames;
	public float from = 5f;
	public float to = 10f;
	
	/// <summary>
	/// Flipped after every play; false makes the next ChangeAnim pick a random clip.
	/// </summary>
	private bool stand = true;
	void Start()
	{
		animation = gameObject.GetComponent<Animation>();
		
		// 如果是需要在UI下运行，则不需要运行
		string layer = LayerMask.LayerToName(gameObject.layer);
		if (layer.StartsWith("UI"))
		{
			return;
		}
	
		Invoke("StartAnim", 1.0f);
	}
	
	void StartAnim()
	{
		if(!animation)
		{
			return;
		}
		
		float time;
		time = Random.Range(from, to) + animation.GetClip(alwaysClipName).length;

		animation.Play(alwaysClipName);
		stand = !stand;
		
		Invoke("ChangeAnim", time);
	}
	
	string GetRandomClipName()
	{
		// 根据数量计算序号
		int idx = (int)(Random.value * randomClipNames.Length);
		return randomClipNames[idx];
	}
	
	void ChangeAnim()
	{
		if(!animation)
		{
			return;
		}
		
		string custAnimName = stand ? alwaysClipName : GetRandomClipName();
		
		float nextTime;
		nextTime = stand ? (Random.Range(from, to) + animation.GetClip(custAnimName).length) : animation.GetClip(custAnimName).length;
		
		animation.Play(custAnimName);
		
		UtilLog.LogNormal ("custAnimName:\t" + custAnimName);
		
		stand = !stand;
		Invoke("ChangeAnim", nextTime);
	}
}
