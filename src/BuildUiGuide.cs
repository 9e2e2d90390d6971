/*
 * Guides the player through a list of UI elements to click, optionally after first selecting a
 * building of a given type. Init reads the path list and building type, works out totalStep, and
 * calls Execute. Each valid click on the awaited element increments step and runs Execute again.
 * Once step reaches totalStep, Execute finishes the guide. With a building type, step 0 is the
 * building step and later steps use uiList[step - 1]. If the building is upgrading, the guide
 * waits for the upgrade to finish and restarts from step 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 主界面UI引导类
public class BuildUiGuide : BaseMissionGuide
{
    private string              buildType = string.Empty;
    private BuildingBase        missionBuilding = null;

    private List<string>        uiList = new List<string>();
    /// <summary>
    /// Current step. With a building type, 0 means the building step, and the UI path for step n is
    /// uiList[n - 1].
    /// </summary>
    private int                 step = 0;
    private int                 totalStep = 0;

    public BuildUiGuide(string missionId, BaseMissionGuide parent, bool isDaily)
        : base(missionId, parent, isDaily)
    {}

    override protected void Init()
    {
        base.Init();

        uiList = IsDaily ? ChallengeTaskInfo.GetUiList(MissionId) : MissionInfo.GetUiList(MissionId);
        buildType = IsDaily ? ChallengeTaskInfo.GetBuildingType(MissionId) : MissionInfo.GetBuildingType(MissionId);

        if (uiList != null)
        {
            // Example: three paths plus a building type give totalStep 4 (building at step 0, UI
            // at steps 1–3). Without a building type, totalStep is 3. A building type without a
            // list gives 1. Neither gives 0, and the first Execute finishes at once.
            totalStep = (buildType == string.Empty) ? uiList.Count : uiList.Count + 1;
        }
        else if (buildType != string.Empty)
        {
            totalStep = 1;
        }
        else
        {
            totalStep = 0;
        }

        Execute();
    }
    override public void Execute()
    {
        // Step 0 with a building type looks the building up again on every call, so the state
        // after an upgrade is re-read.
        if (buildType != string.Empty && step == 0)
        {
            FindBuilding();
            HandleStep0();
            return;
        }

        if (step >= totalStep)
        {
            // Completing an OpenUi mission other than id "5000" sends TcpRpc call 2006 with the
            // mission id before Finish.
            if (Type == MissionType.OpenUi && MissionId != "5000")
            {
                List<object> paramList = new List<object>() { MissionId };
                TcpRpc.Call(2006, paramList);
            }

            Finish();
            return;
        }

        FindWaitingTransformToBeClicked(null);
    }
    private void FindWaitingTransformToBeClicked(object param)
    {
        WaitingTransformToBeClicked = null;

        // The offset of one skips the building step, so step 1 reads uiList[0].
        string uiName = (buildType != string.Empty) ? uiList[step - 1] : uiList[step];
        WaitingTransformToBeClicked = UIManager.GetUITransformForAnyRoot(uiName);

        if (!WaitingTransformToBeClicked)
        {
            // Under forced guidance the lookup is rescheduled through TimeManager.RunAfterFrame
            // with 10 until the element exists. Otherwise the guide stops.
            if (IsForceGuide())
            {
                TimeManager.RunAfterFrame(10, new ScheduleCallback(FindWaitingTransformToBeClicked), null);
            }
            else
            {
                Stop();
            }
            return;
        }

        GuideUtil.PutGuideOnUi(WaitingTransformToBeClicked);
    }
    /// <summary>
    /// Same flow as Execute, but it has a ScheduleCallback signature and stops instead of retrying
    /// when the element is missing.
    /// </summary>
    private void ExecuteDelay(object param)
    {
        if (buildType != string.Empty && step == 0)
        {
            FindBuilding();
            HandleStep0();
            return;
        }

        if (step >= totalStep)
        {
            if (Type == MissionType.OpenUi && MissionId != "5000")
            {
                List<object> paramList = new List<object>() { MissionId };
                TcpRpc.Call(2006, paramList);
            }
            Finish();
            return;
        }

        string uiPath = (buildType != string.Empty) ? uiList[step - 1] : uiList[step];

        WaitingTransformToBeClicked = UIManager.GetUITransformForAnyRoot(uiPath);
        // This alert path is replaced by AlertDialog.ConfirmButton, the transform that
        // IsUiClickValid compares against.
        if (uiPath == "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtSure")
        {
            WaitingTransformToBeClicked = AlertDialog.ConfirmButton;
        }

        if (!WaitingTransformToBeClicked)
        {
            Stop();
            return;
        }

        GuideUtil.PutGuideOnUi(WaitingTransformToBeClicked);
    }

    override public void OnBuildingSelected(Transform transform)
    {
        if (missionBuilding == null)
        {
            return;
        }

        // While a target building is set, selecting any other building ends the guide.
        if (missionBuilding.transform != transform)
        {
            Stop();
            return;
        }
        
        DetermineBuildingUpgradeState();
    }
    override public void OnUiButtonClicked(Transform transform)
    {
        // A confirmed alert reruns the current step without advancing step.
        if (transform == AlertDialog.ConfirmButton && AlertDialog.IsConfirm)
        {
            Execute();
            return;
        }

        if (!IsUiClickValid(transform)) return;

        // While the finish-immediately button is awaited, a click does not advance the guide.
        // Progress comes from OnBuildingDoneUpgrade instead.
        if (WaitingTransformToBeClicked == BuildingMenu.FinishImmediatelyButton) return;

        ++step;
        Execute();
    }
    override public void OnBuildingDoneUpgrade(Transform transform)
    {
        if (missionBuilding == null || missionBuilding.transform != transform)
        {
            return;
        }

        // Going back to step 0 makes Execute find the building again. It is no longer upgrading,
        // so DetermineBuildingUpgradeState advances past it if it is selected.
        step = 0;
        Execute();
    }

    // 内部辅助接口
    private void HandleStep0()
    {
        // If no functional or upgrading building of the type was found, the guide stops.
        if (missionBuilding == null) 
        {
            Stop();
            return;
        }

        if (missionBuilding == CityBuildingCtrl.Instance.SelectedBuilding)
        {
            DetermineBuildingUpgradeState();
            return;
        }
        // Points at the building and waits for it to be selected, which is handled by
        // OnBuildingSelected.
        GuideUtil.PutGuideOnBuilding(missionBuilding.Hud3D.position);
        WaitingTransformToBeClicked = missionBuilding.transform;
    }
    /// <summary>
    /// Prefers functional buildings of the type and falls back to ones being upgraded, taking the
    /// first of each list. If both lists are empty, missionBuilding stays unchanged.
    /// </summary>
    private void FindBuilding()
    {
        List<BuildingBase> list = CityBuildingCtrl.Instance.GetFunctionalBuildingByType(buildType);

        if (list.Count != 0)
        {
            missionBuilding = list[0];
            return;
        }

        list = CityBuildingCtrl.Instance.GetUpgradingBuildingsByType(buildType);
        if (list.Count != 0)
        {
           
            missionBuilding = list[0];
        }
    }
    /// <summary>
    /// An upgrading building must finish first, so the guide points at the finish-immediately
    /// button. Otherwise step moves straight on to the first UI path.
    /// </summary>
    private void DetermineBuildingUpgradeState()
    {
        // 若建筑必须正在升级
        if (missionBuilding.State == BuildingState.Upgrading)
        {
            GuideUtil.PutGuideOnUi(BuildingMenu.FinishImmediatelyButton);
            WaitingTransformToBeClicked = BuildingMenu.FinishImmediatelyButton;
            return;
        }

        // 若建筑无正在升级则直接执行下一步
        ++step;
        Execute();
    }
}
