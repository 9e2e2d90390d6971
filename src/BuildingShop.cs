using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The building shop: the buildings the player can buy, in the resource, army and defence tabs.
/// Buying one closes the shop and hands the good to CityBuildingCtrl.PurchaseBuilding, which places
/// it for confirmation. It also keeps the count of buildings still allowed on the create button.
/// </summary>
public class BuildingShop
{
	/// <summary>
	/// The values are BuildGoodInfo.GetGoodTypeKey's good kinds.
	/// </summary>
	private enum TabBtnPos
	{
		RES = 1,
		ARMY = 2,
		DEFEND = 3
	}

	private static Transform rootTr = null;

	private static Transform scrollCamerTr = null;

	private static Transform scrollParent = null;

	private static Transform userResTr = null;

	private static List<Transform> allShopItems = new List<Transform>();

	/// <summary>
	/// Good ids of each tab, built once from BuildGoodData.
	/// </summary>
	private static Dictionary<TabBtnPos, List<string>> posAndData = new Dictionary<TabBtnPos, List<string>>();

	private static int maxItemCount = 0;

	private static TabBtnPos curTabPos = TabBtnPos.RES;

	/// <summary>
	/// The tab button shown as chosen; the building guide skips a click on it.
	/// </summary>
	public static Transform CurTabBtnTr = null;

	private static Vector3 camerapos = Vector3.zero;

	/// <summary>
	/// The good being bought while the gold-for-resources dialog is open.
	/// </summary>
	private static string buyingGoodId = null;

	private const float ITEM_INTERVAL = 220f;

	public static void Open()
	{
		OpenShop(TabBtnPos.RES, UIBuildingShop.PATH_BUILDING_RES_BTN);
	}

	public static void OpenDefendBuildingShop()
	{
		OpenShop(TabBtnPos.DEFEND, UIBuildingShop.PATH_BUILDING_DEFEND_BTN);
	}

	private static void OpenShop(TabBtnPos pos, string tabBtnPath)
	{
		if (!rootTr)
		{
			Init();
			if (!rootTr)
			{
				return;
			}
		}
		MainInfo.JustUnActive();
		BuildingMenu.Hide();
		rootTr.gameObject.SetActive(true);
		ChangeTab(pos, tabBtnPath);
		UpdateUserRes();
	}

	public static void Close()
	{
		if (!rootTr)
		{
			return;
		}
		rootTr.gameObject.SetActive(false);
		Clear();
		BuildingMenu.Show();
		MainInfo.JustActive();
	}

	public static void Clear()
	{
		allShopItems.Clear();
		scrollCamerTr = null;
		scrollParent = null;
		userResTr = null;
		CurTabBtnTr = null;
		curTabPos = TabBtnPos.RES;
		buyingGoodId = null;
		if (rootTr)
		{
			UIManager.DestoryUI(rootTr);
			rootTr = null;
		}
	}

	private static void Init()
	{
		InitBuildShopData();
		rootTr = UIManager.GetOrCreateUI(UIHierarchy.PATH_STRETCH_PANEL,
		                                UIBuildingShop.NAME_BUILDING_SHOP_PANEL,
		                                "UI/Panels/" + UIBuildingShop.NAME_BUILDING_SHOP_PANEL);
		if (!rootTr)
		{
			UtilLog.LogError("no building shop panel:" + UIBuildingShop.PATH_BUILDING_SHOP_PANEL);
			return;
		}
		scrollCamerTr = UIManager.GetUITransform(UIBuildingShop.PATH_SHOP_ITEMS_CAMERA);
		scrollParent = UIManager.GetUITransform(UIBuildingShop.PATH_SHOP_ITEMS_PARENT);
		userResTr = UIManager.GetUITransform(UIBuildingShop.PATH_BUILDING_SHOP_USER_RES);

		scrollCamerTr.GetComponent<UIViewport>().sourceCamera = UIManager.GetUITransform(UIHierarchy.PATH_UICAMERA).GetComponent<Camera>();
		camerapos = scrollCamerTr.localPosition;
		UIDraggableCamera dragCamera = scrollCamerTr.GetComponent<UIDraggableCamera>();

		// Enough items for the largest tab; a tab with fewer goods hides the rest.
		for (int i = 0; i < maxItemCount; i++)
		{
			Transform shopItemTr = UIManager.GetOrCreateUI(UIBuildingShop.PATH_SHOP_ITEMS_PARENT,
			                                               string.Format("BuildShopItem{0}", i),
			                                               "UI/Shop/BuildShopItem");
			shopItemTr.localPosition = new Vector3(i * ITEM_INTERVAL, 0, 0);
			shopItemTr.GetComponent<UIDragCamera>().draggableCamera = dragCamera;
			allShopItems.Add(shopItemTr);
		}
	}

