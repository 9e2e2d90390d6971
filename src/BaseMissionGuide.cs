/*
 * Runs step-by-step mission guides. Each guide points the player at a building or UI element and
 * moves on when the expected element is clicked. StartGuide and StartDailyGuide look up the
 * mission type in MissionInfo or ChallengeTaskInfo, hide the main controls and the newbie frame,
 * then build and Start the matching subclass. Start calls Init, which registers the guide as the
 * static Instance; each subclass's Init then runs its first step. Subclasses set
 * WaitingTransformToBeClicked to the element they expect next, and the virtual On... hooks receive
 * clicks and building events. Finish stops the guide and restarts its Parent if there is one.
 * ShouldClickResponse and ShouldDragResponse filter input while forced guidance applies, meaning
 * ForceGuide is set and IsHomeLevelLessThanTwo is true.
 */
using System;
using UnityEngine;

// 基础任务引导类
public class BaseMissionGuide
{
    // 类型枚举
    public enum MissionType : byte
    {
        /// <summary>
        /// Invalid is the default Type. Neither StartGuide switch handles it, so no guide starts
        /// for it.
        /// </summary>
        Invalid              = 0,
        FinishNBuilding      = 1,  // 建造N个X建筑
        UpgradeBuilding      = 2,  // 升级到N级X建筑
        OpenUi               = 3,  // 打开X界面
        FinishNFuben         = 4,  // 完成N次副本
        CollectGas           = 5,  // 收集N次资源
        Train                = 6,  // 训练N次
        ChangeName           = 7,  // 改名
        CollectMineral       = 8,  // 采集N次矿石
        Clear                = 9,  // 损毁敌军单位N个
        JoinLeague           = 10, // 加入联盟
        PvpNTimes            = 11, // 玩玩家战N次
        ParticipateArenaN    = 12, // 参与X竞技场N场
        RobResources         = 13, // 掠夺N位玩家资源	
        TrainSoldier         = 14, // 训练步兵	
        TrainTruck           = 15, // 训练轻型装甲车	
        TrainAirforce        = 16, // 训练战斗机	
        Research             = 17, // 升级x科技N级
    }
    /// <summary>
    /// When false, ShouldClickResponse and ShouldDragResponse let all input through and
    /// IsForceGuide returns false. Forced guidance also needs IsHomeLevelLessThanTwo to be true.
    /// </summary>
    public static bool ForceGuide = false;
    /// <summary>
    /// An extra button that ShouldClickResponse accepts while no guide is running. When it is null,
    /// only the RenwuBtn path is accepted.
    /// </summary>
    public static Transform GuideMeBtn = null;
    // 成员变量
    protected MissionType           Type = MissionType.Invalid;

    protected string                MissionId = string.Empty;
    /// <summary>
    /// The guide to restart in Finish. A null Parent marks a top-level guide: only then does Stop
    /// restore the newbie frame and clear the building selection.
    /// </summary>
    protected BaseMissionGuide      Parent = null;

    /// <summary>
    /// Selects ChallengeTaskInfo instead of MissionInfo for the type lookup here and for the
    /// subclasses' data lookups.
    /// </summary>
    protected bool IsDaily = false;

    /// <summary>
    /// The element the current step expects. IsUiClickValid rejects every click while this is null,
    /// and stops the guide on a click anywhere else.
    /// </summary>
    public Transform                WaitingTransformToBeClicked = null;

    public BaseMissionGuide(string missionId, BaseMissionGuide parent, bool isDaily)
    {
        MissionId    = missionId;
        Parent       = parent;
        IsDaily      = isDaily;

        // Type is read from the same table that StartGuide or StartDailyGuide used to pick the
        // subclass, so the two agree.
        if (isDaily)
        {
            Type     = ChallengeTaskInfo.GetMissionType(missionId);
        }
		else
		{
            Type     = MissionInfo.GetMissionType(missionId);
		}
    }

