using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Missions, daily tasks, login activities, the seven-day event, notices, first charge, the shops and payment, VIP,
/// settings, strategy, local notifications, server tips and sound (jobs J42-J55), then the rules they rest on.
/// </summary>
public class MiscTests : GameTest, IDisposable
{
	public MiscTests()
	{
		UIEventManager.ClearAll();
		AlertDialog.Clear();
		TaskCtrl.Clear();
		LoginActivity.activityBeans.Clear();
		LoginReward.ClearData();
		AudioManager.bgVolume = AudioManager.effectVolume = 1f;
		// The shop opens on its army-fee tab, as at the game's start.
		CashShop.Clear();
		FieldInfo tab = typeof(CashShop).GetField("curTabPos", BindingFlags.NonPublic | BindingFlags.Static);
		tab.SetValue(null, Enum.Parse(tab.FieldType, "ARMYFEE"));
		// The host's scene, and the resident modules these screens use, added as Main.InitResidentModule adds them.
		LoadScene();
		Main.AddModule(typeof(TimeManager), "TimeManager");
		Main.AddModule(typeof(UIManager), "UIManager");
		Main.AddModule(typeof(AudioManager), "AudioManager");
	}

	public void Dispose()
	{
		if (BaseMissionGuide.Instance != null)
			BaseMissionGuide.Instance.Stop();
	}

	/// <summary>The scene object at a path, shown or hidden (Unity's Transform.Find below the root), or null.</summary>
	static GameObject At(string path)
	{
		string[] names = path.TrimStart('/').Split('/', 2);
		GameObject root = GameObject.Find("/" + names[0]);
		Transform t = root == null ? null : names.Length == 1 ? root.transform : root.transform.Find(names[1]);
		return t == null ? null : t.gameObject;
	}

	static T At<T>(string path) where T : Component
	{
		return At(path).GetComponent<T>();
	}

	static string Text(string path)
	{
		return At<UILabel>(path).text;
	}

	/// <summary>What the game logs (Debug.Log*, and the Java calls the engine stand-in logs) while the action runs.</summary>
	static string Log(System.Action action)
	{
		TextWriter stdout = Console.Out, stderr = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Console.SetError(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(stdout);
			Console.SetError(stderr);
		}
		return log.ToString();
	}

	static object Static(Type type, string field)
	{
		return type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}

	const string Stretch = UIHierarchy.PATH_STRETCH_PANEL;
	const string Hud = Stretch + "/InfoPanel";
	const string Alert = UIAlertDialog.PATH_ALERTDIALOG_PANEL;

	/// <summary>The HUD's view, put where MainInfo puts it (MainInfo.Open needs the whole city).</summary>
	static void ShowHud()
	{
		UIManager.InstantiateToParent("UI/Panels/InfoPanel", Stretch, "InfoPanel");
	}

	/// <summary>An activity of the login-activity list (1026), open from the start of time to far ahead.</summary>
	static Dictionary<string, object> Activity(Dictionary<string, object> data, long status = 0, long start = 0, long end = 2000000000L)
	{
		return D("sort", 1L, "status", status, "destroy_time", 0L, "start_time", start, "create_time", 0L, "end_time", end,
			"top", 0L, "name", "活动", "desc", "", "channel_type", L(), "member", L(), "data", data);
	}

	/// <summary>sign_day of the sign-in activity: every day of a month, the given ones signed.</summary>
	static Dictionary<string, object> SignDays(params int[] signed)
	{
		Dictionary<string, object> days = new Dictionary<string, object>();
		for (int day = 1; day <= 31; day++)
			days[day.ToString()] = Array.IndexOf(signed, day) >= 0 ? 1L : 0L;
		return days;
	}