	/// <summary>
	/// Every building of BuildGoodData is a good; BuildGoodInfo tells its tab.
	/// </summary>
	private static void InitBuildShopData()
	{
		if (posAndData.Count > 0)
		{
			return;
		}
		foreach (TabBtnPos pos in Enum.GetValues(typeof(TabBtnPos)))
		{
			posAndData.Add(pos, new List<string>());
		}
		foreach (object buildType in BuildGoodData.GetData().Keys)
		{
			string goodId = BuildGoodInfo.GetBuildGoodId((string)buildType);
			TabBtnPos pos = (TabBtnPos)BuildGoodInfo.GetGoodTypeKey(goodId);
			if (posAndData.ContainsKey(pos))
			{
				posAndData[pos].Add(goodId);
			}
		}
		maxItemCount = 0;
		foreach (List<string> goods in posAndData.Values)
		{
			goods.Sort();
			maxItemCount = Mathf.Max(maxItemCount, goods.Count);
		}
	}

	/// <summary>
	/// The items are named after their goods, so a good's item is found by its id.
	/// </summary>
	public static Transform GetItemTransformByGoodId(string goodId)
	{
		if (!scrollParent)
		{
			UtilLog.LogWarning("scrollParent is not inited!");
			return null;
		}
		Transform itemTr = scrollParent.Find(goodId);
		if (!itemTr)
		{
			UtilLog.LogWarning("goodId's Transform is not exits!");
		}
		return itemTr;
	}

	/// <summary>
	/// Scrolls the list so the good's item comes to the front of the view.
	/// </summary>
	public static void ShowItemCentered(string goodId)
	{
		Transform itemTr = GetItemTransformByGoodId(goodId);
		if (!itemTr)
		{
			return;
		}
		if (scrollCamerTr.GetComponent<SpringPosition>())
		{
			scrollCamerTr.GetComponent<SpringPosition>().enabled = false;
		}
		scrollCamerTr.localPosition = new Vector3(camerapos.x + itemTr.localPosition.x, camerapos.y, camerapos.z);
	}

	/// <summary>
	/// Counts the buildings the main base level still allows and shows it on the create button.
	/// </summary>
	public static void UpdateCanBuildCount()
	{
		if (CityBuildingCtrl.Instance == null)
		{
			return;
		}
		int homeLevel = CityBuildingCtrl.GetHomeLevel();
		if (homeLevel <= 0)
		{
			return;
		}
		int canBuild = 0;
		foreach (object buildType in BuildGoodData.GetData().Keys)
		{
			string type = (string)buildType;
			int left = BuildNumLimitInfo.GetLimitNum(homeLevel, type) - CityBuildingCtrl.Instance.GetCurBuildNumByType(type);
			canBuild += Mathf.Max(0, left);
		}
		MainInfo.UpdateCanBuildNum(canBuild);
	}

	/// <summary>
	/// The main base has gone up a level: the limits of every good change, so an open shop is
	/// redrawn.
	/// </summary>
	public static void UpdateHomeUpdateTime()
	{
		if (rootTr)
		{
			UpdateShopItemList();
		}
	}

	private static void ChangeTab(TabBtnPos pos, string tabBtnPath)
	{
		curTabPos = pos;
		Transform btnTr = UIManager.GetUITransform(tabBtnPath);
		if (CurTabBtnTr)
		{
			CurTabBtnTr.Find("Bg0").GetComponent<UISprite>().spriteName = "bt3";
		}
		btnTr.Find("Bg0").GetComponent<UISprite>().spriteName = "btn4";
		CurTabBtnTr = btnTr;
		UpdateShopItemList();
	}

	private static void UpdateShopItemList()
	{
		List<string> curData = posAndData[curTabPos];
		for (int i = 0; i < allShopItems.Count; i++)
		{
			Transform itemTr = allShopItems[i];
			if (i < curData.Count)
			{
				itemTr.gameObject.SetActive(true);
				UpdateOneShopItem(itemTr, curData[i]);
			}
			else
			{
				itemTr.gameObject.SetActive(false);
			}
		}
		scrollCamerTr.localPosition = camerapos;
	}

