/*
 * Shows or hides a building's name tag by playing show or hide clips on its bg and Name children,
 * at the double speed set in Awake. Hiding deactivates both children 0.25 s later. Each PlayEffect
 * first reactivates them and stops that pending coroutine, so a quick show isn't cut off.
 */
using UnityEngine;
using System.Collections;

public class BuildingButtonNameEffect : MonoBehaviour 
{
	Transform bg;
	Transform name;
	
	void Awake()
	{
		bg = transform.Find("bg");
		name = transform.Find("Name");
		
		bg.gameObject.animation["uispriteshowin05"].speed = 2;
		bg.gameObject.animation["uispritehidein05"].speed = 2;
		
		name.gameObject.animation["uilabelshowin05"].speed = 2;
        name.gameObject.animation["uilabelhidein05"].speed = 2;
	}
	
	public void PlayEffect(bool active)
	{
		bg.gameObject.SetActive(false);
		bg.gameObject.SetActive(true);
		
		name.gameObject.SetActive(false);
		name.gameObject.SetActive(true);
		
		StopCoroutine("_DePlayEffect");
		
		bg.gameObject.animation.Stop();
		name.gameObject.animation.Stop();
		
		if(active)
		{
			bg.animation.Play("uispriteshowin05");
			name.animation.Play("uilabelshowin05");
		}
		else
		{
			bg.animation.Play("uispritehidein05");
			name.animation.Play("uilabelhidein05");
			
			if(gameObject.activeInHierarchy)
			{
				StartCoroutine("_DePlayEffect");
			}
		}
	}
	
	IEnumerator _DePlayEffect()
	{
		yield return new WaitForSeconds(0.25f);
		
		bg.gameObject.SetActive(false);
		name.gameObject.SetActive(false);
	}
}
