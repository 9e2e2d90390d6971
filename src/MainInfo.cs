/*
 * Drives the main in-game HUD panel through static state. Open builds the panel prefab once,
 * caches its child transforms in static fields and parks the function buttons in their collapsed
 * position. Every Open then refreshes user info and resources and schedules a one-second shield
 * countdown. The main control button flips mainCtrlBtnState, tweening the horizontal and vertical
 * button groups out or back, and uses delayed TimeManager callbacks to switch group and hide-part
 * visibility. Clear drops the cached transforms and destroys the panel, so the next Open rebuilds
 * it; most click handlers cancel the building menu's mass-point mode, play the button sound and
 * open another screen.
 */
using System;
using UnityEngine;

public class MainInfo 
{
	/// <summary>
	/// Root of the built panel; null means Init has not run since start or since Clear, and the
	/// public entry points test it before touching children.
	/// </summary>
	private static Transform rootTr;
	
	private static Transform horizontalPartTr;
	private static Transform verticalPartTr;
	private static Transform mainCtrlIconTr;
	/// <summary>
	/// True while the function buttons are expanded; only ShowFuncBtns and HideFuncBtns flip it,
	/// and Clear resets it to false to match the collapsed layout Init produces.
	/// </summary>
	private static bool mainCtrlBtnState = false;

	private static Transform userInfoRoot;
	private static Transform userResRoot;
	private static Transform mainCtrlBtnTr;
	/**
	 * 用于隐藏按钮状态下的子物体(方便其他按钮点击)
	 * */
	private static Transform hidePartTr;
	/**
	 * VIP界面入口tr
	 * */
	private static Transform vipTr;
	/// <summary>
	/// Handle returned by TimeManager.RunTimeEvery for the shield countdown; -1 means Open has
	/// never scheduled one.
	/// </summary>
	private static int scheId = -1;
	
	/// <summary>
	/// Real time of the last accepted main control click, compared against timeScale so toggles
	/// closer than 0.5 seconds apart are ignored while the previous 0.3 second tweens and delayed
	/// callbacks are still pending.
	/// </summary>
	private static float lastCallTime = 0.0f;
	private static float timeScale = 0.5f;
	
	public static void Open()
	{
		UtilLog.LogNormal("Maininfo.open");
		// Init and the initial collapsed layout run only when no panel exists, the first time or
		// after Clear; later calls reuse the cached panel and only refresh it.
		if (!rootTr) {
			Init();
			InitFuncBtnsPos();
		}
		
		Refresh();
		
		// Ticks UpdateProtectTime once per second; Close and Clear remove this schedule.
		scheId = TimeManager.RunTimeEvery(1.0f,UpdateProtectTime,null);
		
		rootTr.gameObject.SetActive(true);
		ShowSDKFloatUI(true);
		ActiveOrHiderFirstChargeBtn(FirstCharge.CanFirstChargebtnShow());
	}

	public static void JustActive()
	{
		// Shows the already built panel without rebuilding it or touching the countdown schedule;
		// does nothing before the panel exists. JustUnActive below is its hiding counterpart.
		if (!rootTr) {
			return;
		}
		rootTr.gameObject.SetActive(true);
		ShowSDKFloatUI(true);
		Refresh();
	}

	public static void JustUnActive()
	{
		if (!rootTr) {
			return;
		}
		rootTr.gameObject.SetActive(false);
		ShowSDKFloatUI(false);
		Refresh();
	}
	
	public static void Refresh()
	{
		UpdateUserInfo();
		UpdateUserRes();
	}
	
	public static void Close()
	{
		if (!rootTr) {
			return;
		}

		// Stops the countdown but keeps the panel and cached transforms, so JustActive or Open can
		// show it again without Init.
		TimeManager.RemoveSchedule(scheId);

		rootTr.gameObject.SetActive(false);
		ShowSDKFloatUI(false);
		
	}
	
	public static void Clear()
	{
		// The SDK float UI is hidden and the schedule removed before the panel is destroyed; with
		// rootTr null afterwards, the next Open runs Init again.
		ShowSDKFloatUI(false);
		
		mainCtrlIconTr = null;
		
		hidePartTr = null;
		
		mainCtrlBtnState = false;
				
		userInfoRoot = null;
		
		userResRoot = null;
		
		mainCtrlBtnTr = null;
		
		horizontalPartTr = null;
		
		verticalPartTr = null;
		if(scheId != -1)
		{
			TimeManager.RemoveSchedule(scheId);
		}
		UIManager.DestoryUI(rootTr);
		
		rootTr = null;
	}
	
