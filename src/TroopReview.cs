/*
 * Drives a static troop review panel that lists the player's soldier types and defence buildings,
 * two per row, in a scrollable list with a fight tab and a defend tab. Open first copies soldier
 * counts, defence buildings and population into static fields, then creates or reactivates the
 * panel and renders the current tab. Rows are kept in troopItems and only grow until Clear empties
 * the list; each tab render activates, fills or hides them. The button handlers switch tabs or
 * close the panel, and Close calls Clear, which destroys the panel and resets all state so the
 * next Open rebuilds it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TroopReview
{
	/// <summary>
	/// Which tab is selected; it picks the renderer in UpdateTroopList and lets the tab handlers
	/// ignore a click on the tab already shown.
	/// </summary>
	private enum BtnPos
	{
		FIGHT = 0,
		DEFEND = 1
	}

	/// <summary>
	/// Root of the instantiated panel; null means Open must call Init to build it, non-null means
	/// it only needs reactivating.
	/// </summary>
	private static Transform rootTr = null;

	private static Transform listCameraTr = null;

	private static Transform listParentTr = null;

	private static UILabel tips = null;

	private static BtnPos curPos = BtnPos.FIGHT;

	/// <summary>
	/// One SoldierInfo per soldier type, refilled by InitTroopData on every Open.
	/// </summary>
	private static List<SoldierInfo> armyMap = new List<SoldierInfo>();

	private static List<BuildingBase> defendBuildings = new List<BuildingBase>();

	/// <summary>
	/// Row objects in list order; each row shows two entries, soldiers first and then defence
	/// buildings.
	/// </summary>
	private static List<Transform> troopItems = new List<Transform>();

	private static int curPopulation = 0;

	private static int populationCapacity = 0;

	public static void Open()
	{
		InitTroopData();
		MainInfo.JustUnActive();
		BuildingMenu.Hide();
		// After JustUnActive the panel still exists and is only shown again; after Clear it is
		// null and gets rebuilt.
		if ((bool)rootTr)
		{
			rootTr.gameObject.SetActive(true);
		}
		else
		{
			Init();
		}
		// Must run after Init, since row creation and the scroll fix use listCameraTr.
		UpdateTroopList();
	}

	public static void Close()
	{
		MainInfo.JustActive();
		BuildingMenu.Show();
		if ((bool)rootTr)
		{
			rootTr.gameObject.SetActive(false);
		}
		// Runs after the panel is hidden, so the destroyed UI and emptied lists force a full
		// rebuild on the next Open.
		Clear();
	}

	/// <summary>
	/// Hides the panel but keeps its objects, lists and current tab, unlike Close.
	/// </summary>
	public static void JustUnActive()
	{
		if ((bool)rootTr)
		{
			rootTr.gameObject.SetActive(false);
		}
	}

	public static void Clear()
	{
		listCameraTr = null;
		listParentTr = null;
		curPos = BtnPos.FIGHT;
		armyMap.Clear();
		defendBuildings.Clear();
		troopItems.Clear();
		if ((bool)rootTr)
		{
			UIManager.DestoryUI(rootTr);
			rootTr = null;
		}
	}

	private static void Init()
	{
		string name = "TroopReviewPanel";
		string uIPath = "UI/TroopReview/TroopReviewPanel";
		rootTr = UIManager.InstantiateToParent(uIPath, "/UIRoot/Camera/Stretch/StretchPanel", name);
		listCameraTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/SoldierList/ScrollCamera");
		listParentTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/SoldierList/ScrollParent");
		tips = rootTr.Find("Tips/Tips").GetComponent<UILabel>();
		// The list viewport renders from the main UI camera, so the scroll camera must be found
		// before this line.
		UIViewport component = listCameraTr.GetComponent<UIViewport>();
		component.sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
	}

	private static void InitTroopData()
	{
		if (armyMap.Count > 0)
		{
			armyMap.Clear();
		}
		using (Dictionary<string, int>.Enumerator enumerator = SoldierUtil.GetSoldierTypeAmountMap().GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<string, int> current = enumerator.Current;
				SoldierInfo item = new SoldierInfo(current.Key, current.Value);
				armyMap.Add(item);
			}
		}
		if (defendBuildings.Count > 0)
		{
			defendBuildings.Clear();
		}
		// Replaces the list with the one returned for the defence category.
		defendBuildings = CityBuildingCtrl.GetCustCategoryBuiidingIds(BuildingCategory.Defense);
		curPopulation = UserData.Instance.GetCurPopulation();
		populationCapacity = UserData.Instance.GetMaxPopulation();
	}

	private static void UpdateTroopList()
	{
		// Rows are only added when the combined soldier and building rows outnumber the existing
		// ones; surplus rows stay and are hidden by the tab renderers.
		int num = GetTroopItemCount() - troopItems.Count;
		if (num > 0)
		{
			InitTroopItems(num);
		}
		UpdatePopulationUI();
		switch (curPos)
		{
		case BtnPos.FIGHT:
			UpdateFightTroopList();
			break;
		case BtnPos.DEFEND:
			UpdateDefendTroopList();
			break;
		}
	}

	private static void UpdatePopulationUI()
	{
		if ((bool)rootTr)
		{
			rootTr.Find("Population/Num").gameObject.GetComponent<UILabel>().text = string.Format("{0}/{1}", curPopulation, populationCapacity);
		}
	}

	/// <summary>
	/// Scrolls the draggable list camera by the absolute value of its current local y, after the
	/// rows have been refreshed.
	/// </summary>
	private static void FixScrollCameraPos()
	{
		UIDraggableCamera component = listCameraTr.GetComponent<UIDraggableCamera>();
		float value = Mathf.Abs(listCameraTr.localPosition.y);
		if ((bool)component)
		{
			component.Scroll(value);
		}
	}

	/// <summary>
	/// Rows needed for soldiers at two per row, rounded up: 5 types give 3 rows.
	/// </summary>
	private static int GetFightTroopNum()
	{
		int count = armyMap.Count;
		return (count % 2 == 0) ? (count / 2) : (count / 2 + 1);
	}

	private static int GetDefendTroopNum()
	{
		int count = defendBuildings.Count;
		return (count % 2 == 0) ? (count / 2) : (count / 2 + 1);
	}

	/// <summary>
	/// Rows for soldiers and buildings together, rounded up: 3 soldier types and 4 buildings give 7
	/// entries, so 4 rows.
	/// </summary>
	private static int GetTroopItemCount()
	{
		int count = defendBuildings.Count + armyMap.Count;
		return (count % 2 == 0) ? (count / 2) : (count / 2 + 1);
	}

	/// <summary>
	/// Appends num rows under the scroll parent, named and stacked by their overall index.
	/// </summary>
	private static void InitTroopItems(int num)
	{
		Transform transform = null;
		float num2 = 111f;
		UIDraggableCamera component = listCameraTr.GetComponent<UIDraggableCamera>();
		int count = troopItems.Count;
		for (int i = 0; i < num; i++)
		{
			transform = UIManager.InstantiateToParent("UI/TroopReview/TroopItem", "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/SoldierList/ScrollParent", $"TroopItem{count + i}");
			transform.gameObject.AddComponent<TroopItem>();
			// Each row sits 111 units below the previous one: with 2 rows already present, new
			// rows land at y -222 and -333.
			transform.transform.localPosition = new Vector3(0f, (0f - num2) * (float)(i + count), 0f);
			// Ties the row's drag input to the list's draggable camera so dragging any row scrolls
			// the list.
			transform.GetComponent<UIDragCamera>().draggableCamera = component;
			troopItems.Add(transform);
		}
	}

	/// <summary>
	/// Fills the first GetFightTroopNum rows with soldier pairs and hides every later row, which
	/// includes all building rows.
	/// </summary>
	private static void UpdateFightTroopList()
	{
		ActiveFightUI(active: true);
		tips.gameObject.SetActive(armyMap.Count == 0);
		tips.text = "您还没有一兵一卒";
		Transform transform = null;
		TroopItem component = null;
		int num = 0;
		for (int i = 0; i < troopItems.Count; i++)
		{
			transform = troopItems[i];
			if (i < GetFightTroopNum())
			{
				// Row colliders are enabled only when more than three soldier rows exist.
				transform.gameObject.GetComponent<BoxCollider>().enabled = (GetFightTroopNum() > 3);
				num = 2 * i;
				transform.gameObject.SetActive(value: true);
				component = transform.GetComponent<TroopItem>();
				string sType = armyMap[num].sType;
				// With an odd number of types, the last row's second slot gets an empty type, zero
				// count and level 0.
				string troopType = (num + 1 < armyMap.Count) ? armyMap[num + 1].sType : string.Empty;
				int sMount = armyMap[num].sMount;
				int troopNum = (troopType != string.Empty) ? armyMap[num + 1].sMount : 0;
				int troopLevel = UserData.Instance.GetSoldierLevel(sType);
				int troopLevel2 = (troopType != string.Empty) ? UserData.Instance.GetSoldierLevel(troopType) : 0;
				component.InitData(new TroopItemData(sType, sMount, troopLevel), new TroopItemData(troopType, troopNum, troopLevel2));
			}
			else
			{
				transform.gameObject.SetActive(value: false);
			}
		}
		FixScrollCameraPos();
	}

	/// <summary>
	/// Shows soldiers and buildings together: buildings continue after the soldier rows, which keep
	/// what the fight render last put in them.
	/// </summary>
	private static void UpdateDefendTroopList()
	{
		ActiveFightUI(active: false);
		tips.gameObject.SetActive(defendBuildings.Count == 0 && armyMap.Count == 0);
		tips.text = "没有任何士兵或防御塔";
		// With no buildings the soldier rows are left as they are and no rows are hidden or
		// scrolled.
		if (defendBuildings.Count == 0)
		{
			return;
		}
		Transform transform = null;
		TroopItem troopItem = null;
		// An odd soldier count leaves a free second slot in the last soldier row, so building 0
		// goes there and the loop below starts from building 1.
		if (armyMap.Count % 2 != 0)
		{
			transform = troopItems[GetFightTroopNum() - 1];
			troopItem = transform.gameObject.GetComponent<TroopItem>();
			troopItem.gameObject.SetActive(value: true);
			troopItem.InitSecondItem(new TroopItemData(defendBuildings[0]));
			if (defendBuildings.Count == 1)
			{
				return;
			}
		}
		int num = 0;
		int num2 = 0;
		for (int i = GetFightTroopNum(); i < troopItems.Count; i++)
		{
			num2 = i - GetFightTroopNum();
			// Index of the row's first building: with 3 soldiers and 4 buildings, rows 2 and 3 get
			// buildings 1 and 2, then 3 and an empty slot.
			num = ((armyMap.Count % 2 != 0) ? (2 * num2 + 1) : (2 * num2));
			transform = troopItems[i];
			if (num >= defendBuildings.Count)
			{
				transform.gameObject.SetActive(value: false);
				continue;
			}
			transform.gameObject.SetActive(value: true);
			troopItem = transform.gameObject.GetComponent<TroopItem>();
			if (num + 1 >= defendBuildings.Count)
			{
				// A lone last building is paired with an empty entry.
				troopItem.InitData(new TroopItemData(defendBuildings[num]), new TroopItemData(null));
			}
			else
			{
				troopItem.InitData(new TroopItemData(defendBuildings[num]), new TroopItemData(defendBuildings[num + 1]));
			}
		}
		// Unlike the fight tab, this counts soldier and building rows together for the
		// more-than-three rule.
		for (num = 0; num < troopItems.Count; num++)
		{
			troopItems[num].gameObject.GetComponent<BoxCollider>().enabled = (GetTroopItemCount() > 3);
		}
		FixScrollCameraPos();
	}

	private static void ActiveFightUI(bool active)
	{
		Transform uITransform = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/CreateBtn");
		if ((bool)uITransform)
		{
			// The create button is shown only on the defend tab.
			uITransform.gameObject.SetActive(!active);
		}
		if (active)
		{
			SetBtnBg("/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/FightTroopBtn", "yellowbutton");
			SetBtnBg("/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/DefendTroopBtn", "bluebutton");
		}
		else
		{
			SetBtnBg("/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/FightTroopBtn", "bluebutton");
			SetBtnBg("/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/DefendTroopBtn", "yellowbutton");
		}
	}

	private static void SetBtnBg(string btnPath, string spriteName)
	{
		Transform uITransform = UIManager.GetUITransform(btnPath);
		uITransform.Find("Bg0").GetComponent<UISprite>().spriteName = spriteName;
	}

	public static void OnCloseBtnClicked(UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		Close();
	}

	/// <summary>
	/// Switching tabs does not reload data; it renders from the snapshot taken at Open.
	/// </summary>
	public static void OnFightTroopBtnClicked(UIEventSender evtSender)
	{
		if (curPos == BtnPos.FIGHT)
		{
			return;
		}
		curPos = BtnPos.FIGHT;
		UpdateFightTroopList();
		AudioManager.PlaySecondLevelBtnAudio();
	}

	public static void OnDefendTroopBtnClicked(UIEventSender evtSender)
	{
		if (curPos == BtnPos.DEFEND)
		{
			return;
		}
		curPos = BtnPos.DEFEND;
		UpdateDefendTroopList();
		AudioManager.PlaySecondLevelBtnAudio();
	}

	public static void OnResearchBtnClicked(UIEventSender evtSender)
	{
		// Research needs a building of type "b1014" to exist.
		if (!CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1014"))
		{
			TinyTip.Instance().SetTip("[FF0000]无法研究，请建造聚变研究所[-]");
			return;
		}
		// Only the first entry of the upgrading list is checked against that building type.
		if (CityBuildingCtrl.Instance.GetUpgradingBuildings().Count > 0 && CityBuildingCtrl.Instance.GetUpgradingBuildings()[0].Type == "b1014")
		{
			TinyTip.Instance().SetTip("[FF0000]聚变研究所正在建造中[-]");
			return;
		}
		AudioManager.PlaySecondLevelBtnAudio();
		Close();
		// The panel is closed and cleared before the research view opens.
		ArmyResearchCtrl.Show();
	}

	public static void OnCreateBtnClicked(UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		Close();
		// Closing first restores the main info and building menu before the shop opens.
		BuildingShop.OpenDefendBuildingShop();
	}

	public static void OnFightExerciseBtnClicked(UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		Close();
		FightCtrl.StartExercise();
	}
}
