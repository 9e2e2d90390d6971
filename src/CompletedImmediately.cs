using UnityEngine;
using System.Collections;

/// <summary>
/// The finish-now dialog: shown when every builder is busy and the player wants to create or
/// upgrade another building. It offers to finish the building being upgraded for gold; the
/// action that was refused is kept as the follow-up and carried out when a building is done
/// (HandleFollowUp, from BuildingBase's upgrade end).
/// </summary>
public class CompletedImmediately : MonoBehaviour
{
	/// <summary>
	/// What to do once a builder is free: Upgrade resends the refused upgrade (BuildingBase passes
	/// 1), Create confirms the building waiting to be placed.
	/// </summary>
	public enum FollowUp
	{
		None = 0,
		Upgrade = 1,
		Create = 2
	}

	private static string MAIN_UI_PATH = "UI/Panels/CompletedImmediately";

	private static GameObject myui = null;

	private static CompletedImmediately instance = null;

	private static FollowUp followUp = FollowUp.None;

	/// <summary>
	/// The building whose upgrade was refused, for the Upgrade follow-up.
	/// </summary>
	private static BuildingBase followUpBuilding = null;

	/// <summary>
	/// The gold the refused upgrade was sent with, sent again with it.
	/// </summary>
	public static int UpgradeRequireGold = 0;

	/// <summary>
	/// The building being upgraded that the dialog offers to finish.
	/// </summary>
	private GameObject target = null;
	private string targetType;
	private int targetLevel;

	public static CompletedImmediately Instance()
	{
		if (instance == null)
		{
			Transform uiTr = UIManager.GetOrCreateUI(UIHierarchy.PATH_STRETCH_PANEL, "CompletedImmediately", MAIN_UI_PATH);
			if (!uiTr)
			{
				UtilLog.LogError("no completed immediately panel");
				return null;
			}
			myui = uiTr.gameObject;
			instance = myui.AddComponent<CompletedImmediately>();
		}
		return instance;
	}

	/// <summary>
	/// The dialog while it is shown, else null.
	/// </summary>
	public static CompletedImmediately GetInstance()
	{
		if (instance == null || !myui.activeSelf)
		{
			return null;
		}
		return instance;
	}

	public static void Clear()
	{
		followUp = FollowUp.None;
		followUpBuilding = null;
		UpgradeRequireGold = 0;
		if (myui)
		{
			Destroy(myui);
		}
		myui = null;
		instance = null;
	}

	public static void SetFollowUp(FollowUp value)
	{
		followUp = value;
		followUpBuilding = value == FollowUp.Upgrade ? CityBuildingCtrl.GetSelectedBuilding() : null;
	}

	public static void SetFollowUp(int value)
	{
		SetFollowUp((FollowUp)value);
	}

	public static FollowUp GetFollowup()
	{
		return followUp;
	}

	/// <summary>
	/// A building is done, so a builder is free: the kept action runs once.
	/// </summary>
	public static void HandleFollowUp()
	{
		FollowUp todo = followUp;
		BuildingBase building = followUpBuilding;
		followUp = FollowUp.None;
		followUpBuilding = null;

		if (GetInstance() != null)
		{
			instance.SetVisible(false);
		}

		if (todo == FollowUp.Upgrade && building)
		{
			building.SendUpgradeRequest(UpgradeRequireGold);
		}
		else if (todo == FollowUp.Create)
		{
			// Only while the building waiting for confirmation is still there (not cancelled).
			BuildingBase unconfirmed = CityBuildingCtrl.GetSelectedBuilding();
			if (unconfirmed && unconfirmed.IsUnconfirmed)
			{
				CityBuildingCtrl.ConfirmCreateBuilding(null);
			}
		}
	}

	void Awake()
	{
		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(myui.transform.Find("FinishBtn")), OnFinishBtnClicked, null, -1);
		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(myui.transform.Find("CloseBtn")), OnCloseBtnClicked, null, -1);
		myui.SetActive(false);
	}

	public void SetVisible(bool visible)
	{
		myui.SetActive(visible);
		if (!visible)
		{
			target = null;
		}
	}

	/// <summary>
	/// Shows the given upgrading building; its remaining time and price follow each frame.
	/// </summary>
	public void RefreshValue(GameObject building, string type, int level)
	{
		target = building;
		targetType = type;
		targetLevel = level;
		UpdateValue();
	}

	void Update()
	{
		if (target)
		{
			UpdateValue();
		}
	}

	private int GetRemainTime()
	{
		BuildingBase building = target.GetComponent<BuildingBase>();
		return building.UpgradeStartTime + building.UpgradeDuration - TimeManager.GetServerTime();
	}

	private bool IsFree(int remainTime)
	{
		return remainTime < VipInfo.GetFreeBuildTime(VipCtrl.vipLevel);
	}

	private void UpdateValue()
	{
		int remainTime = GetRemainTime();
		// The building has finished by itself; its end runs HandleFollowUp.
		if (remainTime <= 0)
		{
			SetVisible(false);
			return;
		}
		string id = UtilString.GetIdFromTypeLevel(targetType, targetLevel == 0 ? 1 : targetLevel);
		myui.transform.Find("Name").GetComponent<UILabel>().text = string.Format("{0} Lv.{1}", BuildingInfo.GetName(id), targetLevel);
		myui.transform.Find("Time").GetComponent<UILabel>().text = UtilMath.FormatCdTime(remainTime);
		myui.transform.Find("Gold").GetComponent<UILabel>().text = IsFree(remainTime)
			? UtilString.FormatRed("使用vip特权加速！")
			: UtilString.FormatGreen(UtilMath.ConvertBuildTimeToGold(remainTime).ToString());
	}

	/// <summary>
	/// Finishes the shown building as its own finish-now button does (gold check, then the
	/// request); the follow-up waits for the building's end.
	/// </summary>
	private static void OnFinishBtnClicked(object args)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		if (instance == null || !instance.target)
		{
			return;
		}
		int remainTime = instance.GetRemainTime();
		ArrayList finishArgs = new ArrayList { UtilMath.ConvertBuildTimeToGold(remainTime), instance.IsFree(remainTime) };
		BuildingBase building = instance.target.GetComponent<BuildingBase>();
		instance.SetVisible(false);
		building.OnFinishImmediately(true, finishArgs);
	}

	/// <summary>
	/// Closing drops the refused action.
	/// </summary>
	private static void OnCloseBtnClicked(object args)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		followUp = FollowUp.None;
		followUpBuilding = null;
		if (instance != null)
		{
			instance.SetVisible(false);
		}
	}
}