	/// <summary>
	/// An item shows the level 1 building: name, cost, build time and built/allowed count; a good
	/// at its limit shows the main base level that allows one more.
	/// </summary>
	private static void UpdateOneShopItem(Transform itemTr, string goodId)
	{
		itemTr.gameObject.name = goodId;
		string buildType = BuildGoodInfo.GetBuildType(goodId);
		string id = UtilString.GetIdFromTypeLevel(buildType, 1);
		int homeLevel = CityBuildingCtrl.GetHomeLevel();
		int curNum = CityBuildingCtrl.Instance.GetCurBuildNumByType(buildType);
		int limitNum = BuildNumLimitInfo.GetLimitNum(homeLevel, buildType);

		itemTr.Find("Name").GetComponent<UILabel>().text = BuildingInfo.GetName(id);
		itemTr.Find("Time").GetComponent<UILabel>().text = UtilMath.FormatCdTime(BuildingInfo.GetCostTime(id));
		itemTr.Find("Count").GetComponent<UILabel>().text = string.Format("{0}/{1}", curNum, limitNum);
		itemTr.Find("Price").GetComponent<UILabel>().text = GetCostText(BuildingInfo.GetCost(id));

		Transform lockTr = itemTr.Find("Lock");
		lockTr.gameObject.SetActive(curNum >= limitNum);
		if (curNum >= limitNum)
		{
			int nextLevel = BuildNumLimitInfo.GetNextCastleLevel(buildType, homeLevel, curNum);
			lockTr.GetComponent<UILabel>().text = nextLevel == -1 ? "已达上限" : string.Format("需要主基地{0}级", nextLevel);
		}

		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(itemTr), OnItemClicked, goodId, -1);
	}

	/// <summary>
	/// Cost lists are [crystal, gas, gold, dark matter]; only what is asked for is shown.
	/// </summary>
	private static string GetCostText(List<int> cost)
	{
		string[] names = new string[] { "水晶", "天然气", "军费", "暗物质" };
		string text = string.Empty;
		for (int i = 0; i < cost.Count && i < names.Length; i++)
		{
			if (cost[i] > 0)
			{
				text += string.Format("{0}{1}:{2}", text.Length > 0 ? " " : string.Empty, names[i], UtilMath.FormatDouHao(cost[i]));
			}
		}
		return text;
	}

	private static void UpdateUserRes()
	{
		userResTr.Find("Gas/Num").GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.GetGas());
		userResTr.Find("Mineral/Num").GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.GetMineral());
		userResTr.Find("DarkMatter/Num").GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.GetDarkMatter());
		userResTr.Find("Gold/Num").GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.Gold);
	}

	/// <summary>
	/// args is the good id. A good at its limit is refused; missing resources may be paid with
	/// gold (UserData asks), which then goes with the building as its gold cost.
	/// </summary>
	private static void OnItemClicked(object args)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		string goodId = (string)args;
		string buildType = BuildGoodInfo.GetBuildType(goodId);
		int homeLevel = CityBuildingCtrl.GetHomeLevel();
		int curNum = CityBuildingCtrl.Instance.GetCurBuildNumByType(buildType);
		if (curNum >= BuildNumLimitInfo.GetLimitNum(homeLevel, buildType))
		{
			int nextLevel = BuildNumLimitInfo.GetNextCastleLevel(buildType, homeLevel, curNum);
			TinyTip.Instance().SetTip(nextLevel == -1 ? "[FF0000]该建筑已达数量上限！[-]" : string.Format("[FF0000]需要主基地{0}级！[-]", nextLevel));
			return;
		}

		buyingGoodId = goodId;
		List<int> cost = BuildingInfo.GetCost(UtilString.GetIdFromTypeLevel(buildType, 1));
		if (UserData.Instance.IsSufficientResources(cost, new AlertDialog.Control(OnInsufficientRes), new AlertDialog.Control(OnInsufficientGold)))
		{
			Purchase(goodId, 0);
		}
	}

	private static void OnInsufficientRes(bool isSure, object args)
	{
		AlertDialog.Close();
		if (!isSure || buyingGoodId == null)
		{
			return;
		}
		int goldCost = Convert.ToInt32(((ArrayList)args)[0]);
		List<int> list = new List<int> { 0, 0, goldCost, 0 };
		if (UserData.Instance.IsSufficientResources(list, null, new AlertDialog.Control(OnInsufficientGold)))
		{
			Purchase(buyingGoodId, goldCost);
		}
	}

	private static void OnInsufficientGold(bool isSure, object args)
	{
		AlertDialog.Close();
		if (!isSure)
		{
			return;
		}
		Close();
		CashShop.OpenArmyFeeShop();
	}

	private static void Purchase(string goodId, int costGold)
	{
		Close();
		CityBuildingCtrl.Instance.PurchaseBuilding(goodId, costGold);
	}

	public static void OnResBtnClicked(UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		ChangeTab(TabBtnPos.RES, UIBuildingShop.PATH_BUILDING_RES_BTN);
	}

	public static void OnArmyBtnClicked(UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		ChangeTab(TabBtnPos.ARMY, UIBuildingShop.PATH_BUILDING_ARMY_BTN);
	}

	public static void OnDefendBtnClicked(UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		ChangeTab(TabBtnPos.DEFEND, UIBuildingShop.PATH_BUILDING_DEFEND_BTN);
	}

	public static void OnCloseBtnClicked(UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		Close();
	}
}
