/*
 * Drives an alliance screen with two tabs, creation and list, inside one UI object built from a
 * prefab. Init starts a random alliance fetch, instantiates the prefab and adds this component;
 * Awake looks up the child panels by absolute path, wires the two left-side buttons and opens the
 * list tab. Open hides the main HUD and plays a roll-in effect, and Close plays a roll-out whose
 * timed callback hides the panel and restores the HUD. Fetched alliances are passed on to the
 * AllianceList child.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllianceCreationAndList : MonoBehaviour
{


	Transform midPartTr; // used for transition effect
	Transform allianceListTr;
	Transform allianceCreationTr;
	Transform allianceInfoTr;
	FightChooseEffect[] effects;
	AllianceList allianceList;
	AllianceCreation allianceCreation;
	/// <summary>
	/// Key 0 is the creation button and key 1 the list button; each maps to the button's background
	/// sprite.
	/// </summary>
	Dictionary<byte, UISprite> switchButtons = new Dictionary<byte, UISprite> ();

	public static AllianceCreationAndList Init()
	{
		AllianceDataStore.GetRandomNAlliance (); // start random alliance search for core's possible recommendation
		// The instance is named AllianceCreationAndList, and every path in Awake depends on that
		// name.
		Transform mainTr = UIManager.InstantiateToParent("UI/Alliance/AllianceList","/UIRoot/Camera/Stretch/StretchPanel","AllianceCreationAndList");
		AllianceCreationAndList ins = mainTr.gameObject.AddComponent<AllianceCreationAndList>();
		
		return ins;
	}


	public void Open(AllianceConsts.CreationAndListPanel panel)
	{
		MainInfo.JustUnActive ();
		BuildingMenu.Hide ();
		gameObject.SetActive (true);

		switch (panel) {
		case AllianceConsts.CreationAndListPanel.Creation:
			// Any panel value other than Creation or List leaves the tabs as they are.
			ActivateCreation(null);
			break;
		case AllianceConsts.CreationAndListPanel.List:
			ActivateList(null);
			break;

		}
		StartOpenEffect ();
	}
	
	public void Close()
	{
		StartCloseEffect ();
	}

	public void Hide()
	{
		gameObject.SetActive (false);
	}
	// Use this for initialization
	void Awake () {
		midPartTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart");
		allianceListTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance List");
		allianceCreationTr= UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Create Alliance");
		allianceInfoTr= UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance Info");

		// Button backgrounds and click handlers are registered before the child components are
		// added, so a click never finds the dictionary empty.
		switchButtons.Add ((byte)0,UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/LeftPart/CreationBtn").Find("Bg0").GetComponent<UISprite>());
		UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/LeftPart/CreationBtn",ActivateCreation,null,-1);
		switchButtons.Add ((byte)1,UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/LeftPart/ListBtn").Find("Bg0").GetComponent<UISprite>());
		UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/LeftPart/ListBtn",ActivateList,null,-1);


		allianceCreation = allianceCreationTr.gameObject.AddComponent<AllianceCreation> ();
		allianceList = allianceListTr.gameObject.AddComponent<AllianceList> ();
		effects = transform.GetComponentsInChildren<FightChooseEffect>();
		
		// Awake ends by opening the list tab, so the screen starts on the list.
		Open (AllianceConsts.CreationAndListPanel.List);
	}

	void StartOpenEffect()
	{
		foreach (FightChooseEffect singleEffect in effects) {
			singleEffect.DelayShow(true);
		}
		AudioManager.PlayRollInAudio ();

		// Alpha is reset to 0 before the 0.5 s fade-in, so each open starts from transparent.
		midPartTr.gameObject.GetComponent<UIPanel>().alpha = 0;
		TweenAlpha tweenAlpha = TweenAlpha.Begin(midPartTr.gameObject,0.5f,1.0f);
		tweenAlpha.method = UITweener.Method.EaseInOut;
		// The 0.5 s delay matches the fade length, so the end sound plays as the fade finishes.
		TimeManager.RunAfterTime (0.5f, PlayRollInEndAudio, null);
	}

	void DelayHideMiddle(object args)
	{
		TweenAlpha tweenAlpha = TweenAlpha.Begin(midPartTr.gameObject,0.25f,0.0f);
		tweenAlpha.method = UITweener.Method.EaseInOut;
	}

	
	void PlayRollInEndAudio(object param)
	{
		AudioManager.PlayRollInEndAudio();
	}

	void StartCloseEffect()
	{
		foreach (FightChooseEffect singleEffect in effects) {
			singleEffect.DelayShow(false);
		}
		
		// The fade-out starts at 0.25 s and lasts 0.25 s, so it ends at 0.5 s, together with the
		// end sound and the deactivation in CloseCallBack.
		TimeManager.RunAfterTime (0.5f, PlayRollInEndAudio, null);
		TimeManager.RunAfterTime (0.5f, CloseCallBack, null);
		TimeManager.RunAfterTime (0.25f, DelayHideMiddle, null); // Hide MiddleBG panel, let xrays panel shown

		AudioManager.PlayRollOutAudio ();
	}
	
	void CloseCallBack(object args)
	{
		// Unlike Hide, this path also brings the building menu and main info back.
		gameObject.SetActive (false);
		BuildingMenu.Show ();
		MainInfo.JustActive();
	}

	void ActivateCreation(object args)
	{
		// All button sprites are reset first, so only the chosen tab's button keeps the selected
		// sprite.
		foreach (UISprite uiSprite in switchButtons.Values) {
			uiSprite.spriteName = "bt3";
		}
		switchButtons [(byte)0].spriteName = "btn4";
		
		allianceListTr.gameObject.SetActive (false);
		allianceInfoTr.gameObject.SetActive (false);
		allianceCreationTr.gameObject.SetActive (true);
	}
	
	void ActivateList(object args)
	{
		foreach (UISprite uiSprite in switchButtons.Values) {
			uiSprite.spriteName = "bt3";
		}
		switchButtons [(byte)1].spriteName = "btn4";

		allianceInfoTr.gameObject.SetActive (false);
		allianceCreationTr.gameObject.SetActive (false);
		allianceListTr.gameObject.SetActive (true);
	}

	public void OnGetRandomAllianceReturn(List<AllianceBrief> alliances)
	{
		// Relies on Awake having created allianceList.
		allianceList.OnGetRandomAllianceReturn (alliances);
		
	}

	public void Clear()
	{
		// The HUD is restored only when the screen is still showing.
		if (gameObject.activeInHierarchy)
		{
			CloseCallBack(null);
		}
		Destroy(gameObject);
	}
}