    /// <summary>
    /// The running guide, set in Init and cleared in Stop. Init assigns it directly and does not
    /// stop a guide that was already registered.
    /// </summary>
    public static BaseMissionGuide Instance
    {
        get;
        protected set;
    }
    /// <summary>
    /// Created once, on the first ShowNewbieGuideFrame call where RenwuBtn is active. After that it
    /// is only shown or hidden.
    /// </summary>
    private static Transform newbieFrame = null;

    // 外部静态接口
    public static void StartGuide(string missionId)
    {
        // Types without a case here, such as Clear, PvpNTimes or the unit-specific training types,
        // start nothing. The main controls and newbie frame are hidden before the switch, so they
        // are still hidden for those types.
        MissionType missionGuideType = MissionInfo.GetMissionType(missionId);

        MainInfo.HideMainCtrl();
        HideNewbieGuideFrame();

        switch (missionGuideType)
        {
            case MissionType.FinishNBuilding:
                new FinishNBuildingGuide(missionId, null, false).Start();
                break;
            case MissionType.UpgradeBuilding:
                new UpgradeBuildingGuide(missionId, null, false).Start();
                break;
            case MissionType.OpenUi:
            case MissionType.ChangeName:
            case MissionType.JoinLeague:
                // All three types become a click sequence through the UI path list held by
                // BuildUiGuide.
                new BuildUiGuide(missionId, null, false).Start();
                break;
            case MissionType.FinishNFuben:
                new FightFubenGuide(missionId, null, false).Start();
                break;
            case MissionType.Train:
                new TrainNSoldierGuide(missionId, null, false).Start();
                break;
            case MissionType.CollectGas:
            case MissionType.CollectMineral:
                new CollectGuide(missionId, null, false).Start();
                break;
            case MissionType.Research:
                new ResearchMissionGuide(missionId, null, false).Start();
                break;
			default:
				break;
        }
    }

    /// <summary>
    /// Daily variant. It reads ChallengeTaskInfo, passes isDaily true, and also routes the PvP,
    /// arena, rob and unit-specific training types to BuildUiGuide. It has no Research case.
    /// </summary>
    public static void StartDailyGuide(string missionId)
    {
        MissionType missionGuideType = ChallengeTaskInfo.GetMissionType(missionId);

        MainInfo.HideMainCtrl();
        HideNewbieGuideFrame();

        switch (missionGuideType)
        {
            case MissionType.FinishNBuilding:
                new FinishNBuildingGuide(missionId, null, true).Start();
                break;
            case MissionType.UpgradeBuilding:
                new UpgradeBuildingGuide(missionId, null, true).Start();
                break;
            case MissionType.OpenUi:
            case MissionType.ChangeName:
            case MissionType.JoinLeague:
            case MissionType.PvpNTimes:
            case MissionType.ParticipateArenaN:
            case MissionType.RobResources:
            case MissionType.TrainSoldier:
            case MissionType.TrainTruck:
            case MissionType.TrainAirforce:
                new BuildUiGuide(missionId, null, true).Start();
                break;
            case MissionType.FinishNFuben:
                new FightFubenGuide(missionId, null, true).Start();
                break;
            case MissionType.Train:
                new TrainNSoldierGuide(missionId, null, true).Start();
                break;
            case MissionType.CollectGas:
            case MissionType.CollectMineral:
                new CollectGuide(missionId, null, true).Start();
                break;
			default:
				break;
        }
    }

