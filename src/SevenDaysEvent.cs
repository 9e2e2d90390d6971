/// <summary>
/// Keeps the seven-day event state received from the server and drives its panel through a single
/// static instance. Awake sets the instance, requests the event status, registers a tap handler and
/// schedules a refresh at each new day. The static On...Return handlers take server replies and do
/// nothing while no instance exists. Most also ignore data until a status reply has set IsEnable.
/// After each change UpdateFinishStatus recomputes the UnFinish badge and the panel is refreshed if
/// it exists. Task actions open other screens or place building guides, which the next tap removes.
/// </summary>
public class SevenDaysEvent : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Set only by the status reply. It gates ApplyData, UpdateItem, UpdateFinalRewardStatue and
    /// Open.
    /// </summary>
    public bool IsEnable;
    /// <summary>
    /// Taken from the data reply and capped at 8, where 8 means the final-reward stage.
    /// </summary>
    public int CurrentDay;
    public string Instruction;
    public bool IsFinalRewardCanPick;
    public bool IsFinalRewardPicked;
    /// <summary>
    /// One flag per day 1 to 7, at index day - 1, true once that day's reward is picked. It is
    /// created on the first reward-status reply.
    /// </summary>
    public System.Collections.Generic.List<bool> RewardStatus;
    public SevenDaysUi Ui;
    /// <summary>
    /// Armed one frame after guides are placed, so a tap handled in that same frame does not remove
    /// them.
    /// </summary>
    private bool hasGuides;
    private static SevenDaysEvent instance;
    public System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>> Days = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>();
    public System.Collections.Generic.Dictionary<int, SevenDaysEventItem> Items = new System.Collections.Generic.Dictionary<int, SevenDaysEventItem>();
    /// <summary>
    /// Each entry is a list of mineral, gas and gold amounts; index 7 holds the final reward.
    /// </summary>
    public System.Collections.Generic.List<object> Rewards = new System.Collections.Generic.List<object>();
    /// <summary>
    /// Badge count. It starts at 5 and is overwritten by the status reply and by
    /// UpdateFinishStatus.
    /// </summary>
    public int UnFinish = 5;
    private System.Collections.Generic.List<UnityEngine.GameObject> buildingGuides = new System.Collections.Generic.List<UnityEngine.GameObject>();
    public SevenDaysEvent() {
    }
    public static SevenDaysEvent Instance {
        get {
            return instance;
        }
    }
    /// <summary>
    /// The instance is set before the RPC so that replies reaching the static handlers find it.
    /// </summary>
    private void Awake() {
        instance = this;
        TcpRpc.Call(2050, new System.Collections.Generic.List<object>());
        FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 501, new FingerManager.GestureFunc(OnTap));
        TimeManager.RunAtNewDay(new ScheduleCallback(NewdayCallback), null);
    }
    /// <summary>
    /// At each day change both the status (2050) and the event data (2051) are requested again.
    /// </summary>
    public static void NewdayCallback(object param) {
        TcpRpc.Call(2050, new System.Collections.Generic.List<object>());
        TcpRpc.Call(2051, new System.Collections.Generic.List<object>());
    }
    /// <summary>
    /// data[0] equal to 1 enables the event, and data[1] sets the badge count directly. Unlike the
    /// other handlers there is no IsEnable check, because this reply is what sets it.
    /// </summary>
    public static void OnSevenDayEventStatusReturn(object json) {
        if (instance == null) {
            return;
        }
        System.Collections.Generic.List<object> data = (System.Collections.Generic.List<object>)json;
        int status = System.Convert.ToInt32(data[0]);
        instance.IsEnable = status == 1;
        instance.UnFinish = System.Convert.ToInt32(data[1]);
    }
    public static void OnSevenDaysEventReturn(object json) {
        if (instance == null) {
            return;
        }
        instance.ApplyData(json);
    }
    public static void OnSevenDaysEventRewardChanged(object json) {
        if (instance == null) {
            return;
        }
        instance.UpdateRewardStatus(json);
    }
    public static void OnSevenDaysItemUpdate(object json) {
        if (instance == null) {
            return;
        }
        instance.UpdateItem(json);
    }
    public static void OnSevenDaysFinalRewardStatusUpdate(object json) {
        if (instance == null) {
            return;
        }
        instance.UpdateFinalRewardStatue(json);
    }
    /// <summary>
    /// data[0] equal to 1 means the final reward is picked. data[1] is a dictionary whose optional
    /// "gold" value (0 when absent) becomes the final entry, laid out like the day entries as 0
    /// mineral, 0 gas and that gold. With seven day rewards plus the placeholder from ApplyData,
    /// Count is 8, so index 7 is replaced; with 7 or fewer entries it is appended instead.
    /// </summary>
    private void UpdateFinalRewardStatue(object json) {
        if (!IsEnable) {
            return;
        }
        System.Collections.Generic.List<object> data = (System.Collections.Generic.List<object>)json;
        IsFinalRewardPicked = System.Convert.ToInt32(data[0]) == 1;
        System.Collections.Generic.Dictionary<string, object> rewardInfo = (System.Collections.Generic.Dictionary<string, object>)data[1];
        int gold = rewardInfo.ContainsKey("gold") ? System.Convert.ToInt32(rewardInfo["gold"]) : 0;
        System.Collections.Generic.List<object> finalReward = new System.Collections.Generic.List<object>();
        finalReward.Add(0);
        finalReward.Add(0);
        finalReward.Add(gold);
        if (Rewards.Count > 7) {
            Rewards[7] = finalReward;
        } else {
            Rewards.Add(finalReward);
        }
        UpdateFinishStatus();
        // Ui is only refreshed once the panel exists, as in UpdateItem and UpdateRewardStatus.
        if (Ui != null) {
            Ui.UpdateRewardStatus();
            Ui.ApplayRewards();
        }
    }
    /// <summary>
    /// data[0] is the item id and data[1] its new progress, which the Current setter caps at Total.
    /// Unknown ids are ignored. The row is refreshed before the badge is recomputed and the login
    /// activity total is updated.
    /// </summary>
    private void UpdateItem(object json) {
        if (!IsEnable) {
            return;
        }
        System.Collections.Generic.List<object> data = (System.Collections.Generic.List<object>)json;
        int itemId = System.Convert.ToInt32(data[0]);
        if (!Items.ContainsKey(itemId)) {
            return;
        }
        Items[itemId].Current = System.Convert.ToInt32(data[1]);
        if (Ui != null) {
            Ui.UpdateItem(Items[itemId]);
        }
        UpdateFinishStatus();
        LoginActivity.SetTotalNewCount();
    }
    /// <summary>
    /// data is a list of 0/1 values, one per day. It is applied only when its length matches
    /// RewardStatus, seven entries; otherwise the flags stay as they are, but the badge and panel
    /// are still refreshed. This handler has no IsEnable check.
    /// </summary>
    private void UpdateRewardStatus(object json) {
        System.Collections.Generic.List<object> data = (System.Collections.Generic.List<object>)json;
        if (RewardStatus == null) {
            System.Collections.Generic.List<bool> status = new System.Collections.Generic.List<bool>();
            status.Add(false);
            status.Add(false);
            status.Add(false);
            status.Add(false);
            status.Add(false);
            status.Add(false);
            status.Add(false);
            RewardStatus = status;
        }
        if (RewardStatus.Count == data.Count) {
            for (int index = 0; index < data.Count; index++) {
                RewardStatus[index] = System.Convert.ToInt32(data[index]) == 1;
            }
        }
        UpdateFinishStatus();
        if (Ui != null) {
            Ui.UpdateRewardStatus();
        }
    }
    /// <summary>
    /// Days outside 1 to 7 are never finished. Otherwise the day is finished when every one of its
    /// items is, so a day with no items counts as finished. Days must contain the day.
    /// </summary>
    public bool IsDayFinish(int day) {
        if (day < 1 || day > 7) {
            return false;
        }
        System.Collections.Generic.List<int> itemIds = Days[day];
        foreach (int itemId in itemIds) {
            if (!Items[itemId].IsFinish) {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Reply layout: data[0] is the day, data[1] the instruction text, data[2] the per-day reward
    /// lists, and data[3] a dictionary keyed by day number as a string. Each of its entries holds
    /// tasks of the form id, description and optionally total, current and action. Missing optional
    /// fields default to Total 0, Current 0 and no action.
    /// </summary>
    private void ApplyData(object json) {
        if (!IsEnable) {
            return;
        }
        System.Collections.Generic.List<object> data = (System.Collections.Generic.List<object>)json;
        CurrentDay = System.Convert.ToInt32(data[0]);
        // A reported day above 8 is capped, so 10 becomes 8, and from day 8 the final reward
        // becomes pickable. This method never clears that flag.
        if (CurrentDay > 8) {
            CurrentDay = 8;
        }
        if (CurrentDay >= 8) {
            IsFinalRewardCanPick = true;
        }
        Instruction = data[1].ToString();
        System.Collections.Generic.List<object> rewardList = (System.Collections.Generic.List<object>)data[2];
        Rewards = new System.Collections.Generic.List<object>();
        foreach (object reward in rewardList) {
            Rewards.Add((System.Collections.Generic.List<object>)reward);
        }
        System.Collections.Generic.Dictionary<string, object> dayTasks = (System.Collections.Generic.Dictionary<string, object>)data[3];
        // Days and Items are replaced, not merged, so tasks absent from this reply disappear.
        Days = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>();
        Items = new System.Collections.Generic.Dictionary<int, SevenDaysEventItem>();
        foreach (System.Collections.Generic.KeyValuePair<string, object> day in dayTasks) {
            System.Collections.Generic.List<int> itemIds = new System.Collections.Generic.List<int>();
            System.Collections.Generic.List<object> tasks = (System.Collections.Generic.List<object>)day.Value;
            foreach (object task in tasks) {
                System.Collections.Generic.List<object> fields = (System.Collections.Generic.List<object>)task;
                // The initializer assigns Total before Current, so the setter caps against the
                // real goal.
                SevenDaysEventItem item = new SevenDaysEventItem(){Id = System.Convert.ToInt32(fields[0]), Desc = fields[1].ToString(), Total = fields.Count > 2 ? System.Convert.ToInt32(fields[2]) : 0, Current = fields.Count > 3 ? System.Convert.ToInt32(fields[3]) : 0, GoAction = fields.Count > 4 ? fields[4] : null};
                // An id repeated anywhere in the reply makes Dictionary.Add throw.
                Items.Add(item.Id, item);
                itemIds.Add(item.Id);
            }
            Days.Add(System.Convert.ToInt32(day.Key), itemIds);
        }
        // A zeroed placeholder is appended after the day rewards so that day 8 has an entry to
        // display. UpdateFinalRewardStatue later fills in its gold.
        System.Collections.Generic.List<object> finalReward = new System.Collections.Generic.List<object>();
        finalReward.Add(0);
        finalReward.Add(0);
        finalReward.Add(0);
        Rewards.Add(finalReward);
        UpdateFinishStatus();
        LoginActivity.SetTotalNewCount();
        if (Ui != null) {
            Ui.ApplyData();
        }
    }
    /// <summary>
    /// Badge count = the open tasks of the current day (0 once that day is picked), or on the final
    /// stage 1 until the final reward is picked, plus one for each finished but unpicked day 1 to
    /// 7. Example: on day 3 with 4 tasks, 1 of them finished, and day 3 unpicked, the count is 3.
    /// If days 1 and 2 are finished and only day 1 is picked, that adds 1, giving 4.
    /// </summary>
    public void UpdateFinishStatus() {
        // Until all seven reward flags are known, the badge shows 0.
        if (RewardStatus == null || RewardStatus.Count < 7) {
            UnFinish = 0;
            return;
        }
        // Before the day data arrives, the current badge count is kept as it is.
        if (CurrentDay < 1) {
            return;
        }
        if (CurrentDay < 8) {
            if (RewardStatus != null && RewardStatus[CurrentDay - 1]) {
                UnFinish = 0;
                return;
            }
            UnFinish = Days[CurrentDay].Count;
            foreach (int itemId in Days[CurrentDay]) {
                if (Items[itemId].IsFinish) {
                    UnFinish--;
                }
            }
        } else {
            UnFinish = IsFinalRewardPicked ? 0 : 1;
        }
        for (int day = 1; day < 8; day++) {
            if (IsDayFinish(day) && !RewardStatus[day - 1]) {
                UnFinish++;
            }
        }
    }
    /// <summary>
    /// Does nothing without an instance or while the event is disabled. If no days are loaded, it
    /// requests the event data. The first call creates the panel, whose content is filled when
    /// ApplyData later runs with a live Ui. Later calls show the panel again and jump to the
    /// current day.
    /// </summary>
    public static void Open() {
        if (instance == null) {
            return;
        }
        if (!instance.IsEnable) {
            return;
        }
        if (instance.Days.Count == 0) {
            TcpRpc.Call(2051, new System.Collections.Generic.List<object>());
        }
        MainInfo.JustUnActive();
        BuildingMenu.Hide();
        if (instance.Ui == null) {
            instance.InitUi();
        } else {
            instance.Ui.gameObject.SetActive(true);
            instance.Ui.SetDay(instance.CurrentDay);
        }
    }
    /// <summary>
    /// Instantiates the panel prefab under the stretch panel, then adds and initialises SevenDaysUi
    /// on it.
    /// </summary>
    private void InitUi() {
        string panelName = "SevenDaysPanel";
        string prefabPath = "UI/Panels/7DaysEvent";
        UnityEngine.Transform panel = UIManager.InstantiateToParent(prefabPath, "/UIRoot/Camera/Stretch/StretchPanel", panelName);
        Ui = panel.gameObject.AddComponent<SevenDaysUi>();
        Ui.Init();
    }
    /// <summary>
    /// Destroys the panel, any building guides and this object. Clearing instance makes every
    /// static handler a no-op afterwards.
    /// </summary>
    public static void Clear() {
        if (instance == null) {
            return;
        }
        if (instance.Ui != null) {
            UnityEngine.Object.Destroy(instance.Ui.gameObject);
        }
        foreach (UnityEngine.GameObject guide in instance.buildingGuides) {
            UnityEngine.Object.Destroy(guide);
        }
        UnityEngine.Object.Destroy(instance.gameObject);
        instance = null;
    }
    /// <summary>
    /// args is a list whose first entry names the target screen. Each case checks its preconditions
    /// first; if one fails it shows a tip and leaves this panel open, otherwise it hides the panel
    /// and opens the target. Unknown targets do nothing.
    /// </summary>
    public static void OpenUi(object args) {
        if (instance == null) {
            return;
        }
        if (instance.Ui == null) {
            return;
        }
        System.Collections.Generic.List<object> arguments = (System.Collections.Generic.List<object>)args;
        string target = arguments[0].ToString();
        switch (target) {
        case "Fuben":
            if (SoldierUtil.soldierMap.Count == 0) {
                TinyTip.Instance().SetTip("您没有任何兵力，无法进行战斗！");
                return;
            }
            instance.Ui.gameObject.SetActive(false);
            JuQingFuBenChooseUI2.Instance().SetVisible(true);
            break;
        case "Pvp":
            if (SoldierUtil.soldierMap.Count == 0) {
                TinyTip.Instance().SetTip("您没有任何兵力，无法进行战斗！");
                return;
            }
            // A shield is present when the returned text differs from the no-shield text. In that
            // case a confirmation dialog appears, and OnIntoPvp continues only when it is
            // confirmed.
            if (MainInfo.GetDefendCdTime() != "没有护盾") {
                AlertDialog.ShowDialog(new AlertDialog.Control(OnIntoPvp), null, "提示", "基地现在处于能量盾保护中，如果要参与PVP战斗，能量盾将被[FF0000]取消[-]。请问指挥官是否继续参与PVP战斗？", new string[]{"确定", "取消"}, AlertDialog.Style.UnEnough);
            } else {
                IntoPvpChoose();
            }
            break;
        case "CheckIn":
            instance.Ui.gameObject.SetActive(false);
            LoginActivity.OpenLoginActivity(LoginActivity.ActivityType.LoginSign);
            break;
        case "AllianceList":
            // Requires at least one building of type b1020.
            if (CityBuildingCtrl.Instance.GetTopLevelBuildingByType("b1020") == null) {
                TinyTip.ShowTips("[FF0000]需先建造联盟太空站[-]");
                return;
            }
            AllianceCtrl.OpenList();
            instance.Ui.gameObject.SetActive(false);
            break;
        case "Arena":
            if (SoldierUtil.soldierMap.Count == 0) {
                TinyTip.Instance().SetTip("您没有任何兵力，无法进行战斗！");
                return;
            }
            // Requires the top building of type b1001 to be at least level 3.
            if (CityBuildingCtrl.Instance.GetTopLevelBuildingByType("b1001").Level < 3) {
                TinyTip.Instance().SetTip("主城要达到三级！");
                return;
            }
            instance.Ui.gameObject.SetActive(false);
            MainInfo.JustActive();
            BuildingMenu.Show();
            Arena.isfightchoose = false;
            Arena.ServerGetArenaMessage();
            break;
        case "Research":
            if (CityBuildingCtrl.Instance.GetTopLevelBuildingByType("b1014") == null) {
                TinyTip.ShowTips("[FF0000]需先建造聚变研究所[-]");
                return;
            }
            instance.Ui.gameObject.SetActive(false);
            ArmyResearchCtrl.Show();
            // An optional second argument selects an item to focus in the research screen.
            if (arguments.Count > 1 && arguments[1] != null) {
                ArmyResearchCtrl.Instance.FocusOnItem(arguments[1].ToString());
            }
            break;
        case "Shop":
            instance.Ui.gameObject.SetActive(false);
            CashShop.OpenResShop();
            break;
        }
    }
    /// <summary>
    /// Hides the panel, restores the HUD and places a guide over every building of each listed
    /// type; types with no buildings are skipped. If any guide was placed, the camera centres on
    /// the first one and the tap handler is armed a frame later.
    /// </summary>
    public static void UpgradeBuilding(object args) {
        if (instance == null) {
            return;
        }
        instance.Ui.gameObject.SetActive(false);
        MainInfo.JustActive();
        BuildingMenu.Show();
        instance.buildingGuides = new System.Collections.Generic.List<UnityEngine.GameObject>();
        System.Collections.Generic.List<object> buildingTypes = (System.Collections.Generic.List<object>)args;
        foreach (object buildingType in buildingTypes) {
            if (CityBuildingCtrl.Instance.TypedBuildings.ContainsKey(buildingType.ToString())) {
                System.Collections.Generic.List<BuildingBase> buildings = CityBuildingCtrl.Instance.TypedBuildings[buildingType.ToString()];
                foreach (BuildingBase building in buildings) {
                    instance.buildingGuides.Add(GuideUtil.PutGuideOnBuildingSelfManage(building.Hud3D.position));
                }
            }
        }
        if (instance.buildingGuides.Count > 0) {
            MainCamera.Instance.FocusAtCenter(instance.buildingGuides[0].transform.position);
            instance.StartCoroutine(instance.RegisterTap());
        }
    }
    /// <summary>
    /// Waits one frame before arming, so OnTap starts clearing guides only from the next frame.
    /// </summary>
    private System.Collections.IEnumerator RegisterTap() {
        yield return null;
        hasGuides = true;
    }
    /// <summary>
    /// The first tap after arming destroys all guides and disarms the handler. It always returns
    /// false.
    /// </summary>
    private bool OnTap(object param) {
        if (buildingGuides == null) {
            return false;
        }
        if (!hasGuides) {
            return false;
        }
        foreach (UnityEngine.GameObject guide in buildingGuides) {
            UnityEngine.Object.Destroy(guide);
        }
        hasGuides = false;
        return false;
    }
    /// <summary>
    /// Unregisters the tap handler with the same id, 501, used in Awake.
    /// </summary>
    private void OnDestroy() {
        FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 501);
    }
    private static void OnIntoPvp(bool isSure, object args) {
        if (isSure) {
            IntoPvpChoose();
        }
    }
    /// <summary>
    /// Hides this panel and opens the PVP choice screen.
    /// </summary>
    private static void IntoPvpChoose() {
        instance.Ui.gameObject.SetActive(false);
        PvpFightChoose.Instance().SetDynamicVisible(true);
        PvpFightChoose.Instance().SetCloseOpenFightChoose(false);
    }
}
