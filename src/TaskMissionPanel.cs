/*
 * Drives a static task panel and the data records it shows. Open builds the panel once through
 * Init, or reactivates it, then plays the opening fade and refreshes the guide list. AddMission,
 * DeleteMission and UpdateMission edit allGuideData, and each then calls UpdateGuideUI.
 * UpdateGuideUI grows a pool of item transforms and binds the i-th record to the i-th item, wiring
 * its button to StartMission or PickPrize. All state is static, and UpdateGuideUI does nothing
 * until Init has set mainDetailsCaTr. Clear releases cached references and data and destroys the
 * root. TaskEntity and DailyTaskEntityItem fill their fields from MissionInfo or ChallengeTaskInfo
 * by mission id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务面板
/// </summary>
public class TaskCtrl
{
    /// <summary>
    /// Set in UpdateOneGuideItem to a guide frame on an item's GuideBtn while the home level is
    /// below two and no frame exists yet; its object is destroyed once that condition no longer
    /// holds.
    /// </summary>
    public static UnityEngine.Transform guideFrame = null;

    /// <summary>
    /// Identifies the selected left tab. Each Open*Task method compares curTabPos with its own
    /// value and returns at once when that tab is already current.
    /// </summary>
    private enum TabBtnPos
    {
        MAIN = 0,
        BRANCH = 1,
        CHALLENGE = 2,
        DAILY = 3
    }

    /// <summary>
    /// 根物体，主要用于关闭整个任务面板
    /// </summary>
    private static UnityEngine.Transform rootTr = null;
    /// <summary>
    /// 左侧任务标签栏
    /// </summary>
    private static UnityEngine.Transform leftPartTr = null;
    /// <summary>
    /// 任务内容面板
    /// </summary>
    private static UnityEngine.Transform midPartTr = null;
    /// <summary>
    /// 右侧活动列表
    /// </summary>
    private static UnityEngine.Transform rightPartTr = null;

    /// <summary>
    /// 返回按钮
    /// </summary>
    private static UnityEngine.Transform backBtnTr = null;

    /// <summary>
    /// 任务界面：任务节点
    /// </summary>
    private static UnityEngine.Transform mainTr = null;
    /// <summary>
    /// 任务界面：任务节点上的章节滚动列表
    /// </summary>
    private static UnityEngine.Transform mainChaptersTr = null;

    /// <summary>
    /// 任务界面：任务节点上的细节
    /// </summary>
    private static UnityEngine.Transform mainDetailsTr = null;
    /// <summary>
    /// 任务界面：任务节点上的章节滚动列表
    /// </summary>
    private static UnityEngine.Transform mainDetailsCaTr = null;

    /// <summary>
    /// 任务界面：每日任务节点
    /// </summary>
    private static UnityEngine.Transform dailyTr = null;

    /// <summary>
    /// 任务界面：其他节点
    /// </summary>
    private static UnityEngine.Transform otherTr = null;
    /// <summary>
    /// 任务界面：支线或者挑战节点
    /// </summary>
    private static UnityEngine.Transform otherParentTr = null;
    /// <summary>
    /// Scroll camera for the achievement list, resolved in InitAchievement and handed to each
    /// achievement item's UIDragCamera.
    /// </summary>
    private static UnityEngine.Transform otherCameraTr = null;

    /// <summary>
    /// Points at the same transform as midPartTr (see Init). StartOpenEffect fades it in and
    /// DelayHideMiddle fades it out.
    /// </summary>
    private static UnityEngine.Transform midBgTr = null;

    /// <summary>
    /// 下面的变量主要是用于支线，挑战和每日
    /// </summary>
    /// 当前面板放的成就类型
    private static TabBtnPos curTabPos = TabBtnPos.MAIN;
    /// 当前选中的标签属性
    private static UnityEngine.Transform curTabBtnTr = null;

    /// 成就数据
    private static List<TaskEntity> allGuideData = new List<TaskEntity>();

    /// <summary>
    /// Pool of guide item transforms, index-aligned with allGuideData. It only grows; UpdateGuideUI
    /// hides items beyond the record count instead of destroying them.
    /// </summary>
    private static List<UnityEngine.Transform> allGuideItems = new List<UnityEngine.Transform>();

    /// <summary>
    /// Number of achievement items InitAchievement creates. It starts at 0 and Clear resets it to
    /// 0, so with these values the loop there creates no items.
    /// </summary>
    private static int maxAchiCount = 0;
    /// 当前（支线、挑战或者每日）各个成就对应的详情物体
    private static Dictionary<string, UnityEngine.Transform> achiAndTr = new Dictionary<string, UnityEngine.Transform>();
    /// （支线、挑战或者每日）成就数据
    private static Dictionary<string, AchieveItem> branchData = new Dictionary<string, AchieveItem>();
    /// <summary>
    /// Achievement id to progress/state map for the challenge tab; emptied by Clear.
    /// </summary>
    private static Dictionary<string, AchieveItem> challengeData = new Dictionary<string, AchieveItem>();
    /// <summary>
    /// Achievement id to progress/state map for the daily tab; emptied by Clear.
    /// </summary>
    private static Dictionary<string, AchieveItem> dailyData = new Dictionary<string, AchieveItem>();
    /// <summary>
    /// Achievement item pool. UpdateAchieveList calls InitAchievement whenever this list is empty.
    /// </summary>
    private static List<UnityEngine.Transform> allAchiItems = new List<UnityEngine.Transform>();
    /// <summary>
    /// Emptied by Clear together with the other per-panel data.
    /// </summary>
    private static Hashtable posAndData = new Hashtable();//跳转面板时需要用到

    /// <summary>
    /// Reset to an empty string by Clear.
    /// </summary>
    private static string pickedAchiId = string.Empty;//当前领取奖励的成就名

    // 每日任务界面
    private static DailyTask dailyTask = null;
    // 主线页面是否领取了奖励
    private static bool hasPickPrize = false;

    /// <summary>
    /// Order matters here. Init must run before StartOpenEffect and UpdateGuideUI, because they
    /// dereference rootTr, midBgTr and mainDetailsCaTr. Records added before the first Open are
    /// drawn by the UpdateGuideUI call here.
    /// </summary>
    public static void Open()
    {
        MainInfo.JustUnActive();
        BuildingMenu.Hide();
        // Unity's bool conversion is false for both null and destroyed objects. After Clear
        // destroys and nulls the root, the next Open therefore runs Init again.
        if (!rootTr)
        {
            Init();
        }
        else
        {
            rootTr.gameObject.SetActive(true);
        }

        // Schedules Activate(true) after 0.2 s, which sets the root active again even though it
        // was already activated above.
        StartOpenEffect();
        UpdateAchieveList();
        UpdateGuideUI();
        OpenMainTask();
    }

    /// <summary>
    /// 增加一个任务
    /// </summary>
    public static void AddMission(TaskEntity task)
    {

        // The record is appended as is. Two records with the same MissionId each get their own
        // item, and DeleteMission removes only the first of them.
        UtilLog.LogNormal("AddMission : \t" + task.MissionId);

        allGuideData.Add(task);

        // Returns early if the panel was never built, so data can be collected before Open.
        UpdateGuideUI();
    }

    /// <summary>
    /// 删除一个任务
    /// </summary>
    public static void DeleteMission(string missionId)
    {
        // Removes only the first matching record. The break right after Remove is required:
        // continuing a foreach over a modified List throws InvalidOperationException.
        foreach (TaskEntity te in allGuideData)
        {
            if (missionId == te.MissionId)
            {
                allGuideData.Remove(te);
                UtilLog.LogNormal("DeleteMission : \t" + missionId);
                break;
            }
        }

        // Runs even when no record matched, leaving the display unchanged apart from a redraw.
        UpdateGuideUI();
    }

    /// <summary>
    /// 更新一个任务
    /// </summary>
    /// <param name="task"></param>
    public static void UpdateMission(TaskEntity task)
    {
        // Replaces the whole record at its existing index, so the item position on screen stays
        // the same.
        for (int i = 0; i < allGuideData.Count; i++)
        {
            TaskEntity te = allGuideData[i];

            if (task.MissionId == te.MissionId)
            {
                allGuideData[i] = task;
                UtilLog.LogNormal("UpdateMission : \t" + task.MissionId);
                UpdateGuideUI();
                return;
            }
        }

        // Reached only when no record had the given id; the list is unchanged, a redraw still
        // happens, and a warning is logged.
        UpdateGuideUI();

        UtilLog.LogWarning("非法的missionId！");
    }

    /// <summary>
    /// Tab position, selected tab, data lists and cached transforms are reset. Fields not touched
    /// here, such as dailyTr, dailyTask, guideFrame and hasPickPrize, keep their values across a
    /// Clear.
    /// </summary>
    public static void Clear()
    {
        leftPartTr = null;
        midPartTr = null;
        rightPartTr = null;
        backBtnTr = null;
        mainTr = null;
        mainChaptersTr = null;
        mainDetailsTr = null;
        mainDetailsCaTr = null;
        otherTr = null;
        otherParentTr = null;
        otherCameraTr = null;
        midBgTr = null;

        curTabPos = TabBtnPos.MAIN;
        curTabBtnTr = null;
        allGuideData.Clear();
        allGuideItems.Clear();
        maxAchiCount = 0;
        achiAndTr.Clear();
        branchData.Clear();
        challengeData.Clear();
        dailyData.Clear();
        allAchiItems.Clear();
        posAndData.Clear();

        pickedAchiId = string.Empty;

        // The root must be destroyed before it is nulled, because DestoryUI needs the reference.
        UIManager.DestoryUI(rootTr);
        rootTr = null;
    }

    private static void InitAchieveData()
    {
    }

    /// <summary>
    /// 初始化任务面板
    /// </summary>
    private static void Init()
    {
        string rootPath = @"UI/Panels/TaskPanel";
        // The third argument names the instance "TaskPanel". Every absolute path resolved below
        // includes that name, so renaming it breaks all of these lookups.
        rootTr = UIManager.InstantiateToParent(rootPath, @"/UIRoot/Camera/Stretch/StretchPanel", "TaskPanel");
        leftPartTr = UIManager.GetUITransform(@"/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/LeftPart");
        rightPartTr = UIManager.GetUITransform(@"/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/RightPart");

        midPartTr = UIManager.GetUITransform(@"/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/MidPart");
        // The middle part doubles as the fading background used by StartOpenEffect and
        // DelayHideMiddle.
        midBgTr = midPartTr;
        backBtnTr = UIManager.GetUITransform(@"/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/MidPart/BackBtn");

        mainTr = UIManager.GetUITransform(@"/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/MidPart/Main");
        mainChaptersTr = UIManager.GetUITransform(@"/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/MidPart/Main/ChapterContent");

        otherTr = UIManager.GetUITransform(@"/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/MidPart/Other");

        dailyTr = UIManager.GetUITransform(@"/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/MidPart/Daily");

        // Preselecting MainBtn lets the first ChangeTabBtnState call restore this button's
        // background before highlighting the new one.
        curTabBtnTr = UIManager.GetUITransform(@"/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/LeftPart/MainBtn");

        mainDetailsCaTr = UIManager.GetUITransform(@"/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/MidPart/Main/DetailContent/ScrollCamera");

        // Gives the detail scroll viewport the UI camera as its source camera.
        UIViewport tmpUIView = mainDetailsCaTr.GetComponent<UIViewport>();
        tmpUIView.sourceCamera = UIManager.GetUITransform(@"/UIRoot/Camera").GetComponent<Camera>();
    }

    /// <summary>
    /// Creates deltaNum new items, naming them GuideItem{n} so numbering continues from the current
    /// pool size. Each item is stacked 420 units below the previous one. Example: with 2 existing
    /// items and deltaNum 3, it creates GuideItem2 to GuideItem4 at y −840, −1260 and −1680.
    /// </summary>
    public static void InitGuideItems(int deltaNum)
    {
        // Zero or a negative value means the pool already covers every record.
        if (deltaNum <= 0)
        {
            return;
        }

        int curNum = allGuideItems.Count;
        UIDraggableCamera draggableCa = mainDetailsCaTr.GetComponent<UIDraggableCamera>();

        String resPath = @"UI/Task/TaskItem";
        // Vertical spacing of 420 units between guide items.
        int itemHei = 105 * 4;

        Transform itemTr = null;
        for (int i = 0; i < deltaNum; i++)
        {
            itemTr = UIManager.InstantiateToParent(resPath,
                @"/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/MidPart/Main/DetailContent/ScrollParent",
                string.Format("GuideItem{0}", curNum + i)
                );
            // allGuideItems.Count is read before this item is added, so it equals curNum + i.
            itemTr.localPosition = new Vector3(0, -allGuideItems.Count * itemHei, 0);
            // Lets drags on the item scroll the detail camera.
            itemTr.GetComponent<UIDragCamera>().draggableCamera = draggableCa;

            allGuideItems.Add(itemTr);
        }
    }

    /// <summary>
    /// 更新成就列表
    /// </summary>
    private static void UpdateGuideUI()
    {
        if (!mainDetailsCaTr)
        {
            return;
        }

        // Negative when the pool is larger than the data; InitGuideItems then returns without
        // creating anything.
        int needAddNum = allGuideData.Count - allGuideItems.Count;
        InitGuideItems(needAddNum);

        int needActiveNum = 0;
        foreach (TaskEntity te in allGuideData)
        {
            // Indexing is within range because the pool was just grown to at least
            // allGuideData.Count.
            Transform itemTr = allGuideItems[needActiveNum];
            itemTr.gameObject.SetActive(true);
            UpdateOneGuideItem(itemTr, te);
            // Item colliders are enabled only when there are at least two records.
            itemTr.gameObject.GetComponent<BoxCollider>().enabled = allGuideData.Count > 1;

            needActiveNum++;
        }

        // Hides surplus pooled items. Example: a pool of 5 with 3 records hides items 3 and 4.
        for (int i = needActiveNum; i < allGuideItems.Count; i++)
        {
            allGuideItems[i].gameObject.GetComponent<BoxCollider>().enabled = allGuideData.Count > 1;
            allGuideItems[i].gameObject.SetActive(false);
        }

        FixGuideCameraPos();
    }

    /// <summary>
    /// 设置相机视野位置，使得始终显示第一条任务信息
    /// </summary>
    private static void FixGuideCameraPos()
    {
        // Takes the camera's offset from y = 0 and passes its negation to Drag. Example: camera y
        // −300 gives distance 300 and a drag vector of (0, −300).
        float distance = 0 - mainDetailsCaTr.localPosition.y;

        UIDraggableCamera draggableCa = mainDetailsCaTr.GetComponent<UIDraggableCamera>();
        // The drag is skipped when the camera has no UIDraggableCamera component.
        if (draggableCa)
        {
            draggableCa.Drag(new Vector2(0, -distance));
        }
    }

    /// <summary>
    /// 更新主线任务
    /// </summary>
    private static void UpdateOneGuideItem(Transform itemTr, TaskEntity te)
    {
        // Renaming the item to the mission id makes each live item's name match its record.
        itemTr.gameObject.name = te.MissionId;
        itemTr.Find("Name").GetComponent<UILabel>().text = te.Name;
        itemTr.Find("Target").GetComponent<UILabel>().text = te.Desc;

        Transform prizeTr = itemTr.Find("Prize");
        // The ArmyFee/Icon4 slot shows VipExp with the VIP sprite when VipExp is positive;
        // otherwise it shows Gold. Example: VipExp 0 and Gold 500 shows "500" with the gold
        // sprite, while VipExp 20 hides Gold entirely.
        if (te.VipExp > 0)
        {
            prizeTr.Find("ArmyFee").GetComponent<UILabel>().text = te.VipExp > 0 ? te.VipExp.ToString() : string.Empty;
            prizeTr.Find("Icon4").gameObject.SetActive(te.VipExp > 0);
            prizeTr.Find("Icon4").GetComponent<UISprite>().spriteName = "VIP";
        }
        else
        {
            prizeTr.Find("ArmyFee").GetComponent<UILabel>().text = te.Gold > 0 ? te.Gold.ToString() : string.Empty;
            prizeTr.Find("Icon4").gameObject.SetActive(te.Gold > 0);
            prizeTr.Find("Icon4").GetComponent<UISprite>().spriteName = "junfei";
        }

        // Each remaining reward label is blank and its icon hidden when the amount is zero or
        // negative.
        prizeTr.Find("Crystal").GetComponent<UILabel>().text = te.Mineral > 0 ? te.Mineral.ToString() : string.Empty;
        prizeTr.Find("Icon1").gameObject.SetActive(te.Mineral > 0);

        prizeTr.Find("Exp").GetComponent<UILabel>().text = te.Exp > 0 ? te.Exp.ToString() : string.Empty;
        prizeTr.Find("Icon3").gameObject.SetActive(te.Exp > 0);

        prizeTr.Find("Gas").GetComponent<UILabel>().text = te.Gas > 0 ? te.Gas.ToString() : string.Empty;
        prizeTr.Find("Icon2").gameObject.SetActive(te.Gas > 0);


        // The soldier reward icon, count and star are shown or hidden together based on
        // RewardSoldierAmount.
        prizeTr.Find("Icon5").gameObject.SetActive(te.RewardSoldierAmount > 0);
        prizeTr.Find("Army").gameObject.SetActive(te.RewardSoldierAmount > 0);
        prizeTr.Find("Star").gameObject.SetActive(te.RewardSoldierAmount > 0);
        if (te.RewardSoldierAmount > 0)
        {
            prizeTr.Find("Icon5").GetComponent<UISprite>().spriteName = te.RewardSoldierType;
            prizeTr.Find("Army").GetComponent<UILabel>().text = te.RewardSoldierAmount.ToString();
        }


        // ---------------- 处理指引按钮 ----------------
        Transform btnTr = itemTr.Find("GuideBtn");

        //加载指引框
        //大本营小于2级显示指引我按钮边上的指引框
        //否则不显示
        BaseMissionGuide.GuideMeBtn = btnTr;

        // Every bound item sets BaseMissionGuide.GuideMeBtn, so after a refresh it holds the last
        // item's button. The frame, however, attaches only to the button being processed while
        // guideFrame is still null.
        if (BaseMissionGuide.IsHomeLevelLessThanTwo()
            && guideFrame == null)
        {
            guideFrame = GuideUtil.PutGuideOnUiSelfManage(btnTr);
        }
        else if (!BaseMissionGuide.IsHomeLevelLessThanTwo()
                  && guideFrame != null)
        {
            UnityEngine.Object.Destroy(guideFrame.gameObject);
        }

        // Click handlers are registered by the button's full scene path. The ArrayList carries the
        // mission id at index 0, which StartMission and PickPrize read back out.
        UILabel btnLabel = btnTr.Find("Label").GetComponent<UILabel>();
        string btnPath = UtilUnity.GetFullPath(btnTr);
        ArrayList param = new ArrayList();
        param.Add(te.MissionId);

        // For RewardPicked the click handler is cleared and the label keeps whatever text the item
        // showed before.
        switch (te.State)
        {
            case TaskEntity.MissionState.Unfinish:
                btnLabel.text = "指引我";
                UIEventManager.RegisterClickEvent(btnPath, StartMission, param);
                break;
            case TaskEntity.MissionState.Finished:
                btnLabel.text = "领取奖励";
                UIEventManager.RegisterClickEvent(btnPath, PickPrize, param);
                break;
            case TaskEntity.MissionState.RewardPicked:
                UIEventManager.RegisterClickEvent(btnPath, null);
                break;
        }


        // ---------------- 处理可能的任务奖励 ----------------
        Transform hintTr = itemTr.Find("PrizeHint");
        // curNum is a count from MissionInfo for this mission; forecastId selects whose rewards
        // the hint previews.
        int curNum = MissionInfo.GetCurTaskNum(te.MissionId);
        string forecastId = MissionInfo.GetForecastId(te.MissionId);

        UpdateForcastInfo(hintTr, curNum, forecastId);
    }

    /// <summary>
    /// Hides the hint when curNum is zero or less. Otherwise it fills the reward slots for
    /// missionId using the same positive-amount rules as the prize row. Example: curNum 3 sets the
    /// notice to "再完成3个任务，就可以获得：".
    /// </summary>
    private static void UpdateForcastInfo(Transform hintTr, int curNum, string missionId)
    {
        if (curNum <= 0)
        {
            hintTr.gameObject.SetActive(false);
            return;
        }
        else
        {
            hintTr.gameObject.SetActive(true);
        }

        int gold = MissionInfo.GetGold(missionId);
        int gas = MissionInfo.GetGas(missionId);
        int exp = MissionInfo.GetExp(missionId);
        int vipExp = MissionInfo.GetVipExp(missionId);
        int mineral = MissionInfo.GetMineral(missionId);
        string rewardType = MissionInfo.GetRewardsSoldierType(missionId);
        int rewardAmount = MissionInfo.GetRewardsSoldierAmount(missionId);

        if (vipExp > 0)
        {
            hintTr.Find("ArmyFee").GetComponent<UILabel>().text = vipExp > 0 ? vipExp.ToString() : string.Empty;
            hintTr.Find("Icon4").gameObject.SetActive(vipExp > 0);
            hintTr.Find("Icon4").GetComponent<UISprite>().spriteName = "VIP";
        }
        else
        {
            hintTr.Find("ArmyFee").GetComponent<UILabel>().text = gold > 0 ? gold.ToString() : string.Empty;
            hintTr.Find("Icon4").gameObject.SetActive(gold > 0);
            hintTr.Find("Icon4").GetComponent<UISprite>().spriteName = "junfei";
        }

        hintTr.Find("Crystal").GetComponent<UILabel>().text = mineral > 0 ? mineral.ToString() : string.Empty;
        hintTr.Find("Icon1").gameObject.SetActive(mineral > 0);

        hintTr.Find("Exp").GetComponent<UILabel>().text = exp > 0 ? exp.ToString() : string.Empty;
        hintTr.Find("Icon3").gameObject.SetActive(exp > 0);

        hintTr.Find("Gas").GetComponent<UILabel>().text = gas > 0 ? gas.ToString() : string.Empty;
        hintTr.Find("Icon2").gameObject.SetActive(gas > 0);

        hintTr.Find("Icon5").gameObject.SetActive(rewardAmount > 0);
        hintTr.Find("Army").gameObject.SetActive(rewardAmount > 0);
        hintTr.Find("Star").gameObject.SetActive(rewardAmount > 0);
        if (rewardAmount > 0)
        {
            hintTr.Find("Icon5").GetComponent<UISprite>().spriteName = rewardType;
            hintTr.Find("Army").GetComponent<UILabel>().text = rewardAmount.ToString();
        }

        hintTr.Find("AwardNotice/Hint").GetComponent<UILabel>().text = string.Format("再完成{0}个任务，就可以获得：", curNum);
    }

    /// <summary>
    /// args must be an ArrayList whose index 0 is a string mission id, or the casts throw. The
    /// panel's closing animation is scheduled before the guide starts.
    /// </summary>
    private static void StartMission(object args)
    {
        CloseToMain();
        AudioManager.PlaySecondLevelBtnAudio();
        string missionId = (string)((ArrayList)args)[0];
        MissionCtrl.Instance.StartGuide(missionId);
    }

    /// <summary>
    /// Unlike StartMission, this leaves the panel open. The flag it sets is consumed by
    /// HasPickPrize.
    /// </summary>
    private static void PickPrize(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        string missionId = (string)((ArrayList)args)[0];
        MissionCtrl.Instance.PickReward(missionId);
        hasPickPrize = true;
    }

    /// 开启前效果
    private static void StartOpenEffect()
    {
        // All FightChooseEffect children get DelayShow(true), and the middle part fades from alpha
        // 0 to 1 over 0.5 s. Root activation at 0.2 s and the roll-in end sound at 0.5 s are
        // scheduled to fall inside that fade.
        FightChooseEffect[] allEffect = rootTr.gameObject.GetComponentsInChildren<FightChooseEffect>();
        foreach (FightChooseEffect e in allEffect)
        {
            e.DelayShow(true);
        }
        midBgTr.gameObject.GetComponent<UIPanel>().alpha = 0;
        TweenAlpha alpha = TweenAlpha.Begin(midBgTr.gameObject, 0.5f, 1);
        alpha.method = UITweener.Method.EaseInOut;
        AudioManager.PlayRollInAudio();
        TimeManager.RunAfterTime(0.2f, Activate, true);
        TimeManager.RunAfterTime(0.5f, PlayRollInEndAudio, true);

    }

    /// 播滚入结束音频
    private static void PlayRollInEndAudio(object args)
    {
        AudioManager.PlayRollInEndAudio();
    }
    /// 关闭成就面板
    private static void CloseToMain()
    {
        // Mirrors StartOpenEffect. The middle fade starts at 0.25 s and lasts 0.25 s, so it ends
        // at 0.5 s, when CloseCallBack and Activate(false) both hide the root.
        FightChooseEffect[] allEffect = rootTr.gameObject.GetComponentsInChildren<FightChooseEffect>();
        foreach (FightChooseEffect e in allEffect)
        {
            e.DelayShow(false);
        }

        TimeManager.RunAfterTime(0.25f, DelayHideMiddle);

        AudioManager.PlayRollOutAudio();
        // CloseCallBack also restores the building menu and main info that Open hid.
        TimeManager.RunAfterTime(0.5f, CloseCallBack);
        TimeManager.RunAfterTime(0.5f, Activate, false);
    }

    private static void Activate(object args)
    {
        // The scheduled argument must be a boxed bool; any other type makes this unboxing cast
        // throw.
        bool active = (bool)args;
        rootTr.gameObject.SetActive(active);
    }

    private static void CloseCallBack(object args)
    {
        rootTr.gameObject.SetActive(false);
        BuildingMenu.Show();
        MainInfo.JustActive();
    }

    private static void UpdateAchieveList()
    {
        if (allAchiItems.Count <= 0)
        {
            InitAchievement();
        }
    }

    /// <summary>
    /// Achievement items stack upward at y = i * 215, the opposite direction to the guide list.
    /// Example: i = 2 is placed at y 430.
    /// </summary>
    private static void InitAchievement()
    {
        otherCameraTr = UIManager.GetUITransform(@"/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/MidPart/Other/ScrollCamera");
        allAchiItems.Clear();

        String resPath = @"UI/Task/TaskItem";
        int itemHei = 215;
        Transform itemTr = null;

        for (int i = 0; i < maxAchiCount; i++)
        {
            itemTr = UIManager.InstantiateToParent(resPath,
                @"/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/MidPart/Other/ScrollParent",
                string.Format("AchieveItem{0}", i));
            itemTr.localPosition = new Vector3(0, i * itemHei, 0);
            itemTr.GetComponent<UIDragCamera>().draggableCamera = otherCameraTr.GetComponent<UIDraggableCamera>();

            allAchiItems.Add(itemTr);
        }
    }

    /// <summary>
    /// Blanks the button's background sprite and label; a null or destroyed item is ignored.
    /// </summary>
    private static void UpdateGuideBtn(Transform itemTr)
    {
        if (!itemTr)
        {
            return;
        }

        Transform btnTr = itemTr.Find("GuideBtn");
        btnTr.Find("Bg0").GetComponent<UISprite>().spriteName = string.Empty;
        btnTr.Find("Label").GetComponent<UILabel>().text = string.Empty;
    }

    private static void UpdateAchieveLists()
    {
    }

    /// <summary>
    /// Shows the main node and hides the daily node; the other node's state is left as it was.
    /// </summary>
    private static void ActiveMainTask()
    {
        dailyTr.gameObject.SetActive(false);
        mainTr.gameObject.SetActive(true);
    }

    /// <summary>
    /// 激活每日首接任务面板
    /// </summary>
    private static void ActiveDailyTask()
    {
        // The DailyTask component is added on the first call only and reused on later calls
        // through the cached field.
        mainTr.gameObject.SetActive(false);
        dailyTr.gameObject.SetActive(true);
        if (dailyTask == null)
        {
            dailyTask = dailyTr.gameObject.AddComponent<DailyTask>();
        }
    }

    /// <summary>
    /// 激活支线面板
    /// </summary>
    private static void ActiveBranchTask()
    {
        // Hides both the main and daily nodes without activating any other node.
        mainTr.gameObject.SetActive(false);
        dailyTr.gameObject.SetActive(false);
    }

    /// <summary>
    /// 变换标签页状态
    /// </summary>
    /// <param name="btnTr"></param>
    private static void ChangeTabBtnState(UnityEngine.Transform btnTr)
    {

        // Resets the previous button's background to "bt3" and sets the new one's to "btn4". The
        // early return in each Open*Task keeps this from running when the same tab is clicked
        // again.
        if (curTabBtnTr)
        {
            Transform bgTr = curTabBtnTr.Find("Bg0");
            UISprite bgUISp = bgTr.GetComponent<UISprite>();
            bgUISp.spriteName = "bt3";
        }

        Transform bgTr2 = btnTr.Find("Bg0");
        UISprite bgUISp2 = bgTr2.GetComponent<UISprite>();
        bgUISp2.spriteName = "btn4";

        curTabBtnTr = btnTr;
    }

    /// <summary>
    /// 打开主线任务 
    /// </summary>
    private static void OpenMainTask()
    {
        // curTabPos starts at MAIN and Clear resets it to MAIN, so the OpenMainTask call from Open
        // returns here until another tab has been chosen.
        if (curTabPos == TabBtnPos.MAIN)
        {
            return;
        }

        curTabPos = TabBtnPos.MAIN;
        UnityEngine.Transform btnTr = UIManager.GetUITransform(@"/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/LeftPart/MainBtn");
        ChangeTabBtnState(btnTr);
        ActiveMainTask();

        if (mainDetailsCaTr != null)
        {
            // Repositions the detail scroll camera each time the main tab is reselected.
            mainDetailsCaTr.localPosition = new Vector3(3006, 1.411016f, 0);
        }

    }

    /// <summary>
    /// 打开支线任务
    /// </summary>
    private static void OpenBranchTask()
    {
        if (curTabPos == TabBtnPos.BRANCH)
        {
            return;
        }

        // The tab position is updated before the UI changes, so a repeated click returns early.
        curTabPos = TabBtnPos.BRANCH;
        UnityEngine.Transform btnTr = UIManager.GetUITransform(@"/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/LeftPart/BranchBtn");
        ChangeTabBtnState(btnTr);
        UpdateAchieveLists();
        ActiveBranchTask();
    }

    /// <summary>
    /// 打开挑战
    /// </summary>
    private static void OpenChallengeTask()
    {
        if (curTabPos == TabBtnPos.CHALLENGE)
        {
            return;
        }

        curTabPos = TabBtnPos.CHALLENGE;
        UnityEngine.Transform btnTr = UIManager.GetUITransform(@"/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/LeftPart/ChallengeBtn");
        ChangeTabBtnState(btnTr);
        UpdateAchieveLists();
        // The challenge tab activates the same daily node that the daily tab uses.
        ActiveDailyTask();
    }

    /// <summary>
    /// 打开每日
    /// </summary>
    private static void OpenDailyTask()
    {
        if (curTabPos == TabBtnPos.DAILY)
        {
            return;
        }

        curTabPos = TabBtnPos.DAILY;
        UnityEngine.Transform btnTr = UIManager.GetUITransform(@"/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/LeftPart/DailyBtn");
        ChangeTabBtnState(btnTr);
        UpdateAchieveLists();
        // This shares its node and DailyTask component with the challenge tab.
        ActiveDailyTask();
    }

    private static void DelayHideMiddle(object args)
    {
        // Fades the middle part to transparent over 0.25 s.
        TweenAlpha alpha = TweenAlpha.Begin(midBgTr.gameObject, 0.25f, 0);
        alpha.method = UITweener.Method.EaseInOut;
    }

    /// <summary>
    /// The tab switch may return early, but the log and click sound still play on every click.
    /// </summary>
    public static void OnMainBtnClicked(UIEventSender evtSender)
    {
        OpenMainTask();
        UtilLog.LogNormal("OnMainBtnClicked！");
        AudioManager.PlaySecondLevelBtnAudio();
    }
    public static void OnBranchBtnClicked(UIEventSender evtSender)
    {
        OpenBranchTask();
        UtilLog.LogNormal("OnBranchBtnClicked！");
        AudioManager.PlaySecondLevelBtnAudio();
    }
    public static void OnChallengeBtnClicked(UIEventSender evtSender)
    {
        OpenChallengeTask();
        UtilLog.LogNormal("OnChallengeBtnClicked！");
        AudioManager.PlaySecondLevelBtnAudio();
    }
    public static void OnDailyBtnClicked(UIEventSender evtSender)
    {
        OpenDailyTask();
        UtilLog.LogNormal("OnDailyBtnClicked！");
        AudioManager.PlaySecondLevelBtnAudio();
    }
    /// <summary>
    /// Only logs and plays the click sound.
    /// </summary>
    public static void OnBackBtnClicked(UIEventSender evtSender)
    {
        UtilLog.LogNormal("OnBackBtnClicked！");
        AudioManager.PlaySecondLevelBtnAudio();
    }
    public static void OnCloseBtnClicked(UIEventSender evtSender)
    {
        UtilLog.LogNormal("OnCloseBtnClicked！");
        AudioManager.PlaySecondLevelBtnAudio();
        // Closing returns to the main view through the same timed sequence StartMission uses.
        CloseToMain();
    }

    /// <summary>
    /// 是否领取过奖励
    /// </summary>
    public static bool HasPickPrize()
    {
        // A read-and-reset flag: after PickPrize the first call returns true and the next returns
        // false.
        bool ret = hasPickPrize;

        if (hasPickPrize)
        {
            hasPickPrize = false;
        }

        return ret;
    }
}


///
/// 成就数据
///
internal class AchieveItem
{
    /// <summary>
    /// Progress value and state code for one achievement, stored in the per-tab dictionaries.
    /// </summary>
    public int num; //进度
    public int state;//状态

    public AchieveItem(int _num, int _state)
    {
        num = _num;
        state = _state;
    }
}

/// <summary>
/// Snapshot of one mission: the constructor copies name, description and rewards from MissionInfo
/// once. Later changes require building a new entity, which UpdateMission can swap in.
/// </summary>
public class TaskEntity
{
    private string missionId = string.Empty;

    public TaskEntity(string missionId, MissionState state)
    {
        this.missionId = missionId;

        Chapter = MissionInfo.GetChapter(missionId);
        Name = MissionInfo.GetName(missionId);
        Desc = MissionInfo.GetDesc(missionId);
        Mineral = MissionInfo.GetMineral(missionId);
        Gas = MissionInfo.GetGas(missionId);
        Gold = MissionInfo.GetGold(missionId);
        Exp = MissionInfo.GetExp(missionId);
        VipExp = MissionInfo.GetVipExp(missionId);

        RewardSoldierType = MissionInfo.GetRewardsSoldierType(missionId);
        RewardSoldierLevel = MissionInfo.GetRewardsSoldierLevel(missionId);
        RewardSoldierAmount = MissionInfo.GetRewardsSoldierAmount(missionId);

        State = state;
    }

    /// <summary>
    /// Read-only; it can be set only through the constructor, which keeps it aligned with the
    /// looked-up fields.
    /// </summary>
    public string MissionId
    {
        get { return missionId; }
    }

    public string Chapter { get; set; }

    /// <summary>
    /// 任务名
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// 任物描述
    /// </summary>
    public string Desc { get; set; }

    /// <summary>
    /// 任务奖励
    /// </summary>
    public int Mineral { get; set; }
    public int Gas { get; set; }
    public int Gold { get; set; }
    public int Exp { get; set; }
    public int VipExp { get; set; }

    public string RewardSoldierType { get; set; }
    public int RewardSoldierLevel { get; set; }
    public int RewardSoldierAmount { get; set; }

    /// <summary>
    /// Stored as a byte with values 0, 1 and 2. UpdateOneGuideItem maps each value to the item
    /// button's label and click handler.
    /// </summary>
    public enum MissionState : byte
    {
        Unfinish = 0,
        Finished,
        RewardPicked,
    }

    /// <summary>
    /// 任务状态
    /// </summary>
    public MissionState State { get; set; }
}
/**************每日任务页面所需数据结构***************/
public class DailyTaskEntity
{
    /// <summary>
    /// Leaves Tasks null until a caller assigns it.
    /// </summary>
    public DailyTaskEntity()
    {

    }
    /// <summary>
    /// 今日已完成任务数量
    /// </summary>
    public int Finished { get; set; }
    /// <summary>
    /// 当前的剩余刷新时间
    /// </summary>
    public int RefreshTime { get; set; }
    /// <summary>
    /// 是否手动刷新过
    /// </summary>
    public bool IsManuallyRefreshed { get; set; }
    /// <summary>
    /// 任务内容
    /// </summary>
    public List<DailyTaskEntityItem> Tasks { get; set; }
}

