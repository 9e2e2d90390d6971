/*
 * Runs the main alliance screen, which hosts four subviews inside MidPart: info, member list,
 * request list and update form. Left-side tab buttons switch between these subviews, and the panel
 * forwards incoming alliance data to each of them. Init asks AllianceDataStore for alliance info,
 * instantiates the prefab and adds this component. Awake finds the children, attaches the subview
 * components, hides them, lays out tabs by title and calls Open, which shows the info tab and
 * starts the open effects. Close plays the exit effects, and half a second later CloseCallBack
 * deactivates the screen and brings back the building menu and main info. Dismiss confirms with a
 * dialog and then sends a title-dependent RPC.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 联盟信息主界面
/// </summary>
public class AllianceMainPanel : MonoBehaviour {
    /// <summary>
    /// 中间的背景部分
    /// </summary>
    private Transform midPartTr;
    /// <summary>
    /// 联盟信息界面
    /// </summary>
    private Transform allianceInfoTr;
    private Transform memberListTr;
    private Transform requestListTr;
    private Transform updateAllianceTr;
    private Transform memberBtnTr;
    private Transform requestBtnTr;
    private Transform eventBtnTr;
    private Transform dismissBtnTr;
    private FightChooseEffect[] effects;

    private AllianceInfo allianceInfo;
    private AllianceMembers allianceMembers;
    private AllianceRequests allianceRequests;
    private AllianceCreation allianceCreation;
    /// <summary>
    /// Tab background sprites keyed 0 info, 1 member, 2 request, 3 event, 4 dismiss; the Activate
    /// methods highlight by these keys.
    /// </summary>
    private Dictionary<byte, UISprite> switchButtons = new Dictionary<byte, UISprite>();

    /// <summary>
    /// The info request goes out before the panel exists; the returned component is the one Awake
    /// has set up on the new object.
    /// </summary>
    public static AllianceMainPanel Init() {
        AllianceDataStore.GetAllianceInfo();
		Transform main = UIManager.InstantiateToParent("UI/Alliance/AllianceMainPanel", "/UIRoot/Camera/Stretch/StretchPanel", "AllianceMainPanel");
        return main.gameObject.AddComponent<AllianceMainPanel>();
    }

	private void Awake() {
		// 获取中间窗口以及子窗口
		midPartTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart");
        allianceInfoTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Alliance Info");
		memberListTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Member List");
		requestListTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Request List");
		updateAllianceTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Update Alliance");
        dismissBtnTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/DismissBtn");

        // 获取切换按钮
        this.switchButtons.Add((byte)0, UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/InfoBtn").Find("Bg0").GetComponent<UISprite>());
        UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/InfoBtn", new UIEventManager.UIEventCallback(this.ActivateInfo));

        memberBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/MemberBtn");
        this.switchButtons.Add((byte)1, memberBtnTr.Find("Bg0").GetComponent<UISprite>());
        UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/MemberBtn", new UIEventManager.UIEventCallback(this.ActivateMember));

        requestBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/RequestBtn");
        this.switchButtons.Add((byte)2, requestBtnTr.Find("Bg0").GetComponent<UISprite>());
        UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/RequestBtn", new UIEventManager.UIEventCallback(this.ActivateRequest));

        eventBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/EventBtn");
        this.switchButtons.Add((byte)3, eventBtnTr.Find("Bg0").GetComponent<UISprite>());
        UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/EventBtn", new UIEventManager.UIEventCallback(this.ActivateEvent));

        dismissBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/DismissBtn");
        this.switchButtons.Add((byte)4, dismissBtnTr.Find("Bg0").GetComponent<UISprite>());
        UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/DismissBtn", new UIEventManager.UIEventCallback(this.Dismiss));

        // 初始化子窗口
        this.allianceRequests = this.requestListTr.gameObject.AddComponent<AllianceRequests>();
        this.allianceMembers = this.memberListTr.gameObject.AddComponent<AllianceMembers>();
        this.allianceInfo = this.allianceInfoTr.gameObject.AddComponent<AllianceInfo>();
        // Only the update form is wired here; the list and rank panels are passed as null.
        this.allianceInfo.ApplyTransforms(null, this.updateAllianceTr, null);
        this.allianceCreation = this.updateAllianceTr.gameObject.AddComponent<AllianceCreation>();

        // 隐藏不该显示的子窗口
        updateAllianceTr.gameObject.SetActive(false);
        allianceInfoTr.gameObject.SetActive(false);
        this.memberListTr.gameObject.SetActive(false);
        this.requestListTr.gameObject.SetActive(false);

        // Runs after allianceInfo is created, so the inner panel's dismiss caption is set too.
        this.ApplyPermission();
        // The effects are collected once, so only children present at Awake animate on open and
        // close.
        this.effects = this.transform.GetComponentsInChildren<FightChooseEffect>();
        Open();
	}

    /// <summary>
    /// Stacks the tabs below the member tab at x -460, 90 apart. For example, with member y 100,
    /// officers get request 10, event -80 and dismiss -170. Plain members get no request tab, so
    /// event is at 10 and dismiss at -80.
    /// </summary>
    public void ApplyPermission() {
        // 只有副长及以上的有权限看到申请page            
        if (UserData.Instance.Title != AllianceConsts.AllianceTitle.Member) {
            requestBtnTr.gameObject.SetActive(true);
            requestBtnTr.localPosition = new Vector3(-460, memberBtnTr.localPosition.y - 90f, 0);
            eventBtnTr.localPosition = new Vector3(-460, requestBtnTr.localPosition.y - 90f, 0);
            dismissBtnTr.localPosition = new Vector3(-460, eventBtnTr.localPosition.y - 90f, 0);
        }
        else {
            requestBtnTr.gameObject.SetActive(false);
            eventBtnTr.localPosition = new Vector3(-460, memberBtnTr.localPosition.y - 90f, 0); 
            dismissBtnTr.localPosition = new Vector3(-460, eventBtnTr.localPosition.y - 90f, 0);
        }

        // 区分联盟职位设置解散还是退出联盟
        this.dismissBtnTr.Find("Label").GetComponent<UILabel>().text = UserData.Instance.Title == AllianceConsts.AllianceTitle.President ? "解散联盟" : "退出联盟";
        // The inner info panel only gets its caption once it has been created.
        if (allianceInfo != null) {
            this.allianceInfo.ApplyPermission();
        }
    }

    /// <summary>
    /// 处理点击解散按钮的回调
    /// </summary>
    /// <param name="args"></param>
    public void Dismiss(object args){
        // A president is asked to confirm dissolving the alliance, and anyone else is warned that
        // leaving clears their contributions, war record and buffs. OnDismissConfirm handles the
        // answer.
        AlertDialog.ShowDialog(this.OnDismissConfirm, null, "提示", UserData.Instance.Title == AllianceConsts.AllianceTitle.President ? "确定要解散联盟吗？" : "离开联盟后,你在该联盟所贡献的夸克能、联盟战胜负场纪录、联盟BUFF加成都会清除", new string[] { "确定", "取消" }, AlertDialog.Style.Pay);
    }

    private void OnDismissConfirm(bool issure, object args) {
        if (!issure) return;
        // The title is read again on confirm: request 2013 for a president, 2014 otherwise, with
        // no parameters.
        TcpRpc.Call(UserData.Instance.Title == AllianceConsts.AllianceTitle.President ? 2013 : 2014, null);
    }

    /// <summary>
    /// 激活事件按钮的操作
    /// </summary>
    /// <param name="args"></param>
    public void ActivateEvent(object args){
        // Hides the screen at once without the close animation and then opens the event panel.
        CloseCallBack(null);
        AllianceCtrl.OpenEventPanel();
    }

    /// <summary>
        /// 激活申请的按钮的操作
        /// </summary>
        /// <param name="args"></param>
    private void ActivateRequest(object args) {
        // A tap on the tab already shown does nothing, leaving highlights and panels as they are.
        if (this.requestListTr.gameObject.activeInHierarchy) {
            return; // 已经激活了当前窗口
        }
        // Every tab goes back to the plain sprite before the chosen one gets the highlight, so
        // only one stays highlighted.
        foreach (UISprite sprite in this.switchButtons.Values) {
            sprite.spriteName = "bt3";
        }
        this.switchButtons[(byte)2].spriteName = "btn4";
        // The update form is hidden too, so it cannot stay open after leaving the info tab.
        this.updateAllianceTr.gameObject.SetActive(false);
        this.allianceInfoTr.gameObject.SetActive(false);
        this.memberListTr.gameObject.SetActive(false);
        this.requestListTr.gameObject.SetActive(true);
    }

    /// <summary>
        /// 激活联盟成员操作
        /// </summary>
        /// <param name="args"></param>
    private void ActivateMember(object args) {
        if (this.memberListTr.gameObject.activeInHierarchy) {
            return; // 已经激活了当前窗口
        }
        foreach (UISprite sprite in this.switchButtons.Values) {
            sprite.spriteName = "bt3";
        }
        this.switchButtons[(byte)1].spriteName = "btn4";
        this.updateAllianceTr.gameObject.SetActive(false);
        this.allianceInfoTr.gameObject.SetActive(false);
        this.requestListTr.gameObject.SetActive(false);
        this.memberListTr.gameObject.SetActive(true);     
    }
    /// <summary>
        /// 激活联盟信息操作
        /// </summary>
        /// <param name="args"></param>
    private void ActivateInfo(object args) {
        // Open calls this after activating the screen; if the info tab was the last one shown,
        // this returns early and keeps its highlight.
        if (this.allianceInfoTr.gameObject.activeInHierarchy) {
            return; // 已经激活了当前窗口
        }
        foreach (UISprite sprite in this.switchButtons.Values) {
            sprite.spriteName = "bt3";
        }
        this.switchButtons[(byte)0].spriteName = "btn4";
        this.memberListTr.gameObject.SetActive(false);
        this.requestListTr.gameObject.SetActive(false);
        this.updateAllianceTr.gameObject.SetActive(false);
        this.allianceInfoTr.gameObject.SetActive(true);
    }
    
    /// <summary>
        /// 打开界面时，处理打开动画和负责子界面的打开
        /// </summary>
    public void Open() {
        // Hides the main HUD and building menu while the screen is up; CloseCallBack restores
        // both.
        MainInfo.JustUnActive();
        BuildingMenu.Hide();
        this.gameObject.SetActive(true);
        this.ActivateInfo(null);
        StartOpenEffect();
    }

    /// <summary>
    /// 关闭界面时，处理关闭动画
    /// </summary>
    public void Close() {
        StartCloseEffect();
    }

    #region Effects
    // 这里之所以不像其他界面那样采用透明度和缩放动画一起做，而不采用RenderCamera的动画，是因为该界面有Canvas界面，不能使用RenderCamera的动画
    private void StartOpenEffect() {
        foreach (FightChooseEffect ceffect in this.effects) {
            ceffect.DelayShow(true);
        } // 显示按钮的延迟动画
        // MidPart fades to full alpha over 0.5s while the tab buttons play their delayed show, and
        // the roll-in end sound is scheduled at 0.6s, just after the fade.
        TweenAlpha.Begin(this.midPartTr.gameObject, 0.5f, 1f).method = UITweener.Method.EaseInOut;
        AudioManager.PlayRollInAudio();
        TimeManager.RunAfterTime(0.6f, PlayRollInEndAudio, null);
    }

    private void PlayRollInEndAudio(object param) {
        AudioManager.PlayRollInEndAudio();
    }

    private void StartCloseEffect() {
        foreach (FightChooseEffect ceffect in this.effects) {
            ceffect.DelayShow(false);
        } // 隐藏按钮的延迟动画
        // Timeline: the buttons start their delayed hide at once, MidPart fades out from 0.25s to
        // 0.5s, and at 0.5s CloseCallBack deactivates the screen.
        TimeManager.RunAfterTime(0.25f, this.DelayHideMiddle, null);
        TimeManager.RunAfterTime(0.5f, this.CloseCallBack, null);
        AudioManager.PlayRollOutAudio();
    }
    /// <summary>
        /// 延迟
        /// </summary>
        /// <param name="args"></param>
    private void DelayHideMiddle(object param) {
        TweenAlpha.Begin(this.midPartTr.gameObject, 0.25f, 0f).method = UITweener.Method.EaseInOut;
    }

    /// <summary>
    /// Also called directly by ActivateEvent and Clear, which skip the close animation.
    /// </summary>
    public void CloseCallBack(object args) {
        this.gameObject.SetActive(false);
        BuildingMenu.Show();
        MainInfo.JustActive();
    }
    #endregion
    #region Data Module
    /// <summary>
    /// 用于更新联盟详细信息
    /// </summary>
    /// <param name="detail"></param>
    public void UpdateAllianceInfo(AllianceDetail detail) {
        // Only detail records reach the info subview through this panel.
        this.allianceInfo.UpdateView(detail);
    }

    /// <summary>
    /// 初始化联盟成员列表
    /// </summary>
    /// <param name="members"></param>
    public void InitAllianceMember(List<AllianceMember> members) {
        this.allianceMembers.InitView(members);
    }

    /// <summary>
    /// 初始化联盟申请列表
    /// </summary>
    /// <param name="requests"></param>
    public void InitAllianceRequest(List<AllianceRequest> requests) {
        this.allianceRequests.InitView(requests);
    }

    public void OnModifyAllianceSuccess() {
        this.allianceCreation.OnModifyAllianceSuccess();
    }
    #endregion

    public void Clear() {
        // The HUD is restored only if the screen is showing; a hidden screen already restored it
        // when it closed.
        if (this.gameObject.activeInHierarchy) {
            this.CloseCallBack(null);
        }
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// These methods only forward request and member changes to the subviews created in Awake.
    /// </summary>
    public void DeleteRequest(int id) {
        this.allianceRequests.DeleteRequest(id);
    }

    public void AddRequest(AllianceRequest request) {
        this.allianceRequests.AddRequest(request);
    }

    public void AddMember(AllianceMember member) {
        this.allianceMembers.AddMember(member);
    }

    public void DeleteMember(int id) {
        this.allianceMembers.DeleteMember(id);
    }

    public void RefreshMembers() {
        this.allianceMembers.RefreshMembers();
    }
}
