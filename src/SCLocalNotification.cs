/*
 * Schedules and cancels local notifications through AndroidPlugin. Each reminder turns a delay or
 * a clock time into an absolute DateTime. Register then turns that back into a delay in seconds
 * for the plugin. OnLogout cancels all of them when given true and schedules the whole set when
 * given false. Pushes from here all use ANDROID_PUSH_ID, which is also the one ID
 * UnregisterAllLocal cancels.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SCLocalNotification
{
	const string TITLE = "星际3 重返地球";
    const string ANDROID_PUSH_ID = "100";
	
	public static void Register(string id, string title, string msg, DateTime time, string extraData)
	{
		// The id is parsed with Convert.ToInt32, which throws a FormatException for a non-numeric
		// string.
		int seconds = UtilTime.DeltaSeconds(time,DateTime.Now);
        AndroidPlugin.CallSendNotice(seconds,msg,title,Convert.ToInt32(id),extraData);
	}
	
	public static void Unregister(string id) 
	{
        AndroidPlugin.CallCancelNotice(id);
	}
	public static void Push(string title, string msg, DateTime time)
	{
		Register(ANDROID_PUSH_ID, title, msg, time, string.Empty);
	}
	
	//在time多少秒后推送
	private static void PushAfterSeconds(int afterSeconds,string msg)
	{
		// A zero or negative delay schedules nothing.
		if(afterSeconds <= 0)
		{
			return;
		}
		DateTime time = DateTime.Now.AddSeconds(afterSeconds);
		Push(TITLE,msg,time);
	}
	public static void PushComeBack()
	{
		string body = "指挥官，您已经有一段时间没有管理过您的基地了，快回来看看吧。";
		// 1*24*60*60 = 86400 seconds, so the reminder comes one day from now.
		int time = 1*24*60*60;
		SCLocalNotification.PushAfterSeconds(time,body);
	}
	public static void PushAlertOnline()
	{
		int now= UtilTime.GetTimeStamp();
		int next = UtilTime.GetTimeOfDay(10,0,0);
		
		DateTime date = UtilTime.GetNextDateTime(10,0,0);
		// When the current timestamp is at or before the 10:00:00 value from GetTimeOfDay, the
		// date from GetNextDateTime is moved 86400 seconds later.
		if(now <= next)
		{
			date = date.AddSeconds(24*60*60);
		}
		SCLocalNotification.Push(TITLE,"指挥官，贴心小秘提醒您，今天的星际活动您还没有参加！",date);
	}
	private static void PushFinishTrainSoldier()
	{
        if (CityBuildingCtrl.Instance == null)
        {
            return;
        }
		List<BuildingBase> listMilitary = CityBuildingCtrl.GetCustCategoryBuiidingIds(BuildingCategory.Military);
		if(listMilitary == null || listMilitary.Count <=0 )
		{
			return;
		}
		foreach(BuildingBase military in listMilitary)
		{
			MilitaryBuilding trainBuilding = military as MilitaryBuilding;
			int seconds = trainBuilding.GetTrainCostTime();
			// Only the first military building with a positive training time gets a notification,
			// because the loop breaks after it.
			if(seconds > 0)
			{
				PushAfterSeconds(seconds,"您的部队已经准备好战斗了！");
				break;
			}
		}
	}
	private static void PushFinishBuild()
	{
        if (CityBuildingCtrl.Instance == null)
        {
            return;
        }
		List<BuildingBase> buildingList = CityBuildingCtrl.Instance.GetUpgradingBuildings();
		if(buildingList.Count <= 0)
		{
			return;
		}
		foreach(BuildingBase building in buildingList)
		{
			// Remaining time is the upgrade end minus server time; for example, a start of 1000
			// and a duration of 600 at server time 1500 leave 100 seconds. Only the first building
			// with more than 1 second left is scheduled.
			int seconds = building.UpgradeStartTime + building.UpgradeDuration - TimeManager.GetServerTime();
			if(seconds > 1)
			{
				string name = BuildingInfo.GetName(building.Id);
				// A building below level 1 gets the first verb and any other building gets the
				// second.
				string categray = building.Level < 1? "建造" : "升级";
				PushAfterSeconds(seconds, name + "已经" + categray + "完毕");
				break;
			}
		}
	}
	private static void PushFinishResearch()
	{
        if (CityBuildingCtrl.Instance == null)
        {
            return;
        }
		BuildingBase researcher = CityBuildingCtrl.Instance.FusionResearcher;
		if(researcher == null)
		{
			return;
		}
		int seconds = researcher.ResearchStartTime + researcher.ResearchDuration - TimeManager.GetServerTime();
		if(seconds <= 0)
		{
			return;
		}
		// The research target's name is looked up at level 1.
		string id = UtilString.GetIdFromTypeLevel(researcher.ResearchTarget,1);
		string name = ArmyNatureInfo.GetName(id);
		PushAfterSeconds(seconds,name + "已经研究完毕");
	}
	private static void PushAlertProtectTime()
	{
        if (UserData.Instance == null)
        {
            return;
        }
		int seconds = UserData.Instance.Protecttime - TimeManager.GetServerTime();
		// The alert fires 300 seconds before the shield ends; with 900 seconds left it is set for
		// 600 seconds. With exactly 300 left the delay is 0 and PushAfterSeconds skips it.
		if(seconds >= 5*60)
		{
			PushAfterSeconds(seconds - 5*60,"指挥官，基地的护盾还有5分钟就要失效了！");
		}
	}	
	
	public static void UnregisterAllLocal()
	{
        Unregister(ANDROID_PUSH_ID);
	}
	
	public static void RegisterAllLocal()
	{
		PushComeBack();
		PushAlertOnline();
		PushFinishTrainSoldier();
		PushFinishBuild();
		PushFinishResearch();
		PushAlertProtectTime();
	}
	public static void OnLogout(bool bOut)
	{
		if(bOut)
		{
			SCLocalNotification.UnregisterAllLocal();
		}
		else
		{
			SCLocalNotification.RegisterAllLocal();
		}
	}
}
