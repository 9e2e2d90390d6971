/// <summary>
/// Holds the tasks of a seven-day event and the panel that shows them. SevenDaysEventItem keeps a
/// task's progress capped at its goal. SevenDaysEventItemUi binds one task to a row. SevenDaysUi
/// owns five such rows, a day pager over days 1 to 8 (8 being the final-reward page), the reward
/// display and the pick button. All data is read from the shared SevenDaysEvent.Instance. Each Init
/// must run before ApplyData, since Init looks up the child transforms the other methods use and
/// registers the click handlers.
/// </summary>
public class SevenDaysEventItem {
    /// <summary>
    /// Backing field for Current, written only through the Current setter, so at the moment of
    /// assignment it never exceeds Total.
    /// </summary>
    private int current;
    public SevenDaysEventItem() {
    }
    public int Id {
        get;
        set;
    }
    public string Desc {
        get;
        set;
    }
    public int Total {
        get;
        set;
    }
    /// <summary>
    /// The setter stores the value, then caps it at Total: with Total 5, assigning 7 stores 5,
    /// while 3 or a negative value is kept. The cap uses Total as it is at that moment, so Total
    /// must be assigned first.
    /// </summary>
    public int Current {
        get {
            return current;
        }
        set {
            current = value;
            if (current > Total) {
                current = Total;
            }
        }
    }
    /// <summary>
    /// Because Current is capped, reaching or passing Total counts as finished. With Total 0 and
    /// Current 0 the task is finished at once.
    /// </summary>
    public bool IsFinish {
        get {
            return Total == Current;
        }
    }
    /// <summary>
    /// Read by OnGoActionButton as a List&lt;object&gt;: entry 0 names the action, entry 1 is its
    /// argument.
    /// </summary>
    public object GoAction {
        get;
        set;
    }
}
/// <summary>
/// Shows one task row: its description, a progress bar with a "current/total" label, a check mark
/// when finished and a Go button that runs the task's action.
/// </summary>
public class SevenDaysEventItemUi : UnityEngine.MonoBehaviour {
    public UILabel Desc;
    public UnityEngine.Transform GoActionButton;
    public UnityEngine.Transform Check;
    public UISlider Progress;
    public UILabel ProgressLabel;
    private SevenDaysEventItem item;
    public SevenDaysEventItemUi() {
    }
    /// <summary>
    /// Children are found by fixed names under this row, so renaming them in the prefab breaks this
    /// lookup. The click is registered by the Go button's full transform path.
    /// </summary>
    public void Init() {
        Desc = transform.Find("Value").GetComponent<UILabel>();
        GoActionButton = transform.Find("Go");
        Check = transform.Find("Check");
        Progress = transform.Find("Progress").GetComponent<UISlider>();
        ProgressLabel = transform.Find("Progress/Label").GetComponent<UILabel>();
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(GoActionButton), new UIEventManager.UIEventCallback(OnGoActionButton), null, -1);
    }
    public void ApplyData(SevenDaysEventItem sevenDaysEventItem) {
        item = sevenDaysEventItem;
        // Everything is hidden first, and then only what applies to this item is shown again.
        Check.gameObject.SetActive(false);
        GoActionButton.gameObject.SetActive(false);
        Progress.gameObject.SetActive(false);
        Desc.text = item.Desc;
        // The Go button appears only while the panel shows the event's current day and the task is
        // unfinished, so past and future days cannot launch actions.
        GoActionButton.gameObject.SetActive(SevenDaysEvent.Instance.Ui.CurrentUiDay == SevenDaysEvent.Instance.CurrentDay && !item.IsFinish);
        Check.gameObject.SetActive(item.IsFinish);
        Progress.gameObject.SetActive(true);
        // Multiplying by 1f forces float division: Current 3, Total 5 gives 0.6 and the label
        // reads "3/5". Integer division would give 0.
        Progress.value = item.Current * 1f / item.Total;
        Progress.ForceUpdate();
        ProgressLabel.text = string.Format("{0}/{1}", item.Current, item.Total);
    }
    /// <summary>
    /// Uses the item bound by the last ApplyData. Action names other than the two handled do
    /// nothing. OpenUi casts its argument to a list whose first entry is a target name, and
    /// UpgradeBuilding treats its argument as a list of building types.
    /// </summary>
    private void OnGoActionButton(object args) {
        System.Collections.Generic.List<object> action = (System.Collections.Generic.List<object>)item.GoAction;
        string actionName = action[0].ToString();
        switch (actionName) {
        case "OpenUi":
            SevenDaysEvent.OpenUi(action[1]);
            break;
        case "UpgradeBuilding":
            SevenDaysEvent.UpgradeBuilding(action[1]);
            break;
        }
    }
}
/// <summary>
/// The seven-day event panel. CurrentUiDay is the day being viewed, kept apart from the event's
/// CurrentDay so the player can page through days. After SetDay or the pager it lies in 1..8, where
/// 8 is the final-reward page.
/// </summary>
public class SevenDaysUi : UnityEngine.MonoBehaviour {
    public UnityEngine.Transform Tasks;
    public UnityEngine.Transform SenventhPanel;
    public UnityEngine.Transform InstructionBtn;
    public UnityEngine.Transform InstructionTr;
    public UILabel Instruction;
    public UnityEngine.Transform InstructionTrBg;
    public UnityEngine.Transform PickBtn;
    public UISprite PickBtnSprite;
    public UILabel PickBtnLabel;
    public UnityEngine.Transform GasTr;
    public UILabel Gas;
    public UnityEngine.Transform MineralTr;
    public UILabel Mineral;
    public UnityEngine.Transform GoldTr;
    public UILabel Gold;
    public UnityEngine.Transform Left;
    public UnityEngine.Transform Right;
    public UILabel Day;
    public UnityEngine.Transform Loading;
    public UnityEngine.Transform CloseBtn;
    /// <summary>
    /// ApplayItems binds a day's task ids to these rows by index, so a day can show at most five
    /// tasks.
    /// </summary>
    public System.Collections.Generic.List<SevenDaysEventItemUi> UiItems;
    /// <summary>
    /// Maps item id to row for the day on screen. It is rebuilt by every ApplayItems call, so
    /// UpdateItem refreshes only rows that are visible.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, SevenDaysEventItemUi> UiItemsMap;
    /// <summary>
    /// Stays -1 until ApplyData copies the event's current day.
    /// </summary>
    public int CurrentUiDay = -1;
    public SevenDaysUi() {
    }
    /// <summary>
    /// Caches child references, initialises the five rows and wires the six buttons. The
    /// instruction popup starts hidden. This must run before ApplyData or any pager call.
    /// </summary>
    public void Init() {
        Tasks = transform.Find("Tasks");
        SenventhPanel = transform.Find("7thReward");
        InstructionBtn = transform.Find("instructionBtn");
        Instruction = transform.Find("instruction/label").GetComponent<UILabel>();
        InstructionTr = transform.Find("instruction");
        InstructionTr.gameObject.SetActive(false);
        InstructionTrBg = transform.Find("instruction/bg");
        PickBtn = transform.Find("Pick");
        PickBtnSprite = transform.Find("Pick/bg").GetComponent<UISprite>();
        PickBtnLabel = transform.Find("Pick/label").GetComponent<UILabel>();
        Gas = transform.Find("Rewards/Gas/Label").GetComponent<UILabel>();
        GasTr = transform.Find("Rewards/Gas");
        Mineral = transform.Find("Rewards/Mineral/Label").GetComponent<UILabel>();
        MineralTr = transform.Find("Rewards/Mineral");
        Gold = transform.Find("Rewards/Gold/Label").GetComponent<UILabel>();
        GoldTr = transform.Find("Rewards/Gold");
        Left = transform.Find("Left");
        Right = transform.Find("Right");
        Day = transform.Find("Tasks/Day/Value").GetComponent<UILabel>();
        this.Loading = transform.Find("Loading");
        CloseBtn = transform.Find("CloseBtn");
        UiItems = new System.Collections.Generic.List<SevenDaysEventItemUi>();
        UiItems.Add(transform.Find("Tasks/Items/Item 0").GetComponent<SevenDaysEventItemUi>());
        UiItems.Add(transform.Find("Tasks/Items/Item 1").GetComponent<SevenDaysEventItemUi>());
        UiItems.Add(transform.Find("Tasks/Items/Item 2").GetComponent<SevenDaysEventItemUi>());
        UiItems.Add(transform.Find("Tasks/Items/Item 3").GetComponent<SevenDaysEventItemUi>());
        UiItems.Add(transform.Find("Tasks/Items/Item 4").GetComponent<SevenDaysEventItemUi>());
        foreach (SevenDaysEventItemUi itemUi in UiItems) {
            itemUi.Init();
        }
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(InstructionBtn), new UIEventManager.UIEventCallback(OnInstruction), null, -1);
        // Clicking the instruction popup's background closes it again.
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(InstructionTrBg), new UIEventManager.UIEventCallback(OnCloseInstruction), null, -1);
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(PickBtn), new UIEventManager.UIEventCallback(OnPickReward), null, -1);
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(Left), new UIEventManager.UIEventCallback(OnPreviousDay), null, -1);
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(Right), new UIEventManager.UIEventCallback(OnNextDay), null, -1);
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(CloseBtn), new UIEventManager.UIEventCallback(OnClose), null, -1);
    }
    /// <summary>
    /// Hides the panel and shows the main HUD and building menu again, reversing what
    /// SevenDaysEvent.Open hides.
    /// </summary>
    private void OnClose(object args) {
        transform.gameObject.SetActive(false);
        MainInfo.JustActive();
        BuildingMenu.Show();
    }
    /// <summary>
    /// Jumps to the event's current day. Rewards are applied before the branch because they depend
    /// on CurrentUiDay. From day 8 on, only the final-reward panel is shown and the task rows are
    /// skipped.
    /// </summary>
    public void ApplyData() {
        CurrentUiDay = SevenDaysEvent.Instance.CurrentDay;
        ApplayRewards();
        Instruction.text = SevenDaysEvent.Instance.Instruction;
        if (CurrentUiDay >= 8) {
            PickBtn.gameObject.SetActive(true);
            Tasks.gameObject.SetActive(false);
            SenventhPanel.gameObject.SetActive(true);
            this.Loading.gameObject.SetActive(false);
            return;
        }
        Tasks.gameObject.SetActive(true);
        SenventhPanel.gameObject.SetActive(false);
        Day.text = FormatDay();
        ApplayItems();
        this.Loading.gameObject.SetActive(false);
    }
    /// <summary>
    /// Ignores items not shown on the current page, so progress updates for other days change
    /// nothing on screen.
    /// </summary>
    public void UpdateItem(SevenDaysEventItem item) {
        if (!UiItemsMap.ContainsKey(item.Id)) {
            return;
        }
        UiItemsMap[item.Id].ApplyData(item);
    }
    public void UpdateRewardStatus() {
        if (CurrentUiDay < 8) {
            // The button is grey once the day's reward is picked, yellow if it is unpicked and
            // every task of the day is finished, and grey otherwise. RewardStatus is indexed from
            // 0, so day 1 reads index 0.
            PickBtnSprite.spriteName = SevenDaysEvent.Instance.RewardStatus[CurrentUiDay - 1] ? "button_ash" : SevenDaysEvent.Instance.IsDayFinish(CurrentUiDay) ? "yellowbutton" : "button_ash";
            PickBtnLabel.text = SevenDaysEvent.Instance.RewardStatus[CurrentUiDay - 1] ? "已 领" : "领 取";
        } else {
            // On the final page the button is yellow only when the final reward can be picked and
            // has not been picked yet.
            PickBtnSprite.spriteName = SevenDaysEvent.Instance.IsFinalRewardCanPick && !SevenDaysEvent.Instance.IsFinalRewardPicked ? "yellowbutton" : "button_ash";
            PickBtnLabel.text = "领 取";
        }
    }
    /// <summary>
    /// Rewards[CurrentUiDay - 1] is a list of mineral, gas and gold amounts. Day 8 reads index 7,
    /// the final-reward entry SevenDaysEvent appends. When mineral and gas are both 0, those two
    /// are hidden and gold moves to x 0; otherwise gold sits at x 290 beside them.
    /// </summary>
    public void ApplayRewards() {
        System.Collections.Generic.List<object> reward = (System.Collections.Generic.List<object>)SevenDaysEvent.Instance.Rewards[CurrentUiDay - 1];
        Mineral.text = reward[0].ToString();
        Gas.text = reward[1].ToString();
        Gold.text = reward[2].ToString();
        if (System.Convert.ToInt32(reward[0]) == 0 && System.Convert.ToInt32(reward[1]) == 0) {
            MineralTr.gameObject.SetActive(false);
            GasTr.gameObject.SetActive(false);
            GoldTr.localPosition = new UnityEngine.Vector3(0f, -207.23f, 0f);
        } else {
            MineralTr.gameObject.SetActive(true);
            GasTr.gameObject.SetActive(true);
            GoldTr.localPosition = new UnityEngine.Vector3(290f, -207.23f, 0f);
        }
    }
    /// <summary>
    /// Hides all rows, then shows one row per task id of the viewed day, in list order. Days must
    /// contain CurrentUiDay, and a repeated id within the day makes the map's Add throw.
    /// </summary>
    private void ApplayItems() {
        foreach (SevenDaysEventItemUi itemUi in UiItems) {
            itemUi.gameObject.SetActive(false);
        }
        UiItemsMap = new System.Collections.Generic.Dictionary<int, SevenDaysEventItemUi>();
        System.Collections.Generic.List<int> itemIds = SevenDaysEvent.Instance.Days[CurrentUiDay];
        for (int index = 0; index < itemIds.Count; index++) {
            UiItems[index].ApplyData(SevenDaysEvent.Instance.Items[itemIds[index]]);
            UiItemsMap.Add(itemIds[index], UiItems[index]);
            UiItems[index].gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Days 1 to 7 get a label; any other value, including the final page 8, leaves the day label
    /// empty.
    /// </summary>
    private string FormatDay() {
        switch (CurrentUiDay) {
        case 1:
            return "第一天";
        case 2:
            return "第二天";
        case 3:
            return "第三天";
        case 4:
            return "第四天";
        case 5:
            return "第五天";
        case 6:
            return "第六天";
        case 7:
            return "第七天";
        default:
            return string.Empty;
        }
    }
    /// <summary>
    /// Wraps forward past the final page: 8 becomes 9, which resets to 1.
    /// </summary>
    private void OnNextDay(object args) {
        CurrentUiDay++;
        if (CurrentUiDay > 8) {
            CurrentUiDay = 1;
        }
        ApplyDayData();
    }
    /// <summary>
    /// Wraps backward: 1 becomes 0, which goes to the final page 8.
    /// </summary>
    private void OnPreviousDay(object args) {
        CurrentUiDay--;
        if (CurrentUiDay < 1) {
            CurrentUiDay = 8;
        }
        ApplyDayData();
    }
    /// <summary>
    /// Wraps out-of-range input to the opposite end: 0 or less becomes 8 and 9 or more becomes 1.
    /// So an event day of 0 opens on the final page.
    /// </summary>
    public void SetDay(int day) {
        CurrentUiDay = day;
        if (CurrentUiDay < 1) {
            CurrentUiDay = 8;
        }
        if (CurrentUiDay > 8) {
            CurrentUiDay = 1;
        }
        ApplyDayData();
    }
    /// <summary>
    /// Unlike ApplyData, this also refreshes the pick button. Rows are rebuilt only for days 1 to
    /// 7, then rewards and button state follow for every page.
    /// </summary>
    private void ApplyDayData() {
        Day.text = FormatDay();
        if (CurrentUiDay < 8) {
            Tasks.gameObject.SetActive(true);
            SenventhPanel.gameObject.SetActive(false);
            ApplayItems();
        } else {
            Tasks.gameObject.SetActive(false);
            SenventhPanel.gameObject.SetActive(true);
        }
        ApplayRewards();
        UpdateRewardStatus();
    }
    /// <summary>
    /// For days 1 to 7 a pick goes ahead only if the reward is unpicked and the day is finished; it
    /// then calls RPC 2052 with the day number. The final page needs a pickable, unpicked final
    /// reward and calls RPC 2053. Either way the local flags are set at once, without waiting for a
    /// reply, and the badge and button are recomputed.
    /// </summary>
    private void OnPickReward(object args) {
        if (CurrentUiDay != 8) {
            if (SevenDaysEvent.Instance.RewardStatus[CurrentUiDay - 1]) {
                return;
            }
            if (!SevenDaysEvent.Instance.IsDayFinish(CurrentUiDay)) {
                return;
            }
            TcpRpc.Call(2052, (object)CurrentUiDay);
            // Setting the flag locally greys the button, and the checks above then stop repeated
            // clicks from sending again.
            SevenDaysEvent.Instance.RewardStatus[CurrentUiDay - 1] = true;
            SevenDaysEvent.Instance.UpdateFinishStatus();
            UpdateRewardStatus();
        } else {
            if (!SevenDaysEvent.Instance.IsFinalRewardCanPick || SevenDaysEvent.Instance.IsFinalRewardPicked) {
                return;
            }
            TcpRpc.Call(2053, new object());
            SevenDaysEvent.Instance.IsFinalRewardCanPick = false;
            SevenDaysEvent.Instance.IsFinalRewardPicked = true;
            SevenDaysEvent.Instance.UpdateFinishStatus();
            UpdateRewardStatus();
        }
    }
    private void OnInstruction(object args) {
        InstructionTr.gameObject.SetActive(true);
    }
    private void OnCloseInstruction(object args) {
        InstructionTr.gameObject.SetActive(false);
    }
}
