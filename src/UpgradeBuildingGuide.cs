using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mission guide for "upgrade a building of one type to level N": select the building, open its
/// info panel, press upgrade, then wait for the upgrade to begin. With no building of the type yet,
/// a child guide builds one first.
/// </summary>
public class UpgradeBuildingGuide : BaseMissionGuide
{
	/// <summary>
	/// Values advance by step++, so the order is the order of the guide.
	/// </summary>
	private enum Step : byte
	{
		Invalid,
		SelectBuilding,
		ClickInfo,
		ClickUpgrade,
		WaitForUpgrade,
	}

	private string buildingType = string.Empty;
	private int requireLevel;
	private BuildingBase missionBuilding;
	private Step step = Step.Invalid;

	public UpgradeBuildingGuide(string missionId, BaseMissionGuide parent, bool isDaily)
		: base(missionId, parent, isDaily)
	{}

	protected override void Init()
	{
		base.Init();

		buildingType = IsDaily ? ChallengeTaskInfo.GetBuildingType(MissionId) : MissionInfo.GetBuildingType(MissionId);
		requireLevel = IsDaily ? ChallengeTaskInfo.GetBuildRequireLevel(MissionId) : MissionInfo.GetBuildRequireLevel(MissionId);

		BuildingBase top = CityBuildingCtrl.Instance.GetTopLevelBuildingByType(buildingType);
		if (top == null)
		{
			new CreateBuildingGuide(MissionId, this, false).Start();
			return;
		}
		if (top.Level >= requireLevel)
		{
			Finish();
			return;
		}

		// The highest building of the type that is not already upgrading; when every one is
		// upgrading there is nothing to press.
		missionBuilding = null;
		List<BuildingBase> buildings = CityBuildingCtrl.Instance.GetFunctionalBuildingByType(buildingType);
		foreach (BuildingBase building in buildings)
		{
			if (missionBuilding == null || building.Level > missionBuilding.Level)
			{
				missionBuilding = building;
			}
		}
		if (missionBuilding == null)
		{
			Stop();
			return;
		}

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
			case Step.ClickInfo:
				ExecClickInfo();
				break;
			case Step.ClickUpgrade:
				FindWaitingTransformToBeClicked("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/UpgradeBtn");
				break;
			case Step.WaitForUpgrade:
				// Nothing to tap while the request goes out; OnBuildingBeginUpgrade finishes.
				WaitingTransformToBeClicked = null;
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
			step = Step.ClickInfo;
			Execute();
			return;
		}

		GuideUtil.PutGuideOnBuilding(missionBuilding.Hud3D.position);
		WaitingTransformToBeClicked = missionBuilding.transform;
	}

	private void ExecClickInfo()
	{
		// BuildingMenu.UpgradeButton is the info button, which opens the panel with the upgrade
		// button.
		GuideUtil.PutGuideOnUi(BuildingMenu.UpgradeButton);
		WaitingTransformToBeClicked = BuildingMenu.UpgradeButton;
	}

	public override void OnBuildingSelected(Transform transform)
	{
		if (missionBuilding.transform != transform)
		{
			Stop();
			return;
		}

		step = Step.ClickInfo;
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

	public override void OnBuildingBeginUpgrade(Transform transform)
	{
		if (missionBuilding != null && missionBuilding.transform == transform)
		{
			Finish();
		}
	}

	private void FindWaitingTransformToBeClicked(object param)
	{
		WaitingTransformToBeClicked = null;
		string path = param.ToString();
		WaitingTransformToBeClicked = UIManager.GetUITransformForAnyRoot(path);

		// The panel may not be up yet: forced guides look again every 10 frames, others stop.
		if (!WaitingTransformToBeClicked)
		{
			if (IsForceGuide())
			{
				TimeManager.RunAfterFrame(10, new ScheduleCallback(FindWaitingTransformToBeClicked), param);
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
