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
	}

	public void Dispose()
	{
		if (BaseMissionGuide.Instance != null)
			BaseMissionGuide.Instance.Stop();
		// Panels schedule their effects on TimeManager; none of them is to run in a later test.
	}

	/// <summary>The object at a UI path such as "/UIRoot/Camera/A", made with its parents where they are missing.</summary>
	static GameObject Ui(string path)
	{
		string[] names = path.TrimStart('/').Split('/');
		GameObject go = GameObject.Find("/" + names[0]) ?? new GameObject(names[0]);
		for (int i = 1; i < names.Length; i++)
		{
			Transform child = go.transform.Find(names[i]);
			if (child == null)
			{
				child = new GameObject(names[i]).transform;
				child.parent = go.transform;
			}
			go = child.gameObject;
		}
		return go;
	}

	static T Ui<T>(string path) where T : Component
	{
		GameObject go = Ui(path);
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	/// <summary>
	/// A button the UI event tables know by its path, clicked as NGUI delivers it: its UIEventSender (the prefab's) passes
	/// the click to UIEventManager.
	/// </summary>
	static void Click(string path)
	{
		UICamera.Notify(Ui<UIEventSender>(path).gameObject, "OnClick", null);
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

	const string Stretch = "/UIRoot/Camera/Stretch/StretchPanel";
	const string NoticeStretch = "/NoticeUIRoot/Camera/Stretch/StretchPanel";
	const string Alert = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog";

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

	/// <summary>
	/// A blank placeholder for a prefab path (no art ships): its children, each "a/b" with the widgets it holds after
	/// colons ("Front/Name:UILabel"), "!" after an inactive one; "" is the root. A script of the project only where the
	/// code fetches it with GetComponent, said where it is placed.
	/// </summary>
	static void Prefab(string path, params string[] parts)
	{
		GameObject root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		foreach (string part in parts)
		{
			string[] p = part.Split(':');
			GameObject go = root;
			foreach (string name in p[0].TrimEnd('!').Split('/', StringSplitOptions.RemoveEmptyEntries))
			{
				Transform child = go.transform.Find(name);
				if (child == null)
				{
					child = new GameObject(name).transform;
					child.parent = go.transform;
				}
				go = child.gameObject;
			}
			if (part.EndsWith("!"))
				go.SetActive(false);
			for (int i = 1; i < p.Length; i++)
				go.AddComponent(typeof(UILabel).Assembly.GetType(p[i]) ?? typeof(Main).Assembly.GetType(p[i])
					?? typeof(Camera).Assembly.GetType("UnityEngine." + p[i]));
		}
		Resources.AddPlaceholder(path, root);
	}

	/// <summary>The task panel's and its mission row's placeholders, and the UI camera they use.</summary>
	static void TaskPanel()
	{
		Ui<Camera>("/UIRoot/Camera");
		Ui(Stretch);
		Prefab("UI/Panels/TaskPanel", "LeftPart/MainBtn/Bg0:UISprite", "LeftPart/BranchBtn/Bg0:UISprite", "LeftPart/ChallengeBtn/Bg0:UISprite",
			"LeftPart/DailyBtn/Bg0:UISprite", "RightPart/CloseBtn", "MidPart:UIPanel", "MidPart/BackBtn", "MidPart/Main/ChapterContent",
			"MidPart/Main/DetailContent/ScrollCamera:UIViewport:UIDraggableCamera", "MidPart/Main/DetailContent/ScrollParent",
			"MidPart/Other/ScrollCamera:UIDraggableCamera", "MidPart/Other/ScrollParent",
			"MidPart/Daily/DetailContent/ScrollCamera:UIViewport:UIDraggableCamera", "MidPart/Daily/DetailContent/ScrollParent",
			"MidPart/Daily/DetailContent/Loading", "MidPart/Daily/Head/Remains:UILabel", "MidPart/Daily/Head/Countdown:UILabel",
			"MidPart/Daily/Head/UpdateBtn");
		List<string> row = new List<string> { ":UIDragCamera:BoxCollider", "Name:UILabel", "Target:UILabel", "GuideBtn/Label:UILabel",
			"PrizeHint/AwardNotice/Hint:UILabel" };
		foreach (string prize in new[] { "Prize", "PrizeHint" })
			foreach (string part in new[] { "ArmyFee:UILabel", "Crystal:UILabel", "Exp:UILabel", "Gas:UILabel", "Army:UILabel", "Star",
				"Icon1:UISprite", "Icon2:UISprite", "Icon3:UISprite", "Icon4:UISprite", "Icon5:UISprite" })
				row.Add(prize + "/" + part);
		Prefab("UI/Task/TaskItem", row.ToArray());
	}

	/// <summary>The cash shop's and its item's placeholders, and the UI camera they use.</summary>
	static void ShopPanel()
	{
		Ui<Camera>("/UIRoot/Camera");
		Ui(Stretch);
		Prefab("UI/Panels/CashShopPanel", "MidPart:UIPanel", "MidPart/ContentLists/ScrollCamera:UIViewport:UIDraggableCamera",
			"MidPart/ContentLists/ScrollCamera/LoadingHint", "MidPart/ContentLists/ScrollParent", "MidPart/UserRes/Gas/Num:UILabel",
			"MidPart/UserRes/Mineral/Num:UILabel", "MidPart/UserRes/DarkMatter/Num:UILabel", "MidPart/UserRes/Gold/Num:UILabel",
			"LeftPart/ArmyFeeBtn/Bg0:UISprite", "LeftPart/ResBtn/Bg0:UISprite", "LeftPart/ProtectBtn/Bg0:UISprite", "LeftPart/VIPBtn/Bg0:UISprite");
		Prefab("UI/Shop/CashShopItem", ":UIDragCamera", "Back/Text:UILabel", "Front/GoodIcon:UISprite", "Front/Name:UILabel", "Front/Info1:UISprite",
			"Front/Info2:UILabel", "Front/Mark/Num:UILabel", "Front/Mark/Icon:UISprite", "Front/Mark/Bg0", "Front/InfoBtn", "Front/Tip:UILabel",
			"Front/Detail:UILabel");
	}

	/// <summary>The player's own data (1001), holding this much army fee.</summary>
	static void Gold(long gold)
	{
		new GameObject("UserData").AddComponent<UserData>();
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_USERDATA, L(D("gold", gold, "building_amount", 0L)));
	}

	/// <summary>
	/// The tiny tip's placeholder. Its root carries the project's TinyTip script, which TinyTip.Instance fetches with
	/// GetComponent (the prefab holds it).
	/// </summary>
	static void TipPanel()
	{
		Ui(Stretch);
		Prefab("UI/Panels/TinyTip", ":TinyTip", "Label:UILabel");
	}

	/// <summary>The newest tiny tip's text (TinyTip.Instance puts it under the UI root's stretch panel), or null.</summary>
	static string Tip()
	{
		string text = null;
		foreach (Transform child in Ui(Stretch).transform)
			if (child.name == "TinyTip")
				text = child.Find("Label").GetComponent<UILabel>().text;
		return text;
	}

	/// <summary>The paragraphs a UITextList shows.</summary>
	static List<string> Lines(UITextList list)
	{
		return new List<string>((List<string>)typeof(UITextList).GetField("mParagraphs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list));
	}

	/// <summary>The shared dialog's objects, which AlertDialog looks up by path; returns its message label.</summary>
	static UILabel Dialog()
	{
		Ui<UIPanel>(Alert);
		Ui<UISprite>(Alert + "/bg");
		Ui<UISprite>(Alert + "/Main/Sprite");
		Ui<UILabel>(Alert + "/Main/Content/Title");
		Ui<UILabel>(Alert + "/Main/Content/BtSure/Label");
		Ui<UILabel>(Alert + "/Main/Content/BtCancel/Label");
		return Ui<UILabel>(Alert + "/Main/Content/Msg");
	}

	// J42
	[Fact]
	public void MissionPanelListsTheServersMissionsClaimsAFinishedOneAndGuidesAnOpenOne()
	{
		TaskPanel();
		GameObject playerInfo = Ui(Stretch + "/InfoPanel/PlayerInfoBtn");
		playerInfo.AddComponent<BoxCollider>().size = new Vector3(80, 60, 0);
		Prefab("UI/Guide/GuideIndicator", ":UIPanel", "Bg:UISprite");
		string rows = UITaskPanel.PATH_TASK_DETAILS_PARENT;
		using (Wire wire = new Wire())
		{
			MissionCtrl missions = new GameObject("MissionCtrl").AddComponent<MissionCtrl>();
			Assert.Equal(L(2005L, null), wire.NextRequest());
			Reply(RpcDispatch.RPC_CLIENT_GET_ACTIVE_MISSION, L(L("1010", 0L), L("1001", 1L)));

			// HUD 任务.
			TaskCtrl.Open();
			Assert.Equal("修改昵称", Ui<UILabel>(rows + "/1010/Name").text);
			Assert.Equal("指引我", Ui<UILabel>(rows + "/1010/GuideBtn/Label").text);
			Assert.Equal("建造兵营", Ui<UILabel>(rows + "/1001/Name").text);
			Assert.Equal("1000", Ui<UILabel>(rows + "/1001/Prize/Crystal").text);
			Assert.Equal("领取奖励", Ui<UILabel>(rows + "/1001/GuideBtn/Label").text);
			Assert.Equal("再完成4个任务，就可以获得：", Ui<UILabel>(rows + "/1001/PrizeHint/AwardNotice/Hint").text);

			Click(rows + "/1001/GuideBtn");
			Assert.Equal(L(2007L, L("1001")), wire.NextRequest());
			Reply(RpcDispatch.RPC_CLIENT_DELETE_MISSION, "1001");
			Assert.False(Ui(rows + "/1001").activeSelf);

			// "指引我" on the nickname mission frames the player-info button.
			Click(rows + "/1010/GuideBtn");
			Frames(1);
			Assert.IsType<BuildUiGuide>(BaseMissionGuide.Instance);
			Assert.Same(playerInfo.transform, BaseMissionGuide.Instance.WaitingTransformToBeClicked);
			Assert.Same(playerInfo.transform, GuideUtil.guide2D.parent);
			Assert.Equal(80, GuideUtil.guide2D.Find("Bg").GetComponent<UISprite>().width);
			Assert.Empty(wire.All());
		}
	}

	// J43
	[Fact]
	public void DailyTabListsTheTasksRefreshesFreeOnceThenForArmyFeeAndTheSixthPickCostsToo()
	{
		TaskPanel();
		Prefab("UI/Task/DailyTaskItem", ":UIDragCamera", "Name:UILabel", "Desc:UILabel", "Stars/Star", "Prize/ArmyFee:UILabel", "Prize/Exp:UILabel",
			"Prize/Mineral:UILabel", "Prize/Gas:UILabel", "Progress:UISlider", "Progress/Label:UILabel", "GuideBtn", "PickBtn");
		UILabel dialog = Dialog();
		string daily = UITaskPanel.PATH_TASK_DAILY_TASK;
		string rows = daily + "/DetailContent/ScrollParent/Daily Task Item ";
		using (Wire wire = new Wire())
		{
			new GameObject("MissionCtrl").AddComponent<MissionCtrl>();
			wire.NextRequest();
			TaskCtrl.Open();
			Click(UITaskPanel.PATH_TASK_DAILY_BTN);
			Assert.Equal(L(2030L, null), wire.NextRequest());
			Assert.True(Ui(daily + "/DetailContent/Loading").activeSelf);

			// Picked, finished and open tasks, the picked first.
			Reply(RpcDispatch.RPC_CLIENT_DAILY_MISSION_MISSION_LIST, D("finishCnt", 3L, "refreshTime", 1003600L, "refreshCnt", 0L,
				"missions", L(L("3002", 0L), L("3001", 1L), L("3004", 2L))));
			Frames(31);
			Assert.False(Ui(daily + "/DetailContent/Loading").activeSelf);
			Assert.Equal("今天还可以完成[00FF00]2/5[-]次日常任务", Ui<UILabel>(daily + "/Head/Remains").text);
			Assert.Equal("下次刷新倒计时：[FF0000]01:00:00", Ui<UILabel>(daily + "/Head/Countdown").text);
			Assert.Equal(new[] { "副本作战", "收集水晶", "收集天然气" }, new[] { 1, 2, 3 }.Select(i => Ui<UILabel>(rows + i + "/Name").text));
			Assert.False(Ui(rows + "4").activeSelf);
			Assert.True(Ui(rows + "2/PickBtn").activeSelf);
			Assert.True(Ui(rows + "3/GuideBtn").activeSelf);
			Click(rows + "2/PickBtn");
			Assert.Equal(L(2032L, L("3001")), wire.NextRequest());

			// The first refresh is free; once the server counts a refresh, each costs 8 army fee, asked first.
			Click(daily + "/Head/UpdateBtn");
			Assert.Equal(L(2034L, null), wire.NextRequest());
			Reply(RpcDispatch.RPC_CLIENT_DAILY_MISSION_MISSION_LIST, D("finishCnt", 5L, "refreshTime", 1003600L, "refreshCnt", 1L,
				"missions", L(L("3005", 1L), L("3006", 0L))));
			Assert.Equal("今天还可以完成[00FF00]0/5[-]次日常任务", Ui<UILabel>(daily + "/Head/Remains").text);
			Click(daily + "/Head/UpdateBtn");
			Assert.Equal("是否花费[00FF00]8军费[-]完成刷新", dialog.text);
			Assert.Empty(wire.All());
			Click(Alert + "/Main/Content/BtSure");
			Assert.Equal(L(2034L, null), wire.NextRequest());

			// Five done today: the sixth pick costs 8 army fee too.
			Assert.Equal("玩家对战", Ui<UILabel>(rows + "1/Name").text);
			Click(rows + "1/PickBtn");
			Assert.Equal("是否花费[00FF00]8军费[-]完成额外任务", dialog.text);
			Assert.Empty(wire.All());
			Click(Alert + "/Main/Content/BtSure");
			Assert.Equal(L(2032L, L("3005")), wire.NextRequest());
		}
	}

	// J44
	[Fact]
	public void LoginActivitiesCountTheirBadgesDrawTheRewardOnceADayAndRedeemACode()
	{
		UILabel dialog = Dialog();
		string grid = Stretch + "/LoginActivityPanel/Grid";
		// The badges' NewCountItem is fetched with GetComponent (LoginActivity.SetNewCountByParentPath).
		Prefab("UI/Panels/LoginReward/LoginActivityPanel", ":UIPlayTween", "Bg/Bg:UISprite", "Bg/guaoguang1", "Grid/SevenDaysBtn", "Grid/VipBtn",
			"Grid/LoginRewardBt/NewCount:NewCountItem", "Grid/LoginSignedBt/NewCount:NewCountItem", "Grid/LoginCDKBt");
		Prefab("UI/Panels/LoginReward/LoginCDKReward", "CdkInput:UIInput", "RewardBt", "CloseBt");
		Prefab("UI/Panels/LoginReward/LoginReward", "CNT:UILabel", "RewardBt:UIButton", "BaoCang/GetItBt", "CloseBt");
		// The HUD badge; its NewCountItem is fetched with GetComponent too.
		NewCountItem total = Ui<NewCountItem>(Stretch + "/InfoPanel/HuodongBtn/NewCount");
		GameObject notice = Ui(NoticeStretch + "/NoticePanel");
		Ui<UITextList>(NoticeStretch + "/NoticePanel/Content");
		notice.SetActive(false);
		// The draw panel, found where it lives (under the notice root).
		UILabel draws = Ui<UILabel>(NoticeStretch + "/LoginReward/CNT");
		UIButton draw = Ui<UIButton>(NoticeStretch + "/LoginReward/RewardBt");
		Ui(NoticeStretch + "/LoginReward").SetActive(false);
		using (Wire wire = new Wire())
		{
			LoginActivity.GetLoginInfoData();
			Assert.Equal(L(1045L, L()), wire.NextRequest());
			Reply(RpcDispatch.RPC_CLIENT_LOGIN_ACTIVITY_INFO, L(D(
				"1", Activity(D("status", 0L, "cnt", 2L, "reward_id", 1L)),
				"2", Activity(D("sign_day", SignDays())),
				"3", Activity(D("status", 0L)))));
			// Two draws and an unsigned day.
			Assert.Equal(3, total.Amount);
			// The first reward news after login opens the notices, once.
			Assert.True(notice.activeSelf);
			notice.SetActive(false);

			// HUD 活动; its login-reward tab opens the draw.
			LoginActivity.Open();
			Assert.Equal(2, Ui<NewCountItem>(grid + "/LoginRewardBt/NewCount").Amount);
			Assert.Equal(1, Ui<NewCountItem>(grid + "/LoginSignedBt/NewCount").Amount);
			Assert.False(Ui(grid + "/SevenDaysBtn").activeSelf);
			Click(grid + "/LoginRewardBt");
			Assert.True(draws.gameObject.activeInHierarchy);
			Assert.Equal("今日剩余可抽奖次数:2", draws.text);
			Click(NoticeStretch + "/LoginReward/RewardBt");
			Assert.False(draw.isEnabled);
			Assert.Equal(L(1042L, L()), wire.NextRequest());
			Reply(RpcDispatch.RPC_CLIENT_LOGIN_REWARD_INFO, L(1L, D("status", 1L, "cnt", 0L, "reward_id", 1L)));
			Assert.Equal(1, Ui<NewCountItem>(grid + "/LoginRewardBt/NewCount").Amount);
			Click(NoticeStretch + "/LoginReward/BaoCang/GetItBt");
			Assert.Equal(L(1043L, L()), wire.NextRequest());
			Frames(1);
			Assert.True(draws == null);
			Assert.False(notice.activeSelf);

			// Drawn but not taken: the draw opens again with its button off. The tab closed the activity panel.
			Assert.False(Ui(grid).activeInHierarchy);
			LoginActivity.Open();
			Click(grid + "/LoginRewardBt");
			Assert.False(Ui<UIButton>(NoticeStretch + "/LoginReward/RewardBt").isEnabled);

			// The CDK tab: an empty code is refused at once, a typed one goes to the server.
			LoginActivity.Open();
			Click(grid + "/LoginCDKBt");
			Click(Stretch + "/LoginCDKReward/RewardBt");
			Assert.Equal("[ff0000]激活码不能为空[-]", dialog.text);
			Ui<UIInput>(Stretch + "/LoginCDKReward/CdkInput").value = "GIFT2024";
			Click(Stretch + "/LoginCDKReward/RewardBt");
			Assert.Equal(L(1048L, L("GIFT2024")), wire.NextRequest());
			Reply(RpcDispatch.RPC_CLIENT_REWAED_CDK, L(D("msg", "兑换成功：军费x100")));
			Assert.Equal("兑换成功：军费x100", dialog.text);
		}
	}

	// J45
	[Fact]
	public void SevenDayEventShowsTodaysTasksAndClaimsAFinishedDayOnce()
	{
		Ui(Stretch);
		string panel = Stretch + "/SevenDaysPanel";
		List<string> parts = new List<string> { "instruction/label:UILabel", "instruction/bg:UISprite", "Pick/label:UILabel", "Pick/bg:UISprite",
			"Rewards/Gas/Label:UILabel", "Rewards/Mineral/Label:UILabel", "Rewards/Gold/Label:UILabel", "Tasks/Day/Value:UILabel", "7thReward",
			"instructionBtn", "Left", "Right", "Loading", "CloseBtn" };
		// The five task rows: SevenDaysUi.Init fetches their SevenDaysEventItemUi with GetComponent.
		for (int i = 0; i < 5; i++)
		{
			string item = "Tasks/Items/Item " + i;
			parts.AddRange(new[] { item + ":SevenDaysEventItemUi", item + "/Value:UILabel", item + "/Progress:UISlider", item + "/Progress/Label:UILabel",
				item + "/Go", item + "/Check" });
		}
		Prefab("UI/Panels/7DaysEvent", parts.ToArray());
		Dictionary<string, object> days = D("1", L(L(11L, "建造兵营", 1L, 1L), L(12L, "训练5个机枪兵", 5L, 2L)));
		for (int day = 2; day <= 7; day++)
			days[day.ToString()] = L(L(day * 10L + 1, "任务", 1L, 0L));
		using (Wire wire = new Wire())
		{
			new GameObject("SevenDaysEvent").AddComponent<SevenDaysEvent>();
			Assert.Equal(L(2050L, L()), wire.NextRequest());
			Reply(RpcDispatch.RPC_CLIENT_7DAY_TARGET_GET_STATUS, L(1L, 2L));
			Assert.True(SevenDaysEvent.Instance.IsEnable);
			Assert.Equal(2, SevenDaysEvent.Instance.UnFinish);

			// Opened from the activity panel: the day data is asked for.
			SevenDaysEvent.Open();
			Assert.Equal(L(2051L, L()), wire.NextRequest());

			Reply(RpcDispatch.RPC_CLIENT_7DAY_TARGET_GET_INFO, L(1L, "七天目标", L(L(100L, 200L, 5L), L(0L, 0L, 10L)), days));
			Reply(RpcDispatch.RPC_CLIENT_UPDATE_REWARD_STATUE, L(0L, 0L, 0L, 0L, 0L, 0L, 0L));
			Assert.Equal("第一天", Ui<UILabel>(panel + "/Tasks/Day/Value").text);
			Assert.Equal("100", Ui<UILabel>(panel + "/Rewards/Mineral/Label").text);
			Assert.Equal("训练5个机枪兵", Ui<UILabel>(panel + "/Tasks/Items/Item 1/Value").text);
			Assert.Equal("2/5", Ui<UILabel>(panel + "/Tasks/Items/Item 1/Progress/Label").text);
			Assert.True(Ui(panel + "/Tasks/Items/Item 0/Check").activeSelf);
			Assert.True(Ui(panel + "/Tasks/Items/Item 1/Go").activeSelf);
			Assert.Equal(1, SevenDaysEvent.Instance.UnFinish);

			// A day with a task left cannot be claimed.
			Click(panel + "/Pick");
			Assert.Empty(wire.All());
			Reply(RpcDispatch.RPC_CLIENT_UPDATE_7DAY_TARGET_ITEM, L(12L, 5L));
			Assert.Equal("5/5", Ui<UILabel>(panel + "/Tasks/Items/Item 1/Progress/Label").text);
			Click(panel + "/Pick");
			Assert.Equal(L(2052L, 1L), wire.NextRequest());
			Assert.Equal("已 领", Ui<UILabel>(panel + "/Pick/label").text);
			Assert.Equal(0, SevenDaysEvent.Instance.UnFinish);
			Click(panel + "/Pick");
			Assert.Empty(wire.All());
		}
	}

	// J46
	[Fact]
	public void NoticesFetchedAtLoginFillTheNoticePanelUntilItIsClosed()
	{
		GameObject panel = Ui(NoticeStretch + "/NoticePanel");
		UITextList content = Ui<UITextList>(NoticeStretch + "/NoticePanel/Content");
		panel.SetActive(false);
		using (Wire wire = new Wire())
		{
			Notice.GetNoticeData();
			Assert.Equal(L(1047L, L()), wire.NextRequest());
		}
		Reply(RpcDispatch.RPC_CLIENT_ON_GET_NOTICE_INFO, L(D("title", "停服维护", "content", "周二 8:00-10:00"), D("title", "新活动", "content", "七天目标开启")));
		Assert.Equal(2, Notice.notices.Count);

		// HUD 公告.
		Notice.Open();
		Assert.True(panel.activeSelf);
		Assert.Equal(new[] { "[00FF00]停服维护[-]", "周二 8:00-10:00", "[00FF00]新活动[-]", "七天目标开启" }, Lines(content));
		// A reply while it is open redraws it.
		Reply(RpcDispatch.RPC_CLIENT_ON_GET_NOTICE_INFO, L(D("title", "补偿", "content", "军费x50")));
		Assert.Equal(new[] { "[00FF00]补偿[-]", "军费x50" }, Lines(content));
		Click(UINotice.PATH_NOTICE_CLOSE_BTN);
		Assert.True(panel == null);
	}

	// J47
	[Fact]
	public void FirstChargeStatusDecidesTheHudButtonAndWhatThePanelsButtonDoes()
	{
		GameObject button = Ui(Stretch + "/InfoPanel/FirstChargeBtn");
		Prefab("UI/Panels/FirstChargePanel", "CloseBtn", "FunctionBtn/Label:UILabel", "PrizeList/Mineral/Num:UILabel", "PrizeList/Gas/Num:UILabel",
			"PrizeList/FightCnt/Num:UILabel", "PrizeList/HelpCnt/Num:UILabel");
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
			Assert.Equal("立即充值", Ui<UILabel>(panel + "/FunctionBtn/Label").text);
			Assert.Equal("5000", Ui<UILabel>(panel + "/PrizeList/Mineral/Num").text);
			Assert.Equal("", Ui<UILabel>(panel + "/PrizeList/Gas/Num").text);
			Assert.Equal("3", Ui<UILabel>(panel + "/PrizeList/FightCnt/Num").text);
			Click(UIFirstCharge.PATH_FIRST_CHARGE_CLOSE_BTN);
			Assert.Null(GameObject.Find(panel));

			// 2: charged, reward not picked: the button picks it.
			Reply(RpcDispatch.RPC_CLIENT_ON_GET_FIRST_CHARGE_STATUS, 2L);
			Assert.Equal(L(2061L, null), wire.NextRequest());
			FirstCharge.Open();
			Assert.Equal("领取奖励", Ui<UILabel>(panel + "/FunctionBtn/Label").text);
			Click(UIFirstCharge.PATH_FIRST_CHARGE_FUNCS_BTN);
			Assert.Equal(L(2062L, null), wire.NextRequest());
			Assert.Null(GameObject.Find(panel));
		}
	}

	// J48
	[Fact]
	public void CashShopProtectTabRefusesACoolingOrTooDearShieldAndBuysAConfirmedOne()
	{
		ShopPanel();
		TipPanel();
		UILabel dialog = Dialog();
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
			Assert.Equal("1天免战能量护盾", Ui<UILabel>(items + "/s3001/Front/Name").text);
			Assert.Equal("[00FF00]冷却时间[-]:[FF0000]01:00:00[-]", Ui<UILabel>(items + "/s3001/Front/Tip").text);
			Assert.Equal("[00FF00]150[-]", Ui<UILabel>(items + "/s3002/Front/Info2").text);
			Assert.Equal("200", Ui<UILabel>(UICashShop.PATH_CASH_SHOP_USER_RES + "/Gold/Num").text);
			// Cooling, and 490 army fee with 200: a tip each, no dialog.
			Click(items + "/s3001");
			Assert.Equal("正在冷却！", Tip());
			Click(items + "/s3003");
			Assert.Equal("军费不足！", Tip());
			Assert.Equal("", dialog.text);

			Click(items + "/s3002");
			Assert.Equal("确定购买[FF0000]2天免战能量护盾[-]?", dialog.text);
			Click(Alert + "/Main/Content/BtCancel");
			Frames(5);
			Click(items + "/s3002");
			Click(Alert + "/Main/Content/BtSure");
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
		ShopPanel();
		UILabel dialog = Dialog();
		// The scene object the pay SDK's callbacks reach (ThirdPlatformPay.Instance).
		new GameObject("ThirdPlatformPay").AddComponent<ThirdPlatformPay>();
		Gold(50);
		string items = UICashShop.PATH_SHOP_ITEMS_PARENT;
		using (Wire wire = new Wire())
		{
			// HUD 充值: the army-fee packs, priced in yuan.
			CashShop.Open();
			GameObject loading = Ui(UICashShop.PATH_CASH_LOADING_HINT);
			Assert.Equal("50", Ui<UILabel>(UICashShop.PATH_CASH_SHOP_USER_RES + "/Gold/Num").text);
			Assert.Equal("500军费", Ui<UILabel>(items + "/a002/Front/Name").text);
			Assert.Equal("[00FF00]50", Ui<UILabel>(items + "/a002/Front/Info2").text);
			Assert.False(Ui(UICashShop.PATH_CASH_PROTECT_BTN).activeSelf);

			loading.SetActive(false);
			Click(items + "/a002");
			Assert.Equal("确定购买[FF0000]500军费[-]?", dialog.text);
			Click(Alert + "/Main/Content/BtSure");
			Assert.Equal(L(1055L, L((long)ConfigDef.ChanelId.SolsaVo, "a002", 1L)), wire.NextRequest());
			Assert.True(loading.activeSelf);
			// The server answers the order unpaid: its text is shown and nothing is credited.
			Reply(RpcDispatch.RPC_CLIENT_ORDER_CODE, L(0L, "订单未支付", "", D()));
			Assert.Equal("订单未支付", dialog.text);
			Assert.False(loading.activeSelf);
			Assert.Equal(50, UserData.Instance.Gold);
			// Even an order the server grants pays nothing here: this channel has no pay SDK.
			loading.SetActive(true);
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
		UILabel hud = Ui<UILabel>(Stretch + "/InfoPanel/UserInfo/VIP");
		UILabel level = Ui<UILabel>(UIVip.PATH_VIP_LEVEL);
		UILabel charge = Ui<UILabel>(UIVip.PATH_VIP_CHARGE);
		UILabel shown = Ui<UILabel>(UIVip.PATH_VIP_SHOW_LEVEL);
		UITextList perks = Ui<UITextList>(UIVip.PATH_VIP_PERKS);
		int vip = VipCtrl.vipLevel, charged = VipCtrl.charge;
		try
		{
			Reply(RpcDispatch.RPC_CLIENT_ON_GET_VIP_INFO, L(D("vip_level", 2L, "charge", 60L)));
			Assert.Equal("VIP: 2", hud.text);

			// HUD VIP: the panel opens on the next level.
			VipCtrl.Open();
			Assert.Equal("VIP2", level.text);
			Assert.Equal("已充值60/100", charge.text);
			Assert.Equal("VIP3特权", shown.text);
			Assert.Contains("建造剩余00:07:30以内免费立即完成", Lines(perks));
			Click(UIVip.PATH_VIP_PREV_BTN);
			Click(UIVip.PATH_VIP_PREV_BTN);
			Assert.Equal("VIP1特权", shown.text);
			// There is no level 0 to page to.
			Click(UIVip.PATH_VIP_PREV_BTN);
			Assert.Equal("VIP1特权", shown.text);
			Click(UIVip.PATH_VIP_NEXT_BTN);
			Assert.Equal("VIP2特权", shown.text);
			Click(UIVip.PATH_VIP_CLOSE_BTN);
			Assert.True(level == null);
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
		Ui(Stretch);
		Prefab("UI/Settings/SettingsPanel", "BgAudio/EffectVolume:UISlider", "EffectAudio/EffectVolume:UISlider", "Account/Name:UILabel",
			"ChangeAccount/Label:UILabel", "UserCenter");
		ClientStore.SetUserId("u42");
		AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
		Frames(1);
		// HUD 设置, on the first run's volumes.
		Settings.Open();
		UISlider bg = Ui<UISlider>(UISettings.PATH_SETTINGS_BG_VOLUME_SLIDER);
		UISlider effect = Ui<UISlider>(UISettings.PATH_SETTINGS_EFFECT_VOLUME_SLIDER);
		Assert.Equal(0.5f, bg.value);
		Assert.Equal(0.3f, effect.value);
		Assert.Equal("u42", Ui<UILabel>(UISettings.PATH_SETTINGS_PANEL + "/Account/Name").text);
		// This channel has no SDK user centre.
		Assert.False(Ui(UISettings.PATH_SETTINGS_USER_CENTER_BTN).activeSelf);

		bg.value = 0.8f;
		bg.onDragFinished();
		effect.value = 0.1f;
		effect.onDragFinished();
		Assert.Equal(0.8f, AudioManager.bgVolume);
		Click(UISettings.PATH_SETTINGS_CLOSE_BTN);
		Assert.Null(GameObject.Find(UISettings.PATH_SETTINGS_PANEL));
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("bg_audio_volume"));
		Assert.Equal(0.1f, PlayerPrefs.GetFloat("effect_audio_volume"));

		// The game quits (Main.OnApplicationQuit) and starts again.
		ClientStore.SavePlayerPrefs();
		UnityEngine.Object.DestroyImmediate(audio.gameObject);
		AudioManager.bgVolume = AudioManager.effectVolume = 1f;
		new GameObject("AudioManager").AddComponent<AudioManager>();
		Frames(1);
		Assert.Equal(0.8f, AudioManager.bgVolume);
		Assert.Equal(0.1f, AudioManager.effectVolume);
	}

	// J52
	[Fact]
	public void StrategyPanelOpensOnceAndItsCloseButtonRemovesIt()
	{
		Ui<Camera>("/UIRoot/Camera");
		Ui(Stretch);
		Prefab("UI/Panels/StrategyPanel", "ScrollCamera:UIViewport", "CloseBtn");
		// HUD 攻略, twice: one panel.
		Strategy.Open();
		Strategy.Open();
		Assert.Equal(1, Ui(Stretch).transform.childCount);
		Assert.Same(Ui<Camera>("/UIRoot/Camera"), Ui<UIViewport>(UIStrategy.PATH_STRATEGY_PANEL + "/ScrollCamera").sourceCamera);
		Click(UIStrategy.PATH_STRATEGY_CLOSE_BTN);
		Assert.Null(GameObject.Find(UIStrategy.PATH_STRATEGY_PANEL));
	}

	// J53
	[Fact]
	public void LeavingTheGameSchedulesTheLocalRemindersAndComingBackDoesNot()
	{
		long now = DateTimeOffset.Now.ToUnixTimeSeconds();
		new GameObject("UserData").AddComponent<UserData>();
		// The shield ends in 15 minutes.
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_USERDATA, L(D("protect_time", now + 900, "building_amount", 0L)), now);
		// The scene's Main: its Awake only (its Start would begin the version check).
		Main main = new GameObject("Main").AddComponent<Main>();
		Func<string, List<string>> notices = log => log.Split('\n').Where(line => line.Contains(".CallSendNotice(")).ToList();

		// Home key: come back in a day, tomorrow's 10:00 activities, the shield 5 minutes before it ends.
		List<string> sent = notices(Log(() => main.gameObject.SendMessage("OnApplicationPause", true, SendMessageOptions.RequireReceiver)));
		Assert.Equal(3, sent.Count);
		Assert.Matches(@"CallSendNotice\((86399|86400), 指挥官，您已经有一段时间没有管理过您的基地了，快回来看看吧。, 星际3 重返地球, 100, \)", sent[0]);
		int tomorrow10 = (int)(DateTime.Today.AddDays(1).AddHours(10) - DateTime.Now).TotalSeconds;
		int seconds = int.Parse(sent[1].Split('(')[1].Split(',')[0]);
		Assert.InRange(seconds, tomorrow10 - 2, tomorrow10 + 1);
		Assert.Contains("今天的星际活动您还没有参加", sent[1]);
		Assert.Matches(@"CallSendNotice\((599|600), 指挥官，基地的护盾还有5分钟就要失效了！", sent[2]);
		// Back in the game: nothing more; quitting schedules them again.
		Assert.Empty(notices(Log(() => main.gameObject.SendMessage("OnApplicationPause", false, SendMessageOptions.RequireReceiver))));
		Assert.Equal(3, notices(Log(() => { Application.Quit(); Engine.Step(); })).Count);
	}

	// J54
	[Fact]
	public void ServerDialogsAndTipsShowTheirTextAndEmptyOnesNothing()
	{
		UILabel dialog = Dialog();
		Reply(RpcDispatch.RPC_CLIENT_DIALOG_MSG, L("你的基地正在被攻击！"));
		Assert.Equal("你的基地正在被攻击！", dialog.text);
		Assert.True(dialog.gameObject.activeInHierarchy);
		// An empty text shows nothing.
		AlertDialog.Close();
		Frames(5);
		Reply(RpcDispatch.RPC_CLIENT_DIALOG_MSG, L(""));
		Assert.False(dialog.gameObject.activeInHierarchy);

		// Tips: 2034 [text] and 1036 text; an empty one is dropped.
		TipPanel();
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
		AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
		AudioManager.PlayLoginBg();
		Assert.True(audio.transform.Find("m144").GetComponent<AudioSource>().loop);
		AudioManager.PlayMainSceneBg();
		Frames(1);
		Assert.Equal(new[] { "m143" }, Children(audio.transform));
		AudioManager.SetBgAudioVolume(0.25f);
		Assert.Equal(0.25f, audio.transform.Find("m143").GetComponent<AudioSource>().volume);
		// A button sound has no clip in this build: nothing plays.
		Assert.Null(AudioManager.PlayOnce("m152"));
		AudioManager.StopAudioById("m143");
		Frames(1);
		Assert.Empty(Children(audio.transform));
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
	public void MissionStatesFollowTheServerNumbersUpdatesKeepTheirPlaceAndRedrawAndClaimsWaitASecond()
	{
		using (Wire wire = new Wire())
		{
			MissionCtrl missions = new GameObject("MissionCtrl").AddComponent<MissionCtrl>();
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
			TaskPanel();
			TaskCtrl.Open();
			string row = UITaskPanel.PATH_TASK_DETAILS_PARENT + "/1003";
			Assert.Equal("指引我", Ui<UILabel>(row + "/GuideBtn/Label").text);
			Reply(RpcDispatch.RPC_CLIENT_UPDATE_MISSION, L(L("1003", 1L)));
			Assert.Equal("领取奖励", Ui<UILabel>(row + "/GuideBtn/Label").text);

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
	public void SignInCountsTheSignedDaysSignsOnlyTheNextCellWhileTodayIsOpenAndMakesUpByCount()
	{
		long now = Stamp(2024, 3, 5);
		UILabel dialog = Dialog();
		string panel = Stretch + "/LoginSignedReward";
		string grid = panel + "/Grid";
		UILabel title = Ui<UILabel>(panel + "/Title");
		UILabel count = Ui<UILabel>(panel + "/CountLabel");
		Ui<UIDraggableCamera>(panel + "/ListCamera");
		// The grid's GridHelper is fetched with GetComponent; the panel's controller sits on it (no code adds it).
		Ui<GridHelper>(grid);
		Ui(panel).SetActive(false);
		Ui<LoginSignedRewardCtr>(grid);
		// A day cell: LoginSignedRewardCtr fetches its LoginSignedRewardItem with GetComponent.
		Prefab("UI/Panels/LoginReward/LoginSignedRwardItem", ":UISprite:UIDragCamera:LoginSignedRewardItem", "Checked", "CDTime", "Level:UILabel",
			"Day:UILabel", "Flag!", "Double/Label:UILabel");
		// The tab's badge (LoginActivity.SetNewCountByParentPath fetches its NewCountItem with GetComponent).
		NewCountItem badge = Ui<NewCountItem>(Stretch + "/LoginActivityPanel/Grid/LoginSignedBt/NewCount");
		TipPanel();
		using (Wire wire = new Wire())
		{
			// Three days signed this month, not in a row, and not today (the 5th).
			Reply(RpcDispatch.RPC_CLIENT_LOGIN_ACTIVITY_INFO, L(D("2", Activity(D("sign_day", SignDays(1, 2, 4))))), now);
			Assert.Equal(1, badge.Amount);
			LoginSignedReward.Open();
			Frames(1);
			Assert.Equal("3月签到奖励", title.text);
			Assert.Equal("[ff0000]本月已累计签到[-][00ff00]3[-][ff0000]次[-]", count.text);
			// A cell a day of March; the first three count as signed, the fourth is the one to sign.
			Assert.Equal(31, Ui(grid).transform.childCount);
			Assert.True(Ui(grid + "/3/Checked").activeSelf);
			Assert.False(Ui(grid + "/4/Checked").activeSelf);
			Assert.True(Ui(grid + "/4/Flag").activeSelf);
			Assert.False(Ui(grid + "/6/Flag").activeSelf);
			Assert.Equal("v2双倍", Ui<UILabel>(grid + "/5/Double/Label").text);

			UICamera.Notify(Ui(grid + "/3"), "OnClick", null);
			UICamera.Notify(Ui(grid + "/6"), "OnClick", null);
			Assert.Equal("每天只能签一次！", Tip());
			Assert.Empty(wire.All());
			UICamera.Notify(Ui(grid + "/4"), "OnClick", null);
			Assert.Equal(L(1039L, L()), wire.NextRequest());
			// A make-up carries the cell's sign count; its dialog's cancel sends nothing.
			Ui<LoginSignedRewardItem>(grid + "/6").BuySigned(false, null);
			Assert.Empty(wire.All());
			Ui<LoginSignedRewardItem>(grid + "/6").BuySigned(true, null);
			Assert.Equal(L(1040L, L(6L)), wire.NextRequest());

			// Today is signed: the news says so, the cells are redone, and no cell signs again today.
			Reply(RpcDispatch.RPC_CLIENT_LOGIN_ACTIVITY_INFO, L(D("2", Activity(D("sign_day", SignDays(1, 2, 4, 5))))), now);
			Assert.Equal(0, badge.Amount);
			Assert.Equal("恭喜你，今天签到成功！", dialog.text);
			Frames(100);
			Assert.Equal(4, LoginSignedRewardCtr.Instance.signedCount);
			Assert.True(Ui(grid + "/4/Checked").activeSelf);
			Assert.False(Ui(grid + "/5/Flag").activeSelf);
			UICamera.Notify(Ui(grid + "/5"), "OnClick", null);
			Assert.Equal("每天只能签一次！", Tip());
			Assert.Empty(wire.All());
		}
	}

	[Fact]
	public void LoginRewardBadgeAndOpeningFollowItsStatusCountAndTheActivityWindow()
	{
		UILabel dialog = Dialog();
		// The tab's badge (LoginActivity.SetNewCountByParentPath fetches its NewCountItem with GetComponent).
		NewCountItem badge = Ui<NewCountItem>(Stretch + "/LoginActivityPanel/Grid/LoginRewardBt/NewCount");
		// [status, draws left] -> badge: picked 0, else the draws left, else 1 while drawn but not picked.
		foreach (long[] c in new[] { new[] { 0L, 3L, 3L }, new[] { 1L, 0L, 1L }, new[] { 0L, 0L, 0L }, new[] { 2L, 4L, 0L } })
		{
			Reply(RpcDispatch.RPC_CLIENT_LOGIN_ACTIVITY_INFO, L(D("1", Activity(D("status", c[0], "cnt", c[1], "reward_id", 1L)))));
			Assert.Equal((int)c[2], badge.Amount);
		}
		// Picked today, or no draws left: the draw panel is refused with the reason.
		LoginReward.JustOpen();
		Assert.Equal("您已经领取过了！", dialog.text);
		Reply(RpcDispatch.RPC_CLIENT_LOGIN_ACTIVITY_INFO, L(D("1", Activity(D("status", 0L, "cnt", 0L, "reward_id", 1L)))));
		LoginReward.JustOpen();
		Assert.Equal("您今日领奖次数已经用完了！", dialog.text);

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
		ShopPanel();
		TipPanel();
		Gold(0);
		string items = UICashShop.PATH_SHOP_ITEMS_PARENT;
		using (Wire wire = new Wire())
		{
			CashShop.OpenProtectShop();
			Click(UICashShop.PATH_CASH_VIP_BTN);
			Assert.Equal(L(1029L, null), wire.NextRequest());
			// [cd end, user bought, user max, server sold, server max, start, end, limit type]; the shield is no time good.
			Reply(RpcDispatch.RPC_CLIENT_GOOD_CD_TIME, L(D("s4003", L(0L, 0L, 2L, 10L, 10L, 0L, 0L, 3L), "s3001", L(0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L),
				"s4001", L(0L, 1L, 1L, 0L, 0L, 0L, 0L, 1L), "s4002", L(0L, 0L, 0L, 3L, 10L, 0L, 0L, 2L))));
			Assert.Equal("[FF0000]已达购买上限![-]", Ui<UILabel>(items + "/s4001/Front/Tip").text);
			Assert.Equal("剩余:[00FF00]7[-]", Ui<UILabel>(items + "/s4002/Front/Tip").text);
			Assert.Equal("[FF981A]可购:[-][00FF00]2[-] ;[FF0000]已售完![-]", Ui<UILabel>(items + "/s4003/Front/Tip").text);
			// In id order: s4003 in the third row.
			Assert.Equal(-284, (int)Ui(items + "/s4003").transform.localPosition.y);
			// A later reply updates a good without listing it twice.
			Reply(RpcDispatch.RPC_CLIENT_GOOD_CD_TIME, L(D("s4001", L(0L, 0L, 1L, 0L, 0L, 0L, 0L, 1L))));
			Assert.Equal("[FF981A]可购:[-][00FF00]1[-]", Ui<UILabel>(items + "/s4001/Front/Tip").text);
			Assert.False(Ui(items + "/a004").activeSelf);
			// A good at its limit is refused with a tip.
			Click(items + "/s4003");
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
			new GameObject("UserData").AddComponent<UserData>();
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
