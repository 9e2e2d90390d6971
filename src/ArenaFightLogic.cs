/*
 * Runs an arena fight as a timed two-phase match. StartFight stamps the start time and enters the
 * preparing stage. HeartBeat then moves the stage forward and pushes a countdown to the shared
 * fight UI. Preparation ends after maxPrepareTime seconds or on the first deploy, whichever comes
 * first, and the fight phase then runs for maxPvpFightTime seconds before an end request is sent.
 * EndFight unpacks the server result list and opens the nested ArenaResult panel, which keeps its
 * one instance in a static field and reveals its arrow and return button on timers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ArenaFightLogic : FightLogic
{
    /// <summary>
    /// Real time at which preparation ended; the fight-phase countdown in HeartBeat is measured
    /// from this value, not from the fight start.
    /// </summary>
    private float endPrepareTime = 0;
    /// <summary>
    /// Both durations are in seconds.
    /// </summary>
    private int maxPrepareTime = 30;
    private int maxPvpFightTime = 180;

    /// <summary>
    /// Reached from the prepare timeout in HeartBeat or from the first deploy; both callers check
    /// for the preparing stage first, so the end time is stamped once.
    /// </summary>
    protected void OnPrepareEnd()
    {
        stage = FightStage.started;
        endPrepareTime = Time.realtimeSinceStartup;
    }

    protected void ModifyCountDownSeconds(int leftTime, bool preparing)
    {
        var ui = FightCommonUI.Instance();
        ui.RefreshLeftTime(leftTime, preparing);
    }
    /// <summary>
    /// Deploying the first unit ends preparation early, so the fight countdown starts at the deploy
    /// moment instead of after the full preparing time.
    /// </summary>
    protected override void OnFirstDeploy()
    {
        UtilLog.LogNormal("OnFirstDeploy~~~~~~~");
        fightSync.SyncAllEvent();
        if (stage == FightStage.preparing)
        {
            OnPrepareEnd();
        }
    }

    public override void EndFight(object rpcData)
    {
        base.EndFight(rpcData);

        // rpcData must be a list of at least seven entries; numbers arrive boxed as long, so each
        // one is unboxed to long before it is narrowed to int, and any other boxed type throws
        // InvalidCastException.
        List<object> ret = (List<object>)rpcData;
        stage = FightStage.end;

        // win = 1,fail = 2
        int residue = (int)((long)ret[0]);
        int myrankbefor = (int)((long)ret[1]);
        int myrankafter = (int)((long)ret[2]);
        string mynameafter = (string)ret[3];
        int targetrankbefor = (int)((long)ret[4]);
        string targetnameafter = (string)ret[5];
        int targetlevel = (int)((long)ret[6]);

        // Only residue 1 counts as a win; any other value opens the loss layout.
        bool won = residue == 1 ? true : false;
        // Open shows mylevel at wintip/end and targetlevel at wintip/start: the ranks after and
        // before; destroyPercent is the share the fight's completed/precent showed.
        ArenaResult.Open(won, myrankafter, myrankbefor, mynameafter, targetnameafter, myrankbefor - myrankafter, (int)(100f * this.score / this.totalScore));
        // The click handler is assigned after Open, but it is only called once the return button
        // shows, 1.5 s later.
        ArenaResult.onBtnClick = FightCtrl.StaticExitFight;
        FightCommonUI.Instance().SetVisible(false);
    }

    /// <summary>
    /// Static-only controller for the result panel; the protected constructor and static members
    /// mean all state is shared.
    /// </summary>
    class ArenaResult : MonoBehaviour
    {
        public static BtnClickDelegate onBtnClick;
        protected ArenaResult() { }
        static string MAIN_UI_PATH = "UI/Panels/ArenaResult";
        /// <summary>
        /// Effect1 and CloseEffect test this field, so a timer firing after the panel has been
        /// destroyed and the field cleared does nothing.
        /// </summary>
        static GameObject myui;
        /// <summary>
        /// Instantiates the panel, registers the return click, fills the percent, and then switches
        /// between the win and loss layouts; the arrow and return button start hidden, the arrow
        /// reappears after 1.0 s on a win only, and the return button reappears after 1.5 s in both
        /// cases.
        /// </summary>
        public static void Open(bool won, int mylevel, int targetlevel, string myname, string targetname, int rankIncr, int destroyPercent)
        {
            myui = UIManager.InstantiateToParent(MAIN_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "ArenaResult").gameObject;
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(myui.transform.Find("return")), fight_callback, null);
            myui.transform.Find("percent").gameObject.GetComponent<UILabel>().text = destroyPercent.ToString() + "%";
            if (won)
            {
                // A win with no rank change hides both names and the rank pair and shows the
                // "bubian" block instead.
                if (rankIncr != 0)
                {
                    myui.transform.Find("myname").gameObject.GetComponent<UILabel>().text = myname;
                    myui.transform.Find("targetname").gameObject.GetComponent<UILabel>().text = targetname;
                    myui.transform.Find("bubian").gameObject.SetActive(false);
                    myui.transform.Find("wintip/start").gameObject.GetComponent<UILabel>().text = targetlevel.ToString();
                    myui.transform.Find("wintip/end").gameObject.GetComponent<UILabel>().text = mylevel.ToString();
                }
                else
                {
                    myui.transform.Find("myname").gameObject.SetActive(false);
                    myui.transform.Find("targetname").gameObject.SetActive(false);
                    myui.transform.Find("wintip").gameObject.SetActive(false);
                    myui.transform.Find("bubian").gameObject.SetActive(true);
                }
                AudioManager.PlayOnce("m146");
                TimeManager.RunAfterTime(1.0f, Effect1, null);
            }
            else
            {
                myui.transform.Find("myname").gameObject.SetActive(false);
                myui.transform.Find("targetname").gameObject.SetActive(false);
                myui.transform.Find("linebottom").gameObject.SetActive(false);
                myui.transform.Find("linebottom2").gameObject.SetActive(true);
                myui.transform.Find("linetop").gameObject.SetActive(false);
                myui.transform.Find("linetop2").gameObject.SetActive(true);
                myui.transform.Find("win").gameObject.SetActive(false);
                myui.transform.Find("fail").gameObject.SetActive(true);
                myui.transform.Find("wintip").gameObject.SetActive(false);
                myui.transform.Find("bubian").gameObject.SetActive(true);
                AudioManager.PlayOnce("m147");
            }
            myui.transform.Find("UI_jiantou_1").gameObject.SetActive(false);
            myui.transform.Find("return").gameObject.SetActive(false);
            TimeManager.RunAfterTime(1.5f, CloseEffect, null);
        }
        static void Effect1(System.Object args)
        {
            if (myui) myui.transform.Find("UI_jiantou_1").gameObject.SetActive(true);
        }
        static void CloseEffect(System.Object args)
        {
            if (myui) myui.transform.Find("return").gameObject.SetActive(true);
        }
        static void fight_callback(System.Object args)
        {
            // onBtnClick must be set before the return button is clicked, or this call throws
            // NullReferenceException.
            onBtnClick();
            Destroy(myui);
            myui = null;
        }
        public delegate void BtnClickDelegate();
    }

    public override void InitUI()
    {
        base.InitUI();
        var ui = FightCommonUI.Instance();

        // Until the first HeartBeat replaces it, the countdown shows the sum of both phases: 30 +
        // 180 = 210 s.
        this.ModifyCountDownSeconds(maxPrepareTime + maxPvpFightTime, true);
        ui.SetResourceVisible(false);
        ui.SetHasResourceVisible(false);
    }

    public override void Init(object attackData, object defenseData)
    {
        base.Init(attackData, defenseData);
    }

    public override void StartFight()
    {
        // HeartBeat measures preparing time as now minus ic, so ic has to be stamped here before
        // the stage becomes preparing.
        ic = Time.realtimeSinceStartup;
        stage = FightStage.preparing;
        MainCamera.Instance.PlayCameraInitEffect();
    }

    public override void HeartBeat()
    {
        // The stage stays none until StartFight runs, so no countdown is sent before then.
        if (stage == FightStage.none)
            return;

        var now = Time.realtimeSinceStartup;
        // The timeout check comes before the countdown blocks, so on the tick that ends
        // preparation the started block runs at once and shows about 180.
        if (stage == FightStage.preparing && (now - ic) >= maxPrepareTime)
        {
            this.OnPrepareEnd();
        }

        if (stage == FightStage.preparing)
        {
            // After 12.6 s of preparation the elapsed time rounds to 13, so 17 is shown.
            int tused = Mathf.RoundToInt(now - ic);
            int tleft = maxPrepareTime - tused;
            this.ModifyCountDownSeconds(tleft, true);
        }

        if (stage == FightStage.started)
        {
            int tused = Mathf.RoundToInt(now - endPrepareTime);
            int tleft = maxPvpFightTime - tused;
            // Once time is up, ReqEndFight is sent again on every heartbeat while the stage stays
            // started; tleft is clamped so the display stops at 0.
            if (tleft <= 0)
            {
                this.ReqEndFight();
                tleft = 0;
            }
            this.ModifyCountDownSeconds(tleft, false);
        }
    }

    //点击界面上的按钮
    virtual protected void UIBtnClickCb(FightCommonUI.ButtonFlag flag)
    {
        //点击白旗
        if (flag == FightCommonUI.ButtonFlag.reutrnhome)
        {
            // Giving up with the white flag ends the fight through the same request as the
            // timeout.
            this.ReqEndFight();
        }
        //点击切换AI按钮
        else if (flag == FightCommonUI.ButtonFlag.autoai)
        {
            FightCtrl.instance.ReverseAutoAI();
        }
        //点击战场上部士兵列表
        else if (flag == FightCommonUI.ButtonFlag.soldierbtnclick)
        {
            SelectArmy.UnselectAllSoldiers();
        }
    }

}
