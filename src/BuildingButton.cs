/*
 * Runs one NGUI building-menu button. Start fills the Main/Sprite icon and the Main/Text label
 * from Icon and Text, and SetActive greys the button out and toggles its own collider. PlayEffect
 * and DePlayEffect play show and hide clips on the button and on every child label or sprite that
 * has an Animation. DePlayEffect reuses the speeds PlayEffect set and deactivates the button 0.25
 * s later, so PlayEffect is expected to run first.
 */
using UnityEngine;
using System.Collections;

public class BuildingButton : MonoBehaviour
{
	public string Id;
	public string Text;
	public string Icon;
	public ArrayList args;
	
	public UISprite sprite;
	public BoxCollider box;
	
	public Color DisableColor = new Color (0.4352941f,0.4352941f,0.4352941f,0.5019608f);
	public Color ActiveColor = Color.white;
	
	/// <summary>
	/// Kept by SetActive so _PlayEffect can leave the root collider off for a greyed-out button.
	/// </summary>
	private bool isButtonActive = true;
	
	void Start()
	{
		sprite = transform.Find("Main/Sprite").GetComponent<UISprite>();
		sprite.spriteName = Icon;
		
		transform.Find("Main/Text").GetComponent<UILabel>().text = Text;
		
		box = transform.GetComponent<BoxCollider>();
	}
	
	/// <summary>
	/// Fetches sprite and box itself when they are still unset, so it works even if called before
	/// Start.
	/// </summary>
	public void SetActive(bool isActive)
	{
		if(!sprite)
		{
			sprite = transform.Find("Main/Sprite").GetComponent<UISprite>();
		}
		
		
		if(!box)
		{
			box = transform.gameObject.GetComponent<BoxCollider>();
		}
		
		
		sprite.color = isActive ? ActiveColor : DisableColor;
		box.enabled = isActive;
		isButtonActive = isActive;
	}
	
	public void PlayEffect(float delay, float speed)
	{
		// Turning the object off and on reactivates a button hidden by an earlier hide; this must
		// happen before StartCoroutine, because Unity won't start a coroutine on an inactive
		// object.
		gameObject.SetActive(false);
		gameObject.SetActive(true);
		
		StartCoroutine(_PlayEffect(delay, speed));
	}
	
	IEnumerator _PlayEffect(float delay, float speed)
	{
		// Main stays hidden for delay seconds before the show clips start.
		transform.Find("Main").gameObject.SetActive(false);
		yield return new WaitForSeconds(delay);
		transform.Find("Main").gameObject.SetActive(true);
		
		animation["buildingbtnstart"].speed = speed;
		animation.Stop();
		animation.Play("buildingbtnstart");
		
		UILabel[] labels = gameObject.GetComponentsInChildren<UILabel>();
		foreach(UILabel label in labels)
		{
			if(label.gameObject.animation == null)
			{
				continue;
			}
			
			// Child clips run 1.5 times faster than the button clip, e.g. speed 2 gives 3.
			label.gameObject.animation["uilabelshowin05"].speed = 1.5f * speed;
			label.gameObject.animation.Stop();
			label.gameObject.animation.Play("uilabelshowin05");
		}
		
		UISprite[] sprites = gameObject.GetComponentsInChildren<UISprite>();
		foreach(UISprite sprite in sprites)
		{
			if(sprite.gameObject.animation == null)
			{
				continue;
			}
			
			sprite.gameObject.animation["uispriteshowin05"].speed = 1.5f * speed;
			sprite.gameObject.animation.Stop();
			sprite.gameObject.animation.Play("uispriteshowin05");
		}
		
		BoxCollider[] boxs = gameObject.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider box in boxs)
		{
			// Child colliders are always re-enabled; only the root's collider follows
			// isButtonActive.
			box.enabled = isButtonActive || box.gameObject != gameObject;
		}
	}
	
	public void DePlayEffect()
	{
		gameObject.SetActive(false);
		gameObject.SetActive(true);
		
		
		animation["buildingbtnend"].speed = animation["buildingbtnstart"].speed;
		animation.Stop();
		animation.Play("buildingbtnend");
		
		UILabel[] labels = gameObject.GetComponentsInChildren<UILabel>();
		foreach(UILabel label in labels)
		{
			if(label.gameObject.animation == null)
			{
				continue;
			}
			
			label.gameObject.animation["uilabelhidein05"].speed = label.gameObject.animation["uilabelshowin05"].speed;
			label.gameObject.animation.Stop();
			label.gameObject.animation.Play("uilabelhidein05");
		}
		
		UISprite[] sprites = gameObject.GetComponentsInChildren<UISprite>();
		foreach(UISprite sprite in sprites)
		{
			if(sprite.gameObject.animation == null)
			{
				continue;
			}
			
			sprite.gameObject.animation["uispritehidein05"].speed = sprite.gameObject.animation["uispriteshowin05"].speed;
			sprite.gameObject.animation.Stop();
			sprite.gameObject.animation.Play("uispritehidein05");
		}
		
		BoxCollider[] boxs = gameObject.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider box in boxs)
		{
			// Every collider is switched off, so nothing can be clicked during the hide.
			box.enabled = false;
		}
		
		if(gameObject.activeInHierarchy)
		{
			StartCoroutine(_DePlayEffect());
		}
	}
	
	IEnumerator _DePlayEffect()
	{
		yield return new WaitForSeconds(0.25f);
		
		gameObject.SetActive(false);
	}
}