    // 内部虚接口
    virtual protected void Init()
    {
        // Every subclass calls base.Init first, so Instance is set before its Init runs the first
        // Execute.
        Instance = this;
    }
    virtual public void Start()
    {
        // Start only runs Init. The first step is run by the Execute call at the end of each
        // subclass's Init.
        Init();
    }
    virtual public void Execute()
    {}
    virtual public void Finish()
    {
        // Stop clears Instance first. Parent.Start then calls the parent's Init, which registers
        // the parent as Instance again.
        Stop();
        if (Parent != null) Parent.Start();
    }
    virtual public void Stop()
    {
        UtilLog.LogWarning("Guide Stop");

        AlertDialog.Close();
        Instance = null;
        GuideUtil.Clear();
        // Only a top-level guide restores the newbie frame and the selection state. A child guide
        // leaves these to the parent it restarts.
        if (Parent == null)
        {
            // ShowNewbieGuideFrame returns early while Instance is set, so it can only act here
            // because Instance was cleared just above.
            if (IsHomeLevelLessThanTwo())
            {
                ShowNewbieGuideFrame();
            }
            // Hides the building menu and drops the selection, so a building selected during the
            // guide does not stay selected.
            if (CityBuildingCtrl.Instance != null && CityBuildingCtrl.Instance.SelectedBuilding != null)
            {
                BuildingMenu.Hide();
                CityBuildingCtrl.Instance.SelectedBuilding.Deselect();
                CityBuildingCtrl.Instance.SelectedBuilding = null;
            }
        }
    }
    virtual public void OnUiButtonClicked(Transform transform)
    {
        // IsUiClickValid may itself Stop the guide. In that case Execute is skipped.
        if (!IsUiClickValid(transform)) return;
        Execute();
    }
    /// <summary>
    /// Checks a click against the awaited element. Example: the guide waits on a shop button. A
    /// click on AlertDialog.ConfirmButton returns false and keeps the guide, a click on the shop
    /// button returns true, and a click on anything else stops the guide and returns false.
    /// </summary>
    protected bool IsUiClickValid(Transform transform)
    {
        // While the quit dialog is open, its Cancel and Confirm buttons neither advance nor stop
        // the guide.
        if (Main.IsQuitDialogOpening && transform != null && transform == AlertDialog.CancelButton)
        {
            return false;
        }
        if (Main.IsQuitDialogOpening && transform != null && transform == AlertDialog.ConfirmButton)
        {
            return false;
        }
        // Unity's Transform-to-bool conversion is false for null or destroyed objects, so nothing
        // is accepted while no element is awaited.
        if (!WaitingTransformToBeClicked)
        {
            return false;
        }
        if (transform == AlertDialog.ConfirmButton && WaitingTransformToBeClicked != AlertDialog.ConfirmButton)
        {
            return false;
        }
        // Any element other than the awaited one ends the guide. ConfirmButton is exempt here, but
        // it only gets this far when it is the awaited element itself.
        if (transform != WaitingTransformToBeClicked && transform != AlertDialog.ConfirmButton)
        {
            Stop();
            return false;
        }
        return true;
    }
    virtual public void OnBuildingSelected(Transform transform)
    {}
    virtual public void OnNewBuildingCreated(string buildType)
    {}
    virtual public void OnBuildingBeginUpgrade(Transform transform)
    {}

    // 人口不足
    virtual public void OnLessPopulation(String item)
    { }

    // 处理培训训练队列
    virtual public void OnNewSoldierAddToQueue(SoldierInfo item)
    { }
    // 训练队列一个单位出列
    virtual public void OnNewSoldierTrained()
    { }
    // 训练队列删除一项
    virtual public void OnNewSoldierDeleteFromQueue(SoldierInfo item)
    { }

    // 处理研究队列项开始研究	
    virtual public void OnBeginResearch(ArmyResearchItem item)
    { }
    // 处理研究队列项完成研究	
    virtual public void OnDoneResearch(ArmyResearchItem armyResearchItem)
    { }
    
	virtual public void OnBuildingDoneUpgrade(Transform transform)
    {}