	public static void HideMainCtrl()
	{
		// Acts only when the requested state differs from the current one, so repeated calls
		// cannot flip mainCtrlBtnState the wrong way.
		if (mainCtrlBtnState) {
			HideFuncBtns();
		}
	}
	
	public static void ShowMainCtrl()
	{
		if (!mainCtrlBtnState) {
			ShowFuncBtns();
		}
	}

	#region chat & laba
	public static bool ShowChat(string chat)
	{
		if(null == rootTr)
			return false;
		
		GameObject chaticon = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/ChatBtn/Icon").gameObject;
		GameObject chatp1 = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/ChatBtn/ChatT").gameObject;
		GameObject chatp2 = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/ChatBtn/ChatB").gameObject;
		GameObject chatp3 = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/ChatBtn/ChatAll").gameObject;

		// Length is measured after NGUI symbols are stripped, so markup does not count. Any text
		// over 30 goes to the single ChatAll label and clears both line labels. Shorter text fills
		// ChatT when it is empty; otherwise it goes to ChatB, and a previous ChatB text moves up
		// to ChatT. Example: ChatT holds "a" and ChatB is empty; "b" lands in ChatB; then "c"
		// moves "b" to ChatT and puts "c" in ChatB.
		int length = UtilString.GetTextLength(NGUITools.StripSymbols(chat));
		if (length > 60) {
			chatp3.GetComponent<UILabel>().text = chat;
			chatp1.GetComponent<UILabel>().text = string.Empty;
			chatp2.GetComponent<UILabel>().text = string.Empty;
			// Each newly written label starts transparent and fades to full alpha over 0.3
			// seconds.
			chatp3.GetComponent<UILabel>().alpha = 0.0f;
			TweenAlpha.Begin(chatp3, 0.3f, 1.0f);
		}
		else if (length > 30) {
			chatp3.GetComponent<UILabel>().text = chat;
			chatp1.GetComponent<UILabel>().text = string.Empty;
			chatp2.GetComponent<UILabel>().text = string.Empty;
			chatp3.GetComponent<UILabel>().alpha = 0.0f;
			TweenAlpha.Begin(chatp3, 0.3f, 1.0f);
		}
		else if (chatp1.GetComponent<UILabel>().text == string.Empty) {
			chatp3.GetComponent<UILabel>().text = string.Empty;
			chatp1.GetComponent<UILabel>().text = chat;
			chatp2.GetComponent<UILabel>().text = string.Empty;
			chatp1.GetComponent<UILabel>().alpha = 0.0f;
			TweenAlpha.Begin(chatp1, 0.3f, 1.0f);
		}
		else {
			if (chatp2.GetComponent<UILabel>().text != string.Empty) {
				chatp1.GetComponent<UILabel>().text = chatp2.GetComponent<UILabel>().text;
			}
			chatp3.GetComponent<UILabel>().text = string.Empty;
			chatp2.GetComponent<UILabel>().text = chat;
			chatp2.GetComponent<UILabel>().alpha = 0.0f;
			TweenAlpha.Begin(chatp2, 0.3f, 1.0f);
		}

		// Stop before Play rewinds the icon animation so it starts over for every message.
		chaticon.animation.Stop();
		chaticon.animation.Play();

		return true;
	}

	public static bool ShowLaba(string laba) {
		if(null == rootTr)
			return false;

		// Activates the laba object and queues the text on its MainInfoLaba component; returns
		// false without queuing when the panel is not built.
		GameObject messageLabel = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Laba").gameObject;
		messageLabel.SetActive(true);
		messageLabel.GetComponent<MainInfoLaba>().AddMessage(laba);

		return true;
	}
	#endregion

	public static string GetDefendCdTime()
	{
		// Reads the text last written by UpdateProtectTime, so it needs the panel built:
		// userResRoot is assigned only in Init and nulled by Clear.
		return userResRoot.Find("DefendCdTime").GetComponent<UILabel>().text;
	}

	public static void ActiveOrHiderFirstChargeBtn(bool active)
	{
		// Looked up by path on every call rather than cached, and skipped when the panel is
		// absent.
		Transform firstChargeBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/FirstChargeBtn");
		if (!firstChargeBtnTr) {
			return;
		}
		firstChargeBtnTr.gameObject.SetActive(active);
	}
	