/// <summary>
/// 每个item的具体数据
/// </summary>
public class DailyTaskEntityItem
{

    // 唯一标示
    private string missionId = string.Empty;

    /// <summary>
    /// Reads rewards from ChallengeTaskInfo rather than MissionInfo. Random.Range on ints excludes
    /// its upper bound, so CurrentAmount is 0–9999 and TotalAmount is 10000–19999, which keeps
    /// CurrentAmount below TotalAmount.
    /// </summary>
    public DailyTaskEntityItem(string id, TaskEntity.MissionState state)
    {
        missionId = id;
        Name = ChallengeTaskInfo.GetName(missionId);
        Desc = ChallengeTaskInfo.GetDesc(missionId);
        Mineral = ChallengeTaskInfo.GetMineral(missionId);
        Gas = ChallengeTaskInfo.GetGas(missionId);
        Gold = ChallengeTaskInfo.GetGold(missionId);
        Exp = ChallengeTaskInfo.GetExp(missionId);
        Star = ChallengeTaskInfo.GetStar(missionId);

        CurrentAmount = UnityEngine.Random.Range(0, 10000);
        TotalAmount = UnityEngine.Random.Range(10000, 20000);
        State = state;
    }

    /// <summary>
    /// Settable, unlike TaskEntity.MissionId, but assigning it does not reload the name,
    /// description or reward fields.
    /// </summary>
    public string MissionId
    {
        get { return missionId; }
        set { missionId = value; }
    }

    /// <summary>
    /// 任务名
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// 任物描述
    /// </summary>
    public string Desc { get; set; }

    /// <summary>
    /// 任务奖励
    /// </summary>
    public int Mineral { get; set; }
    public int Gas { get; set; }
    public int Gold { get; set; }
    public int Exp { get; set; }
    public int Star { get; set; }

    /// <summary>
    /// 任务当前进度及完成进度
    /// </summary>
    public int CurrentAmount { get; set; }
    public int TotalAmount { get; set; }

    /// <summary>
    /// 任务状态
    /// </summary>
    public TaskEntity.MissionState State { get; set; }
}
