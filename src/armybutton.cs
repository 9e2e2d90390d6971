/*
 * Animates a button in and out. PlayEffect waits a delay and then plays the "buildingbtnstart"
 * animation on the button and show animations on every child label and sprite, and it enables
 * their colliders. DePlayEffect plays the matching hide animations at the same speeds and disables
 * the colliders.
 */
using UnityEngine;
using System.Collections;

public class ArmyButton : MonoBehaviour {

	/// <summary>
	/// Turning the object off and on stops any coroutine still running on it, so a pending reveal
	/// from an earlier call is cancelled before the new one starts.
	/// </summary>
	public void PlayEffect(float delay, float speed)
	{

		gameObject.SetActive (false);
		gameObject.SetActive (true);
		StartCoroutine (_PlayEffect(delay, speed));
	}

	IEnumerator _PlayEffect(float delay, float speed)
	{
		// The first child stays hidden during the delay so it does not show before its animation
		// plays.
		transform.GetChild (0).gameObject.SetActive (false);
		yield return new WaitForSeconds (delay);

		transform.GetChild (0).gameObject.SetActive (true);
		animation ["buildingbtnstart"].speed = speed ;
		animation.Stop ();
		animation.Play ("buildingbtnstart");
		UILabel[] uilabels = gameObject.GetComponentsInChildren<UILabel>();
		foreach(UILabel label in uilabels)
		{
			// Child animations run at 1.5 times the button speed, so a speed of 2 gives 3.
			label.gameObject.animation ["uilabelshowin05"].speed = 1.5F * speed;
			label.gameObject.animation.Stop ();

			label.gameObject.animation.Play("uilabelshowin05");
		}
		UISprite[] uisprites = gameObject.GetComponentsInChildren<UISprite>();
		foreach(UISprite uisprite in uisprites)
		{
			uisprite.gameObject.animation["uispriteshowin05"].speed = 1.5F * speed;
			uisprite.gameObject.animation.Stop();
			
			uisprite.gameObject.animation.Play("uispriteshowin05");
		}
		
		BoxCollider[] boxs = gameObject.GetComponentsInChildren<BoxCollider>();
		foreach (BoxCollider box in boxs)
		{
			box.enabled = true;
		}
	}

	/// <summary>
	/// Copies the speeds set by the last PlayEffect, so hiding runs at the same rate as showing. It
	/// also disables colliders so the hidden button cannot be clicked.
	/// </summary>
	public void DePlayEffect()
	{
		gameObject.SetActive (false);
		gameObject.SetActive (true);
		animation ["buildingbtnend"].speed = animation ["buildingbtnstart"].speed;
		animation.Stop ();
		animation.Play ("buildingbtnend");
		UILabel[] uilabels = gameObject.GetComponentsInChildren<UILabel>();
		foreach(UILabel label in uilabels)
		{
			label.gameObject.animation["uilabelhidein05"].speed = label.gameObject.animation["uilabelshowin05"].speed;
			label.gameObject.animation.Stop();
			
			label.gameObject.animation.Play("uilabelhidein05");
		}
		UISprite[] uisprites = gameObject.GetComponentsInChildren<UISprite>();
		foreach(UISprite uisprite in uisprites)
		{
			uisprite.gameObject.animation["uispritehidein05"].speed = uisprite.gameObject.animation["uispriteshowin05"].speed;
			uisprite.gameObject.animation.Stop();
			
			uisprite.gameObject.animation.Play("uispritehidein05");
		}

		BoxCollider[] boxs = gameObject.GetComponentsInChildren<BoxCollider>();
		foreach (BoxCollider box in boxs)
		{
			box.enabled = false;
		}
	}



}
