/*
 * Drives a building's research countdown. While it is researching and not upgrading, CustomUpdate
 * derives the seconds left from ResearchStartTime and ResearchDuration, shows them on the building
 * and on the research window's current item, and sends one RPC with Uid once time is up.
 * BeginResearch re-arms that check and DoneResearch hides the countdown; both refresh the menu
 * only for the selected building while the research window is closed.
 */
using UnityEngine;
using System.Collections.Generic;

public class NormalBuilding : BuildingBase 
{
	private bool isClientDetermineResearching = true;	// 客户端判断研究是否结束
	protected override void CustomUpdate()
	{
		base.CustomUpdate();
		
		if(State == BuildingState.Upgrading)
		{
			return;
		}
		
		if (State != BuildingState.Researching || !isClientDetermineResearching)
		{
			return;
		}

		int researchCountDown = ResearchStartTime + ResearchDuration - TimeManager.GetServerTime();
		string formatedTime = UtilMath.FormatCdTime(researchCountDown);
		if (ArmyResearchCtrl.Instance && ArmyResearchCtrl.Instance.CurrentProcessingItem)
		{
			ArmyResearchCtrl.Instance.CurrentProcessingItem.RemainDuration.text = formatedTime;
			ArmyResearchCtrl.Instance.CurrentProcessingItem.ProgressBar.value = (ResearchDuration - researchCountDown) / (ResearchDuration * 1.0f);
		}
		countDownLabel.text = formatedTime;
		countDownSlider.value = (ResearchDuration - researchCountDown) / (ResearchDuration * 1.0f);
		// Waiting continues through 0, so the RPC goes a second after the due time, e.g. duration
		// 100 started at 500 fires at 601; clearing the flag then stops repeat calls.
		if (researchCountDown > -1)
		{
			return;
		}
		
		// 确定研究已经完成
		List<object> param = new List<object>(){Uid};
		TcpRpc.Call(1016, param);

		isClientDetermineResearching = false;
	}
	
	public void BeginResearch()
	{
		isClientDetermineResearching = true;
		
		if (ArmyResearchCtrl.Instance)
		{
			ArmyResearchCtrl.Instance.BeginResearch(ResearchTarget);
		}
		
		if (this == CityBuildingCtrl.Instance.SelectedBuilding && (!ArmyResearchCtrl.Instance || !ArmyResearchCtrl.Instance.IsWindowOpening))
		{		
			BuildingMenu.Refresh();
		}

		CountDown.gameObject.SetActive (true);
	}
	
	public void DoneResearch()
	{
		if (ArmyResearchCtrl.Instance != null)
		{
			ArmyResearchCtrl.Instance.DoneResearch();
		}
		
		if (this == CityBuildingCtrl.Instance.SelectedBuilding && (!ArmyResearchCtrl.Instance || !ArmyResearchCtrl.Instance.IsWindowOpening))
		{
			BuildingMenu.Refresh();
		}
 		
		CountDown.gameObject.SetActive (false);
	}
}
