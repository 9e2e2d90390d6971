/*
 * Runs one chat panel. Instance() creates the panel prefab on first use and attaches this
 * component. Its Awake hides every channel, selects the world channel and hooks input-length
 * checking. Typed text goes from OnSubmitBtnClicked through trimming, symbol stripping and a
 * length check; speaker messages also pass through a paid confirmation dialog. From there SendMsg
 * issues RPC 2003 with a network channel code. Incoming broadcasts arrive in OnReceiveMessage and
 * OnReceiveChatShortCut, which add color-tagged lines to the matching channel's RichText and offer
 * a shorter summary to MainInfo. Summaries MainInfo refuses wait in static lists until ShowMessage
 * replays them. Panel, instance, current channel and queues are all static, so Clear must run
 * before a fresh panel is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Chat : MonoBehaviour {
  /// <summary>
  /// Prefab path passed to UIManager.InstantiateToParent; the clone is named "Chat" under
  /// StretchPanel, which is why every hard-coded lookup starts with
  /// /UIRoot/Camera/Stretch/StretchPanel/Chat.
  /// </summary>
  public static string CHAT_UI_PATH = "UI/Panels/Chat";
  /// <summary>
  /// Compared with UtilString.GetTextLength rather than string.Length; the tips report
  /// MAX_INPUT_CHARS / 2, i.e. 30, as the number of Chinese characters allowed.
  /// </summary>
  private const int MAX_INPUT_CHARS = 60;
  /// <summary>
  /// Client-side channel keys that select UI containers and send paths; the wire uses NetMacro's
  /// integer codes instead, and OnReceiveMessage maps those back to these keys.
  /// </summary>
  private static string CHAT_CHANNEL_WORLD = "WORLD";
  private static string CHAT_CHANNEL_TROOPGROUP = "TROOPGROUP";
  private static string CHAT_CHANNEL_LABA = "LABA";
  private static string CHAT_CHANNEL_HINT = "HINT";
  /// <summary>
  /// Gold required both for a speaker message and for an alliance call in OnAllianceConfirm.
  /// </summary>
  private const int LABA_MSG_PRICE = 10;
  /// <summary>
  /// Static, so the chosen channel survives a panel rebuild; written only by SetChatChannel and
  /// reapplied every time SetDynamicVisible opens the panel.
  /// </summary>
  private static string curchannel = CHAT_CHANNEL_WORLD;
  /// <summary>
  /// Hex values inserted into NGUI [RRGGBB]...[-] color tags when incoming messages are formatted.
  /// </summary>
  private static string selfchatcolor = "FFFFFF";
  private static string otherchatcolor = "00FF00";
  private static string systemchatcolor = "FF0000";
  private static string timecolor = "FFFFFF";
  /// <summary>
  /// Sprite names written onto each channel button's Bg0 sprite by SetChannelBtnIcon.
  /// </summary>
  private const string CHANNEL_BTN_ICON_ACTIVE = "btn4";
  private const string CHANNEL_BTN_ICON_UNACTIVE = "bt3";

  /// <summary>
  /// Summaries that MainInfo.ShowChat or ShowLaba returned false for; ShowMessage replays and
  /// empties them, Clear discards them.
  /// </summary>
  private static List<string> chatList = new List<string>();
  private static List<string> labaList = new List<string>();

  /// <summary>
  /// Taunt lines; OnReceiveChatShortCut picks one at random for each fighting invite, using the
  /// same line in the panel and in the ticker.
  /// </summary>
  private static string[] attackstr = new string[]{
  "星际之中,我排名第二,还有谁敢称第一,不服来试试!",
    "就凭你,也想在我的基地中撒野,不服来试试!",
    "真的勇士,不刷喇叭不喷水,那就战个痛快吧!",
    "就凭你,也想在我的基地中撒野,不服来试试!",
    "少在这里夸口卖萌,战胜我你才有这个资格:",
    "你要是真有实力,就战胜我再说!",
    "只有嘴皮子功夫,不如咱们一战分雌雄!",
    "在我面前,你就是渣渣,不服的来挑战我!",
    "只有嘴皮子功夫,不如咱们一战分雌雄!",
    "在我的星际中,还有你说话的份儿?",
    "我就是这么牛,敢不敢来挑战我?"
};

  /*内容定义*/
  private enum ChatFlag {
    /// <summary>
    /// Ordinal values 0 to 3 are the integer "type" in shortcut payloads, cast directly in
    /// OnReceiveChatShortCut, so members must keep this order.
    /// </summary>
    ALLIANCE_INVITE,
    VISIT_INVITE,
    FIGHTING_INVITE,
    FIGHTING_REPLAY
  }

  /* static members */
  private static Chat instance;

  /// <summary>
  /// Instances come only from AddComponent in Instance(), never from new.
  /// </summary>
  protected Chat( ) {
  }

  public static Hashtable jieBingMsgTrTable = new Hashtable();
  public static Hashtable recvTroopsTable = new Hashtable();
  /// <summary>
  /// Keyed by receiver uid; each value is a Hashtable whose values are int counts summed by
  /// GetGiveTroopsCnt.
  /// </summary>
  public static Hashtable giveTroopMap = new Hashtable();

  private static Transform channelListTr = null;
  private static Transform msgInput = null;
  private static Transform sendBtn = null;
  // the ui object of the chat panel
  private static GameObject myui = null;

  /// <summary>
  /// A new alliance call is allowed once the server-time difference reaches 31: sent at 100,
  /// blocked through 130, allowed at 131.
  /// </summary>
  private static int allianceRequestThreshold = 31;    // cooldown time to call for alliance
  /// <summary>
  /// Starts at 0, so the first call is blocked only while server time is below 31.
  /// </summary>
  private static int lastAllianceRequestTime = 0;

  /*
   * main public methods
   */
  public void SetDynamicVisible(bool visible) {
    // Opening hides the main info widget and building menu at once; closing restores them only in
    // DelaySetActive, after the fade-out.
    if (visible) {
      MainInfo.JustUnActive();
      BuildingMenu.Hide();
    }

    if (visible) {
      Active(true);
      // Alpha is forced to 0 before the 0.5 s tween to 1, so every open fades in from transparent
      // even if a previous close left it partly faded.
      UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle").gameObject.GetComponent<UIPanel>().alpha = 0.0f;
      TweenAlpha.Begin(UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle").gameObject, 0.5f, 1.0f);
      AudioManager.PlayOnce("m165");
      // The coroutine needs an active component, which Active(true) above provides; it plays the
      // second sound when the fade-in ends.
      StartCoroutine(YieldPlayStartEffect(0.5f));
      // Reapplies the remembered channel so exactly one channel and its button icon are active
      // after opening.
      ChangeChatChannel(curchannel);
    }
    else {
      AudioManager.PlayOnce("m167");
      // At 0.25 s the Middle panel starts a 0.25 s fade to 0, which ends just as the 0.5 s timer
      // deactivates the whole UI.
      TimeManager.RunAfterTime(0.5f, DelaySetActive, null);
      TimeManager.RunAfterTime(0.25f, DelayHideMainWidget, null);
    }

    // Runs for both opening and closing. When closing, myui is still active here because
    // deactivation is delayed, so the effects are still found and told to hide.
    FightChooseEffect[] stageEfts = myui.GetComponentsInChildren<FightChooseEffect>();
    foreach (FightChooseEffect eft in stageEfts) {
      eft.DelayShow(visible);
    }
  }
  public void SetVisible(bool visible) {
    Active(visible);
    // we should active and de-active main widget promptly
    if (visible) {
      MainInfo.JustUnActive();
    }
    else {
      MainInfo.JustActive();
    }
  }
  /// <summary>
  /// Unlike static Clear, this leaves the queued summaries intact; nulling instance makes the next
  /// Instance() build a new panel.
  /// </summary>
  public void Destroy() {
    UIManager.DestoryUI(myui.transform);
    ActiveAllChatChannel(false);
    instance = null;
    myui = null;
  }
  public void Active(bool active) {
    myui.SetActive(active);
  }

  /// <summary>
  /// 添加聊天消息
  /// </summary>
  /// <param name="channel">聊天频道</param>
  /// <param name="msg">聊天消息</param>
  public void AddMsg(string channel, string msg) {
    // Only empty strings are filtered; an unknown channel key is logged and the message dropped.
    if (channel == string.Empty || msg == string.Empty) return;
    RichText rt = null;
    if (channel == CHAT_CHANNEL_WORLD) rt = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/WorldScrollParent/Content").GetComponent<RichText>();
    else if (channel == CHAT_CHANNEL_TROOPGROUP) rt = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/LianmengScrollParent/Content").GetComponent<RichText>();
    else if (channel == CHAT_CHANNEL_LABA) rt = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/LabaScrollParent/Content").GetComponent<RichText>();
    else if (channel == CHAT_CHANNEL_HINT) rt = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/SystemScrollParent/Content").GetComponent<RichText>();
    else {
      UtilLog.LogWarning("Error - 没有此聊天频道:" + channel);
      return;
    }
    // Catches a content object that has no RichText component; the message is then dropped with a
    // warning.
    if (!rt) {
      UtilLog.LogWarning("AddMsg() - channelRichTextContainer is null!");
      return;
    }
    rt.AddText(msg);
  }
  /// <summary>
  /// changes shown UI when input chat channel is changed
  /// </summary>
  public void ChangeChatChannel(string newChannel) {
    // Resets all four channels before activating one. In that reset the world, alliance and
    // speaker deactivations each turn the input box on, and only ActiveHintChannel(true) turns it
    // off, so input is visible for every channel except hint.
    if (newChannel == string.Empty) return;
    ActiveAllChatChannel(false);
    if (newChannel == CHAT_CHANNEL_WORLD) ActiveWorldChannel(true);
    else if (newChannel == CHAT_CHANNEL_TROOPGROUP) ActiveTroopGroupChannel(true);
    else if (newChannel == CHAT_CHANNEL_LABA) ActiveLabaChannel(true);
    else if (newChannel == CHAT_CHANNEL_HINT) ActiveHintChannel(true);
    else {
      UtilLog.LogWarning("Error - 没有此聊天频道:" + newChannel);
      return;
    }
    // Unknown keys return above, so this is reached only after a valid channel was activated.
    ToggleInputElements(newChannel != CHAT_CHANNEL_HINT);
  }
  public void AddQuanfuLabaMsg(string msg) {
  }

  /// <summary>
  /// Returns the total given to one receiver, e.g. a table holding 3 and 2 gives 5; a receiver with
  /// no table gives 0.
  /// </summary>
  public int GetGiveTroopsCnt(int recvUid) {
    Hashtable giveCntTable = giveTroopMap[recvUid] as Hashtable;
    if (giveCntTable == null) {
      return 0;
    }
    int ret = 0;
    foreach (int value in giveCntTable.Values) {
      ret += value;
    }
    return ret;
  }

  public RichText GetTroopGroupChannelRichText() {
    return UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/LianmengScrollParent/Content").GetComponent<RichText>();
  }

  /// <summary>
  /// Shows the troop donate list and hides the channel content lists, or the reverse when active is
  /// false.
  /// </summary>
  public void GetChatTroopActive(bool active) {
    UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/TroopDonateListPanel").gameObject.SetActive(active);
    UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists").gameObject.SetActive(!active);
  }

  /// <summary>
  /// Stores the receiver uid on the DonateTroopListWnd component of the donate panel.
  /// </summary>
  public void GetChatTroopRecId(int recId) {
    Transform dt = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/TroopDonateListPanel");

    DonateTroopListWnd dntWnd = dt.GetComponent<DonateTroopListWnd>();
    dntWnd.recvUid = recId;
  }

  /*
   * private functions
   */
  private void ClearMsgInput() {
    // This local shadows the static msgInput field; only the label text is cleared, not
    // UIInput.value.
    Transform msgInput = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang");
    if (!msgInput) {
      UtilLog.LogWarning("no transform when trying to get " +
        "/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang");
      return;
    }
    msgInput.GetComponent<UIInput>().label.text = string.Empty;
  }
  private void ActiveWorldChannel(bool active) {
    Transform channelTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/WorldScrollParent");
    if (!channelTr) {
      UtilLog.LogWarning("no panel when trying to get /UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/WorldScrollParent");
      return;
    }
    // SetActive is called only when the state actually changes.
    if (channelTr.gameObject.active != active) channelTr.gameObject.SetActive(active);
    if (active) {
      // Content is relaid out after the channel object becomes active again.
      channelTr.Find("Content").GetComponent<RichText>().UpdateAllPos();
      // The alliance-invite, visit and fight buttons belong to the world channel; the other
      // channels' deactivation branches also hide them, and only this branch shows them.
      UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/lianmengshenqing").gameObject.SetActive(true);
      UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/visitshenqing").gameObject.SetActive(true);
      UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/youzhan").gameObject.SetActive(true);
    }
    else {
      UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/lianmengshenqing").gameObject.SetActive(false);
      UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/visitshenqing").gameObject.SetActive(false);
      UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/youzhan").gameObject.SetActive(false);
    }
    Transform channelBtn = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/ClassesBtns/WorldBtn");
    SetChannelBtnIcon(channelBtn, active);
    // The input box is turned on whether the channel is being activated or deactivated.
    UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang").gameObject.SetActive(true);
  }
  private void ActiveTroopGroupChannel(bool active) {
    Transform channelTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/LianmengScrollParent");
    if (!channelTr) {
      UtilLog.LogWarning("no panel when trying to get /UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/LianmengScrollParent");
      return;
    }
    if (channelTr.gameObject.active != active) channelTr.gameObject.SetActive(active);
    if (active) {
      channelTr.Find("Content").GetComponent<RichText>().UpdateAllPos();
    }
    else {
      UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/lianmengshenqing").gameObject.SetActive(false);
      UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/visitshenqing").gameObject.SetActive(false);
      UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/youzhan").gameObject.SetActive(false);
    }
    Transform channelBtn = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/ClassesBtns/LianmengBtn");
    SetChannelBtnIcon(channelBtn, active);
    UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang").gameObject.SetActive(true);
  }
  private void ActiveLabaChannel(bool active) {
    Transform channelTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/LabaScrollParent");
    if (!channelTr) {
      UtilLog.LogWarning("no panel when trying to get /UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/LabaScrollParent");
      return;
    }
    if (channelTr.gameObject.active != active) channelTr.gameObject.SetActive(active);
    if (active) {
      channelTr.Find("Content").GetComponent<RichText>().UpdateAllPos();
    }
    else {
      UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/lianmengshenqing").gameObject.SetActive(false);
      UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/visitshenqing").gameObject.SetActive(false);
      UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/youzhan").gameObject.SetActive(false);
    }
    Transform channelBtn = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/ClassesBtns/LabaBtn");
    SetChannelBtnIcon(channelBtn, active);
    UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang").gameObject.SetActive(true);
  }
  private void ActiveHintChannel(bool active) {
    Transform channelTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/SystemScrollParent");
    if (!channelTr) {
      UtilLog.LogWarning("no panel when trying to get /UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/SystemScrollParent");
      return;
    }
    if (channelTr.gameObject.active != active) channelTr.gameObject.SetActive(active);
    if (active) {
      channelTr.Find("Content").GetComponent<RichText>().UpdateAllPos();
    }
    else {
      UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/lianmengshenqing").gameObject.SetActive(false);
      UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/visitshenqing").gameObject.SetActive(false);
      UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/youzhan").gameObject.SetActive(false);
    }
    Transform channelBtn = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/ClassesBtns/SystemBtn");
    SetChannelBtnIcon(channelBtn, active);
    // Only activation of the hint channel touches the input box, hiding it because this channel
    // cannot send.
    if (active) {
      UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang").gameObject.SetActive(false);
    }
  }
  /// <summary>
  /// Hint is handled last, so after a full reset the input box is left active by the three calls
  /// before it.
  /// </summary>
  private void ActiveAllChatChannel(bool active) {
    ActiveWorldChannel(active);
    ActiveTroopGroupChannel(active);
    ActiveLabaChannel(active);
    ActiveHintChannel(active);
  }
  private void SendMsgToWorldChannel(string msg) {
    // All three sending channels use RPC 2003 with arguments [NetMacro channel code, text]; only
    // the code differs.
    List<object> messageRPCArgs = new List<object>() { NetMacro.CHAT_CHANNEL_WORLD, msg };
    TcpRpc.Call(2003, messageRPCArgs);
  }
  private void SendMsgToTroopGroupChannel(string msg) {
    List<object> args = new List<object>() { NetMacro.CHAT_CHANNEL_ALLIANCE, msg };
    TcpRpc.Call(2003, args);
  }
  private void SendMsgToLabaChannel(string msg) {
    // Client-side check against the 10-gold price; when short, an error dialog is shown and no RPC
    // is made.
    if (UserData.Instance.Gold < LABA_MSG_PRICE) {
      AlertDialog.ShowDialog(OnShowTip, null, "提示",
        "指挥官元宝不足 无法发送全频道喇叭消息!",
        new string[] { "确定" }, AlertDialog.Style.Error);
      return;
    }

    List<object> args = new List<object>() { NetMacro.CHAT_CHANNEL_SPEAKER, msg };
    TcpRpc.Call(2003, args);
  }
  private void SendMsgToHintChannel(string msg) {
    // hint channel only allow receiving msg
  }
  /// <summary>
  /// Dispatches on the client key; the hint key reaches a method that does nothing.
  /// </summary>
  private void SendMsg(string channel, string msg) {
    if (channel == string.Empty || msg == string.Empty) return;
    if (channel == CHAT_CHANNEL_WORLD) SendMsgToWorldChannel(msg);
    else if (channel == CHAT_CHANNEL_TROOPGROUP) SendMsgToTroopGroupChannel(msg);
    else if (channel == CHAT_CHANNEL_LABA) SendMsgToLabaChannel(msg);
    else if (channel == CHAT_CHANNEL_HINT) SendMsgToHintChannel(msg);
    else {
      UtilLog.LogWarning("Error - 没有此聊天频道:" + channel);
      return;
    }
  }
  private static void ToggleInputElements(bool active) {
  }
  /// <summary>
  /// Expects a child named "Bg0" with a UISprite; a missing button transform is ignored.
  /// </summary>
  private void SetChannelBtnIcon(Transform channelBtnTr, bool active) {
    if (!channelBtnTr) return;
    UISprite btnIcon = channelBtnTr.Find("Bg0").GetComponent<UISprite>();
    if (active) btnIcon.spriteName = CHANNEL_BTN_ICON_ACTIVE;
    else btnIcon.spriteName = CHANNEL_BTN_ICON_UNACTIVE;
  }
  /// <summary>
  /// curchannel is updated only after the root Chat object is found and the channel applied, so a
  /// failed lookup leaves it unchanged.
  /// </summary>
  private void SetChatChannel(string channel) {
    if (channel == string.Empty) return;
    Transform chatTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat");
    if (!chatTr) {
      UtilLog.LogWarning("no transform when trying to get " +
        "/UIRoot/Camera/Stretch/StretchPanel/Chat");
      return;
    }
    ChangeChatChannel(channel);
    curchannel = channel;
  }
  /// <summary>
  /// Fires 0.5 s after a close; myui may already be gone if the panel was cleared meanwhile, hence
  /// the check.
  /// </summary>
  private void DelaySetActive(object args) {
    if (myui) {
      myui.SetActive(false);
    }
    MainInfo.JustActive();
    BuildingMenu.Show();
  }
  /// <summary>
  /// Fades the Middle panel to transparent over 0.25 s during a close.
  /// </summary>
  private void DelayHideMainWidget(object args) {
    TweenAlpha.Begin(
      UIManager.GetUITransform(
        "/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle"
      ).gameObject, 0.25f, 0.0f);

  }

  /*
   * static functions
   */
  public static Chat Instance() {
    // myui is assigned before AddComponent because Awake runs inside AddComponent and already uses
    // myui.
    if (instance == null) {
      myui = UIManager.InstantiateToParent(CHAT_UI_PATH,
               "/UIRoot/Camera/Stretch/StretchPanel", "Chat").gameObject;
      if (!myui.GetComponent<Chat>())
        instance = myui.AddComponent<Chat>();
    }
    return instance;
  }

  /*
   * monobehaviour functions
   */
  void Awake() {
    // Starts hidden with the world channel selected, so a panel created only to receive messages
    // stays invisible.
    ActiveAllChatChannel(false);
    SetChatChannel(CHAT_CHANNEL_WORLD);
    Active(false);

    // NGUI's EventDelegate binds by method name, so renaming OnChatChange detaches this handler
    // without a compile error.
    myui.transform.Find("Middle/inputkuang").gameObject.GetComponent<UIInput>().onChange.Add(new EventDelegate (
    this, "OnChatChange"));
  }
  void Start() {
  }

  /*UI回调函数*/
  void OnChatChange () {
    // On each change that exceeds the limit a tip is shown and one character is removed from the
    // end, e.g. a value measuring 61 loses its last character.
    Transform msgInput = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang");

    string text = msgInput.GetComponent<UIInput> ().value;
    if (UtilString.GetTextLength(text) > MAX_INPUT_CHARS) {
      TinyTip.Instance().SetTip(string.Format("最多只能输入{0:d}个中文字符", MAX_INPUT_CHARS / 2));
      text = text.Substring(0, text.Length - 1);
      msgInput.GetComponent<UIInput> ().value = text;
    }
  }
  /// <summary>
  /// 关闭按钮点击
  /// </summary>
  public static void OnCloseBtnClicked(UIEventSender evtSender) {
    // Static handlers go through instance and rely on the panel already existing.
    instance.SetDynamicVisible(false);
    AudioManager.PlaySecondLevelBtnAudio();
  }

  public static void OnLabaBtnClicked(UIEventSender evtSender) {
    AudioManager.PlaySecondLevelBtnAudio();
    instance.SetChatChannel(CHAT_CHANNEL_LABA);
  }
  public static void OnLianmengBtnClicked(UIEventSender evtSender) {
    AudioManager.PlaySecondLevelBtnAudio();
    // A LeagueId of -1 blocks switching to the alliance channel.
    if (UserData.Instance.LeagueId == -1) {
      TinyTip.Instance().SetTip("指挥官还未加入联盟!");
      return;
    }
    instance.SetChatChannel(CHAT_CHANNEL_TROOPGROUP);
  }
  public static void OnSystemBtnClicked(UIEventSender evtSender) {
    AudioManager.PlaySecondLevelBtnAudio();
    instance.SetChatChannel(CHAT_CHANNEL_HINT);
  }
  public static void OnWorldBtnClicked(UIEventSender evtSender) {
    AudioManager.PlaySecondLevelBtnAudio();
    instance.SetChatChannel(CHAT_CHANNEL_WORLD);
  }
  public static void OnInputClick(UIEventSender evtSender) {
  }
  public static void OnSubmitBtnClicked(UIEventSender evtSender) {
    AudioManager.PlaySecondLevelBtnAudio();

    Transform msgInput = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang");
    if (!msgInput) {
      UtilLog.LogWarning("no transform when trying to get inputkuang");
      return;
    }

    // The label text is trimmed and NGUI markup is removed before the empty check, so input made
    // only of spaces or tags is rejected.
    string msg = msgInput.GetComponent<UIInput>().label.text;
    msg = msg.Trim();
    msg = NGUIText.StripSymbols(msg);

    if(msg == string.Empty)
    {
      TinyTip.Instance().SetTip("输入不能为空!");
      return;
    }
    // Stripped a second time with NGUITools before the length is measured.
    msg = NGUITools.StripSymbols(msg);
    int textLength = UtilString.GetTextLength(msg);
    if (textLength > MAX_INPUT_CHARS) {
      AlertDialog.ShowDialog(OnShowTip, null, "提示",
        string.Format("最多只能输入{0:d}个中文字符", MAX_INPUT_CHARS / 2),
        new string[] { "确定" }, AlertDialog.Style.Error);
      return;
    }
    string channel = curchannel;
    // Speaker messages are held in an ArrayList and sent only from OnSendLabaMsg once the pay
    // dialog is answered; other channels send immediately.
    if(channel == CHAT_CHANNEL_LABA) {
      ArrayList args = new ArrayList();
      args.Add(msg);

      string labPriceText = UtilString.FormatGreen(LABA_MSG_PRICE + "");
      string confirmText = string.Format("使用{0}军费发送喇叭？", labPriceText);
      AlertDialog.ShowDialog(OnSendLabaMsg, args, "提示",
        confirmText,
        new string[] { "确定", "取消" }, AlertDialog.Style.Pay);
    } else {
      instance.SendMsg(channel, msg);
    }
    // The input is cleared at once, even while a speaker dialog is pending; the text survives in
    // the dialog args.
    msgInput.GetComponent<UIInput>().value = string.Empty;
  }

  // INTERFACE: RPC
  public static void OnSendMessageResult(object json) {
    // retval[0] is the result code. OK returns silently, the other known codes are logged, and
    // only the time-limit and resource cases show anything to the player; unknown codes are
    // ignored.
    List<object> retval = (List<object>)json;
    int code = Convert.ToInt32(retval[0]);

    if (code == NetMacro.CHAT_RESULT_OK) {
      return;
    }
    if (code == NetMacro.CHAT_RESULT_UNKNOWN) {
      UtilLog.LogWarning("Error - 聊天未知错误:");
    }
    else if (code == NetMacro.CHAT_RESULT_UNKNOWN_CHANNEL) {
      UtilLog.LogWarning("Error - 错误的频道:");
    }
    else if (code == NetMacro.CHAT_RESULT_TOO_LONG) {
      UtilLog.LogWarning("Error - 文字太长:");
    }
    else if (code == NetMacro.CHAT_RESULT_TIME_LIMIT) {
      UtilLog.LogWarning("Error - 发言时间间隔过短 :");
      AlertDialog.ShowDialog(OnShowTip, null, "提示",
        "指挥官刚刚向星际传达过命令 请稍等20秒再发送命令吧",
        new string[] { "确定" }, AlertDialog.Style.Error);
    } else if (code == NetMacro.CHAT_RESULT_RESOURCE_LACK) {
      UtilLog.LogWarning("Error - 资源不够 :");
      TinyTip.Instance().SetTip("军费不足!");
    }
  }

  // INTERFACE: RPC 2004, broadcast
  public static void OnReceiveMessage(object json) {
    // Creates the panel, hidden, if needed so broadcasts are recorded even if chat was never
    // opened.
    if (!instance) Instance();

    List<object> retval = (List<object>)json;

    int type = Convert.ToInt32(retval[0]);
    Dictionary<string, object> infodict = (Dictionary<string, object>)retval[1];
    string nickname = string.Empty;
    string color = string.Empty;

    // The sender is matched against the local user id; the player's own lines get the self color
    // and a fixed name instead of the nickname.
    if ((string)infodict["uid"] == ClientStore.GetUserId()) {
      color = selfchatcolor;
      nickname = "自己";
    }
    else {
      color = otherchatcolor;
      nickname = (string)infodict["nickname"];
    }

    if (type == NetMacro.CHAT_CHANNEL_WORLD) {
      // Example with color 00FF00, nickname A, time 12:00 and words hi:
      // "[00FF00]A[-][FFFFFF][12:00][-]:[00FF00]hi[-]".
      instance.AddMsg(CHAT_CHANNEL_WORLD, string.Format("[{0}]{1}[-][{2}][{3}][-]:[{4}]{5}[-]",
        color, nickname, timecolor, infodict["time"], color, infodict["words"]));
    }
    else if (type == NetMacro.CHAT_CHANNEL_ALLIANCE) {
      instance.AddMsg(CHAT_CHANNEL_TROOPGROUP, string.Format("[{0}]{1}[-][{2}][{3}][-]:[{4}]{5}[-]",
        color, nickname, timecolor, infodict["time"], color, infodict["words"]));
    }
    else if (type == NetMacro.CHAT_CHANNEL_SPEAKER) {
      instance.AddMsg(CHAT_CHANNEL_LABA, string.Format("[{0}]{1}[-][{2}][{3}][-]:[{4}]{5}[-]",
        color, nickname, timecolor, infodict["time"], color, infodict["words"]));
    }
    else if (type == NetMacro.CHAT_CHANNEL_SYSTEM) {
      // System lines use a fixed red name and no per-sender color.
      instance.AddMsg(CHAT_CHANNEL_HINT, string.Format("[FF0000]{0}[-][{1}]:{2}",
        nickname, infodict["time"], infodict["words"]));
    }

    string chatToShow;
    // A shorter ticker line built from RichTextItem.GetRealContent of the words; alliance messages
    // fall to the uncolored last branch.
    if (type == NetMacro.CHAT_CHANNEL_WORLD) chatToShow = string.Format("[{0}]{1}:{2}[-]",
      color, nickname, RichTextItem.GetRealContent((string)infodict["words"]));
    else if (type == NetMacro.CHAT_CHANNEL_SPEAKER) chatToShow = string.Format("[{0}]{1}:{2}[-]",
      color, nickname, RichTextItem.GetRealContent((string)infodict["words"]));
    else if (type == NetMacro.CHAT_CHANNEL_SYSTEM) chatToShow = string.Format("[FF0000]{0}:[-]{1}",
      nickname, RichTextItem.GetRealContent((string)infodict["words"]));
    else chatToShow = string.Format("{0}:{1}", nickname, RichTextItem.GetRealContent((string)infodict["words"]));
    // If MainInfo does not take the line now, it is queued for ShowMessage.
    bool showflag = MainInfo.ShowChat(chatToShow);
    if (!showflag) chatList.Add(chatToShow);
    if (type == NetMacro.CHAT_CHANNEL_SPEAKER) {
      // Speaker messages also go to the speaker banner, using the payload nickname rather than the
      // name substituted for the local user.
      string labaContent = infodict["nickname"] + ":" + infodict["words"];
      bool showlaba = MainInfo.ShowLaba(labaContent);
      if (!showlaba) labaList.Add(labaContent);
    }
  }
  public static void OnReceiveChatShortCut(object json) {
    if (!instance) Instance();

    List<object> retval = (List<object>)json;
    int type = Convert.ToInt32(retval[0]);
    Dictionary<string, object> info = (Dictionary<string, object>)retval[1];

    string value = string.Empty;
    string uid = (string)info["uid"];
    string nickname = (string)info["nickname"];
    // Payload types outside 0 to 3 match no branch, so nothing is added.
    ChatFlag flag = (ChatFlag)Convert.ToInt32(info["type"]);
    string time = (string)info["time"];
    List<object> data = null;
    string chatToShow = string.Empty;
    if (flag == ChatFlag.ALLIANCE_INVITE) {
      data = (List<object>)info["data"];
      string allianceUid = (string)data[0];
      string allianceName = (string)data[1];
      // The #<RichtextBtn;label|param># segment embeds a clickable button whose "label|param"
      // string is split by OnMutualMsgBtnClicked; argument {0} appears only inside that button.
      instance.AddMsg(CHAT_CHANNEL_WORLD, string.Format("[00FF00]{1}[-][FFFFFF][{2}]:[-][00FF00]联盟[-][FFFF00]{3}[-][00FF00]正在星际中招收成员,欢迎大家![-]#<RichtextBtn;加入联盟|{0}>#",
        allianceUid, nickname, time, allianceName));
      chatToShow = string.Format("[00FF00]{0}:[-][00FF00]联盟[-][FFFF00]{1}[-][00FF00]正在星际中招收成员,欢迎大家![-]",
        nickname, allianceName);
      if (!MainInfo.ShowChat(chatToShow)) chatList.Add(chatToShow);

      string labaContent = string.Format("{0}:联盟{1}正在星际中招收成员,欢迎大家!",
        nickname, allianceName);
      // Alliance invites are the only shortcut also offered to the speaker banner.
      if (!MainInfo.ShowLaba(labaContent)) labaList.Add(labaContent);
    }
    else if (flag == ChatFlag.VISIT_INVITE) {
      data = (List<object>)info["data"];
      string hostUid = (string)data[0];
      instance.AddMsg(CHAT_CHANNEL_WORLD, string.Format("[00FF00]{1}[-][-][FFFFFF][{2}]:[-][00FF00]邀请大家来参观在下的主基地,欢迎![-]#<RichtextBtn;访问|{0}>#",
        hostUid, nickname, time));
      chatToShow = string.Format("[00FF00]{0}:邀请大家来参观在下的主基地,欢迎![-]", nickname);
      if (!MainInfo.ShowChat(chatToShow)) chatList.Add(chatToShow);
    }
    else if (flag == ChatFlag.FIGHTING_INVITE) {
      data = (List<object>)info["data"];
      string opponentUid = (string)data[0];
      // Random.Range with int bounds excludes the upper bound, so the index stays within
      // attackstr.
      int index = UnityEngine.Random.Range(0, attackstr.Length);
      instance.AddMsg(CHAT_CHANNEL_WORLD, string.Format("[00FF00]{1}[-][{2}]:[00FF00]{3}[-]#<RichtextBtn;攻击|{0}>#",
        opponentUid, nickname, time, attackstr[index]));
      chatToShow = string.Format("[00FF00]{0}:{1}[-]", nickname, attackstr[index]);
      if (!MainInfo.ShowChat(chatToShow)) chatList.Add(chatToShow);
    }
    else if (flag == ChatFlag.FIGHTING_REPLAY) {
      data = (List<object>)info["data"];
      string replayid = (string)data[0];
      string battlename = (string)data[1];
      // Replay entries show only the battle name and a watch button, without sender or time.
      instance.AddMsg(CHAT_CHANNEL_WORLD, string.Format("[00FF00]{0}[-]#<RichtextBtn;观看录像|{1}>#",
        battlename, replayid));
      chatToShow = string.Format("[00FF00]{0}[-]", battlename);
      if (!MainInfo.ShowChat(chatToShow)) chatList.Add(chatToShow);
    }
  }
  public static void OnSendLabaMsg(bool isSure, object args) {
    // Gold is checked before isSure, so the tip appears even after a cancel when gold is short;
    // only a confirmed dialog with at least 10 gold sends, and SendMsgToLabaChannel checks again.
    if (UserData.Instance.Gold < LABA_MSG_PRICE) {
      TinyTip.Instance().SetTip("军费不足!");
      return;
    }

    ArrayList argList = (ArrayList)args;
    if (isSure) {
      instance.SendMsg(CHAT_CHANNEL_LABA, (string)argList[0]);
    }
  }

  /// <summary>
  /// 错误处理回调
  /// </summary>
  public static void OnShowTip(bool isSure, object args) {
    /* 显示对话框时 不会有任何操作 只是单纯的提示 */
  }


  /// <summary>
  /// 显示聊天信息
  /// </summary>
  public static void ShowMessage() {
    // The return values are not checked here; both lists are emptied whether or not MainInfo
    // accepted each entry.
    foreach (string msg in chatList) {
      MainInfo.ShowChat(msg);
    }
    chatList.Clear();
    foreach (string laba in labaList) {
      MainInfo.ShowLaba(laba);
    }
    labaList.Clear();
  }

  /// <summary>
  /// 聊天框销毁清理
  /// </summary>
  public static void Clear() {
    // Does nothing when no panel exists; otherwise destroys the UI and drops all queued summaries.
    if (instance) {
      Destroy(myui);
      myui = null;
      instance = null;
      chatList.Clear();
      labaList.Clear();
    }
  }

  public static void OnMutualMsgBtnClicked(GameObject obj) {
    if (!obj) return;
    RichTextParam btnCmd = obj.GetComponent<RichTextParam>();
    // The click parameter has the form "opcode|param"; the four opcodes below match the button
    // labels written by OnReceiveChatShortCut.
    string cmdMsg = btnCmd.GetClickParam();
    Debug.Log(cmdMsg);
    string[] cmds = cmdMsg.Split('|');
    string opcode = cmds[0];
    string param = cmds[1];
    if (opcode.Equals("访问")) {
      string visitUid = param;
      Debug.Log("InviteVisit uid:" + visitUid);
      VisitCtrl.ServerVisitHome(visitUid);
    }
    else if (opcode.Equals("攻击")) {
      string challengeUid = param;
      // Challenging your own uid is refused on the client.
      if (challengeUid.Equals(ClientStore.GetUserId())) {
        TinyTip.Instance().SetTip("不能攻击自己!");
        return;
      }
      FightCtrl.ChallengeInviteFight(challengeUid);
    }
    else if (opcode.Equals("观看录像")) {
      string replayid = param;
      ReplayManager.StartReplay(replayid);
    }
    else if (opcode.Equals("加入联盟")) {
      // The alliance uid is carried as a string and converted to int for RPC 2012.
      int allianceUid = Convert.ToInt32(param);
      int cmd = 2012;
      List<object> argList = new List<object>();
      argList.Add(allianceUid);
      TcpRpc.Call(cmd, argList);
    }
  }

  public static void OnAllianceClicked(UIEventSender evtSender) {
    // check if in a alliance
    if (UserData.Instance.LeagueId == -1) {
      TinyTip.Instance().SetTip("[FF0000]指挥官还未加入联盟![-]");
      return;
    }
    // check if can send request now
    if (TimeManager.GetServerTime() - lastAllianceRequestTime < allianceRequestThreshold) {
      TinyTip.Instance().SetTip("[FF0000]【联盟邀请】功能需要间隔30秒才能使用，请一会再试！[-]");
      return;
    }
    // confirmation for the request
    string allianceCallFee = UtilString.FormatGreen("10");
    // The displayed fee "10" is a literal, while the check in OnAllianceConfirm uses
    // LABA_MSG_PRICE, which is also 10.
    string confirmText = string.Format("发送联盟邀请，需要{0}军费进行通信，请问是否执行！", allianceCallFee);
    AlertDialog.ShowDialog(OnAllianceConfirm, null, "提示", confirmText,
        new string[] { "确定", "取消" }, AlertDialog.Style.Pay);
  }

  private static void OnAllianceConfirm(bool isSure, object args) {
    // cancelled by the user
    if (!isSure) return;
    // check resource
    if (UserData.Instance.Gold < LABA_MSG_PRICE) {
      TinyTip.Instance().SetTip("[FF0000]军费不足![-]");
      return;
    }
    // call world alliance
    int cmd = 2035;
    List<object> argList = new List<object>();
    // RPC 2035 takes a single argument, 0.
    argList.Add(0);
    TcpRpc.Call(cmd, argList);
    // update alliance's timer
    lastAllianceRequestTime = TimeManager.GetServerTime();
  }

  public static void OnVisitClicked(UIEventSender evtSender) {
    UtilLog.LogDebug("参观申请");
    // RPC 1060 is called with an empty string rather than an argument list.
    TcpRpc.Call(1060, string.Empty);
  }
  public static void OnFightClicked(UIEventSender evtSender) {
    UtilLog.LogDebug("约战");
    // The confirmation answer is handled by FightCtrl.InviteFightCb, not by this class.
    AlertDialog.ShowDialog(FightCtrl.InviteFightCb, null, "发起约战",
      "发起约战，需要10军费进行宣传广播，请问是否执行！约战战斗，不会有资源损失！",
       new string[] { "确定", "取消" }, AlertDialog.Style.Welcome);
  }

  // wait for some time, see SetDynamicVisible for details
  private IEnumerator YieldPlayStartEffect(float waitTime) {
    // SetDynamicVisible passes 0.5 s, the length of the fade-in, so the sound plays as it
    // completes.
    yield return new WaitForSeconds(waitTime);
    AudioManager.PlayOnce("m166");
  }
}