    // 辅助接口
    public static bool ShouldClickResponse(Transform trans = null)
    {
        // Outside forced guidance every click passes.
        if (!ForceGuide)
        {
            return true;
        }

        if (Main.IsQuitDialogOpening && trans != null && trans == AlertDialog.CancelButton)
        {
            return true;
        }

        // Forced guidance no longer applies once the top "b1001" building's level is above 1.
        if (!IsHomeLevelLessThanTwo())
        {
            return true;
        }

        // Every click passes during a fight, meaning while FightCtrl.instance exists.
        if (FightCtrl.instance != null)
        {
            return true;
        }

        // The notice panel's close button always passes.
        if (trans != null && 
            trans == UIManager.GetUITransformForAnyRoot("/NoticeUIRoot/Camera/Stretch/StretchPanel/NoticePanel/CloseBtn"))
        {
            return true;
        }

        // With no guide running, the alert confirm button passes. If GuideMeBtn is null: every
        // click passes while RenwuBtn is inactive, otherwise only RenwuBtn does. If GuideMeBtn is
        // set, RenwuBtn and GuideMeBtn pass.
        if (Instance == null)
        {
            if (trans != null && trans == AlertDialog.ConfirmButton)
            {
                return true;
            }

            if (GuideMeBtn == null)
            {
                if (!UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/RenwuBtn").gameObject.activeInHierarchy)
                {
                    return true;
                }
                if (trans != UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/RenwuBtn"))
                {
                    return false;
                }
            }
            else if (trans != UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/RenwuBtn") &&
                     trans != GuideMeBtn)
            {
                return false;
            }
            return true;
        }
        // With a guide running, the alert confirm button passes only while something is awaited.
        // Otherwise only the exact awaited element passes, and a null wait blocks every click.
        if (Instance.WaitingTransformToBeClicked != null && trans != null && trans == AlertDialog.ConfirmButton)
        {
            return true;
        }
        if (Instance.WaitingTransformToBeClicked == null)
        {
            return false;
        }
        if (trans == Instance.WaitingTransformToBeClicked)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Dragging follows the same gates as clicking but allows no exceptions. Under forced guidance
    /// and outside a fight, every drag is refused.
    /// </summary>
    public static bool ShouldDragResponse()
    {
        if (!ForceGuide)
        {
            return true;
        }

        if (!IsHomeLevelLessThanTwo())
        {
            return true;
        }

        if (FightCtrl.instance != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True only when CityBuildingCtrl exists and the highest-level "b1001" building has Level ≤ 1.
    /// Example: Level 1 gives true and Level 2 gives false. A missing controller or building gives
    /// false, which also turns forced guidance off.
    /// </summary>
    public static bool IsHomeLevelLessThanTwo()
    {
        if (CityBuildingCtrl.Instance == null)
        {
            return false;
        }
        if (CityBuildingCtrl.Instance.GetTopLevelBuildingByType("b1001") == null)
        {
            return false;
        }
        if (CityBuildingCtrl.Instance.GetTopLevelBuildingByType("b1001").Level > 1)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// True exactly when ForceGuide is set and the home level is below two.
    /// </summary>
    public static bool IsForceGuide()
    {
        if (!ForceGuide)
        {
            return false;
        }

        if (!IsHomeLevelLessThanTwo())
        {
            return false;
        }
        return true;
    }
    public static void ShowNewbieGuideFrame()
    {
        // The frame is shown only while forced guidance's level condition holds and no guide is
        // running.
        if (!IsHomeLevelLessThanTwo())
        {
            return;
        }
            
        if (Instance != null)
        {
            return;
        }

        var transform = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/RenwuBtn");
        if (transform == null)
        {
            return;
        }


        // Creation waits until the button is active in the hierarchy. If it is inactive, a later
        // call retries.
        if(newbieFrame == null && transform.gameObject.activeInHierarchy)
        {
            newbieFrame = GuideUtil.PutGuideOnUiSelfManage(transform);
        }
        if (newbieFrame != null)
        {
            newbieFrame.gameObject.SetActive(true);
        }
        // TaskCtrl.guideFrame is shown and hidden together with newbieFrame.
        if(TaskCtrl.guideFrame!=null)
        {
            TaskCtrl.guideFrame.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hides both frames without destroying them, so ShowNewbieGuideFrame can reuse newbieFrame.
    /// </summary>
    public static void HideNewbieGuideFrame()
    {
        if (newbieFrame != null)
        {
            newbieFrame.gameObject.SetActive(false);
        }
        if (TaskCtrl.guideFrame != null)
        {
            TaskCtrl.guideFrame.gameObject.SetActive(false);
        }
    }
}