	/// <summary>The player's own data (1001), holding this much army fee.</summary>
	static void Gold(long gold)
	{
		Main.AddModule(typeof(UserData), "UserData");
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_USERDATA, L(D("gold", gold, "building_amount", 0L)));
	}

	/// <summary>
	/// The newest tiny tip's text, or null. TinyTip.Instance asks for the top root's stretch panel, but UIManager finds
	/// every path below /UIRoot.
	/// </summary>
	static string Tip()
	{
		string text = null;
		foreach (Transform child in At(Stretch).transform)
			if (child.name == "TinyTip")
				text = child.Find("Label").GetComponent<UILabel>().text;
		return text;
	}

	/// <summary>The shown dialog's message, or null.</summary>
	static string Dialog()
	{
		GameObject msg = At(Alert + "/Main/Content/Msg");
		return msg != null && msg.activeInHierarchy ? msg.GetComponent<UILabel>().text : null;
	}

	/// <summary>The paragraphs a UITextList shows.</summary>
	static List<string> Lines(string path)
	{
		return new List<string>((List<string>)typeof(UITextList).GetField("mParagraphs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(At<UITextList>(path)));
	}

	// J42
	[Fact]
	public void MissionPanelListsTheServersMissionsClaimsAFinishedOneAndGuidesAnOpenOne()
	{
		ShowHud();
		string rows = UITaskPanel.PATH_TASK_DETAILS_PARENT;
		using (Wire wire = new Wire())
		{
			Main.AddModule(typeof(MissionCtrl), "MissionCtrl");
			Assert.Equal(L(2005L, null), wire.NextRequest());
			Reply(RpcDispatch.RPC_CLIENT_GET_ACTIVE_MISSION, L(L("1010", 0L), L("1001", 1L)));

			// HUD 任务 (MainInfo.OnRenwuBtnClicked).
			TaskCtrl.Open();
			Assert.Equal("修改昵称", Text(rows + "/1010/Name"));
			Assert.Equal("指引我", Text(rows + "/1010/GuideBtn/Label"));
			Assert.Equal("建造兵营", Text(rows + "/1001/Name"));
			Assert.Equal("1000", Text(rows + "/1001/Prize/Crystal"));
			Assert.Equal("领取奖励", Text(rows + "/1001/GuideBtn/Label"));
			Assert.Equal("再完成4个任务，就可以获得：", Text(rows + "/1001/PrizeHint/AwardNotice/Hint"));

			PlayerClick(rows + "/1001/GuideBtn");
			Assert.Equal(L(2007L, L("1001")), wire.NextRequest());
			Reply(RpcDispatch.RPC_CLIENT_DELETE_MISSION, "1001");
			Assert.False(At(rows + "/1001").activeSelf);

			// "指引我" on the nickname mission frames the HUD's player-info button.
			PlayerClick(rows + "/1010/GuideBtn");
			Frames(1);
			Transform playerInfo = At(Hud + "/PlayerInfoBtn").transform;
			Assert.IsType<BuildUiGuide>(BaseMissionGuide.Instance);
			Assert.Same(playerInfo, BaseMissionGuide.Instance.WaitingTransformToBeClicked);
			Assert.Same(playerInfo, GuideUtil.guide2D.parent);
			Assert.True(GuideUtil.guide2D.gameObject.activeInHierarchy);
			Assert.Empty(wire.All());
		}
	}

	// J43
	[Fact]
	public void DailyTabListsTheTasksRefreshesFreeOnceThenForArmyFeeAndTheSixthPickCostsToo()
	{
		string daily = UITaskPanel.PATH_TASK_DAILY_TASK;
		string rows = daily + "/DetailContent/ScrollParent/Daily Task Item ";
		using (Wire wire = new Wire())
		{
			Main.AddModule(typeof(MissionCtrl), "MissionCtrl");
			wire.NextRequest();
			TaskCtrl.Open();
			PlayerClick(UITaskPanel.PATH_TASK_DAILY_BTN);
			Assert.Equal(L(2030L, null), wire.NextRequest());
			Assert.True(At(daily + "/DetailContent/Loading").activeSelf);

			// Picked, finished and open tasks, the picked first.
			Reply(RpcDispatch.RPC_CLIENT_DAILY_MISSION_MISSION_LIST, D("finishCnt", 3L, "refreshTime", 1003600L, "refreshCnt", 0L,
				"missions", L(L("3002", 0L), L("3001", 1L), L("3004", 2L))));
			Frames(31);
			Assert.False(At(daily + "/DetailContent/Loading").activeSelf);
			Assert.Equal("今天还可以完成[00FF00]2/5[-]次日常任务", Text(daily + "/Head/Remains"));
			Assert.Equal("下次刷新倒计时：[FF0000]01:00:00", Text(daily + "/Head/Countdown"));
			Assert.Equal(new[] { "副本作战", "收集水晶", "收集天然气" }, new[] { 1, 2, 3 }.Select(i => Text(rows + i + "/Name")));
			Assert.False(At(rows + "4").activeSelf);
			Assert.True(At(rows + "2/PickBtn").activeSelf);
			Assert.True(At(rows + "3/GuideBtn").activeSelf);
			PlayerClick(rows + "2/PickBtn");
			Assert.Equal(L(2032L, L("3001")), wire.NextRequest());
			// The server's next task takes the picked row, with rows four and five still empty.
			Reply(RpcDispatch.RPC_CLIENT_DAILY_MISSION_DELETE_MISSION, "3001");
			Reply(RpcDispatch.RPC_CLIENT_DAILY_MISSION_UPDATE_MISSION, L(0L, L(L("3007", 0L))));
			Frames(31);
			Assert.Equal("掠夺资源", Text(rows + "2/Name"));

			// The first refresh is free; once the server counts a refresh, each costs 8 army fee, asked first.
			PlayerClick(daily + "/Head/UpdateBtn");
			Assert.Equal(L(2034L, null), wire.NextRequest());
			Reply(RpcDispatch.RPC_CLIENT_DAILY_MISSION_MISSION_LIST, D("finishCnt", 5L, "refreshTime", 1003600L, "refreshCnt", 1L,
				"missions", L(L("3005", 1L), L("3006", 0L))));
			Assert.Equal("今天还可以完成[00FF00]0/5[-]次日常任务", Text(daily + "/Head/Remains"));
			PlayerClick(daily + "/Head/UpdateBtn");
			Assert.Equal("是否花费[00FF00]8军费[-]完成刷新", Dialog());
			Assert.Empty(wire.All());
			PlayerClick(Alert + "/Main/Content/BtSure");
			Assert.Equal(L(2034L, null), wire.NextRequest());

			// Five done today: the sixth pick costs 8 army fee too.
			Frames(5);
			Assert.Equal("玩家对战", Text(rows + "1/Name"));
			PlayerClick(rows + "1/PickBtn");
			Assert.Equal("是否花费[00FF00]8军费[-]完成额外任务", Dialog());
			Assert.Empty(wire.All());
			PlayerClick(Alert + "/Main/Content/BtSure");
			Assert.Equal(L(2032L, L("3005")), wire.NextRequest());
		}
	}

	// J44
	[Fact]
	public void LoginActivitiesCountTheirBadgesDrawTheRewardOnceADayAndRedeemACode()
	{
		ShowHud();
		string grid = UILoginReward.PATH_LOGIN_ACTIVITY_PANEL_GRID;
		using (Wire wire = new Wire())
		{
			LoginActivity.GetLoginInfoData();
			Assert.Equal(L(1045L, L()), wire.NextRequest());
			Reply(RpcDispatch.RPC_CLIENT_LOGIN_ACTIVITY_INFO, L(D(
				"1", Activity(D("status", 0L, "cnt", 2L, "reward_id", 0L)),
				"2", Activity(D("sign_day", SignDays())),
				"3", Activity(D("status", 0L)))));
			// Two draws and an unsigned day.
			Assert.Equal(3, At<NewCountItem>(Hud + "/HuodongBtn/NewCount").Amount);
			// The first reward news after login opens the notices, once.
			Assert.True(At(UINotice.PATH_NOTICE_PANEL).activeSelf);
			PlayerClick(UINotice.PATH_NOTICE_CLOSE_BTN);

			// HUD 活动; its login-reward tab opens the draw.
			LoginActivity.Open();
			Assert.Equal(2, At<NewCountItem>(grid + "/LoginRewardBt/NewCount").Amount);
			Assert.Equal(1, At<NewCountItem>(grid + "/LoginSignedBt/NewCount").Amount);
			Assert.False(At(grid + "/SevenDaysBtn").activeSelf);
			PlayerClick(grid + "/LoginRewardBt");
			Assert.Equal("今日剩余可抽奖次数:2", Text(UILoginReward.PATH_LOGINREWARD_CNT_LEBEL));
			PlayerClick(UILoginReward.PATH_LOGINREWARD_REWARD_BT);
			Assert.False(At<UIButton>(UILoginReward.PATH_LOGINREWARD_REWARD_BT).isEnabled);
			Assert.Equal(L(1042L, L()), wire.NextRequest());
			// The server draws the wheel's third slot; the wheel turns until it stops there and opens the vault.
			int drawn = At<LoginRewardItem>(UILoginReward.PATH_LOGINREWARD_PANEL + "/2").rewardId;
			Reply(RpcDispatch.RPC_CLIENT_LOGIN_REWARD_INFO, L(1L, D("status", 1L, "cnt", 0L, "reward_id", (long)drawn)));
			Assert.Equal(1, At<NewCountItem>(grid + "/LoginRewardBt/NewCount").Amount);
			Frames(300);
			Assert.Equal(2, At<LoginRewardItem>(UILoginReward.PATH_LOGINREWARD_REWARD_BAOCANG + "/Item").index);
			PlayerClick(UILoginReward.PATH_LOGINREWARD_REWARD_GETBT);
			Assert.Equal(L(1043L, L()), wire.NextRequest());
			Frames(1);
			Assert.Null(At(UILoginReward.PATH_LOGINREWARD_PANEL));
			Assert.Null(At(UINotice.PATH_NOTICE_PANEL));

			// Drawn but not taken: the draw opens again with its button off. The tab closed the activity panel.
			Assert.False(At(grid).activeInHierarchy);
			LoginActivity.Open();
			PlayerClick(grid + "/LoginRewardBt");
			Assert.False(At<UIButton>(UILoginReward.PATH_LOGINREWARD_REWARD_BT).isEnabled);

			// The CDK tab: an empty code is refused at once, a typed one goes to the server.
			LoginActivity.Open();
			PlayerClick(grid + "/LoginCDKBt");
			PlayerClick(UILoginReward.PATH_CDKREWARD_REWARD_BT);
			Assert.Equal("[ff0000]激活码不能为空[-]", Dialog());
			Assert.Equal("typed into " + UILoginReward.PATH_CDKREWARD_INPUT, Player.Type(UILoginReward.PATH_CDKREWARD_INPUT, "GIFT2024"));
			PlayerClick(UILoginReward.PATH_CDKREWARD_REWARD_BT);
			Assert.Equal(L(1048L, L("GIFT2024")), wire.NextRequest());
			Reply(RpcDispatch.RPC_CLIENT_REWAED_CDK, L(D("msg", "兑换成功：军费x100")));
			Assert.Equal("兑换成功：军费x100", Dialog());
		}
	}

	// J45
	[Fact]
	public void SevenDayEventShowsTodaysTasksAndClaimsAFinishedDayOnce()
	{
		string panel = Stretch + "/SevenDaysPanel";
		Dictionary<string, object> days = D("1", L(L(11L, "建造兵营", 1L, 1L), L(12L, "训练5个机枪兵", 5L, 2L)));
		for (int day = 2; day <= 7; day++)
			days[day.ToString()] = L(L(day * 10L + 1, "任务", 1L, 0L));
		using (Wire wire = new Wire())
		{
			Main.AddModule(typeof(SevenDaysEvent), "Seven Days Event");
			Assert.Equal(L(2050L, L()), wire.NextRequest());
			Reply(RpcDispatch.RPC_CLIENT_7DAY_TARGET_GET_STATUS, L(1L, 2L));
			Assert.True(SevenDaysEvent.Instance.IsEnable);
			Assert.Equal(2, SevenDaysEvent.Instance.UnFinish);

			// Opened from the activity panel: the day data is asked for.
			LoginActivity.Open();
			PlayerClick(UILoginReward.PATH_LOGIN_ACTIVITY_PANEL_GRID + "/SevenDaysBtn");
			Assert.Equal(L(2051L, L()), wire.NextRequest());

			Reply(RpcDispatch.RPC_CLIENT_7DAY_TARGET_GET_INFO, L(1L, "七天目标", L(L(100L, 200L, 5L), L(0L, 0L, 10L)), days));
			Reply(RpcDispatch.RPC_CLIENT_UPDATE_REWARD_STATUE, L(0L, 0L, 0L, 0L, 0L, 0L, 0L));
			Assert.Equal("第一天", Text(panel + "/Tasks/Day/Value"));
			Assert.Equal("100", Text(panel + "/Rewards/Mineral/Label"));
			Assert.Equal("训练5个机枪兵", Text(panel + "/Tasks/Items/Item 1/Value"));
			Assert.Equal("2/5", Text(panel + "/Tasks/Items/Item 1/Progress/Label"));
			Assert.True(At(panel + "/Tasks/Items/Item 0/Check").activeSelf);
			Assert.True(At(panel + "/Tasks/Items/Item 1/Go").activeSelf);
			Assert.Equal(1, SevenDaysEvent.Instance.UnFinish);

			// A day with a task left cannot be claimed.
			PlayerClick(panel + "/Pick");
			Assert.Empty(wire.All());
			Reply(RpcDispatch.RPC_CLIENT_UPDATE_7DAY_TARGET_ITEM, L(12L, 5L));
			Assert.Equal("5/5", Text(panel + "/Tasks/Items/Item 1/Progress/Label"));
			PlayerClick(panel + "/Pick");
			Assert.Equal(L(2052L, 1L), wire.NextRequest());
			Assert.Equal("已 领", Text(panel + "/Pick/label"));
			Assert.Equal(0, SevenDaysEvent.Instance.UnFinish);
			PlayerClick(panel + "/Pick");
			Assert.Empty(wire.All());
		}
	}

	// J46
	[Fact]
	public void NoticesFetchedAtLoginFillTheNoticePanelUntilItIsClosed()
	{
		string content = UINotice.PATH_NOTICE_PANEL + "/" + UINotice.NAME_NOTICE_CONTENT;
		using (Wire wire = new Wire())
		{
			Notice.GetNoticeData();
			Assert.Equal(L(1047L, L()), wire.NextRequest());
		}
		Reply(RpcDispatch.RPC_CLIENT_ON_GET_NOTICE_INFO, L(D("title", "停服维护", "content", "周二 8:00-10:00"), D("title", "新活动", "content", "七天目标开启")));
		Assert.Equal(2, Notice.notices.Count);

		// HUD 公告 (MainInfo.OnNewsBtnClicked).
		Notice.Open();
		Assert.True(At(UINotice.PATH_NOTICE_PANEL).activeInHierarchy);
		Assert.Equal(new[] { "[00FF00]停服维护[-]", "周二 8:00-10:00", "[00FF00]新活动[-]", "七天目标开启" }, Lines(content));
		// A reply while it is open redraws it.
		Reply(RpcDispatch.RPC_CLIENT_ON_GET_NOTICE_INFO, L(D("title", "补偿", "content", "军费x50")));
		Assert.Equal(new[] { "[00FF00]补偿[-]", "军费x50" }, Lines(content));
		PlayerClick(UINotice.PATH_NOTICE_CLOSE_BTN);
		Frames(1);
		Assert.Null(At(UINotice.PATH_NOTICE_PANEL));
	}

	// J47
	[Fact]
	public void FirstChargeStatusDecidesTheHudButtonAndWhatThePanelsButtonDoes()
	{
		ShowHud();
		GameObject button = At(UIMainInfo.PATH_MAIN_FIRST_CHARGE_BTN);
		string panel = UIFirstCharge.PATH_FIRST_CHARGE_PANEL;
		using (Wire wire = new Wire())
		{
			FirstCharge.GetStatus();
			Assert.Equal(L(2060L, null), wire.NextRequest());
			// Charged and picked (or anything but 1 and 2): no button, nothing asked.
			foreach (long status in new[] { 3L, 0L })
			{
				Reply(RpcDispatch.RPC_CLIENT_ON_GET_FIRST_CHARGE_STATUS, status);
				Assert.False(button.activeSelf);
			}
			Assert.Empty(wire.All());

			// 1: not charged yet. The rewards are asked for and shown; the button leads to the army-fee shop.
			Reply(RpcDispatch.RPC_CLIENT_ON_GET_FIRST_CHARGE_STATUS, 1L);
			Assert.True(button.activeSelf);
			Assert.Equal(L(2061L, null), wire.NextRequest());
			Reply(RpcDispatch.RPC_CLIENT_ON_GET_FIRST_CHARGE_REWARD_LIST, L(L("doubleGold", 600L), L("cash", 5000L), L("arenaTimes", 3L)));
			FirstCharge.Open();
			Assert.Equal("立即充值", Text(panel + "/FunctionBtn/Label"));
			Assert.Equal("5000", Text(panel + "/PrizeList/Mineral/Num"));
			Assert.Equal("", Text(panel + "/PrizeList/Gas/Num"));
			Assert.Equal("3", Text(panel + "/PrizeList/FightCnt/Num"));
			PlayerClick(UIFirstCharge.PATH_FIRST_CHARGE_CLOSE_BTN);
			Frames(1);
			Assert.Null(At(panel));

			// 2: charged, reward not picked: the button picks it.
			Reply(RpcDispatch.RPC_CLIENT_ON_GET_FIRST_CHARGE_STATUS, 2L);
			Assert.Equal(L(2061L, null), wire.NextRequest());
			FirstCharge.Open();
			Assert.Equal("领取奖励", Text(panel + "/FunctionBtn/Label"));
			PlayerClick(UIFirstCharge.PATH_FIRST_CHARGE_FUNCS_BTN);
			Assert.Equal(L(2062L, null), wire.NextRequest());
			Frames(1);
			Assert.Null(At(panel));
		}
	}

	// J48
	[Fact]
	public void CashShopProtectTabRefusesACoolingOrTooDearShieldAndBuysAConfirmedOne()
	{
		Gold(200);
		string items = UICashShop.PATH_SHOP_ITEMS_PARENT;
		using (Wire wire = new Wire())
		{
			// At login: the goods' cooldowns; the one-day shield was bought an hour's cooldown ago.
			CashShop.GetGoodCdTime();
			Assert.Equal(L(1029L, null), wire.NextRequest());
			Reply(RpcDispatch.RPC_CLIENT_GOOD_CD_TIME, L(D("s3001", L(1003600L, 0L, 0L, 0L, 0L, 0L, 0L, 0L))));

			// The shield button of the account panel: the shop on its protect tab.
			CashShop.OpenProtectShop();
			Assert.Equal("1天免战能量护盾", Text(items + "/s3001/Front/Name"));
			Assert.Equal("[00FF00]冷却时间[-]:[FF0000]01:00:00[-]", Text(items + "/s3001/Front/Tip"));
			Assert.Equal("[00FF00]150[-]", Text(items + "/s3002/Front/Info2"));
			Assert.Equal("200", Text(UICashShop.PATH_CASH_SHOP_USER_RES + "/Gold/Num"));
			// Cooling, and 490 army fee with 200: a tip each, no dialog.
			PlayerClick(items + "/s3001");
			Assert.Equal("正在冷却！", Tip());
			PlayerClick(items + "/s3003");
			Assert.Equal("军费不足！", Tip());
			Assert.Null(Dialog());

			PlayerClick(items + "/s3002");
			Assert.Equal("确定购买[FF0000]2天免战能量护盾[-]?", Dialog());
			PlayerClick(Alert + "/Main/Content/BtCancel");
			Frames(5);
			PlayerClick(items + "/s3002");
			PlayerClick(Alert + "/Main/Content/BtSure");
			Assert.Equal(L(1028L, L("s3002", 1L)), wire.NextRequest());
			Assert.Empty(wire.All());
			Reply(RpcDispatch.RPC_CLIENT_BUY_GOOD_RESULT, L(1L));
			Assert.Equal("购买成功！\n获得2天免战能量护盾", Tip());
			Reply(RpcDispatch.RPC_CLIENT_BUY_GOOD_RESULT, L(0L));
			Assert.Equal("军费不足！", Tip());
		}
	}

	// J49
	[Fact]
	public void ArmyFeeForMoneyAsksForAnOrderAndTheUnpaidAnswerCreditsNothing()
	{
		Gold(50);
		string items = UICashShop.PATH_SHOP_ITEMS_PARENT;
		using (Wire wire = new Wire())
		{
			// HUD 充值: the army-fee packs, priced in yuan.
			CashShop.Open();
			GameObject loading = At(UICashShop.PATH_CASH_LOADING_HINT);
			Assert.Equal("50", Text(UICashShop.PATH_CASH_SHOP_USER_RES + "/Gold/Num"));
			Assert.Equal("500军费", Text(items + "/a002/Front/Name"));
			Assert.Equal("[00FF00]50", Text(items + "/a002/Front/Info2"));
			Assert.False(At(UICashShop.PATH_CASH_PROTECT_BTN).activeSelf);

			Assert.False(loading.activeSelf);
			PlayerClick(items + "/a002");
			Assert.Equal("确定购买[FF0000]500军费[-]?", Dialog());
			PlayerClick(Alert + "/Main/Content/BtSure");
			Assert.Equal(L(1055L, L((long)ConfigDef.ChanelId.SolsaVo, "a002", 1L)), wire.NextRequest());
			Assert.True(loading.activeSelf);
			// The server answers the order unpaid: its text is shown and nothing is credited.
			Reply(RpcDispatch.RPC_CLIENT_ORDER_CODE, L(0L, "订单未支付", "", D()));
			Assert.Equal("订单未支付", Dialog());
			Assert.False(loading.activeSelf);
			Assert.Equal(50, UserData.Instance.Gold);
			// Even an order the server grants pays nothing here: this channel has no pay SDK.
			Frames(5);
			PlayerClick(items + "/a002");
			PlayerClick(Alert + "/Main/Content/BtSure");
			wire.NextRequest();
			Reply(RpcDispatch.RPC_CLIENT_ORDER_CODE, L(1L, "o-1", "http://127.0.0.1:18080/pay", D("platform_orderid", "p-1", "sign", "x")));
			Assert.False(loading.activeSelf);
			Assert.Equal(50, UserData.Instance.Gold);
			Assert.Empty(wire.All());
		}
	}

	// J50
	[Fact]
	public void VipLevelFromTheServerShowsOnTheHudAndThePanelPagesThroughTheLevels()
	{
		ShowHud();
		int vip = VipCtrl.vipLevel, charged = VipCtrl.charge;
		try
		{
			Reply(RpcDispatch.RPC_CLIENT_ON_GET_VIP_INFO, L(D("vip_level", 2L, "charge", 60L)));
			Assert.Equal("VIP: 2", Text(Hud + "/UserInfo/VIP"));

			// The activity panel's VIP button: the panel opens on the next level.
			LoginActivity.Open();
			PlayerClick(UILoginReward.PATH_LOGIN_ACTIVITY_PANEL_GRID + "/VipBtn");
			Assert.Equal("VIP2", Text(UIVip.PATH_VIP_LEVEL));
			Assert.Equal("已充值60/100", Text(UIVip.PATH_VIP_CHARGE));
			Assert.Equal("VIP3特权", Text(UIVip.PATH_VIP_SHOW_LEVEL));
			Assert.Contains("建造剩余00:07:30以内免费立即完成", Lines(UIVip.PATH_VIP_PERKS));
			PlayerClick(UIVip.PATH_VIP_PREV_BTN);
			PlayerClick(UIVip.PATH_VIP_PREV_BTN);
			Assert.Equal("VIP1特权", Text(UIVip.PATH_VIP_SHOW_LEVEL));
			// There is no level 0 to page to.
			PlayerClick(UIVip.PATH_VIP_PREV_BTN);
			Assert.Equal("VIP1特权", Text(UIVip.PATH_VIP_SHOW_LEVEL));
			PlayerClick(UIVip.PATH_VIP_NEXT_BTN);
			Assert.Equal("VIP2特权", Text(UIVip.PATH_VIP_SHOW_LEVEL));
			PlayerClick(UIVip.PATH_VIP_CLOSE_BTN);
			Frames(1);
			Assert.Null(At(UIVip.PATH_VIP_PANEL));
		}
		finally
		{
			VipCtrl.vipLevel = vip;
			VipCtrl.charge = charged;
		}
	}

	// J51
	[Fact]
	public void SettingsShowTheUidAndKeepTheSliderVolumesInPlayerPrefsForTheNextStart()
	{
		ClientStore.SetUserId("u42");
		Frames(1);
		// HUD 设置, on the first run's volumes.
		Settings.Open();
		UISlider bg = At<UISlider>(UISettings.PATH_SETTINGS_BG_VOLUME_SLIDER);
		UISlider effect = At<UISlider>(UISettings.PATH_SETTINGS_EFFECT_VOLUME_SLIDER);
		Assert.Equal(0.5f, bg.value);
		Assert.Equal(0.3f, effect.value);
		Assert.Equal("u42", Text(UISettings.PATH_SETTINGS_PANEL + "/Account/Name"));
		// This channel has no SDK user centre.
		Assert.False(At(UISettings.PATH_SETTINGS_USER_CENTER_BTN).activeSelf);

		// The player drags the sliders' thumbs.
		Assert.Equal("typed into " + UISettings.PATH_SETTINGS_BG_VOLUME_SLIDER, Player.Type(UISettings.PATH_SETTINGS_BG_VOLUME_SLIDER, "0.8"));
		Player.Type(UISettings.PATH_SETTINGS_EFFECT_VOLUME_SLIDER, "0.1");
		Assert.Equal(0.8f, AudioManager.bgVolume);
		PlayerClick(UISettings.PATH_SETTINGS_CLOSE_BTN);
		Frames(1);
		Assert.Null(At(UISettings.PATH_SETTINGS_PANEL));
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("bg_audio_volume"));
		Assert.Equal(0.1f, PlayerPrefs.GetFloat("effect_audio_volume"));

		// The game quits (Main.OnApplicationQuit keeps the prefs) and starts again: a new AudioManager reads them.
		Application.Quit();
		Engine.Step();
		UnityEngine.Object.DestroyImmediate(AudioManager.GetInstance().gameObject);
		AudioManager.bgVolume = AudioManager.effectVolume = 1f;
		Main.AddModule(typeof(AudioManager), "AudioManager");
		Frames(1);
		Assert.Equal(0.8f, AudioManager.bgVolume);
		Assert.Equal(0.1f, AudioManager.effectVolume);
	}

	// J52
	[Fact]
	public void StrategyPanelOpensOnceAndItsCloseButtonRemovesIt()
	{
		// HUD 攻略, twice: one panel.
		Strategy.Open();
		Strategy.Open();
		Assert.Equal(1, At(Stretch).transform.childCount);
		Assert.Same(At<Camera>(UIHierarchy.PATH_UICAMERA), At<UIViewport>(UIStrategy.PATH_STRATEGY_PANEL + "/ScrollCamera").sourceCamera);
		PlayerClick(UIStrategy.PATH_STRATEGY_CLOSE_BTN);
		Frames(1);
		Assert.Null(At(UIStrategy.PATH_STRATEGY_PANEL));
	}

	// J53
	[Fact]
	public void LeavingTheGameSchedulesTheLocalRemindersAndComingBackDoesNot()
	{
		long now = DateTimeOffset.Now.ToUnixTimeSeconds();
		Main.AddModule(typeof(UserData), "UserData");
		// The shield ends in 15 minutes.
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_USERDATA, L(D("protect_time", now + 900, "building_amount", 0L)), now);
		Func<string, List<string>> notices = log => log.Split('\n').Where(line => line.Contains(".CallSendNotice(")).ToList();

		// Home key: come back in a day, tomorrow's 10:00 activities, the shield 5 minutes before it ends.
		List<string> sent = notices(Log(() => Engine.Pause(true)));
		Assert.Equal(3, sent.Count);
		Assert.Matches(@"CallSendNotice\((86399|86400), 指挥官，您已经有一段时间没有管理过您的基地了，快回来看看吧。, 星际3 重返地球, 100, \)", sent[0]);
		int tomorrow10 = (int)(DateTime.Today.AddDays(1).AddHours(10) - DateTime.Now).TotalSeconds;
		int seconds = int.Parse(sent[1].Split('(')[1].Split(',')[0]);
		Assert.InRange(seconds, tomorrow10 - 2, tomorrow10 + 1);
		Assert.Contains("今天的星际活动您还没有参加", sent[1]);
		Assert.Matches(@"CallSendNotice\((599|600), 指挥官，基地的护盾还有5分钟就要失效了！", sent[2]);
		// Back in the game: they are cancelled and nothing more is sent; quitting schedules them again.
		string resumed = Log(() => Engine.Pause(false));
		Assert.Contains(".CallCancelNotice(100)", resumed);
		Assert.Empty(notices(resumed));
		Assert.Equal(3, notices(Log(() => { Application.Quit(); Engine.Step(); })).Count);
	}

	// J54
	[Fact]
	public void ServerDialogsAndTipsShowTheirTextAndEmptyOnesNothing()
	{
		Reply(RpcDispatch.RPC_CLIENT_DIALOG_MSG, L("你的基地正在被攻击！"));
		Assert.Equal("你的基地正在被攻击！", Dialog());
		// An empty text shows nothing.
		AlertDialog.Close();
		Frames(5);
		Reply(RpcDispatch.RPC_CLIENT_DIALOG_MSG, L(""));
		Assert.Null(Dialog());

		// Tips: 2034 [text] and 1036 text; an empty one is dropped.
		Reply(RpcDispatch.RPC_CLIENT_SHOW_TINY_TIPS, L("军费+100"));
		Assert.Equal("军费+100", Tip());
		Reply(RpcDispatch.RPC_CLIENT_GET_SHOW_SERVER_MSG, "维护公告");
		Assert.Equal("维护公告", Tip());
		Frames(1);
		Reply(RpcDispatch.RPC_CLIENT_SHOW_TINY_TIPS, L(""));
		Assert.Equal("维护公告", Tip());
	}

	// J55
	[Fact]
	public void BackgroundMusicLoopsSwapsWithTheSceneAndFollowsTheVolume()
	{
		Transform audio = AudioManager.GetInstance().transform;
		AudioManager.PlayLoginBg();
		Assert.True(audio.Find("m144").GetComponent<AudioSource>().loop);
		AudioManager.PlayMainSceneBg();
		Frames(1);
		Assert.Equal(new[] { "m143" }, Children(audio));
		Assert.NotNull(audio.Find("m143").GetComponent<AudioSource>().clip);
		AudioManager.SetBgAudioVolume(0.25f);
		Assert.Equal(0.25f, audio.Find("m143").GetComponent<AudioSource>().volume);
		// A button sound plays once at the effect volume, and goes when its clip has played.
		AudioSource click = AudioManager.PlayOnce("m152");
		Assert.Equal(AudioManager.effectVolume, click.volume);
		Assert.False(click.loop);
		Frames(2);
		Assert.Equal(new[] { "m143" }, Children(audio));
		AudioManager.StopAudioById("m143");
		Frames(1);
		Assert.Empty(Children(audio));
	}

	static List<string> Children(Transform parent)
	{
		List<string> names = new List<string>();
		foreach (Transform child in parent)
			names.Add(child.name);
		return names;
	}

	// ---- Rules ----

	static long Stamp(int year, int month, int day)
	{
		return new DateTimeOffset(new DateTime(year, month, day, 12, 0, 0, DateTimeKind.Local)).ToUnixTimeSeconds();
	}

	[Fact]
	public void BuildMissionGuideFramesTheCreateButtonThenTheShopsTabThenTheGood()
	{
		foreach (Type module in new[] { typeof(AssetManager), typeof(EffectManager), typeof(Loading), typeof(ResourceTopupEffect), typeof(StaticShowLoading) })
			Main.AddModule(module, module.Name);
		Frames(3);
		using (Wire wire = new Wire())
		{
			// The city with its main base only.
			Main.InitSceneMain();
			Reply(RpcDispatch.RPC_CLIENT_UPDATE_USERDATA, L(D("gold", 100L, "cash", 1000L, "mine", 1000L, "building_amount", 1L)));
			Reply(RpcDispatch.RPC_CLIENT_UPDATE_BUILDING, L("h", D("bldtype", "b1001", "bldlvl", 1L, "bldcoor", L(0L, 0L))));
			Reply(RpcDispatch.RPC_CLIENT_GET_ACTIVE_MISSION, L(L("1001", 0L)));
			TaskCtrl.Open();
			// The panel rolls away in half a second and the HUD's create button is framed.
			PlayerClick(UITaskPanel.PATH_TASK_DETAILS_PARENT + "/1001/GuideBtn");
			Frames(20);
			Assert.Same(At(Hud + "/CreateBtn").transform, GuideUtil.guide2D.parent);
			// Each framed button takes the guide on: the shop's army tab, then the barracks.
			PlayerClick(Hud + "/CreateBtn");
			Assert.Same(At(Stretch + "/BuildingShopPanel/LeftPart/ArmyBtn").transform, GuideUtil.guide2D.parent);
			PlayerClick(Stretch + "/BuildingShopPanel/LeftPart/ArmyBtn");
			Frames(1);
			Assert.Same(At(Stretch + "/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s2001").transform, GuideUtil.guide2D.parent);
			Assert.NotNull(BaseMissionGuide.Instance);
		}
	}

	[Fact]
	public void MissionStatesFollowTheServerNumbersUpdatesKeepTheirPlaceAndRedrawAndClaimsWaitASecond()
	{
		using (Wire wire = new Wire())
		{
			MissionCtrl missions = (MissionCtrl)Main.AddModule(typeof(MissionCtrl), "MissionCtrl");
			wire.NextRequest();
			Reply(RpcDispatch.RPC_CLIENT_GET_ACTIVE_MISSION, L(L("1001", 0L), L("1002", 1L)));
			// An update of a known id replaces it where it is; one of an unknown id adds it; so does the list again.
			Reply(RpcDispatch.RPC_CLIENT_UPDATE_MISSION, L(L("1001", 2L), L("1003", 0L)));
			Reply(RpcDispatch.RPC_CLIENT_GET_ACTIVE_MISSION, L(L("1002", 2L)));
			Reply(RpcDispatch.RPC_CLIENT_DELETE_MISSION, "9999");
			List<TaskEntity> list = (List<TaskEntity>)Static(typeof(TaskCtrl), "allGuideData");
			Assert.Equal(new[] { "1001", "1002", "1003" }, list.ConvertAll(t => t.MissionId));
			Assert.Equal(new[] { TaskEntity.MissionState.RewardPicked, TaskEntity.MissionState.RewardPicked, TaskEntity.MissionState.Unfinish },
				list.ConvertAll(t => t.State));
			Assert.Equal(20, list[2].Exp);

			// An update while the panel is open redraws the row: the mission just finished offers its reward.
			TaskCtrl.Open();
			string row = UITaskPanel.PATH_TASK_DETAILS_PARENT + "/1003";
			Assert.Equal("指引我", Text(row + "/GuideBtn/Label"));
			Reply(RpcDispatch.RPC_CLIENT_UPDATE_MISSION, L(L("1003", 1L)));
			Assert.Equal("领取奖励", Text(row + "/GuideBtn/Label"));

			// A second claim within a second is dropped; after it, claims go again.
			missions.PickReward("1002");
			Frames(15);
			missions.PickReward("1003");
			Assert.Equal(L(2007L, L("1002")), wire.NextRequest());
			Assert.Empty(wire.All());
			Frames(16);
			missions.PickReward("1003");
			Assert.Equal(L(2007L, L("1003")), wire.NextRequest());
		}
	}

	[Fact]
	public void SignInCountsTheSignedDaysAndSignsOnlyTheNextCellWhileTodayIsOpen()
	{
		long now = Stamp(2024, 3, 5);
		string panel = UILoginReward.PATH_LOGINREWARD_SIGNED_PANEL;
		string grid = UILoginReward.PATH_LOGINREWARD_SIGNED_GRID;
		string badge = UILoginReward.PATH_LOGIN_ACTIVITY_SIGNED_BT + "/NewCount";
		using (Wire wire = new Wire())
		{
			// Three days signed this month, not in a row, and not today (the 5th).
			Reply(RpcDispatch.RPC_CLIENT_LOGIN_ACTIVITY_INFO, L(D("2", Activity(D("sign_day", SignDays(1, 2, 4))))), now);
			LoginActivity.Open();
			Assert.Equal(1, At<NewCountItem>(badge).Amount);
			PlayerClick(UILoginReward.PATH_LOGIN_ACTIVITY_SIGNED_BT);
			Frames(1);
			Assert.Equal("3月签到奖励", Text(panel + "/Title"));
			Assert.Equal("[ff0000]本月已累计签到[-][00ff00]3[-][ff0000]次[-]", Text(panel + "/CountLabel"));
			// A cell a day of March; the first three count as signed, the fourth is the one to sign.
			Assert.Equal(31, At(grid).transform.childCount);
			Assert.True(At(grid + "/3/Checked").activeSelf);
			Assert.False(At(grid + "/4/Checked").activeSelf);
			Assert.True(At(grid + "/4/Flag").activeSelf);
			Assert.False(At(grid + "/6/Flag").activeSelf);
			Assert.Equal("v2双倍", Text(grid + "/5/Double/Label"));

			PlayerClick(grid + "/3");
			PlayerClick(grid + "/6");
			Assert.Equal("每天只能签一次！", Tip());
			Assert.Empty(wire.All());
			PlayerClick(grid + "/4");
			Assert.Equal(L(1039L, L()), wire.NextRequest());

			// Today is signed: the news says so, the cells are redone, and no cell signs again today.
			Reply(RpcDispatch.RPC_CLIENT_LOGIN_ACTIVITY_INFO, L(D("2", Activity(D("sign_day", SignDays(1, 2, 4, 5))))), now);
			Assert.Equal(0, At<NewCountItem>(badge).Amount);
			Assert.Equal("恭喜你，今天签到成功！", Dialog());
			Frames(100);
			Assert.Equal(4, LoginSignedRewardCtr.Instance.signedCount);
			Assert.True(At(grid + "/4/Checked").activeSelf);
			Assert.False(At(grid + "/5/Flag").activeSelf);
			PlayerClick(grid + "/5");
			Assert.Equal("每天只能签一次！", Tip());
			Assert.Empty(wire.All());
		}
	}

	[Fact]
	public void LoginRewardBadgeAndOpeningFollowItsStatusCountAndTheActivityWindow()
	{
		LoginActivity.Open();
		string badge = UILoginReward.PATH_LOGIN_ACTIVITY_REWARD_BT + "/NewCount";
		// [status, draws left] -> badge: picked 0, else the draws left, else 1 while drawn but not picked.
		foreach (long[] c in new[] { new[] { 0L, 3L, 3L }, new[] { 1L, 0L, 1L }, new[] { 0L, 0L, 0L }, new[] { 2L, 4L, 0L } })
		{
			Reply(RpcDispatch.RPC_CLIENT_LOGIN_ACTIVITY_INFO, L(D("1", Activity(D("status", c[0], "cnt", c[1], "reward_id", 1L)))));
			Assert.Equal((int)c[2], At<NewCountItem>(badge).Amount);
		}
		// Picked today, or no draws left: the draw panel is refused with the reason.
		PlayerClick(UILoginReward.PATH_LOGIN_ACTIVITY_REWARD_BT);
		Assert.Equal("您已经领取过了！", Dialog());
		Reply(RpcDispatch.RPC_CLIENT_LOGIN_ACTIVITY_INFO, L(D("1", Activity(D("status", 0L, "cnt", 0L, "reward_id", 1L)))));
		LoginActivity.Open();
		PlayerClick(UILoginReward.PATH_LOGIN_ACTIVITY_REWARD_BT);
		Assert.Equal("您今日领奖次数已经用完了！", Dialog());

		// An activity opens while it is not closed (status 1), has started and has not ended; its end second still counts.
		long now = 1000000;
		foreach (object[] c in new[] { new object[] { 0L, now - 10, now, true }, new object[] { 1L, now - 10, now + 10, false },
			new object[] { 0L, now + 1, now + 10, false }, new object[] { 0L, now - 10, now - 1, false } })
		{
			Reply(RpcDispatch.RPC_CLIENT_LOGIN_ACTIVITY_INFO, L(D("2", Activity(D("sign_day", SignDays()), (long)c[0], (long)c[1], (long)c[2]))), now);
			Assert.Equal((bool)c[3], LoginSignedReward.IsCanOpen());
		}
	}

	[Fact]
	public void TimeLimitedGoodsComeFromTheCooldownReplyOnceEachWithTheirUserAndServerLimits()
	{
		Gold(0);
		string items = UICashShop.PATH_SHOP_ITEMS_PARENT;
		using (Wire wire = new Wire())
		{
			CashShop.OpenProtectShop();
			PlayerClick(UICashShop.PATH_CASH_VIP_BTN);
			Assert.Equal(L(1029L, null), wire.NextRequest());
			// [cd end, user bought, user max, server sold, server max, start, end, limit type]; the shield is no time good.
			Reply(RpcDispatch.RPC_CLIENT_GOOD_CD_TIME, L(D("s4003", L(0L, 0L, 2L, 10L, 10L, 0L, 0L, 3L), "s3001", L(0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L),
				"s4001", L(0L, 1L, 1L, 0L, 0L, 0L, 0L, 1L), "s4002", L(0L, 0L, 0L, 3L, 10L, 0L, 0L, 2L))));
			Assert.Equal("[FF0000]已达购买上限![-]", Text(items + "/s4001/Front/Tip"));
			Assert.Equal("剩余:[00FF00]7[-]", Text(items + "/s4002/Front/Tip"));
			Assert.Equal("[FF981A]可购:[-][00FF00]2[-] ;[FF0000]已售完![-]", Text(items + "/s4003/Front/Tip"));
			// In id order: s4003 in the third row.
			Assert.Equal(-284, (int)At(items + "/s4003").transform.localPosition.y);
			// A later reply updates a good without listing it twice.
			Reply(RpcDispatch.RPC_CLIENT_GOOD_CD_TIME, L(D("s4001", L(0L, 0L, 1L, 0L, 0L, 0L, 0L, 1L))));
			Assert.Equal("[FF981A]可购:[-][00FF00]1[-]", Text(items + "/s4001/Front/Tip"));
			Assert.False(At(items + "/a004").activeSelf);
			// A good at its limit is refused with a tip.
			PlayerClick(items + "/s4003");
			Assert.Equal("已售完!", Tip());
			Assert.Empty(wire.All());
		}
	}

	[Fact]
	public void EachChannelsPayDataBuilderAddsItsOwnFields()
	{
		IDictionary builders = (IDictionary)Static(typeof(ThirdPlatformPay), "getPayDataFuncs");
		Func<ConfigDef.ChanelId, Dictionary<string, object>> pay = channel => (Dictionary<string, object>)MiniJSON.Json.Deserialize(
			(string)((Delegate)builders[channel]).DynamicInvoke(D("goodId", "a005", "money", 3000L)));
		// This build's own channel has no pay SDK, so no pay data is made.
		Assert.False(builders.Contains(ConfigDef.ChanelId.SolsaVo));
		foreach (ConfigDef.ChanelId plain in new[] { ConfigDef.ChanelId.WanDouJia, ConfigDef.ChanelId.PP, ConfigDef.ChanelId.DuoKu,
			ConfigDef.ChanelId.AnZhi, ConfigDef.ChanelId.HuaWei, ConfigDef.ChanelId.Vivo, ConfigDef.ChanelId.JinLi })
			Assert.Equal(D("goodId", "a005", "money", 3000L), pay(plain));
		foreach (ConfigDef.ChanelId wares in new[] { ConfigDef.ChanelId.Lenovo, ConfigDef.ChanelId.AiBei, ConfigDef.ChanelId.NDuo, ConfigDef.ChanelId.YingYongHui })
			Assert.Equal(5L, pay(wares)["waresid"]);

		string token = Login.login_SDK_token, uid = Login.login_SDK_uid, server = Login.chosedServerName, alliance = AllianceDataStore.Alliance.Name;
		int serverId = LoginedServerInfo.serverId, vip = VipCtrl.vipLevel;
		try
		{
			Login.login_SDK_token = "tok";
			Login.login_SDK_uid = "u9";
			Assert.Equal(D("goodId", "a005", "money", 3000L, "token", "tok", "qihooUid", "u9"), pay(ConfigDef.ChanelId.QiHoo));
			LoginedServerInfo.serverId = 7;
			Assert.Equal(7L, pay(ConfigDef.ChanelId.KooHoo)["serverId"]);
			Main.AddModule(typeof(UserData), "UserData");
			Reply(RpcDispatch.RPC_CLIENT_UPDATE_USERDATA, L(D("gold", 42L, "exp", 0L, "building_amount", 0L)));
			Dictionary<string, object> uc = pay(ConfigDef.ChanelId.UC);
			Assert.Equal(false, uc["allowContinuousPay"]);
			Assert.Equal(7L, uc["serverId"]);
			Assert.Equal(ExpInfo.GetLevelByExp(0).ToString(), uc["grade"]);
			VipCtrl.vipLevel = 3;
			AllianceDataStore.Alliance.Name = "银河";
			Login.chosedServerName = "S1";
			Dictionary<string, object> xiaomi = pay(ConfigDef.ChanelId.XiaoMi);
			Assert.Equal(new object[] { "42", "3", "银河", "S1" }, new[] { xiaomi["nowJunFei"], xiaomi["vipLevel"], xiaomi["alliance"], xiaomi["serverName"] });
		}
		finally
		{
			Login.login_SDK_token = token;
			Login.login_SDK_uid = uid;
			Login.chosedServerName = server;
			AllianceDataStore.Alliance.Name = alliance;
			LoginedServerInfo.serverId = serverId;
			VipCtrl.vipLevel = vip;
		}
	}
}
