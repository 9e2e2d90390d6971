/*
 * Walks the player through researching one soldier type at the research building, as a state
 * machine over Step. Init reads the soldier type and the required level. It stops at once if the
 * player's level already meets it or no such building exists; otherwise it starts at
 * SelectBuilding. Execute dispatches on step, and each Exec method either skips ahead when its
 * goal already holds or guides the next target and records it in WaitingTransformToBeClicked.
 * Building, button and research callbacks advance step and run Execute again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResearchMissionGuide : BaseMissionGuide
{
    enum Step : byte
    {
        /// <summary>
        /// Member order is the guide order: step++ moves to the next member, and incrementing past
        /// Close yields an unnamed value that Execute's default case turns into Finish.
        /// </summary>
        Invalid,
        SelectBuilding,//选中建筑物
        ClickBuildingButton,//点击按钮弹出预研窗口
        FinishPreResearch,
        Research,//点击研究按钮
        Finish,//完成研究按钮提示
        Confirm,//点击确定金币消费
        Close,//关闭预研窗口
    }

    string soldierType = string.Empty;
    string buildType = string.Empty;

    int requireLevel;
    BuildingBase missionBuilding;
    Step step;

    public ResearchMissionGuide(string missionId, BaseMissionGuide parent, bool isDaily)
        : base(missionId, parent, isDaily)
    { }

    protected override void Init()
    {
        base.Init();

        soldierType = MissionInfo.GetSoldierType(MissionId);
        buildType = "b1014";//研究所
        requireLevel = MissionInfo.GetResearchRequireLevel(MissionId);

        //条件判断
        int currentLevel = UserData.Instance.GetSoldierLevel(soldierType);
        if (currentLevel >= requireLevel)
        {
            Stop();
            return;
        }

        List<BuildingBase> buildingList = CityBuildingCtrl.Instance.GetFunctionalBuildingByType(buildType);
        if (buildingList.Count == 0)
        {
            Stop();
            return;
        }

        // When several buildings of this type exist, only the first is used.
        missionBuilding = buildingList[0];

        //开始研究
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
            case Step.ClickBuildingButton:
                ExecClickBuildingButton();
                break;
            case Step.FinishPreResearch:
                ExecFinishPreResearch();
                break;
            case Step.Research:
                ExecResearch();
                break;
            case Step.Finish:
                ExecFinish();
                break;
            case Step.Confirm:
                ExecConfirm();
                break;
            case Step.Close:
                ExecClose();
                break;
            default:
                Finish();
                break;
        }
    }

    void ExecClose()
    {
        FindWaitingTransformToBeClicked("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/CloseBtn");
    }

    void ExecConfirm()
    {
        FindWaitingTransformToBeClicked("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtSure");
    }

    void ExecFinish()
    {
        FindFinishItem(null);
    }

    void ExecFinishPreResearch()
    {
        // Skips ahead when no research is running or the running one is already this soldier type;
        // otherwise another item occupies research and its finish button is guided first.
        if (ArmyResearchCtrl.Instance.CurrentProcessingItem == null
            || ArmyResearchCtrl.Instance.CurrentProcessingItem.ArmyId == soldierType)
        {
            step++;
            Execute();
            return;
        }

        GuideUtil.PutGuideOnUi(ArmyResearchCtrl.Instance.CurrentProcessingItem.FinishButton);
        WaitingTransformToBeClicked = ArmyResearchCtrl.Instance.CurrentProcessingItem.FinishButton;
        ArmyResearchCtrl.Instance.FocusOnItem(ArmyResearchCtrl.Instance.CurrentProcessingItem.ArmyId);
    }

    void ExecResearch()
    {
        // Skips past Research when this soldier type is already being researched.
        if (ArmyResearchCtrl.Instance.CurrentProcessingItem != null &&
            ArmyResearchCtrl.Instance.CurrentProcessingItem.ArmyId == soldierType)
        {
            step++;
            Execute();
            return;
        }

        FindResearchButton(null);
    }

    void ExecClickBuildingButton()
    {
        GuideUtil.PutGuideOnUi(BuildingMenu.ResearchButton);
        WaitingTransformToBeClicked = BuildingMenu.ResearchButton;
    }

    void ExecSelectBuilding()
    {
        if (missionBuilding == CityBuildingCtrl.Instance.SelectedBuilding)
        {
            step++;
            Execute();
            return;
        }

        GuideUtil.PutGuideOnBuilding(missionBuilding.Hud3D.position);
        WaitingTransformToBeClicked = missionBuilding.transform;
    }

    public override void OnBuildingSelected(Transform transform)
    {
        // Selecting any other building stops the guide, and selecting this one advances from
        // whatever step is current.
        if (missionBuilding.transform != transform)
        {
            Stop();
            return;
        }

        step++;
        Execute();
    }

    public override void OnUiButtonClicked(Transform transform)
    {
        // Clicks on this soldier type's research button are ignored here; that step advances only
        // when OnBeginResearch reports the research began.
        if (ArmyResearchCtrl.Instance != null &&
            ArmyResearchCtrl.Instance.ArmyResearchItems != null &&
            ArmyResearchCtrl.Instance.ArmyResearchItems.ContainsKey(soldierType) &&
            transform == ArmyResearchCtrl.Instance.ArmyResearchItems[soldierType].ResearchButton)
        {
            return;
        }

        // The dialog's confirm button advances without IsUiClickValid, but only while it is the
        // awaited target.
        if (transform == AlertDialog.ConfirmButton && WaitingTransformToBeClicked == AlertDialog.ConfirmButton)
        {
            step++;
            Execute();
            return;
        }

        if (!IsUiClickValid(transform))
            return;

        step++;
        Execute();
    }

    public override void OnBeginResearch(ArmyResearchItem item)
    {
        // Research begun outside the Research step, or for another soldier type, is ignored.
        if (step != Step.Research)
            return;

        if (item.ArmyId != soldierType)
            return;

        step++;
        Execute();
    }

    public override void OnDoneResearch(ArmyResearchItem item)
    {
        if (item.ArmyId != soldierType)
            return;

        // Guides the close button without changing step.
        ExecClose();
    }



    void FindWaitingTransformToBeClicked(object param)
    {
        // Cleared first so no earlier target counts as awaited while the lookup is pending; param
        // is the UI path and goes unchanged to each retry.
        WaitingTransformToBeClicked = null;

        string path = param.ToString();
        WaitingTransformToBeClicked = UIManager.GetUITransformForAnyRoot(path);

        if (!WaitingTransformToBeClicked)
        {
            // In a forced guide the lookup is retried via TimeManager.RunAfterFrame with 10 and
            // the same param until the element exists; otherwise the guide stops.
            if (IsForceGuide())
            {
                TimeManager.RunAfterFrame(10, FindWaitingTransformToBeClicked, param);
            }
            else
            {
                Stop();
            }
            return;
        }

        GuideUtil.PutGuideOnUi(WaitingTransformToBeClicked);
    }

    void FindFinishItem(object param)
    {
        WaitingTransformToBeClicked = null;

        if (ArmyResearchCtrl.Instance.CurrentProcessingItem == null
            || ArmyResearchCtrl.Instance.CurrentProcessingItem.FinishButton == null)
        {
            // Same retry rule, waiting until a running research item has a finish button.
            if (IsForceGuide())
            {
                TimeManager.RunAfterFrame(10, FindFinishItem, param);
            }
            else
            {
                Stop();
            }
            return;
        }

        GuideUtil.PutGuideOnUi(ArmyResearchCtrl.Instance.CurrentProcessingItem.FinishButton);
        WaitingTransformToBeClicked = ArmyResearchCtrl.Instance.CurrentProcessingItem.FinishButton;

        // Focuses this soldier type's item, while the guided button belongs to whichever item is
        // currently processing.
        ArmyResearchCtrl.Instance.FocusOnItem(soldierType);
    }

    void FindResearchButton(object param)
    {
        WaitingTransformToBeClicked = null;

        // Stays null while soldierType has no item in ArmyResearchItems, so the lookup is retried
        // like a missing button.
        if (ArmyResearchCtrl.Instance.ArmyResearchItems.ContainsKey(soldierType))
            WaitingTransformToBeClicked = ArmyResearchCtrl.Instance.ArmyResearchItems[soldierType].ResearchButton;
        if (!WaitingTransformToBeClicked)
        {
            if (IsForceGuide())
            {
                TimeManager.RunAfterFrame(10, FindResearchButton, param);
            }
            else
            {
                Stop();
            }
            return;
        }

        GuideUtil.PutGuideOnUi(ArmyResearchCtrl.Instance.ArmyResearchItems[soldierType].ResearchButton);
        ArmyResearchCtrl.Instance.FocusOnItem(soldierType);
    }

}