	public static void UpdateCanBuildNum(int num)
	{
		if(null == rootTr)
			return;

		Transform transform = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/CreateBtn/NewCount");
		if (!transform) {
			return;
		}
		
		// A zero count hides the badge; any other value shows it with the number as its label
		// text.
		if(num == 0)
		{
			transform.gameObject.SetActive(false);
		}
		else
		{
			transform.gameObject.SetActive(true);
			transform.Find("Label").gameObject.GetComponent<UILabel>().text = num.ToString();
		}
	}
	
	private static void ShowSDKFloatUI(bool show)
	{
		ShowUCFloatBtn(show);
		ShowIOSFloatUI(show);
	}
	
	private static void ShowUCFloatBtn(bool show)
	{
		// Each SDK helper acts only on its own channel, so on every other channel ShowSDKFloatUI
		// does nothing.
		if (Config.chanelId == ConfigDef.ChanelId.UC) {
			UCGameSdk.showFloatButton(100, 20, show);
		}
	}
	
	private static void ShowIOSFloatUI(bool show)
	{
		if (Config.chanelId == ConfigDef.ChanelId.NineOneIOS) {
			// The iOS call takes "0" to show the float UI and "1" to hide it.
			string str = show ? "0" : "1";
			IOSInterface.ShowFloatUI(str);
		}
	}

	//========================================private =======================================================
	private static void Init()
	{
		string tag = "InfoPanel";
		string path = "UI/Panels/InfoPanel";
		// Instantiates the prefab under the stretch panel; every lookup below addresses children
		// through the InfoPanel path beneath it.
		rootTr = UIManager.InstantiateToParent(path, "/UIRoot/Camera/Stretch/StretchPanel", tag);
		
		horizontalPartTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal");
		verticalPartTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Vertical");
		Transform ctrlBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/MainCtrlBtn");
		mainCtrlIconTr = ctrlBtnTr.Find("Icon");
		
		userInfoRoot = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserInfo");
		userResRoot = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserRes");
		mainCtrlBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/MainCtrlBtn");
		hidePartTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/HidePart");
		
		vipTr = userInfoRoot.Find("VIP");
		// The VIP click is registered by full scene path once per build, since Init runs only when
		// the panel is created.
		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(vipTr), OnVip, null, -1);
		
