/*
 * Keeps a military building's training queue. InitTrainData rebuilds trainList from server data,
 * charges population and schedules UpdateTimeCount every 0.5 s. AddNewTrainInfo and
 * MinusSoldierInfo change counts per soldier type and notify BaseMissionGuide. UpdateTimeCount
 * times only the first unit from trainStartTime and ArmyNatureInfo, draws it on CountDown and asks
 * TrainArmyCtrl to refresh once it is due.
 */
using UnityEngine;
using System.Collections.Generic;

public class MilitaryBuilding : BuildingBase
{
	public int trainStartTime;
	public List<SoldierInfo> trainList = new List<SoldierInfo>();

	/// <summary>
	/// Handle of the 0.5 s refresh; -1 means none, and InitTrainData removes the old one before
	/// scheduling so refreshes never stack.
	/// </summary>
	private int scheId = -1;
	
	public SoldierInfo GetAtIndexInTrainList(int idx)
	{
		if(idx >= trainList.Count){
			UtilLog.LogError("index is outof range!!!");
			return null;
		}
		else
		{
			return trainList[idx];
		}
	}
	
	public void InitTrainData(System.Object trainData)
	{
		// 重新清一遍trainList
		if(trainList.Count > 0)
		{
			trainList.Clear();
		}

		// 从object解析出来
		Dictionary<string, System.Object> trainInfo = (Dictionary<string, System.Object>)trainData;
		// trainData holds train_list, a list of [type, count] pairs, and train_start_tm.
		List<System.Object> trainInfoList =(List<System.Object>)trainInfo["train_list"];
		foreach(System.Object trainItem in trainInfoList)
		{
			List<System.Object> trainString =(List<System.Object>)trainItem;
			string sType = (string)trainString[0];
			// Numbers arrive boxed as long, so they are unboxed as long before narrowing to int.
			int sMount = (int)(long)trainString[1];
			
			#region 计算已训练士兵数量
			// 得到士兵类型、数量
			string sIdInLevel = UtilString.GetIdFromTypeLevel(sType, 1);
			// 计算训练数量
			TrainArmyCtrl.AddCostPopulation(sMount * ArmyNatureInfo.GetPopulation(sIdInLevel));
			#endregion
			// Population above is charged per level-1 unit, e.g. 5 soldiers of population 2 add
			// 10, while train time later uses the player's current level. Entries are appended
			// without merging.
			trainList.Add(new SoldierInfo(sType, sMount));
		}
		
		trainStartTime = (int)(long)trainInfo["train_start_tm"];


		if(scheId != -1)
		{
			TimeManager.RemoveSchedule(scheId);
		}
		scheId = TimeManager.RunTimeEvery(0.5f, UpdateTimeCount, null);
	}
	
	public int GetTrainStartTime()
	{
		return trainStartTime;
	}
	
	/// <summary>
	/// Sums count times per-unit train time at the player's level, e.g. 3 units of 20 s and 2 of 30
	/// s give 120.
	/// </summary>
	public int GetTrainCostTime()
	{
		int totalCostTime = 0;

		foreach(SoldierInfo sItem in trainList)
		{
			string sType = sItem.sType;
			int sLevel = UserData.Instance.GetSoldierLevel(sType);
			int sMount = sItem.sMount;
			string sIdInLevel = UtilString.GetIdFromTypeLevel(sType, sLevel);
			totalCostTime += sMount * ArmyNatureInfo.GetTrainTime(sIdInLevel);
		}

		// 当前队列总耗时
		return totalCostTime;
	}
	
	public int GetFirstCostTime()
	{
		if(trainList.Count > 0)
		{
			string sType = trainList[0].sType;
			int sLevel = UserData.Instance.GetSoldierLevel(sType);
			// 当前士兵耗时
			string sIdInLevel = UtilString.GetIdFromTypeLevel(sType, sLevel);
			return ArmyNatureInfo.GetTrainTime(sIdInLevel);
		}
		else
		{
			return 0;
		}
	}
	
