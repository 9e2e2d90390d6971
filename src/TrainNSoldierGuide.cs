using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mission guide for "train N soldiers of one type": select a building that trains the type, open
/// its training panel, then point at the soldier's item until N of them are in the queue.
/// </summary>
public class TrainNSoldierGuide : BaseMissionGuide
{
	/// <summary>
	/// Values advance by step++, so the order is the order of the guide.
	/// </summary>
	private enum Step : byte
	{
		Invalid,
		SelectBuilding,
		ClickTrainButton,
		AddSoldier,
	}

	private string soldierType = string.Empty;
	private string buildingType = string.Empty;
	private int amount;
	private int queuedAmount;
	private BuildingBase missionBuilding;
	private Step step = Step.Invalid;

	public TrainNSoldierGuide(string missionId, BaseMissionGuide parent, bool isDaily)
		: base(missionId, parent, isDaily)
	{}

	protected override void Init()
	{
		base.Init();

		soldierType = IsDaily ? ChallengeTaskInfo.GetSoldierType(MissionId) : MissionInfo.GetSoldierType(MissionId);
		amount = IsDaily ? ChallengeTaskInfo.GetSoldierRequireAmount(MissionId) : MissionInfo.GetSoldierRequireAmount(MissionId);
		buildingType = SoldierBuildInfo.GetBuildType(soldierType);
		queuedAmount = 0;

		// The first building of the type that is not upgrading trains the soldiers.
		List<BuildingBase> buildings = CityBuildingCtrl.Instance.GetFunctionalBuildingByType(buildingType);
		if (buildings.Count == 0)
		{
			Stop();
			return;
		}
		missionBuilding = buildings[0];

		step = Step.SelectBuilding;
		Execute();
	}

	public override void Execute()
	{
		switch (step)
		{
			case Step.SelectBuilding:
				ExecSelectBuilding();
				break;
			case Step.ClickTrainButton:
				ExecClickTrainButton();
				break;
			case Step.AddSoldier:
				FindSoldierItem(null);
				break;
			default:
				Finish();
				break;
		}
	}

	private void ExecSelectBuilding()
	{
		if (missionBuilding == CityBuildingCtrl.Instance.SelectedBuilding)
		{
			step = Step.ClickTrainButton;
			Execute();
			return;
		}

		GuideUtil.PutGuideOnBuilding(missionBuilding.Hud3D.position);
		WaitingTransformToBeClicked = missionBuilding.transform;
	}

	private void ExecClickTrainButton()
	{
		Transform trainButton = BuildingMenu.GetTrainButton(buildingType);
		GuideUtil.PutGuideOnUi(trainButton);
		WaitingTransformToBeClicked = trainButton;
	}

	public override void OnBuildingSelected(Transform transform)
	{
		if (missionBuilding.transform != transform)
		{
			Stop();
			return;
		}

		step = Step.ClickTrainButton;
		Execute();
	}

	public override void OnUiButtonClicked(Transform transform)
	{
		if (!IsUiClickValid(transform))
		{
			return;
		}

		step++;
		Execute();
	}

	public override void OnNewSoldierAddToQueue(SoldierInfo item)
	{
		if (item.sType != soldierType)
		{
			return;
		}

		queuedAmount += item.sMount;
		if (queuedAmount >= amount)
		{
			Finish();
		}
	}

	public override void OnNewSoldierDeleteFromQueue(SoldierInfo item)
	{
		if (item.sType == soldierType)
		{
			queuedAmount -= item.sMount;
		}
	}

	/// <summary>
	/// No room for more soldiers, so the guide cannot be followed to its end.
	/// </summary>
	public override void OnLessPopulation(string item)
	{
		Stop();
	}

	/// <summary>
	/// The soldier's item in the open training panel; its presses (DoTrainItem) are let through
	/// while it is the transform the guide waits for.
	/// </summary>
	private void FindSoldierItem(object param)
	{
		WaitingTransformToBeClicked = null;
		if (TrainArmyCtrl.IsOpened())
		{
			WaitingTransformToBeClicked = TrainArmyCtrl.GetTrBySoldierType(soldierType);
		}

		if (!WaitingTransformToBeClicked)
		{
			if (IsForceGuide())
			{
				TimeManager.RunAfterFrame(10, new ScheduleCallback(FindSoldierItem), param);
			}
			else
			{
				Stop();
			}
			return;
		}

		GuideUtil.PutGuideOnUi(WaitingTransformToBeClicked);
	}
}
