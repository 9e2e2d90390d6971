/*
 * Drives one row of the army research list. Init caches the row's child widgets and registers its
 * click handlers. Refresh works out the state, costs, duration and labels from a soldier level,
 * and BeginResearch and DoneResearch switch between the detail view and the progress view. Clicks
 * check the row state and the resources in UserData, show dialogs, and send research, cancel or
 * finish requests through TcpRpc; each request is blocked for one second by a freeze flag that a
 * coroutine sets and clears. While the finish-now dialog is open, Update recalculates its gold
 * cost every frame from the researcher's start time and duration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArmyResearchItem : MonoBehaviour
{
    public string ArmyId;
    public int CurrentLevel;
    public int CostMineral;
    public int CostGas;
    public int CostDark;
    public int ResearchDuration;

    public Transform ArmyResearchDetail;
    public Transform ArmyResearchProgress;

    public UISprite ArmyIcon;
    public UILabel Level;

    public UILabel ResearchDurationLabel;

    public UILabel CostMineralLabel;
    public UILabel CostGasLabel;
    public UILabel CostDarkLabel;

    public UISlider ProgressBar;
    public UILabel RemainDuration;

    public Transform ResearchButton, CancelButton, FinishButton;

    public UISprite ResearchSprite;
    public UILabel ResearchLabel;

    public BuildingBase FusionResearcher;

    /// <summary>
    /// The minimum researcher level for the id that Refresh picks; if the researcher is below it,
    /// the row becomes UnActive.
    /// </summary>
    public int ResearcherLevelLimit;

    public SoldierState State;

    /// <summary>
    /// Set by a confirmed cancel and cleared by a new research request; while it is true,
    /// DoneResearch shows no success tip.
    /// </summary>
    private bool hideTips = false;

    //立即完成研究窗口打开中
    private bool isFinishImmediatelyDialogOpening = false;

    /// <summary>
    /// Each freeze flag stays true for one second after its request is sent, and a repeat request
    /// in that window is dropped.
    /// </summary>
    private bool isFreezeResearch = false;
    private bool isFreezeCancelResearch = false;
    private bool isFreezeFinishResearch = false;


    /// <summary>
    /// Grey, half-transparent tint that RefreshResearchButton puts on the research icon when
    /// research cannot start.
    /// </summary>
    public Color DisableColor = new Color(111f / 255f, 111f / 255f, 111f / 255f, 128f / 255f);
    public Color ActiveColor = Color.white;

    void Update()
    {
        //立即完成窗口开启中，实时更新所需军费
        if (!isFinishImmediatelyDialogOpening)
        {
            return;
        }

        // Remaining seconds in server time: a start of 1000 plus a duration of 600, read at server
        // time 1300, leaves 300.
        int remainTime = this.FusionResearcher.ResearchStartTime + this.FusionResearcher.ResearchDuration - TimeManager.GetServerTime();

        //防止窗口开启中，研究已完成，导致计算错误
        if (remainTime <= 0)
        {
            AlertDialog.Close();
            isFinishImmediatelyDialogOpening = false;

            return;
        }

        // Recalculated every frame so the dialog message tracks the remaining time, using the same
        // conversion as OnFinish and OnFinishConfirm.
        int cost = UtilMath.ConvertResearchTimeToGold(remainTime);

        AlertDialog.setMsg(string.Format("是否花费{0}军费立即完成研究", UtilString.FormatGreen(cost.ToString())));
    }

    /// <summary>
    /// Every child path is fixed relative to the row prefab. If one is missing, Find returns null
    /// and the GetComponent call on that result throws.
    /// </summary>
    public void Init()
    {
        this.FusionResearcher = CityBuildingCtrl.Instance.FusionResearcher;
        this.ArmyIcon = this.transform.Find("ArmyIcon/Icon").GetComponent<UISprite>();
        this.Level = this.transform.Find("ArmyIcon/Level").GetComponent<UILabel>();

        this.ArmyResearchDetail = this.transform.Find("ArmyResearchDetail");
        this.ResearchDurationLabel = this.transform.Find("ArmyResearchDetail/Duration").GetComponent<UILabel>();
        this.CostMineralLabel = this.transform.Find("ArmyResearchDetail/CostMineral/Price").GetComponent<UILabel>();
        this.CostDarkLabel = this.transform.Find("ArmyResearchDetail/CostDark/Price").GetComponent<UILabel>();
        this.CostGasLabel = this.transform.Find("ArmyResearchDetail/CostGas/Price").GetComponent<UILabel>();

        this.ArmyResearchProgress = this.transform.Find("ArmyResearchProgress");
        this.ProgressBar = this.transform.Find("ArmyResearchProgress").GetComponent<UISlider>();
        this.RemainDuration = this.transform.Find("ArmyResearchProgress/Remain").GetComponent<UILabel>();

        this.ResearchButton = this.transform.Find("ActionButton/ResearchBtn");
        this.CancelButton = this.transform.Find("ActionButton/CancelBtn");
        this.FinishButton = this.transform.Find("ActionButton/FinishBtn");

        this.ResearchSprite = this.transform.Find("ActionButton/ResearchBtn/Icon").GetComponent<UISprite>();
        this.ResearchLabel = this.transform.Find("ActionButton/ResearchBtn/Label").GetComponent<UILabel>();

        // Handlers are registered by full hierarchy path, so they depend on where this row sits
        // and what it is named in the hierarchy.
        string iconPath = UtilUnity.GetFullPath(this.ArmyIcon.transform);
        UIEventManager.RegisterClickEvent(iconPath, new UIEventManager.UIEventCallback(OnShowArmyInfo), null);

        string researchBtnPath = UtilUnity.GetFullPath(this.ResearchButton);
        UIEventManager.RegisterClickEvent(researchBtnPath, new UIEventManager.UIEventCallback(OnResearch), null);

        string cancelBtnPath = UtilUnity.GetFullPath(this.CancelButton);
        UIEventManager.RegisterClickEvent(cancelBtnPath, new UIEventManager.UIEventCallback(OnCancel), null);

        string finishBtnPath = UtilUnity.GetFullPath(this.FinishButton);
        UIEventManager.RegisterClickEvent(finishBtnPath, new UIEventManager.UIEventCallback(OnFinish), null);
    }

    public void Refresh(int level)
    {
        // Once State is Top, none of the branches below change it again.
        if (level >= ArmyNatureInfo.GetMaxLevel(UtilString.GetIdFromTypeLevel(this.ArmyId, 1)))
        {
            this.State = SoldierState.Top;
        }

        // ID按前端UnitData中的定义 1-10级，0开始为实际等级index
        string id = level == -1 ? UtilString.GetIdFromTypeLevel(this.ArmyId, level + 2) : UtilString.GetIdFromTypeLevel(this.ArmyId, level + 1);
        // At top level there is no next level, so the id uses the current level. With a maximum of
        // 10, level 10 uses the level-10 id, level 3 uses level 4, and levels -1 and 0 both use
        // level 1.
        if (this.State == SoldierState.Top)
        {
            id = UtilString.GetIdFromTypeLevel(this.ArmyId, level);
        }

        this.CurrentLevel = level;

        // Only index 0 (mineral), 1 (gas) and 3 (dark matter) are read. At Top every cost is 0.
        List<int> costRes = this.State == SoldierState.Top ? new List<int>() { 0, 0, 0, 0 } : ArmyResearchInfo.GetCost(id);

        this.CostMineral = costRes[0];
        this.CostGas = costRes[1];
        this.CostDark = costRes[3];

        // The level limit is read even at Top, where the id is the one for the current level.
        this.ResearcherLevelLimit = ArmyResearchInfo.GetLevelLimit(id);
        if (this.State != SoldierState.Top)
        {
            // A negative level or a researcher below the limit gives UnActive, level 0 gives
            // Locked and needs an unlock, and any positive level gives UnLocked.
            if (level < 0 || this.FusionResearcher.Level < this.ResearcherLevelLimit)
            {
                this.State = SoldierState.UnActive;
            }
            else if (level == 0)
            {
                this.State = SoldierState.Locked;
            }
            else
            {
                this.State = SoldierState.UnLocked;
            }
        }

        // At level 0 or below the "_1" sprite variant is used, the same variant DoTrainItem shows
        // for soldiers that are not unlocked.
        this.ArmyIcon.spriteName = level > 0 ? this.ArmyId : string.Format("{0}_1", this.ArmyId);
        // A negative level is shown as 0 stars.
        this.Level.text = string.Format("{0}★", level < 0 ? 0 : level);

        this.ResearchDuration = (this.State == SoldierState.Top) ? 0 : ArmyResearchInfo.GetCostTime(id);
        this.ResearchDurationLabel.text = string.Format("[00FF00]{0}[-]", UtilMath.FormatCdTime(this.ResearchDuration));

        this.CostMineralLabel.text = this.CostMineral.ToString();
        this.CostDarkLabel.text = this.CostDark.ToString();
        this.CostGasLabel.text = this.CostGas.ToString();

        // The label shows the max-level text at Top, the unlock text at level 0 or below, and the
        // research text otherwise; the sprite depends only on the level.
        this.ResearchLabel.text = this.State == SoldierState.Top ? "已满级" : (level <= 0 ? "解锁" : "研究");
        this.ResearchSprite.spriteName = level <= 0 ? "jiesup" : "yanjiu";

        this.RefreshResearchButton();
    }

    public void RefreshResearchButton()
    {
        // While the researcher is researching, every row's collider is off, so no second research
        // can start. UnActive and Top rows stay clickable but tinted, so OnResearch can explain
        // why they cannot research.
        this.ResearchSprite.color = (FusionResearcher.State == BuildingState.Researching || this.State == SoldierState.UnActive || this.State == SoldierState.Top) ? DisableColor : ActiveColor;
        this.ResearchButton.GetComponent<BoxCollider>().enabled = (FusionResearcher.State != BuildingState.Researching);
    }

    public void BeginResearch()
    {
        this.ArmyResearchDetail.gameObject.SetActive(false);
        this.ArmyResearchProgress.gameObject.SetActive(true);

        this.ResearchButton.gameObject.SetActive(false);
        this.CancelButton.gameObject.SetActive(true);
        this.FinishButton.gameObject.SetActive(true);

        // DoneResearch on the controller later uses this reference to pick the row to restore.
        ArmyResearchCtrl.Instance.CurrentProcessingItem = this;
        if (BaseMissionGuide.Instance != null)
            BaseMissionGuide.Instance.OnBeginResearch(this);
    }

    public void DoneResearch()
    {
        this.ArmyResearchDetail.gameObject.SetActive(true);
        this.ArmyResearchProgress.gameObject.SetActive(false);

        this.ResearchButton.gameObject.SetActive(true);
        this.CancelButton.gameObject.SetActive(false);
        this.FinishButton.gameObject.SetActive(false);
        AudioManager.PlayRearchOrUnlockFinishAudio();
        if (BaseMissionGuide.Instance != null)
            BaseMissionGuide.Instance.OnDoneResearch(this);

        // After a confirmed cancel, the layout and sound are still restored but no success tip is
        // shown.
        if (this.hideTips)
        {
            return;
        }

        // When called from ArmyResearchCtrl.DoneResearch, CurrentLevel still holds the level from
        // before completion, because levels are refreshed only afterwards. Level 0 therefore
        // announces an unlock, and level n announces level n + 1.
        if (this.CurrentLevel == 0)
        {
            TinyTip.Instance().SetTip(ArmyNatureInfo.GetName(UtilString.GetIdFromTypeLevel(this.ArmyId, 1)) +  "解锁成功!");
        }
        else
        {
            TinyTip.Instance().SetTip(ArmyNatureInfo.GetName(UtilString.GetIdFromTypeLevel(this.ArmyId, this.CurrentLevel)) + (this.CurrentLevel + 1) + "级已经研究成功!");
        }
    }

    /// <summary>
    /// Checks run in order: Top, UnActive, the storage limit, mineral and gas, then dark matter.
    /// The first failure shows its dialog and returns, and a request with gold 0 is sent only if
    /// every check passes.
    /// </summary>
    private void OnResearch(object args)
    {
        if (this.State == SoldierState.Top)
        {
            AudioManager.PlayWarningAudio();
            AlertDialog.ShowDialog(null, null, "提示", "研究已满级",
                                   new string[] { "确定" },
                                   AlertDialog.Style.UnEnough);
            return;
        }

        //SoldierState.UnActive不能被研究，因为对应研究所等级不够
        if (this.State == SoldierState.UnActive)
        {
            AudioManager.PlayWarningAudio();
            AlertDialog.ShowDialog(null, null, "提示", string.Format("聚变研究所需达{0}级", UtilString.FormatGreen(this.ResearcherLevelLimit.ToString())),
                                   new string[] { "确定" },
                                   AlertDialog.Style.UnEnough);
            return;
        }

        // Only mineral and gas are checked against the storage limit; dark matter is checked
        // separately below.
        List<int> res = new List<int>{ this.CostMineral, this.CostGas };
        if (UserData.Instance.IsExceedResourceLimit(res, new AlertDialog.Control(this.OnExceedResourceLimit)))
        {
            return;
        }

        // If both are short, one generic message is shown; otherwise the missing resource gets its
        // own sound and text. Each case offers the shop and stops any running mission guide.
        bool flagMineral = this.CostMineral <= UserData.Instance.GetMineral();
        bool flagGas = this.CostGas <= UserData.Instance.GetGas();
        if (!flagMineral && !flagGas)
        {
            AudioManager.PlayWarningAudio();
            AlertDialog.ShowDialog(new AlertDialog.Control(this.OnGotoShop), null, "提示", "您的资源不足!",
                                   new string[] { "去商城", "取消" },
                                   AlertDialog.Style.Error);
            if (BaseMissionGuide.Instance != null)
                BaseMissionGuide.Instance.Stop();

            return;
        }
        else if (!flagMineral)
        {
            AudioManager.PlayLessMineralAudio();
            AlertDialog.ShowDialog(new AlertDialog.Control(this.OnGotoShop), null, "提示", "您的水晶不足!",
                                   new string[] { "去商城", "取消" },
                                   AlertDialog.Style.Error);
            if (BaseMissionGuide.Instance != null)
                BaseMissionGuide.Instance.Stop();

            return;
        }
        else if (!flagGas)
        {
            AudioManager.PlayLessGasAudio();
            AlertDialog.ShowDialog(new AlertDialog.Control(this.OnGotoShop), null, "提示", "您的天然气不足!",
                                   new string[] { "去商城", "取消" },
                                   AlertDialog.Style.Error);
            if (BaseMissionGuide.Instance != null)
                BaseMissionGuide.Instance.Stop();

            return;
        }

        //暗物质是否足够
        if (this.CostDark > UserData.Instance.GetDarkMatter())
        {
            AlertDialog.ShowDialog(null, null, "提示", "[FF0000]暗物质不足无法解锁![-]",
                                   new string[] { "确定" },
                                   AlertDialog.Style.Error);
            if (BaseMissionGuide.Instance != null)
                BaseMissionGuide.Instance.Stop();

            return;
        }

        this.SendResearchRequest(0);
        AudioManager.PlaySecondLevelBtnAudio();

    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the one-second freeze stretches or shrinks with
    /// Time.timeScale.
    /// </summary>
    private IEnumerator WaitForResearchFreezeTime()
    {
        this.isFreezeResearch = true;

        yield return new WaitForSeconds(1);

        this.isFreezeResearch = false;
    }

    private void OnExceedResourceLimit(bool issure, object args)
    {
        if (!issure)
        {
            return;
        }
    }

    private void OnGotoShop(bool isSure, object args)
    {
        if (isSure)
        {
            // Hide closes the research panel without animation and restores the main UI before the
            // resource shop opens.
            ArmyResearchCtrl.Hide();
            CashShop.OpenResShop();
        }
    }

    private void OnResearchInsufficientRes(bool isSure, object args)
    {
        AlertDialog.Close();
        if (!isSure)
        {
            return;
        }

        // args must be an ArrayList whose first element is the gold amount; the research is sent
        // with that gold only if IsSufficientResources accepts it.
        int gold = Convert.ToInt32(((ArrayList)args)[0]);

        if (UserData.Instance.IsSufficientResources(new List<int> { 0, 0, gold, 0 }, null, new AlertDialog.Control(this.OnInsufficientGold)))
        {
            this.SendResearchRequest(gold);
        }
    }

    private void OnResearchInsufficientDark(bool isSure, object args)
    {

    }

    private void SendResearchRequest(int gold)
    {
        // hideTips is cleared even when the freeze then drops this request. The request arguments
        // are the researcher Uid, the army type and the gold.
        this.hideTips = false;
        if (isFreezeResearch)
        {
            return;
        }
        StartCoroutine(WaitForResearchFreezeTime());

        List<object> args = new List<object>();
        args.Add(this.FusionResearcher.Uid);
        args.Add(this.ArmyId);
        args.Add(gold);

        TcpRpc.Call(1009, args);
    }

    private void OnCancel(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        // Only confirming in this dialog sends the cancel; the refund ratio appears only in the
        // message text.
        AlertDialog.ShowDialog(new AlertDialog.Control(this.OnCancelConfirm), null, "提示", "是否取消研究，将返还50%费用",
                               new string[] { "确定", "取消" },
                               AlertDialog.Style.UnEnough);
    }

    private IEnumerator WaitForCancelResearchFreezeTime()
    {
        this.isFreezeCancelResearch = true;

        yield return new WaitForSeconds(1);

        this.isFreezeCancelResearch = false;
    }

    private void OnCancelConfirm(bool isSure, object args)
    {
        if (!isSure)
        {
            return;
        }

        // hideTips is set before the freeze check, so it stays set even if this cancel request is
        // dropped.
        this.hideTips = true;
        if (isFreezeCancelResearch)
        {
            return;
        }
        StartCoroutine(WaitForCancelResearchFreezeTime());

        List<object> args1 = new List<object>();
        args1.Add(this.FusionResearcher.Uid);
        args1.Add(this.ArmyId);

        TcpRpc.Call(1010, args1);
    }

    private void OnFinish(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();

        int remainTime = this.FusionResearcher.ResearchStartTime + this.FusionResearcher.ResearchDuration - TimeManager.GetServerTime();

        int cost = UtilMath.ConvertResearchTimeToGold(remainTime);

        // The cost is passed as the dialog args, and setting the flag below starts Update's
        // per-frame refresh of the message.
        AlertDialog.ShowDialog(new AlertDialog.Control(this.OnFinishConfirm), cost, "提示", string.Format("是否花费{0}军费立即完成研究", UtilString.FormatGreen(cost.ToString())),
                               new string[] { "确定", "取消" },
                               AlertDialog.Style.Pay);

        isFinishImmediatelyDialogOpening = true;

    }
    private IEnumerator WaitForFinishResearchFreezeTime()
    {
        this.isFreezeFinishResearch = true;

        yield return new WaitForSeconds(1);

        this.isFreezeFinishResearch = false;
    }

    private void OnFinishConfirm(bool isSure, object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        // The dialog flag is cleared on either answer. The cost is then recalculated at confirm
        // time, so the gold check uses the current remaining time rather than the cost first
        // shown.
        isFinishImmediatelyDialogOpening = false;

        if (!isSure)
        {
            return;
        }

        int remainTime = this.FusionResearcher.ResearchStartTime + this.FusionResearcher.ResearchDuration - TimeManager.GetServerTime();

        int cost = UtilMath.ConvertResearchTimeToGold(remainTime);

        if (UserData.Instance.IsSufficientResources(new List<int>() { 0, 0, cost, 0 }, null, new AlertDialog.Control(this.OnInsufficientGold)))
        {
            this.SendFinishResearchRequest();
        }
    }

    /// <summary>
    /// Sends the researcher Uid and the army type; no gold amount is included, unlike
    /// SendResearchRequest.
    /// </summary>
    private void SendFinishResearchRequest()
    {
        if (isFreezeFinishResearch)
        {
            return;
        }
        StartCoroutine(WaitForFinishResearchFreezeTime());

        List<object> args = new List<object>();
        args.Add(this.FusionResearcher.Uid);
        args.Add(this.ArmyId);

        TcpRpc.Call(1011, args);
    }

    /// <summary>
    /// Closes the research panel with its animation but keeps the main UI hidden, then opens
    /// soldier info 0.3 s later, once the 0.5 s close has mostly run.
    /// </summary>
    private void OnShowArmyInfo(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        ArmyResearchCtrl.CloseFromotheModule();
        TimeManager.RunAfterTime(0.3f, new ScheduleCallback(this.OnHideDone), null);
    }

    private void OnHideDone(object param)
    {
        int soldierLevel = UserData.Instance.GetSoldierLevel(this.ArmyId); 
        // A type that has not been researched (level 0 or below) shows level-1 data.
        soldierLevel = (soldierLevel > 0) ? soldierLevel : 1;
        string str = UtilString.GetIdFromTypeLevel(this.ArmyId, soldierLevel);
        SoldierInfoCtrl.Open(str, new SoldierInfoCtrl.CloseCallBack(ArmyResearchItem.OnSoldierInfoCallBack), null);
    }

    /// <summary>
    /// Reopens the research panel with Show, which replays the open effect; it is passed as the
    /// soldier info close callback.
    /// </summary>
    public static void OnSoldierInfoCallBack(object args)
    {
        ArmyResearchCtrl.Show();
    }

    private void OnInsufficientGold(bool isSure, object args)
    {
        AlertDialog.Close();
        if (!isSure)
        {
            return;
        }
    }
}
