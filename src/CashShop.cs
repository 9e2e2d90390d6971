/*
 * Runs an in-game cash shop panel with four tabs: army fee goods paid through ThirdPlatformPay,
 * resource goods, protection goods with cooldowns, and limited goods built from server data. The
 * first Open* call runs Init, which loads the sorted id lists into posAndData and creates one pool
 * of item rows. Each tab switch sets curTabPos and then rebinds the pooled rows through
 * UpdateShopItemList and UpdateOneShopItem. Server data is merged into goodsServerInfo by
 * UpdateGoodServerInfo and read by position through the Get* accessors. Purchases pass through a
 * confirm dialog to TcpRpc.Call(1028) or ThirdPlatformPay. Close cancels the one-second refresh
 * and calls Clear after 0.5 s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CashShop
{
	public CashShop ()
	{
	}

	/// <summary>
	/// Display text of the last purchase the user confirmed or cancelled, set by OnBuy and
	/// OnBuyGoodUseRMB. OnBuyGoodResult shows it on success and then empties it.
	/// </summary>
	private static string hintMsg;

	/// <summary>
	/// Maps a good id to a server List&lt;object&gt; of boxed longs, read by index through the Get*
	/// accessors. Entries are merged in and overwritten one by one, never removed.
	/// </summary>
	private static Dictionary<string, object> goodsServerInfo = new Dictionary<string, object> ();

	/// <summary>
	/// The instantiated panel. Null means it is not built, so every Open* calls Init first, and
	/// Clear sets it back to null.
	/// </summary>
	private static Transform rootTr = null;

	/// <summary>
	/// Tab identity. It is both the key into posAndData and the value that UpdateOneShopItem
	/// switches on to choose how a row is drawn.
	/// </summary>
	private enum TabBtnPos
	{
		RES,
		PROTECT,
		ARMYFEE,
		Times
	}
	
	/// <summary>
	/// Pooled row transforms created once by InitShopItems and rebound, not recreated, on every tab
	/// switch. Their count is maxItemCount.
	/// </summary>
	private static List<Transform> allShopItems = new List<Transform> ();
	
	private static Transform scrollCamerTr = null;
	
	private static Transform scrollParent = null;
	
	private static Transform userResTr = null;

	private static Transform midPartTr = null;

	/// <summary>
	/// Army fee good ids, sorted in InitBuildShopData. The same list object is stored in
	/// posAndData, so it must not be reassigned after that.
	/// </summary>
	private static List<string> armyFeeData = new List<string> ();
	
	private static List<string> resData = new List<string> ();
	
	private static List<string> protectData = new List<string> ();

	/// <summary>
	/// Limited-goods ids. Only UpdateGoodServerInfo fills it, taking ids whose type key is 4, and
	/// OnTimeBtnClicked empties it. posAndData holds this same list, so both changes reach the
	/// Times tab directly.
	/// </summary>
	private static List<string> timeData = new List<string> ();

	/// <summary>
	/// Size of the row pool: the largest of the army fee, resource and protection list counts. The
	/// Times list is not counted.
	/// </summary>
	private static int maxItemCount = 0;

	/// <summary>
	/// Starts as ARMYFEE because InitShopItems binds the new rows to armyFeeData, and the row
	/// drawing it calls dispatches on this value.
	/// </summary>
	private static TabBtnPos curTabPos = TabBtnPos.ARMYFEE;

	private static Transform curTabBtnTr = null;

	/// <summary>
	/// Maps TabBtnPos to List&lt;string&gt;. Once it is non-empty, InitBuildShopData skips
	/// reloading, and Clear does not empty it, so the data loads once per run.
	/// </summary>
	private static Hashtable posAndData = new Hashtable ();

	/// <summary>
	/// Id of the one-second SlowUpdate schedule. A value of -1 means none is running.
	/// </summary>
	private static int schId = -1;
	
	/// <summary>
	/// Scroll camera local position recorded in Init. FixScrollCameraPos puts the camera back here
	/// to return the list to its top.
	/// </summary>
	private static Vector3 camerapos = new Vector3 (0, 0, 0);

	/// <summary>
	/// Sends RPC 1029 with no payload and reads no result here. OnTimeBtnClicked calls it right
	/// after emptying timeData.
	/// </summary>
	public static void GetGoodCdTime ()
	{
		TcpRpc.Call (1029, null);
	}

	/// <summary>
	/// Expects a list whose first element is a dictionary from good id to server data. Each entry
	/// overwrites goodsServerInfo. Type-4 ids are added to timeData only once, so an id that
	/// arrives again is not listed twice.
	/// </summary>
	public static void UpdateGoodServerInfo (object json)
	{
		List<object> ary = (List<object>)json;
		Dictionary<string, object> value = (Dictionary<string, object>)ary [0];
		foreach (KeyValuePair<string, object> kvp in value) {
			goodsServerInfo [kvp.Key] = kvp.Value;

			if (CashShopInfo.GetGoodTypeKey (kvp.Key) == 4) {
				if(!timeData.Contains(kvp.Key))
				{
					timeData.Add (kvp.Key);
				}
			}
		}

		// Sorting after the merge keeps the Times tab order stable however the server orders the
		// keys, for example ["s5002","s5001"] becomes ["s5001","s5002"].
		timeData.Sort ();

		if (rootTr) {
			// Rebinds the rows only when the panel exists. Otherwise the data just waits for the
			// next UpdateShopItemList.
			UpdateShopItemList ();
		}

		// Hides the loading hint that OnBuyGoodUseRMB shows.
		ShowOrHideLoading (false);
	}

	public static void OnBuyGoodResult (object json)
	{
		List<object> list = (List<object>)json;
		// The result arrives boxed as a long, so it is unboxed to long before narrowing to int. A
		// result of 1 means success, 0 shows the not-enough-army-fee tip, and any other value is
		// ignored.
		int result = (int)((long)list [0]);
		if (result == 1) {
			TinyTip.Instance ().SetTip (string.Format ("购买成功！\n获得{0}", hintMsg));
			hintMsg = string.Empty;
			// Refreshes the four balance labels so the purchase shows at once.
			UpdateUserRes ();
		} else if (result == 0) {
			TinyTip.Instance ().SetTip ("军费不足！");
		}
	}

	/// <summary>
	/// Set-up order matters. The panel must exist before the tab buttons are toggled and
	/// highlighted, and curTabPos must be set before UpdateShopItemList because row drawing reads
	/// it.
	/// </summary>
	public static void OpenResShop ()
	{
		MainInfo.JustUnActive ();
		BuildingMenu.Hide ();

		if (!rootTr) {
			Init ();
		}
		rootTr.gameObject.SetActive (true);
		// HideArmyFee and HideOthers pass their flag straight to SetActive. Here the army fee
		// button is turned off and the protect, resource and VIP buttons are turned on.
		HideArmyFee (false);
		HideOthers (true);
		ChangeTabBtnState (UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/LeftPart/ResBtn"));
		curTabPos = TabBtnPos.RES;
		UpdateShopItemList ();
		StartOpenEffect (null);
		UpdateUserRes ();
		// Starts the one-second SlowUpdate refresh. Close or Clear removes it through schId.
		schId = TimeManager.RunTimeEvery (1, SlowUpdate, null);
	}

	public static void OpenArmyFeeShop ()
	{
		MainInfo.JustUnActive ();
		BuildingMenu.Hide ();

		if (!rootTr) {
			Init ();
		}
		rootTr.gameObject.SetActive (true);

		// The reverse of the resource and protection openers: only the army fee tab button is
		// shown.
		HideArmyFee (true);
		HideOthers (false);

		ChangeTabBtnState (UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/LeftPart/ArmyFeeBtn"));
		curTabPos = TabBtnPos.ARMYFEE;
		UpdateShopItemList ();
		StartOpenEffect (null);
		UpdateUserRes ();
		schId = TimeManager.RunTimeEvery (1, SlowUpdate, null);
	}
	
	public static void OpenProtectShop ()
	{
		MainInfo.JustUnActive ();
		BuildingMenu.Hide ();
		if (!rootTr) {
			Init ();
		}
		rootTr.gameObject.SetActive (true);
		HideArmyFee (false);
		HideOthers (true);
		ChangeTabBtnState (UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/LeftPart/ProtectBtn"));
		curTabPos = TabBtnPos.PROTECT;
		UpdateShopItemList ();
		StartOpenEffect (null);
		UpdateUserRes ();
		schId = TimeManager.RunTimeEvery (1, SlowUpdate, null);
	}

	/// <summary>
	/// The default entry point opens the army fee tab.
	/// </summary>
	public static void Open ()
	{
		OpenArmyFeeShop ();
	}

	public static void ShowOrHideLoading (bool show)
	{
		// Looked up by absolute path on every call, so this does nothing when the panel is not
		// built.
		Transform hintLoading = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/ContentLists/ScrollCamera/LoadingHint");
		if (!hintLoading)
		{
			return;
		}

		hintLoading.gameObject.SetActive (show);
	}

	/// <summary>
	/// Works in timed stages: the item effects hide at once, the middle part fades at 0.25 s, and
	/// CloseCallBack deactivates and clears the panel at 0.5 s. The refresh schedule is removed
	/// right away so SlowUpdate stops during the fade.
	/// </summary>
	public static void Close ()
	{
		if (!rootTr) {
			return;
		}
		FightChooseEffect[] fces = rootTr.gameObject.GetComponentsInChildren<FightChooseEffect> ();
		foreach (FightChooseEffect fce in fces) {
			fce.DelayShow (false);
		}
		TimeManager.RunAfterTime (0.5f, CloseCallBack, null);
		TimeManager.RunAfterTime(0.25f, DelayHideMiddle, null);
		AudioManager.PlayRollOutAudio();
		if (schId != -1) {
			TimeManager.RemoveSchedule (schId);
		}
		schId = -1;
	}

	/// <summary>
	/// Drops every view reference and destroys the panel. goodsServerInfo, the id lists, posAndData
	/// and maxItemCount are kept, so the next Init only rebuilds the UI.
	/// </summary>
	public static void Clear ()
	{
		allShopItems.Clear ();
		scrollCamerTr = null;
		scrollParent = null;
		curTabPos = TabBtnPos.RES;
		curTabBtnTr = null;
		userResTr = null;
		midPartTr = null;
		if (schId != -1) {
			TimeManager.RemoveSchedule (schId);
		}
		schId = -1;
		UIManager.DestoryUI (rootTr);
		// A null rootTr is the signal that makes the next Open* call Init again.
		rootTr = null;
	}

	/// <summary>
	/// 拿到与xxx对应的Transform
	/// </summary>
	/// <returns>The transform by goods identifier.</returns>
	/// <param name="goodId">Good identifier.</param>
	public static Transform GetItemTransformByGoodId (string goodId)
	{
		if (!scrollParent) {
			UtilLog.LogWarning ("scrollParent is not inited!");
			return null;
		}
		// Works because binding renames each row to its good id. A row is found only for ids bound
		// on the current tab.
		Transform itemTr = scrollParent.Find (goodId);
		if (!itemTr) {
			UtilLog.LogWarning ("goodId's Transform is not exits!");
		}
		return itemTr;
	}

	/// <summary>
	/// Shows the item centered.
	/// </summary>
	/// <param name="goodId">Good identifier.</param>
	public static void ShowItemCentered (string goodId)
	{
		Transform itemTr = GetItemTransformByGoodId (goodId);
		if (!itemTr) {
			UtilLog.LogWarning ("cust trasform is not exits!");
			return;
		}
		// Any row whose local x is past 860 makes the scroll camera reset through
		// FixScrollCameraPos.
		if (itemTr.transform.localPosition.x > 860) {
			FixScrollCameraPos (3860);
		}
	}

	/// <summary>
	/// Needs Init to have run, because it uses rootTr and midPartTr. The middle part starts fully
	/// transparent and fades in over 0.5 s, and the roll-in end sound is timed for the end of that
	/// fade.
	/// </summary>
	static void StartOpenEffect (object args)
	{
		FightChooseEffect[] fces = rootTr.gameObject.GetComponentsInChildren<FightChooseEffect> ();
		foreach (FightChooseEffect fce in fces) {
			fce.DelayShow (true);
		}
		midPartTr.gameObject.GetComponent<UIPanel> ().alpha = 0;
		TweenAlpha tweenAlpha = TweenAlpha.Begin (midPartTr.gameObject, 0.5f, 1);
		tweenAlpha.method = UITweener.Method.EaseInOut;

		AudioManager.PlayRollInAudio ();
		TimeManager.RunAfterTime (0.5f, PlayRollInEndAudio, null);
	}

	/// <summary>
	/// Runs every second while the shop is open, but only the protection tab has live cooldown text
	/// to refresh.
	/// </summary>
	private static void SlowUpdate(object args)
	{
		if (curTabPos != TabBtnPos.PROTECT) {
			return;
		}
		UpdateProtectCdTime ("s3001");
		UpdateProtectCdTime ("s3002");
		UpdateProtectCdTime ("s3003");
	}

	/// <summary>
	/// Assumes the protection rows are bound, so a row named goodId exists under scrollParent. The
	/// remaining cooldown is cdOverTime minus server time: with an end time of 1000 and a server
	/// time of 940, diff is 60 and the tip shows a 60-second countdown; once diff reaches 0 the tip
	/// is emptied.
	/// </summary>
	private static void UpdateProtectCdTime (string goodId)
	{
		Transform itemTr = scrollParent.Find (goodId);
		
		UILabel numLabel = itemTr.Find ("Front/Mark/Num").GetComponent<UILabel> ();
		
		int cdOverTime = GetCdOverTime (goodId);
		int diff = cdOverTime - TimeManager.GetServerTime ();
		
		if (numLabel) {
			string hintFmt  = diff > 0 ? string.Format ("{0}:{1}",
			                                          UtilString.FormatGreen("冷却时间"),
			                                          UtilString.FormatRed(UtilMath.FormatCdTime (diff)))
			    : string.Empty;
			numLabel.text = string.Empty;
			Transform tipTr = itemTr.Find ("Front/Tip");
			tipTr.GetComponent<UILabel> ().text = hintFmt;
		}
	}

	/// <summary>
	/// The server array for a good is read by position: 0 cooldown end time, 1 user purchase count,
	/// 2 user maximum, 3 server-wide count, 4 server maximum, 5 start, 6 end, 7 limit type. Every
	/// accessor returns 0 for an unknown id.
	/// </summary>
	private static int GetCdOverTime (string goodId)
	{
		if (!goodsServerInfo.ContainsKey (goodId)) {
			return 0;
		}
		List<object> obj = (List<object>)goodsServerInfo [goodId];
		return (int)(long)obj [0];
	}
	
	private static int GetUserLimit (string goodId)
	{
		if (!goodsServerInfo.ContainsKey (goodId)) {
			return 0;
		}
		List<object> obj = (List<object>)goodsServerInfo [goodId];
		return (int)(long)obj [1];
	}

	private static int GetMaxUserLimit (string goodId)
	{
		if (!goodsServerInfo.ContainsKey (goodId)) {
			return 0;
		}
		List<object> obj = (List<object>)goodsServerInfo [goodId];
		return (int)(long)obj [2];
	}
	
	private static int GetServerLimit (string goodId)
	{
		if (!goodsServerInfo.ContainsKey (goodId)) {
			return 0;
		}
		List<object> obj = (List<object>)goodsServerInfo [goodId];
		return (int)(long)obj [3];
	}


	private static int GetMaxServerLimit (string goodId)
	{
		if (!goodsServerInfo.ContainsKey (goodId)) {
			return 0;
		}
		List<object> obj = (List<object>)goodsServerInfo [goodId];
		return (int)(long)obj [4];
	}
	
	private static int GetStartTime (string goodId)
	{
		if (!goodsServerInfo.ContainsKey (goodId)) {
			return 0;
		}
		List<object> obj = (List<object>)goodsServerInfo [goodId];
		return (int)(long)obj [5];
	}
	
	private static int GetEndTime (string goodId)
	{
		if (!goodsServerInfo.ContainsKey (goodId)) {
			return 0;
		}
		List<object> obj = (List<object>)goodsServerInfo [goodId];
		return (int)(long)obj [6];
	}

	/// <summary>
	/// The limit type picks the checks in row drawing and OnBuyXianGou: 1 checks the user limit, 2
	/// the server-wide limit, and 3 both. Any other value, including the 0 returned for an unknown
	/// id, checks neither.
	/// </summary>
	private static int GetLimitType (string goodId)
	{
		if (!goodsServerInfo.ContainsKey (goodId)) {
			return 0;
		}
		List<object> obj = (List<object>)goodsServerInfo [goodId];
		return (int)(long)obj [7];
	}

	private static void PlayRollInEndAudio (object args)
	{
		AudioManager.PlayRollInEndAudio ();
	}

	private static void CloseCallBack (object args)
	{
		// Returns when the panel is already gone or inactive, so a second Close has no second
		// teardown.
		if (rootTr == null || !rootTr.active) {
			return;
		}
		rootTr.gameObject.SetActive (false);
		Clear ();
		// Restores the building menu and main info that every Open* hid.
		BuildingMenu.Show ();
		MainInfo.JustActive ();
	}
	
	/// <summary>
	/// Data must load first because InitShopItems needs maxItemCount and armyFeeData. The panel is
	/// instantiated under StretchPanel with the name CashShopPanel, and all later lookups use
	/// absolute paths that depend on that name.
	/// </summary>
	private static void Init ()
	{
		//初始化数据
		InitBuildShopData ();
		//初始化ui
		string panelName = "CashShopPanel";
		string panelPath = "UI/Panels/CashShopPanel";
		rootTr = UIManager.InstantiateToParent (panelPath,
		                                       "/UIRoot/Camera/Stretch/StretchPanel",
		                                       panelName);
		scrollCamerTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/ContentLists/ScrollCamera");
		scrollParent = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/ContentLists/ScrollParent");
		userResTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/UserRes");
		midPartTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart");
		// Starts at the army fee button, so the first ChangeTabBtnState call gives it the normal
		// sprite.
		curTabBtnTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/LeftPart/ArmyFeeBtn");

		UIViewport UIViewport = scrollCamerTr.GetComponent<UIViewport> ();
		// The scroll viewport renders relative to the main UI camera.
		UIViewport.sourceCamera = UIManager.GetUITransform ("/UIRoot/Camera").GetComponent<Camera> ();

		// Recorded before any dragging so FixScrollCameraPos has a clean top position to return
		// to.
		camerapos = scrollCamerTr.localPosition;
		UIDraggableCamera dragCamera = scrollCamerTr.GetComponent<UIDraggableCamera> ();
		InitShopItems (dragCamera);
	}

	private static void InitBuildShopData ()
	{
		if (posAndData.Count > 0) {
			return;
		}

		// Each list is sorted so rows appear in id order.
		armyFeeData = GoodsInfo.GetGoodIds ();
		armyFeeData.Sort ();
		resData = CashShopInfo.GetGoodIdsByTypeKey (2);
		resData.Sort ();
		protectData = CashShopInfo.GetGoodIdsByTypeKey (3);
		protectData.Sort ();

		InitMaxShopItemsCount ();//一定要放在三个集合初始化之后

		// Stores list references, not copies, so later changes to timeData reach the Times tab
		// without registering it again.
		posAndData.Add (TabBtnPos.RES, resData);
		posAndData.Add (TabBtnPos.PROTECT, protectData);
		posAndData.Add (TabBtnPos.ARMYFEE, armyFeeData);
		posAndData.Add (TabBtnPos.Times, timeData);
	}
	
	private static void InitMaxShopItemsCount ()
	{
		// With 6 army fee, 4 resource and 3 protection goods, the pool holds 6 rows.
		maxItemCount = Mathf.Max (armyFeeData.Count, resData.Count);
		maxItemCount = Mathf.Max (maxItemCount, protectData.Count);
	}
	
	/// <summary>
	/// Creates maxItemCount rows named BuildShopItem{i}, spaced 142 units apart down the list: row
	/// 2 sits at y = -284. Each row gets the drag camera so dragging a row scrolls the list.
	/// </summary>
	private static void InitShopItems (UIDraggableCamera dragCamera)
	{
		allShopItems.Clear ();
		string shopItemPath = "UI/Shop/CashShopItem";
		int xOriInterval = -142;
		Transform shopItemTr = null;
		for (int i = 0; i < maxItemCount; ++i) {
			shopItemTr = UIManager.InstantiateToParent (shopItemPath, 
						"/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/ContentLists/ScrollParent", 
						string.Format ("BuildShopItem{0}", i));
			shopItemTr.localPosition = new Vector3 (0, i * xOriInterval, 0);
			shopItemTr.GetComponent<UIDragCamera> ().draggableCamera = dragCamera;
			allShopItems.Add (shopItemTr);
			// Rows beyond the army fee count are created but switched off, so other tabs can use
			// them later.
			if (i >= armyFeeData.Count) {
				shopItemTr.gameObject.SetActive (false);
				continue;
			}
			string goodId = armyFeeData [i];
			UpdateOneShopItem (shopItemTr, goodId);
		}
	}

	/// <summary>
	/// Army fee goods use their own layout; every other tab shares UpdateOneResOrProtectItem.
	/// </summary>
	private static void UpdateOneShopItem (Transform itemTr, string goodId)
	{
		switch (curTabPos) {
			case TabBtnPos.ARMYFEE:
				{
					UpdateOneArmyFeeItem (itemTr, goodId);
					break;
				}
			default:
				{
					UpdateOneResOrProtectItem (itemTr, goodId);
					break;
				}
		}
		
	}

	/// <summary>
	/// Renames the row to its good id, which GetItemTransformByGoodId, UpdateProtectCdTime and
	/// ShowFront depend on. It resets the rotation to identity because the info flip leaves the row
	/// at 180°.
	/// </summary>
	private static void UpdateOneArmyFeeItem (Transform itemTr, string goodId)
	{
		itemTr.gameObject.name = goodId;
		Quaternion quaternion1 = new Quaternion ();
		quaternion1.eulerAngles = Vector3.zero;
		itemTr.transform.localRotation = quaternion1;
		itemTr.Find ("Back").gameObject.SetActive (false);
		itemTr.Find ("Front").gameObject.SetActive (true);
		UISprite goodIcon = itemTr.Find ("Front/GoodIcon").GetComponent<UISprite> ();
		UILabel nameLabel = itemTr.Find ("Front/Name").GetComponent<UILabel> ();
		UISprite priceIcon = itemTr.Find ("Front/Info1").GetComponent<UISprite> ();
		UILabel priceLabel = itemTr.Find ("Front/Info2").GetComponent<UILabel> ();
		UILabel numLabel = itemTr.Find ("Front/Mark/Num").GetComponent<UILabel> ();
		UISprite icon = itemTr.Find ("Front/Mark/Icon").GetComponent<UISprite> ();
		
		Transform infoBtnTr = itemTr.Find ("Front/Mark/Bg0");
		string infoBtnPath = UtilUnity.GetFullPath(itemTr.Find("Front/InfoBtn"));
		string buyPath = UtilUnity.GetFullPath(itemTr);
		
		nameLabel.text = string.Format ("{0}军费", GoodsInfo.GetGoodNum (goodId));
		goodIcon.spriteName = GoodsInfo.GetGoodIconName (goodId);
		goodIcon.height = GoodsInfo.GetGoodIconHeight (goodId);
		goodIcon.width = GoodsInfo.GetGoodIconWidth (goodId);
		ArrayList arrInfoBtnArgs = new ArrayList ();
		arrInfoBtnArgs.Add (goodId);
		arrInfoBtnArgs.Add (itemTr);
		UIEventManager.RegisterClickEvent (infoBtnPath, OnInfoBtnClicked, arrInfoBtnArgs);
		
		itemTr.Find ("Front/Mark").gameObject.SetActive (true);
		
		ArrayList arrBuyArgs = new ArrayList ();
		arrBuyArgs.Add (goodId);
		icon.spriteName = "junfei";
		// A positive gift amount adds a colored ";送:N" suffix after the count, so 100 with a gift
		// of 10 shows "100;送:10".
		int per = GoodsInfo.GetGoodGift (goodId);
		string goodPerStr = per > 0 ? UtilString.FormatColor (";送:" + per.ToString (), "FF981A") : string.Empty;
		numLabel.text = string.Format ("{0}{1}", GoodsInfo.GetGoodNum (goodId), goodPerStr);
		// The table price is divided by 100 with integer division and shown with the rmb icon, so
		// 600 shows as 6 and 650 also shows as 6.
		priceLabel.text = "[00FF00]" + (GoodsInfo.GetPrice (goodId) / 100);;
		priceIcon.spriteName = "rmb";
		
		arrBuyArgs.Add (string.Format ("{0}军费", GoodsInfo.GetGoodNum (goodId)));
		// Buying goes through BuyGoodUseRMB with [goodId, "N军费"] as arguments.
		UIEventManager.RegisterClickEvent (buyPath, BuyGoodUseRMB, arrBuyArgs);
		
		
		
		UILabel tipLabel = itemTr.Find ("Front/Tip").GetComponent<UILabel> ();
		itemTr.Find ("Front/Mark").gameObject.SetActive (true);
		tipLabel.text = string.Empty;
		
		// Row drawing only reaches this method on the army fee tab, so GoodsInfo.GetDesc supplies
		// the text.
		string newGoodDetail = curTabPos == TabBtnPos.ARMYFEE ? GoodsInfo.GetDesc (goodId) : CashShopInfo.GetGoodDesc (goodId);
		itemTr.Find ("Front/Detail").GetComponent<UILabel> ().text = newGoodDetail;
	}
	
	/// <summary>
	/// Shared set-up (row name, rotation, face, icons, info button) is followed by tab-specific
	/// price, tip and buy handler. The buy handler is chosen when the row is bound and is not
	/// checked again until the next rebind.
	/// </summary>
	private static void UpdateOneResOrProtectItem (Transform itemTr, string goodId)
	{
		itemTr.gameObject.name = goodId;
		Quaternion quaternion1 = new Quaternion ();
		quaternion1.eulerAngles = Vector3.zero;
		itemTr.transform.localRotation = quaternion1;
		itemTr.Find ("Back").gameObject.SetActive (false);
		itemTr.Find ("Front").gameObject.SetActive (true);
		UISprite goodIcon = itemTr.Find ("Front/GoodIcon").GetComponent<UISprite> ();
		UILabel nameLabel = itemTr.Find ("Front/Name").GetComponent<UILabel> ();
		UISprite priceIcon = itemTr.Find ("Front/Info1").GetComponent<UISprite> ();
		UILabel priceLabel = itemTr.Find ("Front/Info2").GetComponent<UILabel> ();
		UILabel numLabel = itemTr.Find ("Front/Mark/Num").GetComponent<UILabel> ();
		UISprite icon = itemTr.Find ("Front/Mark/Icon").GetComponent<UISprite> ();
		UILabel tipLabel = itemTr.Find ("Front/Tip").GetComponent<UILabel> ();

		Transform infoBtnTr = itemTr.Find ("Front/Mark/Bg0");
		string infoBtnPath = UtilUnity.GetFullPath(itemTr.Find("Front/InfoBtn"));
		string buyPath = UtilUnity.GetFullPath(itemTr);
		
		itemTr.Find ("Front/Mark").gameObject.SetActive (true);
		tipLabel.text = string.Empty;
		nameLabel.text = CashShopInfo.GetGoodName (goodId);
		goodIcon.spriteName = CashShopInfo.GetGoodIconName (goodId);
		goodIcon.height = CashShopInfo.GetIconHeight (goodId);
		goodIcon.width = CashShopInfo.GetIconWidth (goodId);
		ArrayList arrInfoBtnArgs = new ArrayList ();
		arrInfoBtnArgs.Add (goodId);
		arrInfoBtnArgs.Add (itemTr);
		UIEventManager.RegisterClickEvent (infoBtnPath, OnInfoBtnClicked, arrInfoBtnArgs);
		
		ArrayList arrBuyArgs = new ArrayList ();
		arrBuyArgs.Add (goodId);
		switch (curTabPos) {
		case TabBtnPos.PROTECT:
			{
				// Protection goods have no info button. The price comes from the table in army
				// fee.
				infoBtnTr.gameObject.SetActive(false);
				icon.spriteName = "None";

				int cdOverTime = GetCdOverTime (goodId);
				int diff = cdOverTime - TimeManager.GetServerTime ();

				itemTr.Find("Front/Mark").gameObject.SetActive(true);

				string hintFmt  = diff > 0 ? string.Format ("{0}:{1}",
				                                          UtilString.FormatGreen("冷却时间"),
				                                          UtilString.FormatRed(UtilMath.FormatCdTime (diff)))
						: string.Empty;
				numLabel.text = string.Empty;
				tipLabel.text = hintFmt;

				int cashPrice = CashShopInfo.GetGoodPrice(goodId);
				priceLabel.text = "[00FF00]" + cashPrice.ToString () + "[-]";

				priceIcon.spriteName = "junfei";

				
				// Click priority: an active cooldown comes first, then too little army fee, and
				// only then the confirm dialog with [goodId, name].
				if (diff > 0) {
					UIEventManager.RegisterClickEvent(buyPath, OnCdTimeActive);
				} else {
					if (cashPrice > UserData.Instance.Gold) {
						UIEventManager.RegisterClickEvent(buyPath, OnLessRes);
					} else {
						arrBuyArgs.Add (CashShopInfo.GetGoodName (goodId));
						UIEventManager.RegisterClickEvent(buyPath, OnBuyGood, arrBuyArgs);
					}
				}
				break;
			}
			case TabBtnPos.RES:
			{
				icon.spriteName = CashShopInfo.GetResIcon (goodId);
				// The amount depends on current storage; see GetResNum. A result of 0 or less
				// means there is no room, so the count mark is hidden and a red capacity tip is
				// shown for resource types 1 and 2.
				int resNum = GetResNum (goodId);

				if (resNum <= 0) {
					itemTr.Find ("Front/Mark").gameObject.SetActive (false);
					if(CashShopInfo.GetBuyResType(goodId) == 1) {
						tipLabel.text = UtilString.FormatRed("水晶仓库容量不足！");
					} else if (CashShopInfo.GetBuyResType(goodId) == 2)
					{
						tipLabel.text = UtilString.FormatRed("天然气仓库容量不足！");
					}
				} else {
					itemTr.Find ("Front/Mark").gameObject.SetActive (true);
					numLabel.text = resNum.ToString();
				}

				// The price is converted from the amount by resource type. Types other than 1 and
				// 2 stay at 0.
				int resPrice = 0;
				if (CashShopInfo.GetBuyResType(goodId) == 1) {
					resPrice = UtilMath.ConvertMineralToGold(resNum);
				} else if(CashShopInfo.GetBuyResType(goodId) == 2) {
					resPrice = UtilMath.ConvertGasToGold(resNum);
				}
				priceLabel.text = "[00FF00]" + resPrice.ToString () + "[-]";

				priceIcon.spriteName = "junfei";
				infoBtnTr.gameObject.SetActive(true);
				if (resNum <= 0) {
					// A full warehouse gets OnLessVolume with the id, too little army fee gets
					// OnLessRes, and otherwise the confirm label is the amount plus a name picked
					// by good key (3 or less gives the crystal name).
					UIEventManager.RegisterClickEvent(buyPath, OnLessVolume,goodId);
				} else {
					if (resPrice > UserData.Instance.Gold) {
						UIEventManager.RegisterClickEvent(buyPath, OnLessRes);
					} else {
						string name = CashShopInfo.GetGoodKey (goodId) <= 3 ? "水晶" : "气矿";
						arrBuyArgs.Add (string.Format ("{0}{1}", resNum, name));
						
						UIEventManager.RegisterClickEvent(buyPath, OnBuyGood, arrBuyArgs);
					}
				}
				break;
			}
			// Limited goods: each tip piece is gathered into combTipStr through AppendString. The
			// buy click always goes to OnBuyXianGou, which checks everything again at click time.
			case TabBtnPos.Times:
			{
				System.DateTime nowTime = UtilTime.GetServerDateTime();
				int nowTimeSeconds = UtilTime.GetTimeOfDay(nowTime.Hour, nowTime.Minute, nowTime.Second);

				int showStartTimeSeconds = UtilString.TimeToSeconds(CashShopInfo.GetStartTime(goodId));
				int showEndTimeSeconds = UtilString.TimeToSeconds(CashShopInfo.GetEndTime (goodId));
				
				icon.spriteName = CashShopInfo.GetResIcon (goodId);
				
				itemTr.Find ("Front/Mark").gameObject.SetActive (false);				

				int userLimit = GetUserLimit(goodId);
				int maxUserLimit = GetMaxUserLimit(goodId);
				int serverLimit = GetServerLimit(goodId);
				int maxServerLimit = GetMaxServerLimit(goodId);
				int startTime = GetStartTime(goodId);
				int endTime = GetEndTime(goodId);
				int limitType = GetLimitType(goodId);

				string combTipStr = string.Empty;
				priceIcon.spriteName = "junfei";
				infoBtnTr.gameObject.SetActive(true);

				int cashPrice = CashShopInfo.GetGoodPrice(goodId);
				// A table price of 0 means the good is priced from the resource amount it would
				// add, worked out as on the resource tab.
				if (cashPrice == 0) {
					int resNum1 = GetResNum (goodId);
				
					int resPrice1 = 0;
					if (CashShopInfo.GetBuyResType(goodId) == 1) {
						resPrice1 = UtilMath.ConvertMineralToGold(resNum1);
					} else if(CashShopInfo.GetBuyResType(goodId) == 2) {
						resPrice1 = UtilMath.ConvertGasToGold(resNum1);
					}

					if (resPrice1 <= 0) {
						priceLabel.text = "[00FF00]0[-]";

						if(CashShopInfo.GetBuyResType(goodId) == 1) {
							combTipStr = AppendString(combTipStr, "[FF0000]水晶仓库容量不足![-]");
						} else if (CashShopInfo.GetBuyResType(goodId) == 2)
						{
							combTipStr = AppendString(combTipStr, "[FF0000]天然气仓库容量不足![-]");
						}
					} else {

						int resSaleOff = CashShopInfo.GetSaleOff(goodId);
						if (resSaleOff == 100) {
							priceLabel.text = "[00FF00]" + resPrice1.ToString () + "[-]";
						} else {
							// The discount is a percentage rounded up: 1000 at 85 gives 850, and
							// 999 at 85 gives 849.15, which rounds up to 850. The original price
							// is struck through in red.
							int resNewPrice = (int)Mathf.Ceil((float)(resPrice1 * 1.0 * resSaleOff / 100));
							priceLabel.text = "[s][FF0000]" + resPrice1.ToString () + "[/s] 折后 [-][00FF00]" + resNewPrice.ToString () + "[-]";
						}
					}
				} else {
					int saleOff = CashShopInfo.GetSaleOff(goodId);
					if (saleOff == 100) {
						priceLabel.text = "[00FF00]" + cashPrice.ToString () + "[-]";
					} else {
						int newPrice = (int)Mathf.Ceil((float)(cashPrice * 1.0 * saleOff / 100));
						priceLabel.text = "[s][FF0000]" + cashPrice.ToString () + "[/s] 折后 [-][00FF00]" + newPrice.ToString () + "[-]";
					}
				}

				// Builds the tip to match the limit type, showing either remaining purchases or a
				// red limit or sold-out message.
				switch (limitType) {
					case 3:
						{
							if (userLimit >= maxUserLimit) {
								combTipStr = AppendString(combTipStr, "[FF0000]已达购买上限![-]"); 
							} else {
								combTipStr = AppendString(combTipStr, string.Format("[FF981A]可购:[-][00FF00]{0}[-]", maxUserLimit - userLimit, CashShopInfo.GetShowStartTime(goodId), CashShopInfo.GetShowEndTime(goodId))); 
							}

							if (serverLimit >= maxServerLimit) {
								combTipStr = AppendString(combTipStr, ";[FF0000]已售完![-]"); 
							} else {
								combTipStr = AppendString(combTipStr, string.Format("剩余:[00FF00]{0}[-]", maxServerLimit - serverLimit)); 
							}
							break;
						}
					case 2:
						{
							if (serverLimit >= maxServerLimit) {
								combTipStr = AppendString(combTipStr, "[FF0000]已售完![-]"); 
							} else {
								combTipStr = AppendString(combTipStr, string.Format("剩余:[00FF00]{0}[-]", maxServerLimit - serverLimit)); 
							}
							break;
						}
					case 1:
						{
							if (userLimit >= maxUserLimit) {
								combTipStr = AppendString(combTipStr, "[FF0000]已达购买上限![-]"); 
							} else {
								combTipStr = AppendString(combTipStr, string.Format("[FF981A]可购:[-][00FF00]{0}[-]", maxUserLimit - userLimit, CashShopInfo.GetShowStartTime(goodId), CashShopInfo.GetShowEndTime(goodId))); 
							}
							break;
						}
				}

				// Requirements are shown only above their base level (home above 1, VIP above 0,
				// rank above 1). Each is red when unmet and green when met.
				if (CashShopInfo.GetMainBuildLevelLimit(goodId) > 1) {
					if (CityBuildingCtrl.GetHomeLevel () < CashShopInfo.GetMainBuildLevelLimit (goodId)) {
						combTipStr = AppendString(combTipStr, string.Format("[FF981A]需要主基地:[-][FF0000]{0}[-][FF981A]级[-]", CashShopInfo.GetMainBuildLevelLimit (goodId))); 
					} else {
						combTipStr = AppendString(combTipStr, string.Format("[FF981A]需要主基地:[-][00FF00]{0}[-][FF981A]级[-]", CashShopInfo.GetMainBuildLevelLimit (goodId))); 
					}
				}
				
				if (CashShopInfo.GetVipLevelLimit(goodId) > 0) {
					if (VipCtrl.vipLevel < CashShopInfo.GetVipLevelLimit(goodId)) {
						combTipStr = AppendString(combTipStr, string.Format("[FF981A]需要VIP:[-][FF0000]{0}[-][FF981A]级[-]", CashShopInfo.GetVipLevelLimit(goodId))); 
					} else {
						combTipStr = AppendString(combTipStr, string.Format("[FF981A]需要VIP:[-][00FF00]{0}[-][FF981A]级[-]", CashShopInfo.GetVipLevelLimit(goodId))); 
					}
				}

				if (CashShopInfo.GetMilitaryRankLevelLimit(goodId) > 1) {
					if (RankInfo.GetLevelByJungong(UserData.Instance.Jungong) < CashShopInfo.GetMilitaryRankLevelLimit (goodId)) {
						combTipStr = AppendString(combTipStr, string.Format("[FF981A]需要军衔:[-][FF0000]{0}[-]", RankInfo.GetNameByLevel(CashShopInfo.GetMilitaryRankLevelLimit (goodId)))); 
					} else {
						combTipStr = AppendString(combTipStr, string.Format("[FF981A]需要军衔:[-][00FF00]{0}[-]", RankInfo.GetNameByLevel(CashShopInfo.GetMilitaryRankLevelLimit (goodId)))); 
					}
				}

				tipLabel.text = combTipStr;

				// The handler receives the bare good id, not an ArrayList.
				UIEventManager.RegisterClickEvent (buyPath, OnBuyXianGou, goodId);
				break;
			}
		}

		// Only non-army-fee tabs reach this method, so CashShopInfo.GetGoodDesc supplies the text.
		string newGoodDetail = curTabPos == TabBtnPos.ARMYFEE ? GoodsInfo.GetDesc (goodId) : CashShopInfo.GetGoodDesc (goodId);
		itemTr.Find ("Front/Detail").GetComponent<UILabel> ().text = newGoodDetail;
		
	}

	private static void OnCdTimeActive(object args)
	{
		AudioManager.PlayWarningAudio ();
		TinyTip.Instance().SetTip("正在冷却！");
	}

	private static void OnLessRes(object args)
	{
		AudioManager.PlayWarningAudio ();
		TinyTip.Instance().SetTip("军费不足！");
	}
	
	/// <summary>
	/// The three listed ids get the crystal warehouse message; any other id gets the natural gas
	/// one.
	/// </summary>
	private static void OnLessVolume (object args)
	{
		AudioManager.PlayWarningAudio ();
		string goodId = args as string;
		if (goodId == "s2001" || goodId == "s2002" || goodId == "s2003") {
			TinyTip.Instance ().SetTip ("水晶仓库已满！");
		} else
		{
			TinyTip.Instance ().SetTip ("天然气仓库已满！");
		}
	}

	private static void OnShowTip(object args)
	{
		AudioManager.PlayWarningAudio ();
		string tip = (string)args;
		TinyTip.Instance().SetTip(tip);
	}

	/// <summary>
	/// Repeats the row-drawing checks at click time, in this order: resource-based price, purchase
	/// limits, home level, VIP, rank, sale window and army fee balance. Each failure shows a tip
	/// and returns. Only a full pass opens OnBuyTimesGood with [goodId, name].
	/// </summary>
	private static void OnBuyXianGou (object args)
	{
		AudioManager.PlayWarningAudio ();
		string goodId = (string)args;
		int limitType = GetLimitType(goodId);
		
		int userLimit = GetUserLimit(goodId);
		int maxUserLimit = GetMaxUserLimit(goodId);
		int serverLimit = GetServerLimit(goodId);
		int maxServerLimit = GetMaxServerLimit(goodId);

		int cashPrice = CashShopInfo.GetGoodPrice(goodId);
		if (cashPrice == 0) {
			int resNum1 = GetResNum (goodId);
			
			if (CashShopInfo.GetBuyResType(goodId) == 1) {
				cashPrice = UtilMath.ConvertMineralToGold(resNum1);
			} else if(CashShopInfo.GetBuyResType(goodId) == 2) {
				cashPrice = UtilMath.ConvertGasToGold(resNum1);
			}

			// A converted price of 0 or less means no storage room, so buying stops for resource
			// types 1 and 2.
			if (cashPrice <= 0) {
				if(CashShopInfo.GetBuyResType(goodId) == 1) {
					TinyTip.Instance().SetTip("水晶仓库容量不足!");
					return;
				} else if (CashShopInfo.GetBuyResType(goodId) == 2)
				{
					TinyTip.Instance().SetTip("天然气仓库容量不足!");
					return;
				}
			} else {
				int resSaleOff = CashShopInfo.GetSaleOff(goodId);
				if (resSaleOff != 100) {
					cashPrice = (int)Mathf.Ceil((float)(cashPrice * 1.0 * resSaleOff / 100));
				}
			}
		}
		
		switch (limitType) {
		case 3:
			{
				if (userLimit >= maxUserLimit) {
					TinyTip.Instance().SetTip("已达购买上限!");
					return;
				}
				if (serverLimit >= maxServerLimit) {
					TinyTip.Instance().SetTip("已售完!");
					return;
				}
				break;
			}
		case 2:
			{
				if (serverLimit >= maxServerLimit) {
					TinyTip.Instance().SetTip("已售完!");
					return;
				}
				break;
			}
		case 1:
			{
				if (userLimit >= maxUserLimit) {
					TinyTip.Instance().SetTip("已达购买上限!");
					return;
				}
				break;
			}
		}
		
		// Unlike the row tip, these checks run even when the requirement is at its base level, so
		// a level-0 or level-1 requirement always passes.
		if (CityBuildingCtrl.GetHomeLevel() < CashShopInfo.GetMainBuildLevelLimit(goodId)) {
			TinyTip.Instance().SetTip("需要主基地[FF0000]" + CashShopInfo.GetMainBuildLevelLimit(goodId).ToString() + "[-]级!");
			return;
		}
		
		if (VipCtrl.vipLevel < CashShopInfo.GetVipLevelLimit(goodId))	{
			TinyTip.Instance().SetTip("需要VIP[FF0000]" + CashShopInfo.GetVipLevelLimit(goodId).ToString() + "[-]级!");
			return;
		}
		
		if (RankInfo.GetLevelByJungong(UserData.Instance.Jungong) < CashShopInfo.GetMilitaryRankLevelLimit(goodId)) {
			TinyTip.Instance().SetTip("需要军衔[FF0000]" + RankInfo.GetNameByLevel(CashShopInfo.GetMilitaryRankLevelLimit(goodId)) + "[-]!");
			return;
		}

		System.DateTime nowTime = UtilTime.GetServerDateTime ();
		// DateTime.Parse throws if the table text is not a parsable date, so the window fields
		// must hold valid dates.
		System.DateTime showBeginTime = System.DateTime.Parse (CashShopInfo.GetShowStartTime (goodId));
		System.DateTime showEndTime = System.DateTime.Parse (CashShopInfo.GetShowEndTime (goodId));
		
		if (nowTime.CompareTo (showEndTime) > 0)
		{
			TinyTip.Instance().SetTip("活动已结束!");
			return;
		}
		
		if (nowTime.CompareTo (showBeginTime) < 0)
		{
			TinyTip.Instance().SetTip("活动未开始!");
			return;
		}

		if (cashPrice > UserData.Instance.Gold) {
			TinyTip.Instance().SetTip("军费不足！");
			return;
		}

		OnBuyTimesGood (new ArrayList () { goodId, CashShopInfo.GetGoodName (goodId) });
	}

	/// <summary>
	/// Below 100 percent, the amount is that share of total capacity, or 0 if adding it would pass
	/// capacity: with 20% of 10000 and 9000 stored, 2000 would make 11000, so the result is 0. At
	/// 100 or more it fills up to capacity, so 10000 minus 9000 gives 1000.
	/// </summary>
	private static int GetResNum (string goodId)
	{
		//根据友好提示设置数量
		//计算购买限制
		int gasUpMaxCap = CityBuildingCtrl.GetGasTotalCapacity();
		int mineralUpMaxCap = CityBuildingCtrl.GetMineralTotalCapacity();
		int darkMatterUpMaxCap = CityBuildingCtrl.GetDarkMatterTotalCapacity ();
		int buyResType = CashShopInfo.GetBuyResType(goodId);
		int buyResPercent = CashShopInfo.GetBuyResPercent(goodId);
		
		int resNum = 0;
		
		int oriRes = 0;
		//1：矿产   2：能源
		if (buyResType == 1) {
			if (buyResPercent < 100) {
				oriRes = UtilMath.ToInt((float)(buyResPercent * 1.0 / 100 * mineralUpMaxCap));
				resNum = oriRes + UserData.Instance.GetMineral () > mineralUpMaxCap ? 0 : oriRes;
			} else {
				resNum = mineralUpMaxCap - UserData.Instance.GetMineral ();
			}
		} else if (buyResType == 2) {
			if (buyResPercent < 100) {
				oriRes = UtilMath.ToInt((float)(buyResPercent * 1.0 / 100 * gasUpMaxCap));
				resNum = oriRes + UserData.Instance.GetGas () > gasUpMaxCap ? 0 : oriRes;
			} else {
				resNum = gasUpMaxCap - UserData.Instance.GetGas ();
			}
		} else if (buyResType == 3) {
			if (buyResPercent < 100) {
				oriRes = UtilMath.ToInt((float)(buyResPercent * 1.0 / 100 * darkMatterUpMaxCap));
				resNum = oriRes + UserData.Instance.GetDarkMatter () > darkMatterUpMaxCap ? 0 : oriRes;
			} else {
				resNum = darkMatterUpMaxCap - UserData.Instance.GetDarkMatter ();
			}
		}

		return resNum;
	}
	

	/// <summary>
	/// Rotates the row to 180° over 0.3 s and swaps to the back face at 0.2 s, before the flip
	/// ends. The same [goodId, row] arguments pass through to ShowBack.
	/// </summary>
	private static void OnInfoBtnClicked (object args)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		ArrayList argsArr = (ArrayList)args;
		string goodId = (string)argsArr [0];
		Transform itemTr = (Transform)argsArr [1];
		Quaternion quaternion = new Quaternion ();
		quaternion.eulerAngles = new Vector3 (0, 180, 0);
		TweenRotation tweenRotation = TweenRotation.Begin (itemTr.gameObject, 0.3f, quaternion);
		tweenRotation.method = UITweener.Method.EaseInOut;
		TimeManager.RunAfterTime (0.2f, ShowBack, args);
		
	}

	private static void ShowBack (object args)
	{
		ArrayList argsArr = (ArrayList)args;
		string goodId = (string)argsArr [0];
		Transform itemTr = (Transform)argsArr [1];
		
		string desc = curTabPos == TabBtnPos.ARMYFEE ? GoodsInfo.GetDesc (goodId) : CashShopInfo.GetGoodDesc (goodId);
		itemTr.Find ("Back/Text").GetComponent<UILabel> ().text = desc;
		itemTr.Find ("Front").gameObject.SetActive (false);
		itemTr.Find ("Back").gameObject.SetActive (true);

		string backPath = UtilUnity.GetFullPath(itemTr);
		ArrayList backArgs = new ArrayList();
		backArgs.Add(itemTr);
		// Registers a click on the whole row that flips it back to the front.
		UIEventManager.RegisterClickEvent(backPath, RollToFront, backArgs);
	}

	private static void RollToFront (object args)
	{
		ArrayList argsArr = (ArrayList)args;
		Transform itemTr = (Transform)argsArr [0];
		Quaternion quaternion = new Quaternion ();
		quaternion.eulerAngles = new Vector3 (0, 0, 0);
		TweenRotation tweenRotation = TweenRotation.Begin (itemTr.gameObject, 0.3f, quaternion);
		tweenRotation.method = UITweener.Method.EaseInOut;
		// Swaps faces at 0.2 s, before the 0.3 s rotation ends, as on the way out.
		TimeManager.RunAfterTime (0.2f, ShowFront, args);
	}

	private static void ShowFront (object args)
	{
		ArrayList argsArr = (ArrayList)args;
		Transform itemTr = (Transform)argsArr [0];
		itemTr.Find ("Front").gameObject.SetActive (true);
		itemTr.Find ("Back").gameObject.SetActive (false);
		// Uses the row's name as its good id, which is valid because binding renamed it. Rebinding
		// also sets the row's buy click again.
		UpdateOneShopItem (itemTr, itemTr.name);
	}
	
	/// <summary>
	/// Args are [goodId, display name]. Confirming goes to OnBuy.
	/// </summary>
	private static void OnBuyGood (object args)
	{
		AudioManager.PlaySecondLevelBtnAudio ();
		ArrayList arrargs = args as ArrayList;
		
		//弹框，提示是否需要购买
		string name = (string)arrargs [1];
		//显示弹框，弹框回调购买函数buygood
		AlertDialog.ShowDialog (OnBuy, args, "提示", string.Format ("确定购买{0}?", UtilString.FormatRed (name)), new string[] {"确定","取消"}, AlertDialog.Style.Pay);
	}

	private static void OnBuyTimesGood (object args)
	{
		AudioManager.PlaySecondLevelBtnAudio ();
		ArrayList arrargs = args as ArrayList;
		
		//弹框，提示是否需要购买
		string goodId = (string)arrargs [0];
		string name = (string)arrargs [1];

		// Only the first reward id is checked. Its resource array is read by index: 0 is mineral,
		// 1 is gas and 3 is dark matter.
		object[] rewardIds = (object[])CashShopInfo.GetCellValue(goodId, "rewardIdList"); 
		int id = Convert.ToInt32(rewardIds[0]);
		Dictionary<object, object> itemDic = (Dictionary<object, object>)LoginRewardData.GetData()[id];
		if (itemDic["resource"] != null) {
			object[] itemResList = (object[])itemDic["resource"];
			if (itemResList.Length > 0) {
				int mineral = Convert.ToInt32 (itemResList[0]);
				int gas = Convert.ToInt32 (itemResList[1]);
				int DarkMatter = Convert.ToInt32(itemResList[3]);
				int gasUpMaxCap = CityBuildingCtrl.GetGasTotalCapacity ();
				int mineralUpMaxCap = CityBuildingCtrl.GetMineralTotalCapacity ();
				int DarkMatterUpMaxCap = CityBuildingCtrl.GetDarkMatterTotalCapacity();
				// Only the first resource that would pass capacity is warned about, checked in the
				// order mineral, gas, dark matter. The dialog still lets the user continue through
				// OnBuy.
				if (UserData.Instance.GetMineral() + mineral > mineralUpMaxCap) {	
					AlertDialog.ShowDialog (OnBuy, args, "提示", "您的晶体仓库不足,有可能[FF0000]无法[-]获得资源!", new string[] {"继续购买","取消"}, AlertDialog.Style.Pay);
					return;
				} else if (UserData.Instance.GetGas() + gas > gasUpMaxCap) {
					AlertDialog.ShowDialog (OnBuy, args, "提示", "您的天然气仓库不足,有可能[FF0000]无法[-]获得资源!", new string[] {"继续购买","取消"}, AlertDialog.Style.Pay);
					return;
				} else if(UserData.Instance.GetDarkMatter()+DarkMatter> DarkMatterUpMaxCap){
					AlertDialog.ShowDialog (OnBuy, args, "提示", "您的暗物质仓库不足,有可能[FF0000]无法[-]获得资源!", new string[] {"继续购买","取消"}, AlertDialog.Style.Pay);
					return;	
				}
			}
		}
		AlertDialog.ShowDialog (OnBuy, args, "提示", string.Format ("确定购买{0}?", UtilString.FormatRed (name)), new string[] {"确定","取消"}, AlertDialog.Style.Pay);
	}

	
	/// <summary>
	/// Stores the display name before checking the choice, so a cancelled dialog also replaces
	/// hintMsg. Only a confirmed choice sends the purchase.
	/// </summary>
	public static void OnBuy (bool isSure, object args)
	{
		ArrayList arrargs = args as ArrayList;
		string goodId = (string)arrargs [0];
		hintMsg = (string)arrargs [1];
		if (isSure) {
			BuyGood(goodId);
		}
	}

	/// <summary>
	/// Buys the good.
	/// </summary>
	/// <param name="goodId">需要传递商品Id</param>
	private static void BuyGood (string goodId)
	{
		// The payload list is the good id followed by the integer 1.
		TcpRpc.Call (1028, new List<object> () { goodId, 1 });
	}

	/// <summary>
	/// 使用角标购买商品
	/// </summary>
	/// <param name="args">Arguments.</param>
	private static void BuyGoodUseRMB (object args)
	{
		AudioManager.PlaySecondLevelBtnAudio ();
		ArrayList arrargs = args as ArrayList;
		
		//弹框，提示是否需要购买
		string name = (string)arrargs [1];
		//显示弹框，弹框回调购买函数buygood
		AlertDialog.ShowDialog (OnBuyGoodUseRMB, args, "提示", string.Format ("确定购买{0}?", UtilString.FormatRed (name)), new string[] {"确定","取消"}, AlertDialog.Style.Pay);
	}

	
	/// <summary>
	/// Hands the id and label to ThirdPlatformPay and shows the loading hint, which
	/// UpdateGoodServerInfo hides again.
	/// </summary>
	private static void OnBuyGoodUseRMB (bool isSure, object args)
	{
		ArrayList arrargs = args as ArrayList;
		string goodId = (string)arrargs [0];
		hintMsg = (string)arrargs [1];
		if (isSure) {
			ThirdPlatformPay.CallPay(goodId, hintMsg);

			ShowOrHideLoading (true);
			UtilLog.LogNormal ("获取支付单号, goodId:\t" + goodId + "\t hintmsg :\t" + hintMsg);
		}
	}

	/// <summary>
	/// Updates the user res.
	/// </summary>
	private static void UpdateUserRes ()
	{
		userResTr.Find ("Gas/Num").GetComponent<UILabel> ().text = UtilMath.FormatDouHao (UserData.Instance.GetGas ()).ToString ();
		userResTr.Find ("Mineral/Num").GetComponent<UILabel> ().text = UtilMath.FormatDouHao (UserData.Instance.GetMineral ()).ToString ();
		userResTr.Find ("DarkMatter/Num").GetComponent<UILabel> ().text = UtilMath.FormatDouHao (UserData.Instance.GetDarkMatter ()).ToString ();
		userResTr.Find ("Gold/Num").GetComponent<UILabel> ().text = UtilMath.FormatDouHao (UserData.Instance.Gold).ToString ();
	}
	
	/// <summary>
	/// Gives the previous tab button the normal sprite and the new one the selected sprite, then
	/// remembers the new one for the next switch.
	/// </summary>
	private static void ChangeTabBtnState (Transform btnTr)
	{
		if (curTabBtnTr) {
			Transform bg = curTabBtnTr.Find ("Bg0");
			UISprite sp = bg.GetComponent<UISprite> ();
			sp.spriteName = "bt3";
		}
		
		Transform btnTrBg = btnTr.Find ("Bg0");
		UISprite btnSprite = btnTrBg.GetComponent<UISprite> ();
		btnSprite.spriteName = "btn4";
		
		curTabBtnTr = btnTr;
	}
	
	/// <summary>
	/// Binds the current tab's ids to pooled rows in order and switches off the rest. With 6 rows
	/// and 4 resource ids, rows 0 to 3 are bound and rows 4 and 5 hidden. The index goes up in both
	/// branches so row i always pairs with id i.
	/// </summary>
	private static void UpdateShopItemList ()
	{
		List<string> curData = (List<string>)posAndData [curTabPos];
		
		int i = 0;
		foreach (Transform itemTr in allShopItems) {
			if (i < curData.Count) {
				UpdateOneShopItem (itemTr, curData [i]);
				i++;
				itemTr.gameObject.SetActive (true);
			} else {
				itemTr.gameObject.SetActive (false);
				i++;
			}
		}
		// Each tab switch returns the scroll view to its recorded top position.
		FixScrollCameraPos (3000);
	}

	private static void FixScrollCameraPos (float posX)
	{
		// Puts the camera back at its Init position and disables any SpringPosition so a running
		// spring does not pull it away again.
		scrollCamerTr.localPosition = camerapos;
		if (scrollCamerTr.gameObject.GetComponent<SpringPosition> ()) {
			scrollCamerTr.gameObject.GetComponent<SpringPosition> ().enabled = false;
		}
	}
	
	/// <summary>
	/// Button visibility is applied before the early return. Choosing the tab already open does not
	/// rebind its rows.
	/// </summary>
	private static void OpenArmyFeeShopList()
	{
		HideArmyFee(true);

		HideOthers (false);
		if (curTabPos == TabBtnPos.ARMYFEE) {
			return;
		}
		curTabPos = TabBtnPos.ARMYFEE;
		Transform armyFeeBtnTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/LeftPart/ArmyFeeBtn");
		ChangeTabBtnState (armyFeeBtnTr);
		UpdateShopItemList ();
	}
	
	private static void OpenResShopList()
	{
		HideArmyFee(false);
		HideOthers (true);
		if (curTabPos == TabBtnPos.RES) {
			return;
		}
		curTabPos = TabBtnPos.RES;
		Transform resBtnTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/LeftPart/ResBtn");
		ChangeTabBtnState (resBtnTr);
		UpdateShopItemList ();
	}
	
	private static void OpenProtectShopList()
	{
		HideArmyFee(false);
		HideOthers (true);
		if (curTabPos == TabBtnPos.PROTECT) {
			return;
		}
		curTabPos = TabBtnPos.PROTECT;
		Transform protectBtnTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/LeftPart/ProtectBtn");
		ChangeTabBtnState (protectBtnTr);
		UpdateShopItemList ();
	}

	private static void OpenTimeShopList ()
	{
		HideArmyFee(false);
		HideOthers (true);
		if (curTabPos == TabBtnPos.Times) {
			return;
		}
		curTabPos = TabBtnPos.Times;
		// The Times tab uses the VIP button for its highlight.
		Transform timeBtnTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/LeftPart/VIPBtn");
		ChangeTabBtnState (timeBtnTr);
		UpdateShopItemList ();
	}

	/// <summary>
	/// The 0.25 s fade-out ends as CloseCallBack runs at 0.5 s. It is skipped if the panel was
	/// already cleared.
	/// </summary>
	private static void DelayHideMiddle(object args)
	{
		if (midPartTr == null || !midPartTr.active) {
			return;
		}
		TweenAlpha tweenAlpha = TweenAlpha.Begin (midPartTr.gameObject, 0.25f, 0);
		tweenAlpha.method = UITweener.Method.EaseInOut;
	}

	/// <summary>
	/// True shows the army fee button and false hides it, because the flag goes straight to
	/// SetActive.
	/// </summary>
	private static void HideArmyFee(bool isHide)
	{
		Transform armyFeeBtn = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/LeftPart/ArmyFeeBtn");
		if (armyFeeBtn != null) {
			armyFeeBtn.gameObject.SetActive (isHide);
		}
	}

	/// <summary>
	/// True shows the protect, resource and VIP buttons; each is skipped if its lookup finds
	/// nothing.
	/// </summary>
	public static void HideOthers(bool isHide)
	{
		Transform protectBtn = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/LeftPart/ProtectBtn");
		if (protectBtn != null) {
			protectBtn.gameObject.SetActive (isHide);
		}

		Transform resBtn = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/LeftPart/ResBtn");
		if (resBtn != null) {
			resBtn .gameObject.SetActive (isHide);
		}

		Transform vipBtn = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/LeftPart/VIPBtn");
		if (vipBtn != null) {
			vipBtn.gameObject.SetActive (isHide);
		}
	}

	/// <summary>
	/// Joins non-empty pieces with one space and ignores empty ones: "" plus "A" gives "A", and "A"
	/// plus "B" gives "A B".
	/// </summary>
	private static string AppendString(string str, string append)
	{
		if (!append.Equals(string.Empty)) {
			if(!str.Equals(string.Empty))
			{
				str += " ";
			}
			str += append;
		}

		return str;
	}

	/// <summary>
	/// Tab button handlers play the click sound and then switch the list. Choosing the open tab
	/// only updates button visibility.
	/// </summary>
	public static void OnResBtnClicked (UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio ();
		OpenResShopList ();
	}
	
	public static void OnProtectBtnClicked (UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio ();
		OpenProtectShopList ();
	}
	
	public static void OnArmyFeeBtnClicked (UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio ();
		OpenArmyFeeShopList ();
	}
	
	public static void OnTimeBtnClicked (UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio ();

		// Empties the list shared with posAndData so the Times tab opens empty. Server data is
		// then merged in through UpdateGoodServerInfo, which refills it and rebinds the rows.
		timeData.Clear ();
		OpenTimeShopList ();
		GetGoodCdTime ();
		ShowOrHideLoading (false);
	}
	
	public static void OnCloseBtnClicked (UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio ();
		Close ();
	}
}
