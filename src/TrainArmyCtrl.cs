/*
 * Static controller for the army training panel of the selected military building. Open takes the
 * selected MilitaryBuilding, runs Init once to instantiate the panel and cache its slot
 * transforms, fills the slots, and starts a 0.25 second timer that runs SlowerUpdate to redraw
 * population, queue and countdown. Local queue edits go through AddNewTrainInfo and
 * MinusSoldierInfo, which change the building's queue and the costPopulation offset right away.
 * Server data arrives through UpdateTrainInfo, which resets that offset and rebuilds each
 * building's queue. canSyncTrainInfo lets press-and-hold item controls stop refresh requests while
 * their edits are still unsent.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;

public class SoldierInfo
{
	public SoldierInfo(string type, int mount)
	{
		sType = type;
		sMount = mount;
	}

	public string sType { get; set;}

	public int sMount { get; set;}
}

public class TrainArmyCtrl : MonoBehaviour
{
	//have fields
	private static Transform rootTr = null;
	private static Transform trainListTr = null;
	private static Transform soldierListTr = null;
	private static Transform timeCountTr = null;
	private static Transform finishBtnTr = null;
	private static Transform populationTr = null;

	/// <summary>
	/// Counts of soldier-type slots (AddSoldierItem0..6) and queue slots (Item0..4) that Init
	/// caches and the update loops walk.
	/// </summary>
	private static int MAX_SOLDIER_NUM = 7;
	public static int MAX_TRAINITEM_NUM = 5;

	//data fields
	public static MilitaryBuilding curbuildLogic = null;
	/// <summary>
	/// Timer handle from TimeManager.RunTimeEvery; -1 means no timer is known.
	/// </summary>
	private static int scheduleId = -1;
	/// <summary>
	/// Population change from local queue edits not yet confirmed by the server, added to the
	/// user's current population in UpdatePopulation.
	/// </summary>
	private static int costPopulation = 0;
	/// <summary>
	/// Seconds left for the whole queue as last computed by UpdateTimeCount (including its +1);
	/// OnFinishBtnClicked prices the instant finish from it.
	/// </summary>
	private static int allLeftTime = 0;

	//all item data
	private static List<Transform> allSoldierItems = new List<Transform>();
	private static List<Transform> allTrainItems = new List<Transform>();
	/// <summary>
	/// Maps a soldier type to its slot in the type list; UpdateTrainUI keeps the first slot seen
	/// for each type.
	/// </summary>
	private static Dictionary<string,Transform> soldierTypeTransformMap = new Dictionary<string, Transform>();
	
	public static Transform GetTrBySoldierType(string type)
	{
		// The Dictionary indexer throws KeyNotFoundException for a type that UpdateTrainUI has not
		// mapped.
		return soldierTypeTransformMap[type];
	}

	public static float CLICK_INTERVAL = 0.1f;
	public static float START_CONTINUOUS_CLICK_DELAY = 0.4f;

	private static bool canSyncTrainInfo = true;

	/// <summary>
	/// Scroll camera position saved by Init and restored by each Open.
	/// </summary>
	private static Vector3 curpos = new Vector3(0,0,0);
	public static void SetCanSyncTrainInfo(bool can) { canSyncTrainInfo = can;}
	public static void AddCostPopulation(int delta) { costPopulation += delta; }
	public static void MinusCostPopulation(int delta) { costPopulation -= delta; }
	public static int GetCostPopulation() { return costPopulation; }

	/// <summary>
	/// Example: queuing 3 soldiers whose level 1 unit costs 2 population adds 6 to costPopulation;
	/// population is always read for level 1, whatever the unit's level.
	/// </summary>
	public static void AddNewTrainInfo(SoldierInfo item)
	{
		if(curbuildLogic)
		{
			curbuildLogic.AddNewTrainInfo(item);

			string unitId = UtilString.GetIdFromTypeLevel(item.sType, 1);
			AddCostPopulation(item.sMount * ArmyNatureInfo.GetPopulation(unitId));
			
			// Redraws at once instead of waiting for the next timer tick.
			SlowerUpdate(null);
		}
		else
		{
			UtilLog.LogWarning("curBuldLogic is null!!");
		}
	}

	public static void MinusSoldierInfo(SoldierInfo item)
	{
		if(curbuildLogic)
		{
			curbuildLogic.MinusSoldierInfo(item);
			
			string unitId = UtilString.GetIdFromTypeLevel (item.sType, 1);
			MinusCostPopulation(item.sMount * ArmyNatureInfo.GetPopulation(unitId));
			SlowerUpdate(null);
		}
		else
		{
			UtilLog.LogWarning("curBuldLogic is null!!");
		}
	}

	//user operations
	//opend from outside, need to sync server host immediately
	public static void UpdateTrainInfo(System.Object json)
	{
		// Server data replaces the local population offset.
		costPopulation = 0;
		List<System.Object> obj = (List<System.Object>)json;
		Dictionary<string, System.Object> objDic = (Dictionary<string, System.Object>)obj [0] ;
		
		System.Object soldierupo = objDic["soldier_amount_map"];
		
		UserData.Instance.InitUnlockSoldierMap(objDic["soldier_level_map"]);
		UserData.Instance.InitArmyMap(soldierupo);
		
		Dictionary<string,System.Object> buildJson = (Dictionary<string,System.Object>)objDic["queue"];
		foreach(KeyValuePair<string, System.Object> item in buildJson){
			string key = item.Key;
			// Each queue key must name an existing MilitaryBuilding; the cast throws otherwise.
			MilitaryBuilding msb = (MilitaryBuilding)CityBuildingCtrl.Instance.GetBuildingByKey (key);
			msb.InitTrainData(item.Value);
			
		}
		ArmyResearchCtrl.RefreshResearchStatus();
		
		Dictionary<string, System.Object> zone = (Dictionary<string, System.Object>)objDic["soldier_zone"];
		Dictionary<string, System.Object> fightSoldier = (Dictionary<string, System.Object>)objDic["soldier_fight_info"];
		//更新集合点部队信息
		MassPointCtrl.UpdateMassPoints(zone);
		
		//检查征兵是否有更新:如果战斗小队里的军队数量发生变化，则更新
		MassPointCtrl.CheckUpdateSoldier(fightSoldier);
		
		if(BaseMissionGuide.Instance != null)
		{
			BaseMissionGuide.Instance.OnNewSoldierTrained();
		}
	}

	public static bool IsOpened()
	{ return rootTr && rootTr.gameObject.activeSelf; }

    public static void Open()
    {
		MainInfo.JustUnActive();
		BuildingMenu.Hide();
		curbuildLogic = (MilitaryBuilding)CityBuildingCtrl.Instance.SelectedBuilding;
		if(!rootTr)
			Init();

		UpdateTrainUI();
		rootTr.gameObject.SetActive (true);
		scheduleId = TimeManager.RunTimeEvery(0.25f, SlowerUpdate, null);
		// Restores the scroll camera to the position saved in Init and removes any NGUI
		// SpringPosition on it, so a leftover spring animation does not move it off that position.
		rootTr.Find("SoldierList/ScrollViewCamera").localPosition = curpos;
		if(rootTr.Find("SoldierList/ScrollViewCamera").gameObject.GetComponent<SpringPosition>())
			UnityEngine.MonoBehaviour.Destroy(rootTr.Find("SoldierList/ScrollViewCamera").gameObject.GetComponent<SpringPosition>());
    }

	/// <summary>
	/// Unlike CloseOnly, also brings back the main info and building menu that Open hid.
	/// </summary>
	public static void Close()
	{
		CloseOnly();
		MainInfo.JustActive();
		BuildingMenu.Show();
	}

	public static void CloseOnly()
	{
		if(!rootTr)
			return;
		
		rootTr.gameObject.SetActive (false);
		if(scheduleId != -1)
			TimeManager.RemoveSchedule(scheduleId);
		
		AudioManager.PlaySecondLevelBtnAudio();
	}

	/// <summary>
	/// Full teardown: destroys the panel and resets every field, so the next Open runs Init again.
	/// </summary>
	public static void Clear()
	{
		trainListTr = null;
		soldierListTr = null;
		timeCountTr = null;
		finishBtnTr = null;
		populationTr = null;
		curbuildLogic = null;
		if(scheduleId != -1)
			TimeManager.RemoveSchedule(scheduleId);
		scheduleId = -1;
		costPopulation = 0;
		allSoldierItems.Clear();
		allTrainItems.Clear();
		soldierTypeTransformMap.Clear();
		canSyncTrainInfo = true;
		UIManager.DestoryUI(rootTr);
		rootTr = null;
	}

	//when gui panel had shown and site operations need call it
	public static void RefreshArmyTrainInfo()
	{
		if(canSyncTrainInfo)
			TcpRpc.Call(1015, null);
	}

	/* private interfaces below */
	private static void UpdateTrainUI()
	{
		if(curbuildLogic == null)
		{ return; }

		List<string> listIds = SoldierBuildInfo.GetSoldierIds(curbuildLogic.Type);

		Transform item = null;
		string type = string.Empty;
		for(int i = 0; i < MAX_SOLDIER_NUM; ++i)
		{
			item = allSoldierItems[i];
			if(i < listIds.Count)
			{
				item.gameObject.SetActive(true);
				type = listIds[i];
				DoTrainItem itemCtrl = item.gameObject.GetComponent<DoTrainItem>();
				itemCtrl.UpdateUI(type, curbuildLogic.Uid);
				if(!soldierTypeTransformMap.ContainsKey(type))
					soldierTypeTransformMap.Add(type, item);
			}
			else
			{
				item.gameObject.SetActive(false);
			}
		}
		UpdatePopulation();
		UpdateTrainList();

        rootTr.Find("Title/Name").GetComponent<UILabel>().text = BuildingInfo.GetName(curbuildLogic.Id);
        rootTr.Find("Title/Level").GetComponent<UILabel>().text = curbuildLogic.Level.ToString();
	}
	
	//allocate all fields
	private static void Init()
	{
		string trainArmyPanelPath = "UI/Panels/TrainPanel";
		string ownerName = "TrainPanel";

		rootTr = UIManager.InstantiateToParent(trainArmyPanelPath, "/UIRoot/Camera/Stretch/StretchPanel", ownerName);

		populationTr = UIManager.GetUITransform(UITrainArmyCtrl.PATH_POPULATION_HINT);
		timeCountTr = UIManager.GetUITransform(UITrainArmyCtrl.PATH_TIME_COUNT);
		trainListTr = UIManager.GetUITransform(UITrainArmyCtrl.PATH_TRAIN_LIST);
		finishBtnTr = UIManager.GetUITransform(UITrainArmyCtrl.PATH_FINISH_TRAIN_BTN);
		soldierListTr = UIManager.GetUITransform(UITrainArmyCtrl.PATH_SOLDIER_LIST);
		curpos = rootTr.Find("SoldierList/ScrollViewCamera").localPosition;
		rootTr.Find("SoldierList/ScrollViewCamera").gameObject.GetComponent<UIViewport>().sourceCamera = GameObject.Find("Camera").camera;

		for(int i = 0; i < MAX_SOLDIER_NUM; ++i)
		{
			Transform item = soldierListTr.Find(string.Format("AddSoldierItem{0}", i));
			allSoldierItems.Add(item);
		}

		for(int i = 0; i < MAX_TRAINITEM_NUM; ++i)
		{
			Transform item = trainListTr.Find(string.Format("Item{0}", i));
			allTrainItems.Add(item);
		}
	}

	/// <summary>
	/// Example: costPopulation 10, current 40 and max 100 shows "50/100" and a bar at 0.5.
	/// </summary>
	private static void UpdatePopulation()
	{
		UILabel numLabel = populationTr.Find("Num").GetComponent<UILabel>();
		UIProgressBar progressBar = populationTr.Find("ProgressBar").GetComponent<UIProgressBar>();

		int curPopulation = costPopulation + UserData.Instance.GetCurPopulation();
		int maxPopulation = UserData.Instance.GetMaxPopulation();
		numLabel.text = string.Format("{0}/{1}", curPopulation, maxPopulation);
		progressBar.value = (1.0f * curPopulation / maxPopulation);
	}

	private static void UpdateTimeCount()
	{
		if(curbuildLogic == null)
		{ return; }

		UILabel timeLabel = timeCountTr.Find("Mark").GetComponent<UILabel>();
		UIProgressBar progressBar = timeCountTr.Find("ProgressBar").GetComponent<UIProgressBar>();

		UILabel goldLabel = finishBtnTr.parent.Find("Num").GetComponent<UILabel>();

		int maxAllTime = curbuildLogic.GetTrainCostTime();
		if(maxAllTime >= 0)
		{
			// The +1 keeps the countdown showing a value in its last second. Example: start 1000,
			// total 60 and server time 1030 gives 31, and a negative result means the queue has
			// finished.
			allLeftTime = curbuildLogic.trainStartTime + maxAllTime - TimeManager.GetServerTime() + 1;
			timeLabel.text = (allLeftTime) < 0 ? "没有训练任务" : string.Format("训练倒计时: {0}", UtilMath.FormatColourCdTime(allLeftTime, "[00FF00]"));

			int singleTime = curbuildLogic.GetFirstCostTime();
			// Example: a first item of 20 seconds at time 1010 leaves 11, so the bar is 1 - 11/20
			// = 0.45; at 1030 it leaves -9, so the bar is full.
			int leftedTime = curbuildLogic.trainStartTime + singleTime - TimeManager.GetServerTime() + 1;
			if(allLeftTime < 0)
				progressBar.value = 0.0f;
			else
				progressBar.value = 1.0f - (leftedTime >= 0 ? leftedTime / (singleTime * 1.0f) : 0);

			goldLabel.text = (allLeftTime < 0) ? "0" : UtilMath.ConvertTrainArmyTimeToGold(allLeftTime).ToString();
			BoxCollider finishBtnCollider = finishBtnTr.GetComponent<BoxCollider>();
			// The finish button takes clicks only while the queue still has time left.
			finishBtnCollider.enabled = (allLeftTime >= 0);

			// The first item has finished, so server data is requested to move the queue on.
			if(leftedTime < 0 && singleTime > 0)	//一个训练完成刷新同步界面
			{
				RefreshArmyTrainInfo();
			}
		}
	}

	private static void UpdateTrainList()
	{
		if(curbuildLogic == null)
		{ return; }
		
		//列表显示
		for(int i = 0; i < MAX_TRAINITEM_NUM; ++i)
		{
			Transform item = allTrainItems[i];
			UnDoTrainItem itemCtrl = item.GetComponent<UnDoTrainItem>();
			if(i < curbuildLogic.trainList.Count)
			{
				SoldierInfo data = curbuildLogic.GetAtIndexInTrainList(i);
				string type = data.sType;
				int mount = data.sMount;
				itemCtrl.UpdateUI(type, mount, curbuildLogic.Uid);
			}
			else
			{
				itemCtrl.HideIcon();
			}
		}
	}

	/* private event callbacks below */
	//time schedule
	private static void SlowerUpdate(System.Object args)
	{
		UpdatePopulation();
		UpdateTrainList();
		UpdateTimeCount();
	}

	public static void OnCloseBtnClicked(UIEventSender evt)
	{
		UtilLog.LogWarning ("OnCloseBtnClicked");
		Close();
	}

	public static void OnFinishBtnClicked(UIEventSender evt)
	{
		UtilLog.LogWarning("OnFinishBtnClicked");
		UILabel goldLabel = finishBtnTr.parent.Find("Num").GetComponent<UILabel>();
		int goldNum = UtilMath.ConvertTrainArmyTimeToGold(allLeftTime);
		
		// Subtracts the +1 added in UpdateTimeCount before comparing with the VIP free training
		// time; a free finish skips the gold check.
		bool vipFreeAccel = (allLeftTime - 1) < VipInfo.GetFreeTrainTime(VipCtrl.vipLevel);
		if(!vipFreeAccel && goldNum > UserData.Instance.Gold)
		{
			OnLessGold();
			return;
		}
		
		string contentText = (vipFreeAccel ? UtilString.FormatRed("使用vip特权加速！") : string.Format("确定花费{0}军费立即完成训练吗？", UtilString.FormatRed(goldNum.ToString())));
		// The building uid is passed through the dialog to OnFinishNow.
		AlertDialog.ShowDialog(OnFinishNow, new ArrayList{curbuildLogic.Uid}, "提示", 
		                       contentText, new string[] {"确定", "取消"}, AlertDialog.Style.Pay);	
	}

	private static void OnLessGold()
	{
		AlertDialog.ShowDialog(null, null, "提示", string.Format("您的军费不够！"), new string[] {"确定"}, AlertDialog.Style.UnEnough);
	}

	public static void OnFinishNow(bool isSure, System.Object args)
	{
		ArrayList argList = (ArrayList)args;
		if(isSure)
		{
			// Sends the building uid from the dialog arguments only when the player confirms.
			List<System.Object> parameters = new List<System.Object>{(string)argList[0]};
			TcpRpc.Call(1014, parameters);
		}
	}
}
