/*
 * Guides the player toward owning a required number of working buildings of one type, for either a
 * regular mission or a daily challenge. Execute checks the count: when it is met the guide
 * finishes. If a building of that type is upgrading, the guide points at it and then at the
 * finish-immediately button and its confirm dialog; otherwise it hands off to a
 * CreateBuildingGuide child. Building and UI events call Execute again, so each click re-evaluates
 * progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FinishNBuildingGuide : BaseMissionGuide
{
	/// <summary>
	/// Build and Upgrade record which path Execute last chose.
	/// </summary>
	private enum State : byte
	{
		Invalid,
		Build,
		Upgrade
	}

	private int amount;

	private string buildingType = string.Empty;

	private FinishNBuildingGuide.State state;

	private BuildingBase missionBuilding;

	public FinishNBuildingGuide(string missionId, BaseMissionGuide parent, bool isDaily) : base(missionId, parent, isDaily)
	{
	}

	protected override void Init()
	{
		base.Init();
		// Daily guides read their target from ChallengeTaskInfo and others from MissionInfo.
		// Execute runs at once, so a goal that is already met finishes immediately.
		this.buildingType = ((!base.IsDaily) ? MissionInfo.GetBuildingType(base.MissionId) : ChallengeTaskInfo.GetBuildingType(base.MissionId));
		this.amount = ((!base.IsDaily) ? MissionInfo.GetBuildAmount(base.MissionId) : ChallengeTaskInfo.GetBuildAmount(base.MissionId));
		this.Execute();
	}

	public override void Execute()
	{
		int count = CityBuildingCtrl.Instance.GetFunctionalBuildingByType(this.buildingType).Count;
		if (count >= this.amount)
		{
			this.Finish();
			return;
		}
		// Any building of this type that is already upgrading is preferred over creating a new
		// one.
		this.state = ((CityBuildingCtrl.Instance.GetUpgradingBuildingsByType(this.buildingType).Count < 1) ? FinishNBuildingGuide.State.Build : FinishNBuildingGuide.State.Upgrade);
		if (this.state == FinishNBuildingGuide.State.Upgrade)
		{
			this.ExecuteUpgrade();
		}
		else
		{
			this.ExecuteCreate();
		}
	}

	private void ExecuteUpgrade()
	{
		UtilLog.LogNormal("ExecuteUpgrade");
		List<BuildingBase> upgradingBuildingsByType = CityBuildingCtrl.Instance.GetUpgradingBuildingsByType(this.buildingType);
		foreach (BuildingBase current in upgradingBuildingsByType)
		{
			// True when this upgrading building is the one currently selected, so its menu is open
			// and the finish-immediately button can be pointed at directly.
			if (!(current != CityBuildingCtrl.Instance.SelectedBuilding))
			{
				this.missionBuilding = current;
				GuideUtil.PutGuideOnUi(BuildingMenu.FinishImmediatelyButton);
				base.WaitingTransformToBeClicked = BuildingMenu.FinishImmediatelyButton;
				return;
			}
		}
		// No upgrading building is selected, so the guide points at the first one and waits for it
		// to be tapped.
		this.missionBuilding = upgradingBuildingsByType[0];
		GuideUtil.PutGuideOnBuilding(this.missionBuilding.Hud3D.position);
		base.WaitingTransformToBeClicked = this.missionBuilding.transform;
	}

	private void ExecuteCreate()
	{
		UtilLog.LogNormal("ExecuteCreate");
		// This guide is passed as parent to the child guide.
		new CreateBuildingGuide(base.MissionId, this, false).Start();
	}

	public override void OnBuildingSelected(Transform transform)
	{
		// Selecting a different building abandons the guide; selecting the target calls Execute,
		// which now points at the finish button.
		if (this.missionBuilding.transform != transform)
		{
			this.Stop();
			return;
		}
		this.Execute();
	}

	public override void OnBuildingDoneUpgrade(Transform transform)
	{
		if (this.missionBuilding.transform == transform)
		{
			this.Execute();
		}
	}

	public override void OnUiButtonClicked(Transform transform)
	{
		if (!this.IsUiClickValid(transform))
		{
			return;
		}
		// After finish-immediately is pressed, the next click expected is the confirm button of
		// the alert dialog.
		if (base.WaitingTransformToBeClicked == BuildingMenu.FinishImmediatelyButton)
		{
			this.FindWaitingTransformToBeClicked("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtSure");
		}
	}

	private void FindWaitingTransformToBeClicked(object param)
	{
		base.WaitingTransformToBeClicked = null;
		string path = param.ToString();
		// Lookup by path; the implicit Unity bool test below also treats a destroyed transform as
		// missing.
		base.WaitingTransformToBeClicked = UIManager.GetUITransformForAnyRoot(path);
		if (!base.WaitingTransformToBeClicked)
		{
			if (BaseMissionGuide.IsForceGuide())
			{
				// Under a forced guide, the lookup retries every 10 frames until the dialog
				// exists; otherwise the guide stops.
				TimeManager.RunAfterFrame(10, new ScheduleCallback(this.FindWaitingTransformToBeClicked), param);
			}
			else
			{
				this.Stop();
			}
			return;
		}
		GuideUtil.PutGuideOnUi(base.WaitingTransformToBeClicked);
	}
}