		GameObject go = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Laba/LabaScrollParent/ScrollCamera").gameObject;
		// The laba scroll viewport renders relative to the scene object named Camera.
		go.GetComponent<UIViewport>().sourceCamera = GameObject.Find("Camera").camera;
		Chat.ShowMessage();
	}
	
	private static void OnVip(object args)
	{
		// Hides the HUD and the SDK float UI before the VIP screen opens.
		JustUnActive();
		VipCtrl.Open();
	}
	
	private static void UpdateUserInfo()
	{
		if (null == UserData.Instance) {
			return;
		}
		
		// Needs Init to have run; only a missing UserData instance makes it return early.
		userInfoRoot.Find("NickName").GetComponent<UILabel>().text = UserData.Instance.Nickname;
		userInfoRoot.Find("VIP").GetComponent<UILabel>().text = string.Format("VIP: {0}", VipCtrl.vipLevel);
		userInfoRoot.Find("ExpInfo/Progress Bar").GetComponent<UISlider>().value = ExpInfo.GetLevelUpProgress(UserData.Instance.Exp);
		userInfoRoot.Find("Rank").GetComponent<UILabel>().text = string.Format("{0}", RankInfo.GetNameByJungong(UserData.Instance.Jungong));
	}
	
	private static void UpdateUserRes()
	{
		if(null == UserData.Instance)
		{
			return ;
		}
		// Each resource value goes to ShowEffect on its own component rather than straight into a
		// label.
		userResRoot.Find("Gas").GetComponent<NumScrollingIconShaking>().ShowEffect(UserData.Instance.GetGas());
		userResRoot.Find("Mineral").GetComponent<NumScrollingIconShaking>().ShowEffect(UserData.Instance.GetMineral());
		userResRoot.Find("DarkMatter").GetComponent<NumScrollingIconShaking>().ShowEffect(UserData.Instance.GetDarkMatter());
		userResRoot.Find("Gold").GetComponent<NumScrollingIconShaking>().ShowEffect(UserData.Instance.Gold);
	}
	
	public static void UpdateProtectTime(object args)
	{
		if(!UserData.Instance)
		{
			return;
		}
		
		// Remaining shield seconds are the protect end time minus server time; for example 7200
		// minus 3600 leaves 3600, which FormatCdTime turns into text, while zero or less keeps the
		// default text.
		int time = UserData.Instance.Protecttime - TimeManager.GetServerTime();
		string strTime = "没有护盾";
		if(time > 0)
		{
			strTime = UtilMath.FormatCdTime(time);
		}
		userResRoot.Find("DefendCdTime").GetComponent<UILabel>().text = strTime;
		// The countdown and its caption are hidden when the default text was kept, meaning no
		// shield time remains, and shown otherwise.
		if(strTime == "没有护盾")
		{
			userResRoot.Find("DefendCdTime").gameObject.SetActive(false);
			userResRoot.Find("Label").gameObject.SetActive(false);
		}
		else
		{
			userResRoot.Find("DefendCdTime").gameObject.SetActive(true);
			userResRoot.Find("Label").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Adds the tween postion.
	/// </summary>
	private static void AddTweenPostion(Transform gameObjTr, Vector3 from, Vector3 to, float duration)
	{
		if (!gameObjTr) {
			UtilLog.LogWarning("gameObjTr is null!");
			return;
		}
		// TweenPosition.Begin moves the object to the target over the given duration, and the
		// easing is then switched to EaseOut.
		TweenPosition tweenPos = TweenPosition.Begin(gameObjTr.gameObject, duration, to);
		tweenPos.method = UITweener.Method.EaseOut;
	}
	
	/// <summary>
	/// Shows the func btns.
	/// </summary>
	private static void ShowFuncBtns()
	{
		// The hide part belongs to the collapsed state, so it is switched off before the buttons
		// expand.
		hidePartTr.gameObject.SetActive(false);
		
		Quaternion quaternion = new Quaternion();
		quaternion.eulerAngles = new Vector3(0, 0, 90);
		// The icon faces 90 degrees when expanded and 270 when collapsed.
		mainCtrlIconTr.localRotation = quaternion;
		
		float duration = 0.3f;

		Vector3 from = Vector3.zero, to = Vector3.zero;
		int count = 0;
		from = new Vector3(480, -280, 0);
		foreach (Transform childTr in horizontalPartTr) {
			// Horizontal buttons fan leftward 100 units apart: the first goes to (380,-280), the
			// second to (280,-280), the third to (180,-280).
			to = new Vector3(380 - count * 100, -280, 0);
			AddTweenPostion(childTr, from, to, duration);
			count++;
		}
		
		count = 0;
		from = new Vector3(520, -280, 0);
		foreach (Transform childTr in verticalPartTr) {
			// Vertical buttons stack downward 80 units apart at x=520: (520,60), then (520,-20),
			// then (520,-100).
			to = new Vector3(520, 60 - count * 80, 0);
			AddTweenPostion(childTr, from, to, duration);
			count++;
		}
		// Both groups are reactivated 0.1 seconds later through HideRemoveablePart(true).
		TimeManager.RunAfterTime(0.1f,HideRemoveablePart,true);
			
		mainCtrlBtnState = !mainCtrlBtnState;
		// The building menu stays hidden while the buttons are expanded; HideFuncBtns shows it
		// again.
		BuildingMenu.Hide();

	}

	/// <summary>
	/// Inits the func btns pos.
	/// </summary>
	private static void InitFuncBtnsPos()
	{
		// Puts every button at the collapsed origin HideFuncBtns tweens back to, deactivates both
		// groups and enables the hide part, matching mainCtrlBtnState false.
		foreach (Transform childTr in horizontalPartTr) {
			childTr.transform.localPosition = new Vector3(480, -280, 0);
		}
		
		foreach (Transform childTr in verticalPartTr) {
			childTr.transform.localPosition = new Vector3(520, -280, 0);
		}
		HideRemoveablePart(false);
		ActiveHidePart(true);
		
		Quaternion quaternion = new Quaternion();
		quaternion.eulerAngles = new Vector3(0, 0, 270);
		mainCtrlIconTr.localRotation = quaternion;
	}
	
	/// <summary>
	/// Hides the func btns.
	/// </summary>
	private static void HideFuncBtns()
	{
		Quaternion quaternion = new Quaternion();
		quaternion.eulerAngles = new Vector3(0, 0, 270);
		mainCtrlIconTr.localRotation = quaternion;
		
		float duration = 0.3f;
		
		Vector3 from = Vector3.zero, to = Vector3.zero;

		to = new Vector3(480, -280, 0);
		foreach (Transform childTr in horizontalPartTr) {
			from = childTr.transform.localPosition;
			AddTweenPostion(childTr, from, to, duration);
		}
		
		to = new Vector3(520, -280, 0);
		foreach (Transform childTr in verticalPartTr) {
			from = childTr.transform.localPosition;
			AddTweenPostion(childTr, from, to, duration);
		}
		// Groups are deactivated at 0.2 seconds and the hide part restored at 0.3 seconds, when
		// the 0.3 second tweens finish.
		TimeManager.RunAfterTime(0.2f,HideRemoveablePart,false);
		TimeManager.RunAfterTime(0.3f, ActiveHidePart, null);
			
		mainCtrlBtnState = !mainCtrlBtnState;
		
		// Leaves mass-point mode before showing the building menu that ShowFuncBtns hid.
		BuildingMenu.CancelSetMassPoint(null);
		BuildingMenu.Show();

	}
	
	private static void ActiveHidePart(object args)
	{
		if (hidePartTr) {
			hidePartTr.gameObject.SetActive(true);
		}
	}
	
	private static void HideRemoveablePart(object args)
	{
		// args must be a boxed bool, as every caller here passes; true shows both groups and false
		// hides them.
		bool b = (bool)args;
		if(horizontalPartTr)
		{
			horizontalPartTr.gameObject.SetActive(b);
		}
		if(verticalPartTr)
		{
			verticalPartTr.gameObject.SetActive(b);
		}
	}

	#region ui event callback 
	public static void OnRenwuBtnClicked(UIEventSender evt)
	{
		UtilLog.LogNormal("OnRenwuBtnClicked");
		AudioManager.PlayFirstLevelBtnAudio();
		
		BuildingMenu.CancelSetMassPoint(null);
		
		// Hides the HUD before the task screen opens, then tells the newbie guide about the click.
		JustUnActive();
		TaskCtrl.Open();
		
		NewbieGuide.NewbieGuideCtrl.OnRenwuBtnClicked(evt);
	}
	
	public static void OnChatBtnClicked(UIEventSender evt)
	{
		UtilLog.LogNormal("OnChatBtnClicked");
		AudioManager.PlayFirstLevelBtnAudio();
		
		BuildingMenu.CancelSetMassPoint(null);

		Chat.Instance().SetDynamicVisible(true);
	}
	
	public static void OnFightBtnClicked(UIEventSender evt)
	{
		UtilLog.LogNormal("OnFightBtnClicked");
		AudioManager.PlayFirstLevelBtnAudio();
		
		BuildingMenu.CancelSetMassPoint(null);
		
		// The fight chooser opens only when StarUserInfo allows fighting; the sound and mass-point
		// cancel happen either way.
		if(!StarUserInfo.IsCanFight())
		{
			return ;
		}
		FightChooseUI.Instance().SetVisible(true);
	}
	
	public static void OnAllianceBtnClicked(UIEventSender evt)
	{
		UtilLog.LogNormal("OnAllianceBtnClicked");
		AudioManager.PlayFirstLevelBtnAudio();
		BuildingMenu.CancelSetMassPoint(null);
	}
	
	public static void OnCreateBtnClicked(UIEventSender evt)
	{
		UtilLog.LogNormal("OnCreateBtnClicked");
		BuildingMenu.CancelSetMassPoint(null);

		AudioManager.PlayFirstLevelBtnAudio();
		
		BuildingShop.Open();
	}
	
	public static void OnHuodongBtnClicked(UIEventSender evt)
	{
		UtilLog.LogNormal("OnHuodongBtnClicked");
		BuildingMenu.CancelSetMassPoint(null);
		
		AudioManager.PlayFirstLevelBtnAudio();
		
		LoginActivity.Open();
	}

	public static void OnMainCtrlBtnClicked(UIEventSender evt)
	{
		UtilLog.LogNormal("OnMainCtrlBtnClicked");
		// With timeScale 0.5, a click at 10.2 seconds after one accepted at 10.0 is ignored and
		// lastCallTime stays 10.0, so the next accepted click comes at 10.5 or later.
		if (Time.realtimeSinceStartup - lastCallTime < timeScale)
		{
			return;
		}
		lastCallTime = Time.realtimeSinceStartup;
		AudioManager.PlayFirstLevelBtnAudio();
		
		if(mainCtrlBtnState)
		{
			HideFuncBtns();
		}
		else
		{
			ShowFuncBtns();
		}

	}
	
	public static void OnFightSquareBtnClicked(UIEventSender evt)
	{
		UtilLog.LogNormal("OnFightSquareBtnClicked");
		BuildingMenu.CancelSetMassPoint(null);
		
		AudioManager.PlayFirstLevelBtnAudio();
		
		if(!StarUserInfo.IsCanFight())
		{
			return ;
		}
		
		// The arena request runs only when fighting is allowed, and isfightchoose is cleared right
		// after it is sent.
		Arena.ServerGetArenaMessage();
		Arena.isfightchoose = false;
	}
	
	public static void OnJunqingBtnClicked(UIEventSender evt)
	{
		UtilLog.LogNormal("OnJunqingBtnClicked");
		BuildingMenu.CancelSetMassPoint(null);
		AudioManager.PlayFirstLevelBtnAudio();
		
		Email.ShowEmail(Email.EmailType.Report);
	}

	
	public static void OnMailBtnClicked(UIEventSender evt)
	{
		UtilLog.LogNormal("OnMailBtnClicked");
		BuildingMenu.CancelSetMassPoint(null);
		AudioManager.PlayFirstLevelBtnAudio();
		
		Email.ShowEmail(Email.EmailType.Email);
	}
	
	public static void OnSettingBtnClicked(UIEventSender evt)
	{
		UtilLog.LogNormal("OnSettingBtnClicked");
		BuildingMenu.CancelSetMassPoint(null);
		
		AudioManager.PlayFirstLevelBtnAudio();
		
		Settings.Open();
	}
	
	public static void OnRankBtnClicked(UIEventSender evt)
	{
		UtilLog.LogNormal("OnRankBtnClicked");
		BuildingMenu.CancelSetMassPoint(null);

		Ranking.Open();
		AudioManager.PlayFirstLevelBtnAudio();
	}
	
	public static void OnShopBtnClicked(UIEventSender evt)
	{
		UtilLog.LogNormal("OnShopBtnClicked");
		BuildingMenu.CancelSetMassPoint(null);
		AudioManager.PlayFirstLevelBtnAudio();
		
		CashShop.OpenResShop();
	}
	
	public static void OnStrategyBtnClicked(UIEventSender evt)
	{
		UtilLog.LogNormal("OnStrategyBtnClicked");
		BuildingMenu.CancelSetMassPoint(null);
		AudioManager.PlayFirstLevelBtnAudio();
		
		Strategy.Open();
	}
	
	public static void OnPlayerInfoBtnClicked(UIEventSender evt)
	{
		UtilLog.LogNormal("OnPlayerInfoBtnClicked");
		BuildingMenu.CancelSetMassPoint(null);
		AudioManager.PlayFirstLevelBtnAudio();
		
		AccountInformation.Instance().SetVisible(true);
	}
	
	public static void OnStarSystemClicked(UIEventSender evt)
	{
		UtilLog.LogNormal("OnStarSystemClicked");
		BuildingMenu.CancelSetMassPoint(null);
		AudioManager.PlayFirstLevelBtnAudio();
		
		StarSystem.Open();
	}
	
	public static void OnReviewClicked(UIEventSender evt)
	{
		UtilLog.LogNormal("OnReviewClicked");
		BuildingMenu.CancelSetMassPoint(null);
		AudioManager.PlayFirstLevelBtnAudio();
		
		TroopReview.Open();

	}
	
	public static void OnNewsBtnClicked(UIEventSender evt)
	{
		UtilLog.LogNormal("OnNewsBtnClicked");
		BuildingMenu.CancelSetMassPoint(null);
		AudioManager.PlayFirstLevelBtnAudio();
		
		Notice.Open();

	}

	public static void OnRankClicked(UIEventSender evt)
	{
		UtilLog.LogNormal("OnRankBtnClicked");
		BuildingMenu.CancelSetMassPoint(null);
		AudioManager.PlayFirstLevelBtnAudio();
		
		Rank.Instance().SetVisible(true);
	}
	
	public static void OnFirstChargeClicked(UIEventSender evt)
	{
		UtilLog.LogNormal("OnFirstChargeClicked");
		BuildingMenu.CancelSetMassPoint(null);
		
		// Hides the building menu as well before the first charge screen opens.
		BuildingMenu.Hide();
		AudioManager.PlayFirstLevelBtnAudio();
		FirstCharge.Open();
	}
	
	public static void OnChargeClicked(UIEventSender evtsender)
	{
		// Cancels mass-point mode and plays the sound before the army fee shop opens.
		BuildingMenu.CancelSetMassPoint(null);		
		AudioManager.PlayFirstLevelBtnAudio();
		CashShop.OpenArmyFeeShop();
	}

	#endregion
	
}