	public bool isTrainListFull()
	{
		return trainList.Count >=TrainArmyCtrl.MAX_TRAINITEM_NUM;
	}
	
	public void AddNewTrainInfo(SoldierInfo item)
	{
		// Only an empty queue restarts the clock at the server time; a running queue keeps its
		// start.
		if(trainList.Count <= 0)
		{
			trainStartTime = TimeManager.GetServerTime();
		}
		
		// A matching type adds to the existing entry and returns; the guide is notified in both
		// paths.
		foreach(SoldierInfo sInfo in trainList)
		{
			if(item.sType == sInfo.sType)
			{
				sInfo.sMount += item.sMount;
				
				if(BaseMissionGuide.Instance != null)
				{
					BaseMissionGuide.Instance.OnNewSoldierAddToQueue(item);
				}
				return;
			}
		}
		
		trainList.Add(item);
		
		if(BaseMissionGuide.Instance != null)
		{
			BaseMissionGuide.Instance.OnNewSoldierAddToQueue(item);
		}
	}
	
	public void MinusSoldierInfo(SoldierInfo item)
	{
		foreach(SoldierInfo sInfo in trainList)
		{
			if(item.sType == sInfo.sType)
			{
				// An entry already at zero ends the method; otherwise the count is reduced and the
				// loop goes on over later entries.
				if(sInfo.sMount == 0)
				{
					return;
				}
				
				sInfo.sMount -= item.sMount;
					
				
				if(BaseMissionGuide.Instance != null)
				{
					BaseMissionGuide.Instance.OnNewSoldierDeleteFromQueue(item);
				}
				
			}
		}
	}

	// 统计队列中，训练中的士兵数量
	public int GetTrainingSoldierAmount(string soldierType)
	{
		foreach(SoldierInfo sInfo in trainList)
		{
			if(soldierType == sInfo.sType)
			{
				return sInfo.sMount;
			}
		}
		return 0;
	}
	
	void UpdateTimeCount(System.Object args)
	{
		if(State == BuildingState.Upgrading)
		{
			return;
		}

		if(CountDown == null)
		{
			return;
		}
		UILabel Label = CountDown.Find ("Label").GetComponent<UILabel>();
		UIProgressBar ProgressBar = CountDown.Find ("ProgressBar").GetComponent<UIProgressBar>();
		
		int totalTimeCost = GetTrainCostTime();

		if(totalTimeCost >= 0)
		{
			// 只在训练情况下刷新，并么有训练也显示为0，这样第一个士兵训练完成时不会闪现，且刷新不可靠
			int cdTimeRemaining = trainStartTime + totalTimeCost - TimeManager.GetServerTime() + 1;
			CountDown.gameObject.SetActive(cdTimeRemaining > 0);
			// 修改倒计时，只有当前士兵ETA
			int itemTimeCost = GetFirstCostTime();
			// E.g. start 1000, unit 20 s, now 1010 gives 11 s left and progress 1 − 11/20 = 0.45;
			// a negative remainder shows a full bar.
			int itemTimeRemaining = trainStartTime + itemTimeCost - TimeManager.GetServerTime() + 1;
			Label.text = UtilMath.FormatCdTime(itemTimeRemaining);
			ProgressBar.value = 1f - (itemTimeRemaining >= 0 ? itemTimeRemaining/(itemTimeCost * 1.0f) : 0);
			
			// itemTimeCost > 0 keeps an empty queue from triggering refreshes.
			if(itemTimeRemaining < 0 && itemTimeCost > 0)
			{
				TrainArmyCtrl.RefreshArmyTrainInfo();
			}
		}
	}
	
	public override void Select()
	{
		base.Select();
		
		// 通知需要显示让兵聚集点
		MassPointCtrl.ShowMassPointOfBuilding(this);
	}
	
	public override void Deselect()
	{
		base.Deselect();
		
		MassPointCtrl.HideMassPoint();
	}

	public bool IsInTraining()
	{
		return trainList.Count > 0;
	}
}
