using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Chat, alliance, mail, rankings and account (jobs J30-J41), through the game's own entry points and the server's
/// replies. A prefab the code instantiates is a blank placeholder holding only the objects the code looks up by name;
/// the scripts a prefab would carry (mail rows, chat cards) are put on objects built at the paths the code names.
/// </summary>
public class SocialTests : GameTest, IDisposable
{
	const string Stretch = "/UIRoot/Camera/Stretch/StretchPanel";
	const string Dlg = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog";

	public SocialTests()
	{
		Dispose();
		TimeManager.SetServerTime(1000000);
		ClientStore.SetUserId("7");
		Ui("/UIRoot/Camera", typeof(Camera));
		Ui(Stretch);
	}

	/// <summary>The game's static state these tests touch, back to its start.</summary>
	public void Dispose()
	{
		Chat.Clear();
		Chat.jieBingMsgTrTable.Clear();
		Chat.recvTroopsTable.Clear();
		AllianceCtrl.Clear();
		Email.Clear();
		NewMessageCount.Clear();
		EmailBattleReport.RevangeList.Clear();
		EmailBattleReport.UnreadCount = 0;
		EmailBattleReport.firstOpenLock = false;
		Ranking.Clear();
		SetStatic(typeof(Ranking), "isLoading", false);
		Rank.Clear();
		AccountInformation.Clear();
		AccountInformation.firstsetnickname = 0;
		MainInfo.Clear();
		VisitCtrl.Clear();
		AlertDialog.Clear();
		AlertDialog.showValue = new AlertDialog.ShowValue(null, null, null, null, null);
		UIEventManager.ClearAll();
	}

	static void SetStatic(Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
	}

	#region scene, prefabs, clicks, replies
	/// <summary>The object at a full path, made with its missing parents, with the given components.</summary>
	static GameObject Ui(string path, params Type[] components)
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
		foreach (Type t in components)
			if (go.GetComponent(t) == null)
				go.AddComponent(t);
		return go;
	}

	static T Ui<T>(string path) where T : Component
	{
		return Ui(path, typeof(T)).GetComponent<T>();
	}

	static string Text(string path)
	{
		return Ui<UILabel>(path).text;
	}

	static bool Shown(string path)
	{
		return Ui(path).activeInHierarchy;
	}

	/// <summary>A blank placeholder for a prefab: build(root) makes the objects the code looks up below it.</summary>
	static void Prefab(string path, Action<string> build, params Type[] rootComponents)
	{
		build("/Prefab");
		Resources.AddPlaceholder(path, Ui("/Prefab", rootComponents));
	}

	static void Labels(string path, params string[] names)
	{
		foreach (string name in names)
			Ui(path + "/" + name, typeof(UILabel));
	}

	/// <summary>A click as NGUI delivers it to the button's event sender.</summary>
	static void Click(string path)
	{
		UICamera.Notify(Ui(path, typeof(UIEventSender)), "OnClick", null);
	}

	/// <summary>The alert dialog's objects, so a dialog shows and its buttons can be clicked.</summary>
	static void Dialog()
	{
		Ui(Dlg, typeof(UIPanel));
		Ui(Dlg + "/bg", typeof(UISprite));
		Ui(Dlg + "/Main/Sprite", typeof(UISprite));
		Labels(Dlg + "/Main/Content", "Msg", "Title", "BtSure/Label", "BtCancel/Label");
	}

	static string DialogText()
	{
		return AlertDialog.showValue.msg;
	}

	static void Sure()
	{
		Click(Dlg + "/Main/Content/BtSure");
	}

	/// <summary>The player's module with the values of the server's user-data message.</summary>
	static void User(Dictionary<string, object> data)
	{
		new GameObject("UserData").AddComponent<UserData>();
		data["building_amount"] = 0L;
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_USERDATA, L(data));
	}

	/// <summary>The next request the game sent, as JSON: [2011,["Stars",1]].</summary>
	static string Next(Wire wire)
	{
		return MiniJSON.Json.Serialize(wire.NextRequest());
	}
	#endregion

	#region J30 chat
	const string ChatPath = Stretch + "/Chat";

	/// <summary>The chat panel: Chat.Instance() makes it from its prefab; the HUD's chat button shows it so.</summary>
	static Chat OpenChat()
	{
		Prefab(Chat.CHAT_UI_PATH, p =>
		{
			Ui(p + "/Middle", typeof(UIPanel));
			Ui<UIInput>(p + "/Middle/inputkuang").label = Ui<UILabel>(p + "/Middle/inputkuang/Label");
			foreach (string button in new[] { "SendBtn", "lianmengshenqing", "visitshenqing", "youzhan", "ContentLists" })
				Ui(p + "/Middle/" + button);
			foreach (string tab in new[] { "WorldBtn", "LianmengBtn", "LabaBtn", "SystemBtn" })
				Ui(p + "/ClassesBtns/" + tab + "/Bg0", typeof(UISprite));
			Labels(p + "/TroopDonateListPanel", "Time", "Icons/s001/Num", "Icons/s001/Star");
			Ui(p + "/TroopDonateListPanel/Icons/s001/Icon", typeof(UISprite));
			Ui(p + "/TroopDonateListPanel/returnBtn");
			Ui(p + "/TroopDonateListPanel").SetActive(false);
		});
		Chat chat = Chat.Instance();
		chat.SetDynamicVisible(true);
		Click(ChatPath + "/ClassesBtns/WorldBtn");
		return chat;
	}

	static void Say(string text)
	{
		Ui<UIInput>(ChatPath + "/Middle/inputkuang").value = text;
		Click(ChatPath + "/Middle/SendBtn");
	}

	// J30
	[Fact]
	public void ChatSendsTheTypedLineOnTheChosenChannelAndTheInviteShortcuts()
	{
		User(D("gold", 50L, "aid", 3L));
		Dialog();
		using (Wire wire = new Wire())
		{
			OpenChat();
			Say(" [b]hello[/b] ");
			Assert.Equal("[2003,[0,\"hello\"]]", Next(wire));
			Assert.Equal("", Ui<UIInput>(ChatPath + "/Middle/inputkuang").value);

			Click(ChatPath + "/ClassesBtns/LianmengBtn");
			Say("to the alliance");
			Assert.Equal("[2003,[1,\"to the alliance\"]]", Next(wire));

			Click(ChatPath + "/Middle/visitshenqing");
			Assert.Equal("[1060,\"\"]", Next(wire));

			Click(ChatPath + "/Middle/lianmengshenqing");
			Assert.Equal("发送联盟邀请，需要[00FF00]10[-]军费进行通信，请问是否执行！", DialogText());
			Sure();
			Assert.Equal("[2035,[0]]", Next(wire));
		}
	}

	[Fact]
	public void SpeakerLineNeedsConfirmationAndTenGoldAndTheAllianceChannelNeedsAnAlliance()
	{
		User(D("gold", 9L));
		Dialog();
		using (Wire wire = new Wire())
		{
			OpenChat();
			Click(ChatPath + "/ClassesBtns/LabaBtn");
			Say("big news");
			Assert.Equal("使用[00FF00]10[-]军费发送喇叭？", DialogText());
			Sure();

			// Not in an alliance: its channel is refused and the line stays on the speaker.
			Click(ChatPath + "/ClassesBtns/LianmengBtn");
			Reply(RpcDispatch.RPC_CLIENT_BASE_DATA_CHANGE, L(D("gold", 10L)));
			Say("big news");
			Sure();
			Assert.Equal("[2003,[2,\"big news\"]]", Next(wire));

			Frames(5);
			Reply(RpcDispatch.RPC_CLIENT_SENT_CHAT_MESSAGE, L(1L));
			Assert.Equal("", DialogText());
			Reply(RpcDispatch.RPC_CLIENT_SENT_CHAT_MESSAGE, L(-4L));
			Assert.Equal("指挥官刚刚向星际传达过命令 请稍等20秒再发送命令吧", DialogText());
		}
	}

	/// <summary>A chat link "#&lt;RichtextBtn;op|param&gt;#": the rich text's item with its parameter.</summary>
	static GameObject Link(string param)
	{
		string path = "/Links/" + param.Replace('|', '_');
		Ui(path + "/Main/Label", typeof(UILabel));
		GameObject link = Ui(path, typeof(RichTextParam), typeof(RichtextBtn));
		link.GetComponent<RichTextParam>().SetClickParam(param);
		return link;
	}

	[Fact]
	public void ChatLinkShowsTheTextBeforeTheBarAndSendsItsOperationWithTheParameter()
	{
		using (Wire wire = new Wire())
		{
			GameObject join = Link("加入联盟|12");
			Assert.Equal("加入联盟", Text("/Links/加入联盟_12/Main/Label"));
			UICamera.Notify(join, "OnClick", null);
			Assert.Equal("[2012,[12]]", Next(wire));

			UICamera.Notify(Link("访问|33"), "OnClick", null);
			Assert.Equal("[1046,[\"33\"]]", Next(wire));
		}
	}

	/// <summary>A chat line's item, as RichText.AddText makes it, laid out at the chat's width.</summary>
	static Transform[] RichLine(string text)
	{
		RichTextItem item = new GameObject("RichTextItem").AddComponent<RichTextItem>();
		item.SetText(text, 500);
		List<Transform> parts = new List<Transform>();
		foreach (Transform t in item.transform)
			parts.Add(t);
		Assert.Equal(parts.Count == 2 ? 16 : 32, item.GetHeight());
		return parts.ToArray();
	}

	[Fact]
	public void RichTextCutsALineAtItsLinkAndWrapsLongTextCarryingItsColour()
	{
		Prefab("UI/RichText/special/Label", p => { }, typeof(UILabel));
		Prefab("UI/RichText/items/RichtextBtn", p => { });

		Transform[] link = RichLine("[00FF00]Stars[-] recruits!#<RichtextBtn;加入联盟|12>#");
		Assert.Equal("[00FF00]Stars[-] recruits!", link[0].GetComponent<UILabel>().text);
		Assert.Null(link[1].GetComponent<UILabel>());
		Assert.Equal(new Vector3(15 * 8, 0, 0), link[1].localPosition);

		// 8 px a character, 500 px a line; an item with no prefab stays text.
		Transform[] wrapped = RichLine("hello there [FF0000]" + new string('a', 80) + "[-] ok #<Nope;x>#");
		Assert.Equal("hello there [FF0000]" + new string('a', 50), wrapped[0].GetComponent<UILabel>().text);
		Assert.Equal("[FF0000]" + new string('a', 30) + "[-] ok ", wrapped[1].GetComponent<UILabel>().text);
		Assert.Equal(new Vector3(0, -16, 0), wrapped[1].localPosition);
		Assert.Equal("#<Nope;x>#", wrapped[2].GetComponent<UILabel>().text);
		Assert.Equal(new Vector3(34 * 8, -16, 0), wrapped[2].localPosition);
	}
	#endregion

	#region J31-J35 alliance
	const string List = Stretch + "/AllianceCreationAndList/MidPart/Alliance List";
	const string Creation = Stretch + "/AllianceCreationAndList/MidPart/Create Alliance";
	const string MainPath = Stretch + "/AllianceMainPanel";
	const string Update = MainPath + "/MidPart/Update Alliance";

	/// <summary>The alliance form (create or edit) below path.</summary>
	static void Form(string path, string button)
	{
		Ui(path + "/Inputs/Name", typeof(UIInput), typeof(BoxCollider));
		Ui(path + "/Inputs/Announcement", typeof(UIInput));
		Labels(path + "/Inputs/Limitation", "Value");
		Ui(path + "/Inputs/JungongLimit", typeof(UIInput));
		foreach (string arrow in new[] { "Limitation/Left", "Limitation/Right", "JungongLimit/Left", "JungongLimit/Right" })
			Ui(path + "/Inputs/" + arrow);
		Labels(path + "/" + button, "Price");
	}

	/// <summary>An alliance's info page below path.</summary>
	static void InfoPage(string path, params string[] buttons)
	{
		foreach (string value in new[] { "Name", "Announcement", "Exp", "Level", "JungongLimit", "Limitation", "Members" })
			Labels(path + "/Infos/" + value, "Value");
		Ui(path + "/Infos/JungongLimit/Sprite", typeof(UISprite));
		foreach (string button in buttons)
			Ui(path + "/" + button);
	}

	/// <summary>The creation-and-list panel and its rows (prefabs UI/Alliance/AllianceList and AllianceItem).</summary>
	static void AllianceListPrefabs()
	{
		Prefab("UI/Alliance/AllianceList", p =>
		{
			Ui(p + "/MidPart", typeof(UIPanel));
			Ui(p + "/MidPart/Alliance List/List/DraggableCam", typeof(UIDraggableCamera), typeof(UIViewport));
			Ui(p + "/MidPart/Alliance List/List/Loading");
			Ui(p + "/MidPart/Alliance List/Search/Search Name/SearchBtn");
			Ui(p + "/MidPart/Alliance List/Search/Search Name", typeof(UIInput));
			Ui(p + "/MidPart/Alliance List/RefreshBtn");
			Form(p + "/MidPart/Create Alliance", "CreateBtn");
			InfoPage(p + "/MidPart/Alliance Info", "ApplyBtn", "ListBtn");
			Ui(p + "/LeftPart/CreationBtn/Bg0", typeof(UISprite));
			Ui(p + "/LeftPart/ListBtn/Bg0", typeof(UISprite));
		});
		Prefab("UI/Alliance/AllianceItem", p =>
		{
			Labels(p, "Rank", "Name", "Level", "Member", "Exp");
			Ui(p + "/ApplyBtn");
		}, typeof(UIDragCamera));
	}

	/// <summary>The main panel and its member and request rows (prefabs UI/Alliance/AllianceMainPanel, ...Item).</summary>
	static void MainPanelPrefabs()
	{
		Prefab("UI/Alliance/AllianceMainPanel", p =>
		{
			foreach (string tab in new[] { "InfoBtn", "MemberBtn", "RequestBtn", "EventBtn", "DismissBtn" })
				Ui(p + "/LeftPart/" + tab + "/Bg0", typeof(UISprite));
			Labels(p + "/LeftPart/DismissBtn", "Label");
			Ui(p + "/MidPart", typeof(UIPanel));
			InfoPage(p + "/MidPart/Alliance Info", "UpdateBtn");
			foreach (string list in new[] { "Member List", "Request List" })
			{
				Ui(p + "/MidPart/" + list + "/List/DraggableCam", typeof(UIDraggableCamera), typeof(UIViewport));
				Ui(p + "/MidPart/" + list + "/List/Loading");
			}
			Form(p + "/MidPart/Update Alliance", "UpdateBtn");
		});
		Prefab("UI/Alliance/AllianceMemberItem", p =>
		{
			Labels(p, "Name", "Level", "Title", "Exp", "Rank", "Offline");
			Ui(p + "/AssignmentBtn", typeof(UIPopupList));
			foreach (string button in new[] { "FireBtn", "KickBtn", "VisitBtn", "Bg" })
				Ui(p + "/" + button);
		}, typeof(UIDragCamera), typeof(UIPanel));
		Prefab("UI/Alliance/AllianceRequestItem", p =>
		{
			Labels(p, "Name", "Level", "Jungong");
			Ui(p + "/ApproveBtn");
			Ui(p + "/RejectBtn");
		}, typeof(UIDragCamera));
	}

	static string Info(string value)
	{
		return Text(MainPath + "/MidPart/Alliance Info/Infos/" + value + "/Value");
	}

	/// <summary>A 2023 alliance dict; need_approve and accept_join as the server sends them.</summary>
	static Dictionary<string, object> Alliance(long needApprove, long acceptJoin, string title, params object[] members)
	{
		return D("id", 5L, "name", "Stars", "level", 3L, "max_amount", 50L, "need_jungong", 100L, "title", title,
			"quarks", D("battle", 300L, "donate", 200L), "next_level_quarks", 1000L,
			"need_approve", needApprove, "accept_join", acceptJoin, "members", L(members));
	}

	/// <summary>One entry of the 2021/2020 alliance list.</summary>
	static Dictionary<string, object> Brief(string name, long rank, long acceptJoin)
	{
		return D("name", name, "alliance_top", rank, "level", 2L, "member_amount", 5L, "max_amount", 50L, "need_jungong", 0L,
			"title", "", "quarks", 700L, "next_level_quarks", 1000L, "need_approve", 0L, "accept_join", acceptJoin);
	}

	// J31
	[Fact]
	public void AllianceFormCreatesOnceTheMineralSufficesAndTheEditChangesTheAnnouncement()
	{
		User(D("name", "me", "cash", 1000L, "aid", -1L));
		Dialog();
		AllianceListPrefabs();
		MainPanelPrefabs();
		using (Wire wire = new Wire())
		{
			AllianceCtrl.OpenCreation();
			Assert.Equal("[2021,[20]]", Next(wire));
			Assert.True(Shown(Creation));
			Assert.Equal("[FF0000]80000[-]", Text(Creation + "/CreateBtn/Price"));
			Ui<UIInput>(Creation + "/Inputs/Name").value = "Stars";
			Ui<UIInput>(Creation + "/Inputs/Announcement").value = "welcome";
			Click(Creation + "/Inputs/Limitation/Right");
			Click(Creation + "/Inputs/JungongLimit/Right");
			Assert.Equal("申请加入", Text(Creation + "/Inputs/Limitation/Value"));

			Click(Creation + "/CreateBtn");
			Assert.Equal("[FF0000]您的资源不足![-]", DialogText());
			Reply(RpcDispatch.RPC_CLIENT_BASE_DATA_CHANGE, L(D("cash", 80000L)));
			Click(Creation + "/CreateBtn");
			Assert.Equal("[2011,[\"Stars\",1,1,1001,\"welcome\",\"\"]]", Next(wire));
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_CREATE, L(0L, 1L));
			Assert.Equal(1, UserData.Instance.LeagueId);
			Assert.Equal(AllianceConsts.AllianceTitle.President, UserData.Instance.Title);

			// The president edits from the info page of the main panel.
			AllianceCtrl.OpenMainPanel();
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_VIEW, L(0L, Alliance(0, 1, "welcome", L(7L, "me", 64L, 5L, 1L, 900L))));
			Click(MainPath + "/MidPart/Alliance Info/UpdateBtn");
			Assert.Equal("welcome", Ui<UIInput>(Update + "/Inputs/Announcement").value);
			Ui<UIInput>(Update + "/Inputs/Announcement").value = "now recruiting";
			Click(Update + "/Inputs/Limitation/Left");
			Click(Update + "/UpdateBtn");
			Assert.Equal("[2023,[]]", Next(wire));
			Assert.Equal("[2019,[]]", Next(wire));
			Assert.Equal("[2022,[false,false,100,\"now recruiting\"]]", Next(wire));
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_MODIFY, L(0L, 1L));
			Assert.True(Shown(MainPath + "/MidPart/Alliance Info"));
			Assert.Equal("now recruiting", Info("Announcement"));
			Assert.Equal("不可加入", Info("Limitation"));
		}
	}

	// J32
	[Fact]
	public void AllianceListShowsTheAlliancesByRankSearchesAndAppliesUntilThePlayerJoins()
	{
		User(D("aid", -1L));
		AllianceListPrefabs();
		using (Wire wire = new Wire())
		{
			AllianceCtrl.OpenList();
			Assert.Equal("[2021,[20]]", Next(wire));
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_GET_RANDOM_N, L(0L, D("12", Brief("Stars", 2, 1), "13", Brief("Moons", 1, 0))));
			Assert.Equal("Moons", Text(List + "/List/Alliance Item 1/Name"));
			Assert.False(Shown(List + "/List/Alliance Item 1/ApplyBtn"));
			Assert.Equal("Stars", Text(List + "/List/Alliance Item 2/Name"));
			Assert.Equal("5/50", Text(List + "/List/Alliance Item 2/Member"));
			Assert.False(Shown(List + "/List/Alliance Item 3"));
			Click(List + "/List/Alliance Item 2/ApplyBtn");
			Assert.Equal("[2012,[12]]", Next(wire));

			Ui<UIInput>(List + "/Search/Search Name").value = "Sta";
			Click(List + "/Search/Search Name/SearchBtn");
			Assert.Equal("[2020,[\"Sta\"]]", Next(wire));
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_SEARCH, L(0L, D("12", Brief("Stars", 2, 1))));
			Assert.Equal("Stars", Text(List + "/List/Alliance Item 1/Name"));
			Assert.False(Shown(List + "/List/Alliance Item 2"));

			Click(List + "/List/Alliance Item 1");
			Assert.Equal("Stars", Text(Stretch + "/AllianceCreationAndList/MidPart/Alliance Info/Infos/Name/Value"));
			Click(Stretch + "/AllianceCreationAndList/MidPart/Alliance Info/ApplyBtn");
			Assert.Equal("[2012,[12]]", Next(wire));

			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_JOIN, L(0L, -4L));
			Assert.Equal(-1, UserData.Instance.LeagueId);
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_JOIN, L(0L, L(7L, "me", 0L, 3L, 9L, 100L)));
			Assert.Equal(1, UserData.Instance.LeagueId);
			Assert.Equal(AllianceConsts.AllianceTitle.Member, UserData.Instance.Title);
			Assert.Null(AllianceCtrl.CreationAndList);
		}
	}

	const string Members = MainPath + "/MidPart/Member List/List/Alliance Member Item ";

	// J33
	[Fact]
	public void AllianceMainPanelShowsTheRosterKicksApprovesAndDisbands()
	{
		User(D("name", "me", "aid", 5L, "alliance_title", 64L));
		Dialog();
		MainPanelPrefabs();
		using (Wire wire = new Wire())
		{
			AllianceCtrl.OpenMainPanel();
			Assert.Equal("[2023,[]]", Next(wire));
			Assert.Equal("[2019,[]]", Next(wire));
			Assert.Equal("解散联盟", Text(MainPath + "/LeftPart/DismissBtn/Label"));
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_VIEW, L(0L, Alliance(1, 1, "hi",
				L(8L, "bob", 0L, 3L, 2L, 300L, L(0L, 7200L)), L(9L, "ann", 16L, 4L, 3L, 500L), L(7L, "me", 64L, 5L, 1L, 900L))));
			Assert.Equal("Stars", Info("Name"));
			Assert.Equal("3/50", Info("Members"));
			Assert.Equal("申请加入", Info("Limitation"));
			Assert.Equal("500/1000", Info("Exp"));
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_GET_JOIN_REQ_LIST, L(0L, L(L(10L, "dan", 2L, 50L))));

			// Online first, higher titles first; the offline member last.
			Click(MainPath + "/LeftPart/MemberBtn");
			Assert.Equal("[00FF00]me[-]", Text(Members + "0/Name"));
			Assert.Equal("[00FF00]参谋官[-]", Text(Members + "1/Title"));
			Assert.Equal("[666666]离线超过2小时[-]", Text(Members + "2/Offline"));
			UICamera.Notify(Ui(Members + "2"), "OnClick", null);
			Assert.True(Shown(Members + "2/KickBtn"));
			Click(Members + "2/KickBtn");
			Assert.Equal("确定踢出该成员吗？", DialogText());
			Sure();
			Assert.Equal("[2015,[8]]", Next(wire));
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_KICK, L(0L, D("uid", 8L, "nick_name", "bob")));
			Assert.Equal("2/50", Info("Members"));

			Click(MainPath + "/LeftPart/RequestBtn");
			Assert.Equal("dan", Text(MainPath + "/MidPart/Request List/List/Alliance Request Item 0/Name"));
			Click(MainPath + "/MidPart/Request List/List/Alliance Request Item 0/ApproveBtn");
			Assert.Equal("[2017,[10]]", Next(wire));
			Assert.Empty(AllianceDataStore.Alliance.Requests);

			Click(MainPath + "/LeftPart/DismissBtn");
			Assert.Equal("确定要解散联盟吗？", DialogText());
			Sure();
			Assert.Equal("[2013,null]", Next(wire));
			Reply(RpcDispatch.RPC_SERVER_ALLIANCE_DISMISS, null);
			Assert.Equal(-1, UserData.Instance.LeagueId);
			Assert.Empty(AllianceDataStore.Alliance.Members);
			Assert.Null(AllianceCtrl.MainPanel);
		}
	}

	const string Checkin = Stretch + "/AllianceEventPanel/MidPart/Checkin Panel";

	static string Package(int level)
	{
		return Checkin + "/Package List/List/AlliancePackage " + level;
	}

	// J34
	[Fact]
	public void CheckinShowsWhoCheckedInChecksInAndPicksTheReachedPackage()
	{
		User(D("name", "me", "aid", 5L));
		Prefab("UI/Alliance/AllianceEventPanel", p =>
		{
			string c = p + "/MidPart/Checkin Panel";
			Labels(c, "Package List/Labels/Picked Value", "Checkedin List/Labels/Checkedin Value");
			Ui(c + "/Checkin Btn", typeof(BoxCollider));
			Ui(c + "/Checkin Btn/Sprite", typeof(UISprite));
			Ui(c + "/Checkedin List/List/DraggableCam", typeof(UIDraggableCamera), typeof(UIViewport));
			for (int i = 1; i <= 4; i++)
			{
				Labels(c + "/Package List/List/AlliancePackage " + i, "Amount", "Title", "PickBtn/Label");
				Ui(c + "/Package List/List/AlliancePackage " + i + "/PickBtn", typeof(BoxCollider));
			}
		});
		Prefab("UI/Alliance/AllianceCheckinItem", p => Labels(p, "Name"), typeof(UIDragCamera));
		using (Wire wire = new Wire())
		{
			AllianceCtrl.OpenEventPanel();
			Assert.Equal("[2023,[]]", Next(wire));
			Assert.Equal("[2019,[]]", Next(wire));
			Assert.Equal("[2026,[]]", Next(wire));
			Assert.Equal("15[00FF00]人签到礼包[-]", Text(Package(2) + "/Title"));
			Assert.Equal("X5", Text(Package(2) + "/Amount"));

			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_GET_DAILY_SIGN_INFO, L(0L, L(0L, L("dan", "ann", "bob", "cat"), 0L, L())));
			Assert.Equal("ann", Text(Checkin + "/Checkedin List/List/Check in Item 0/Name"));
			Assert.Equal("bluebutton", Ui<UISprite>(Checkin + "/Checkin Btn/Sprite").spriteName);
			Assert.Equal("[FF0000]不可领[-]", Text(Package(1) + "/PickBtn/Label"));

			Click(Checkin + "/Checkin Btn");
			Assert.Equal("[2024,[]]", Next(wire));
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_DAILY_SIGN, L(0L, 1L));
			Assert.Equal("me", Text(Checkin + "/Checkedin List/List/Check in Item 4/Name"));
			Assert.False(Ui<BoxCollider>(Checkin + "/Checkin Btn").enabled);
			Assert.Equal("领取", Text(Package(1) + "/PickBtn/Label"));
			Assert.Equal("[FF0000]不可领[-]", Text(Package(2) + "/PickBtn/Label"));

			Click(Package(1) + "/PickBtn");
			Assert.Equal("[2025,[1]]", Next(wire));
			Assert.Equal("[717171]已领[-]", Text(Package(1) + "/PickBtn/Label"));
			Assert.Equal("1/4", Text(Checkin + "/Package List/Labels/Picked Value"));
		}
	}

	[Fact]
	public void CheckinRewardLevelIsTheHighestWhoseHeadCountIsReached()
	{
		User(D("name", "me"));
		foreach (int[] count in new[] { new[] { 4, 0 }, new[] { 5, 1 }, new[] { 14, 1 }, new[] { 15, 2 }, new[] { 49, 3 }, new[] { 50, 4 } })
		{
			List<object> names = new List<object>();
			for (int i = 1; i < count[0]; i++)
				names.Add("m" + i);
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_GET_DAILY_SIGN_INFO, L(0L, L(0L, names, 0L, L())));
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_DAILY_SIGN, L(0L, 1L));
			Assert.Equal(count[1], AllianceDataStore.CheckinInfo.RewardLevel);
		}
	}

	/// <summary>A troop request card in the alliance chat: the rich text's item with its "uid|capacity" parameter.</summary>
	static GameObject Card(string param)
	{
		string card = "/Cards/" + param.Replace('|', '_');
		Ui(card + "/DonateBtn");
		Labels(card, "DonateProgress");
		Ui(card + "/JieBingProgressBar", typeof(UISlider));
		GameObject go = Ui(card, typeof(RichTextParam), typeof(DonateTroops));
		go.GetComponent<RichTextParam>().SetClickParam(param);
		return go;
	}

	// J35
	[Fact]
	public void TroopRequestCardShowsTheDonationsAndOpensTheDonationList()
	{
		User(D("aid", 5L));
		OpenChat();
		Ui(ChatPath + "/TroopDonateListPanel/Icons/s001", typeof(DonateTroopListItem));
		Ui(ChatPath + "/TroopDonateListPanel", typeof(DonateTroopListWnd));
		GameObject other = Card("1024|30");
		Card("7|20");
		Frames(1);
		Assert.Same(other.transform, Chat.jieBingMsgTrTable[1024]);
		Assert.True(Shown("/Cards/1024_30/DonateBtn"));
		Assert.False(Shown("/Cards/7_20/DonateBtn"));

		Chat.recvTroopsTable[1024] = 12;
		Frames(1);
		Assert.Equal("12/30", Text("/Cards/1024_30/DonateProgress"));
		Assert.Equal(0.4f, Ui<UISlider>("/Cards/1024_30/JieBingProgressBar").value, 3);

		UICamera.Notify(Ui("/Cards/1024_30/DonateBtn"), "OnClick", null);
		Assert.True(Shown(ChatPath + "/TroopDonateListPanel"));
		Assert.False(Shown(ChatPath + "/Middle/ContentLists"));
		Frames(2);
		Assert.Equal(1024, Ui<DonateTroopListItem>(ChatPath + "/TroopDonateListPanel/Icons/s001").recvUid);
		Assert.Equal("0/5", Text(ChatPath + "/TroopDonateListPanel/Time"));
		Assert.Equal("s001_1", Ui<UISprite>(ChatPath + "/TroopDonateListPanel/Icons/s001/Icon").spriteName);
	}

	[Fact]
	public void AllianceRepliesTakeANumberAsAResultCodeAndAnythingElseAsData()
	{
		User(D("aid", -1L));
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_CREATE, L(0L, D("id", 5L)));
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_CREATE, L(0L, -3L));
		Assert.Equal(-1, UserData.Instance.LeagueId);

		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_VIEW, L(0L, -1L));
		Assert.Empty(AllianceDataStore.Alliance.Members);
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_VIEW, L(0L, Alliance(1, 0, "", L(8L, "bob", 0L, 3L, 2L, 300L))));
		Assert.Equal(2, AllianceDataStore.Alliance.Limitation);
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_JOIN, L(0L, L(9L, "eve", 0L, 4L, 3L, 10L)));
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_JOIN, L(0L, L(9L, "eve", 0L, 4L, 3L, 10L)));
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_JOIN, L(0L, -9L));
		Assert.Equal(new[] { "bob", "eve" }, AllianceDataStore.Alliance.Members.ConvertAll(m => m.Name));
		Assert.Equal(-1, UserData.Instance.LeagueId);

		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_GET_JOIN_REQ_LIST, L(0L, 0L));
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_GET_JOIN_REQ_LIST, L(0L, L(L(10L, "dan", 2L, 50L), L(10L, "dan", 2L, 50L))));
		Assert.Single(AllianceDataStore.Alliance.Requests);

		UserData.Instance.LeagueId = 5;
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_APPOINT, L(0L, 1L));
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_APPOINT, L(0L, L(0L, 0L, L(L(7L, "me", 32L), L(9L, "eve", 16L)))));
		Assert.Equal(AllianceConsts.AllianceTitle.VicePresident, UserData.Instance.Title);
		Assert.Equal(AllianceConsts.AllianceTitle.Advisor, AllianceDataStore.Alliance.Members[1].Title);

		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_LEAVE, L(0L, D("uid", 8L, "nick_name", "bob")));
		Assert.Equal("eve", Assert.Single(AllianceDataStore.Alliance.Members).Name);
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_LEAVE, L(0L, 0L));
		Assert.Equal(5, UserData.Instance.LeagueId);
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_KICK, L(0L, D("uid", 7L, "nick_name", "me")));
		Assert.Equal(-1, UserData.Instance.LeagueId);

		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_GET_DAILY_SIGN_INFO, L(0L, L(1L, L("eve"), 1L, L(1L))));
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_GET_DAILY_SIGN_INFO, L(0L, 0L));
		Assert.True(AllianceDataStore.CheckinInfo.Checked);
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_DAILY_SIGN, L(0L, -4L));
		Assert.Equal(new List<string> { "eve" }, AllianceDataStore.CheckinInfo.Members);
	}
	#endregion

	#region J36-J38 mail
	const string MailPanel = Stretch + "/Email";
	const string MailBadge = UIMainInfo.PATH_MAIN_MAIL_BTN + "/NewCount";
	const string ReportBadge = UIMainInfo.PATH_MAIN_JUN_QING_BTN + "/NewCount";

	/// <summary>The HUD's mail and report buttons with their count badges.</summary>
	static void Badges()
	{
		foreach (string badge in new[] { MailBadge, ReportBadge })
		{
			Ui(badge, typeof(UISprite), typeof(NewCountItem));
			Labels(badge, "Label");
		}
	}

	static string Badge(string badge)
	{
		return Ui(badge).activeSelf ? Text(badge + "/Label") : "hidden";
	}

	static Dictionary<string, object> Mail(string key, long type, long status, Dictionary<string, object> details, long gold = 0)
	{
		return D("mailKey", key, "create_time", 999000L, "expire_time", 1099000L, "status", status, "type", type,
			"details", details, "resource", D("dark", 0L, "cash", 0L, "gold", gold, "mine", 0L));
	}

	static Dictionary<string, object> Report(string key, string uid, long win, long status)
	{
		return Mail(key, 2, status, D("uid", uid, "name", "raider" + uid, "win", win, "percent", 45L, "jungong", 12L, "replay", "b" + key));
	}

	/// <summary>The mail panel's reading page: the Email prefab's EmailRead with its labels.</summary>
	static EmailRead ReadPage()
	{
		string read = UIEmail.PATH_EMAIL_READ;
		EmailRead page = Ui<EmailRead>(read);
		page.titleL = Ui<UILabel>(read + "/Title");
		page.beforTimeL = Ui<UILabel>(read + "/Time");
		page.contentL = Ui<UITextList>(read + "/Content");
		return page;
	}

	/// <summary>An inbox row: what EmailInbox makes from the EmailItem prefab, with its script and labels.</summary>
	static EmailItemValue InboxRow()
	{
		string row = UIEmail.PATH_EMAIL_ITEM;
		EmailItemValue item = Ui<EmailItemValue>(row);
		item.titleL = Ui<UILabel>(row + "/Title");
		item.beforTimeL = Ui<UILabel>(row + "/Time");
		item.contentL = Ui<UITextList>(row + "/Content");
		item.statusL = Ui<UILabel>(row + "/New");
		item.iconListG = Ui<GridHelper>(row + "/Icons");
		Ui(row + "/Icons/GetBtn", typeof(BoxCollider));
		foreach (string icon in new[] { "Dark", "Cash", "Gold", "Mine" })
		{
			EmailAccessory accessory = Ui<EmailAccessory>(row + "/Icons/" + icon);
			accessory.nameL = Ui<UILabel>(row + "/Icons/" + icon + "/Name");
			accessory.amountL = Ui<UILabel>(row + "/Icons/" + icon + "/Amount");
		}
		return item;
	}

	/// <summary>
	/// The mail panel's list: its script (EmailInbox or EmailBattleReport, on the Email prefab), the grid, and the
	/// row prefab as a blank placeholder (the row's own script is the prefab's, so these rows stay blank).
	/// </summary>
	static void MailList(Type list, string row)
	{
		Ui(UIEmail.PATH_CONTENT_SCROLL_PARENT, typeof(GridHelper));
		Labels(UIEmail.PATH_CONTENT_NODE, "NoItemInfo");
		Ui(UIEmail.PATH_CONTENT_CAMERA + "/Loading");
		Ui(MailPanel, list);
		Prefab("UI/Panels/Email/" + row, p => { });
	}

	// J36
	[Fact]
	public void MailboxListsTheMailsCountsTheUnreadReadsOneAndTakesItsAttachment()
	{
		User(D("name", "me"));
		Badges();
		MailList(typeof(EmailInbox), "EmailItem");
		EmailRead page = ReadPage();
		using (Wire wire = new Wire())
		{
			Email.ShowEmail(Email.EmailType.Email);
			Assert.Equal("[1050,[]]", Next(wire));
			Assert.Equal("[1019,[]]", Next(wire));
			Frames(1);
			Assert.Equal("没有邮件", Text(UIEmail.PATH_CONTENT_NODE + "/NoItemInfo"));
			Reply(RpcDispatch.RPC_CLIENT_EMAIL_INFO, L(
				Mail("b", 1, 1, D("question", "q", "answer", "a")),
				Mail("a", 0, 0, D("content", "gift"), gold: 100),
				Report("r", "8", 0, 1)));
			Frames(3);
			Assert.Equal(2, Ui(UIEmail.PATH_CONTENT_SCROLL_PARENT).transform.childCount);
			Assert.False(Shown(UIEmail.PATH_CONTENT_NODE + "/NoItemInfo"));
			Assert.Equal(new[] { "r" }, Email.EmailsBattle.Keys);
			Reply(RpcDispatch.RPC_CLIENT_EMAIL_NEW_NUM, L(1L, 0L, 3L));
			Assert.Equal("1", Badge(MailBadge));
			Assert.Equal(3, Email.totalEmailCount);

			EmailItemValue row = InboxRow();
			row.setValue(Email.EmailsSystem["a"]);
			Assert.Equal("系统邮件", row.titleL.text);
			Assert.True(row.statusL.gameObject.activeSelf);
			Assert.Equal("100", Text(UIEmail.PATH_EMAIL_ITEM + "/Icons/Cash/Amount"));
			Assert.False(Shown(UIEmail.PATH_EMAIL_ITEM + "/Icons/Gold"));

			UICamera.Notify(row.gameObject, "OnClick", null);
			Assert.True(page.gameObject.activeSelf);
			Assert.False(Shown(UIEmail.PATH_CONTENT_NODE));
			Assert.Equal("系统邮件", page.titleL.text);
			Assert.Equal("[1020,[\"a\"]]", Next(wire));
			Assert.Equal("hidden", Badge(MailBadge));

			Click(UIEmail.PATH_EMAIL_READ_BACK_BT);
			Assert.True(Shown(UIEmail.PATH_CONTENT_NODE));
			Click(UIEmail.PATH_EMAIL_ITEM + "/Icons/GetBtn");
			Assert.Equal("[1022,[\"a\"]]", Next(wire));
			Assert.False(Ui<BoxCollider>(UIEmail.PATH_EMAIL_ITEM + "/Icons/GetBtn").enabled);
		}
	}

	/// <summary>A report row: what EmailBattleReport makes from the BattleReportItem prefab, with its script.</summary>
	static BattleReportItem ReportRow(string name)
	{
		string row = UIEmail.PATH_CONTENT_SCROLL_PARENT + "/" + name;
		BattleReportItem item = Ui<BattleReportItem>(row);
		item.nameL = Ui<UILabel>(row + "/Name");
		item.beforTimeL = Ui<UILabel>(row + "/Time");
		item.resultL = Ui<UILabel>(row + "/Result");
		item.percentL = Ui<UILabel>(row + "/Percent");
		item.jungongL = Ui<UILabel>(row + "/Jungong");
		item.resourceL = Ui<UILabel>(row + "/Resource");
		item.statusL = Ui<UILabel>(row + "/New");
		item.replayBtn = Ui(row + "/ReplayBtn").transform;
		item.revengeBtn = Ui(row + "/RevengeBtn").transform;
		return item;
	}

	// J37
	[Fact]
	public void FirstUnreadReportOpensTheReportsWhichOfferRevengeOnlyToTheRevengeList()
	{
		User(D("name", "me"));
		Badges();
		MailList(typeof(EmailBattleReport), "BattleReportItem");
		using (Wire wire = new Wire())
		{
			Reply(RpcDispatch.RPC_CLIENT_EMAIL_INFO, L(Report("r1", "8", 0, 0), Report("r2", "9", 1, 1)));
			Assert.Equal(1, EmailBattleReport.UnreadCount);
			Reply(RpcDispatch.RPC_CLIENT_EMAIL_NEW_NUM, L(0L, 1L, 2L));
			Assert.Equal("1", Badge(ReportBadge));
			Assert.Equal(Email.EmailType.Report, Email.emailType);
			Assert.Equal("[1050,[]]", Next(wire));
			Assert.Equal("[1019,[]]", Next(wire));

			Reply(RpcDispatch.RPC_CLIENT_BATTLE_REVANGE_LIST, L("8"));
			Frames(3);
			Assert.Equal(2, Ui(UIEmail.PATH_CONTENT_SCROLL_PARENT).transform.childCount);
			BattleReportItem lost = ReportRow("BattleReportItem"), won = ReportRow("BattleReportItem2");
			lost.SetData(Email.EmailsBattle["r1"]);
			Assert.Equal("raider8", lost.nameL.text);
			Assert.Equal("[FF0000]防守失败[-]", lost.resultL.text);
			Assert.True(lost.revengeBtn.gameObject.activeSelf);
			Assert.Equal("[1020,[\"r1\"]]", Next(wire));
			Assert.Equal("hidden", Badge(ReportBadge));

			won.SetData(Email.EmailsBattle["r2"]);
			Assert.Equal("[00FF00]防守成功[-]", won.resultL.text);
			Assert.False(won.revengeBtn.gameObject.activeSelf);
			Assert.False(won.statusL.gameObject.activeSelf);
		}
	}

	// J38
	[Fact]
	public void FeedbackIsSentWithItsTypeAfterConfirmationAndNotWhenEmpty()
	{
		Dialog();
		Ui<UIInput>(UIEmail.PATH_EMAIL_FEEDBACK_CONTENT);
		Ui<UIPopupList>(UIEmail.PATH_EMAIL_FEEDBACK_TYPE).items = new List<string> { "bug", "pay", "other" };
		using (Wire wire = new Wire())
		{
			Click(UIEmail.PATH_EMAIL_FEEDBACK_BT);
			Assert.Equal("发送内容不能为空", DialogText());

			Ui<UIInput>(UIEmail.PATH_EMAIL_FEEDBACK_CONTENT).value = "the shop is closed";
			Ui<UIPopupList>(UIEmail.PATH_EMAIL_FEEDBACK_TYPE).value = "pay";
			Click(UIEmail.PATH_EMAIL_FEEDBACK_BT);
			Assert.Equal("确定发送？", DialogText());
			Sure();
			Assert.Equal("[1021,[\"the shop is closed\",2]]", Next(wire));
			Assert.Equal("", Ui<UIInput>(UIEmail.PATH_EMAIL_FEEDBACK_CONTENT).value);
		}
	}

	[Fact]
	public void UnreadCountsFollowTheServerAndFallByOneForEachUnreadMailRead()
	{
		Badges();
		EmailBattleReport.firstOpenLock = true;
		ReadPage();
		using (Wire wire = new Wire())
		{
			Reply(RpcDispatch.RPC_CLIENT_EMAIL_NEW_NUM, L(2L, 3L, 9L));
			Assert.Equal("2", Badge(MailBadge));
			Assert.Equal("3", Badge(ReportBadge));
			Reply(RpcDispatch.RPC_CLIENT_EMAIL_NEW_NUM, L());
			Assert.Equal("2", Badge(MailBadge));

			EmailRead.Show(Mail("a", 0, 1, D("content", "old")));
			Assert.Equal("2", Badge(MailBadge));
			foreach (string key in new[] { "b", "c", "d" })
				EmailRead.Show(Mail(key, 0, 0, D("content", "new")));
			Assert.Equal("hidden", Badge(MailBadge));
			Assert.Equal(0, NewMessageCount.GetAmountType(NewMessageCount.NewsCountType.Email));

			Reply(RpcDispatch.RPC_CLIENT_EMAIL_INFO, L(Report("r1", "8", 0, 0), Report("r2", "8", 0, 0), Report("r3", "8", 0, 1), Mail("m", 0, 0, D("content", ""))));
			Assert.Equal(2, EmailBattleReport.UnreadCount);
			EmailBattleReport.ReloadReportCount();
			Assert.Equal("2", Badge(ReportBadge));
		}
	}
	#endregion

	#region J39-J41 rankings, rank ladder, account
	const string Ranks = Stretch + "/RankingPanel";

	/// <summary>The ranking panel and its four kinds of rows (prefabs UI/Rank/RankingPanel, UI/Rank/...RankItem).</summary>
	static void RankingPrefabs()
	{
		Prefab("UI/Rank/RankingPanel", p =>
		{
			foreach (string tab in new[] { "MilitaryBtn", "AllianceBtn", "ConsumeBtn", "ChargeBtn" })
				Ui(p + "/LeftPart/" + tab + "/Bg0", typeof(UISprite));
			Ui(p + "/RightPart/CloseBtn");
			Ui(p + "/MidPart", typeof(UIPanel));
			foreach (string part in new[] { "lastweek", "tip", "LoadingHint", "NoDataHint", "FrontPageBtn", "NextPageBtn" })
				Ui(p + "/MidPart/" + part);
			foreach (string list in new[] { "MilitaryList", "AllianceList", "ConsumeList", "ChargeList" })
			{
				Ui(p + "/MidPart/" + list + "/ScrollCamera", typeof(UIViewport), typeof(UIDraggableCamera));
				Ui(p + "/MidPart/" + list + "/ScrollParent");
			}
			Labels(p + "/MidPart/MilitaryList/SelfInfo/Labels", "Jungong", "Military", "Rank");
			Labels(p + "/MidPart/AllianceList/SelfInfo/Labels", "Name", "Rank", "Kuake");
			Labels(p + "/MidPart/ConsumeList/SelfInfo/Labels", "CostGold", "Rank", "Name");
			Labels(p + "/MidPart/ChargeList/SelfInfo/Labels", "ArmyFee", "Rank");
			InfoPage(p + "/MidPart/Alliance Info", "RankingBtn");
		});
		foreach (string kind in new[] { "Military", "Alliance", "Consume", "Charge" })
			Prefab("UI/Rank/" + kind + "RankItem", p =>
			{
				Labels(p, "Label0", "Label1", "Label2", "Label3", "Label4", "Prize/Label4");
				Ui(p + "/VisitBtn");
			}, typeof(BoxCollider), typeof(UIDragCamera));
	}

	/// <summary>A 1021 military page: [myJungong, myRank, rows, start, total].</summary>
	static List<object> Military(long start, long total, params object[] rows)
	{
		return L(L(500L, 3L, L(rows), start, total));
	}

	// J39
	[Fact]
	public void RankingShowsTheMilitaryPagesTurnsThemAndOpensAnAllianceFromItsTab()
	{
		User(D("jungong", 500L));
		RankingPrefabs();
		using (Wire wire = new Wire())
		{
			// Page 1 is asked for at login.
			Reply(RpcDispatch.RPC_CLIENT_ON_GET_MILITARY_RANK_DATA, Military(1, 25, L("u1", "ann", 1200L, "", ""), L("u2", "bob", 900L, "", "")));
			Ranking.Open();
			string rows = Ranks + "/MidPart/MilitaryList/ScrollParent/MilitaryItem";
			Assert.Equal("ann", Text(rows + "0/Label1"));
			Assert.Equal(RankInfo.GetName(10), Text(rows + "0/Label2"));
			Assert.Equal("500", Text(rows + "0/Prize/Label4"));
			Assert.Equal("2", Text(rows + "1/Label0"));
			Assert.False(Shown(rows + "2"));
			Assert.Equal("3", Text(Ranks + "/MidPart/MilitaryList/SelfInfo/Labels/Rank"));
			Assert.False(Shown(Ranks + "/MidPart/FrontPageBtn"));

			Click(Ranks + "/MidPart/NextPageBtn");
			Assert.Equal("[1036,[11,10]]", Next(wire));
			Reply(RpcDispatch.RPC_CLIENT_ON_GET_MILITARY_RANK_DATA, Military(11, 25, L("u3", "cat", 100L, "", "")));
			Assert.Equal("11", Text(rows + "0/Label0"));
			Assert.False(Shown(rows + "0/Prize"));
			Assert.True(Shown(Ranks + "/MidPart/FrontPageBtn"));

			Click(Ranks + "/LeftPart/AllianceBtn");
			Assert.Equal("[1037,[1,10]]", Next(wire));
			Reply(RpcDispatch.RPC_CLIENT_ON_GET_ALLIANCE_RANK_DATA, L(L("a1", "Stars", 700L, 1L, L(L("a1", "Stars", 3L, 12L, 700L)), 1L, 1L)));
			Assert.Equal("Stars", Text(Ranks + "/MidPart/AllianceList/ScrollParent/AllianceItem0/Label1"));
			Assert.Equal("1", Text(Ranks + "/MidPart/AllianceList/SelfInfo/Labels/Rank"));
			Click(Ranks + "/MidPart/AllianceList/ScrollParent/AllianceItem0/VisitBtn");
			Assert.Equal("[2027,[\"a1\"]]", Next(wire));
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_VIEW_BY_AID, L(0L, Alliance(0, 1, "hi", L(7L, "me", 64L, 5L, 1L, 900L))));
			Assert.True(Shown(Ranks + "/MidPart/Alliance Info"));
			Assert.False(Shown(Ranks + "/MidPart/AllianceList"));
			Assert.Equal("1/50", Text(Ranks + "/MidPart/Alliance Info/Infos/Members/Value"));
		}
	}

	static readonly List<object> Row = L("u1", "ann", 1200L, "", "");

	[Fact]
	public void RankPagesStepByTenAndTheLastPageIsTheOneHoldingTheTotal()
	{
		User(D("jungong", 0L));
		RankingPrefabs();
		using (Wire wire = new Wire())
		{
			Reply(RpcDispatch.RPC_CLIENT_ON_GET_MILITARY_RANK_DATA, Military(1, 20, Row));
			Ranking.Open();
			Assert.False(Shown(Ranks + "/MidPart/FrontPageBtn"));
			Assert.True(Shown(Ranks + "/MidPart/NextPageBtn"));
			Click(Ranks + "/MidPart/NextPageBtn");
			Assert.Equal("[1036,[11,10]]", Next(wire));
			// Still loading: a second click waits for the page.
			Click(Ranks + "/MidPart/NextPageBtn");
			Reply(RpcDispatch.RPC_CLIENT_ON_GET_MILITARY_RANK_DATA, Military(11, 20, Row));
			Assert.True(Shown(Ranks + "/MidPart/FrontPageBtn"));
			Assert.False(Shown(Ranks + "/MidPart/NextPageBtn"));

			Reply(RpcDispatch.RPC_CLIENT_ON_GET_MILITARY_RANK_DATA, Military(11, 21, Row));
			Assert.True(Shown(Ranks + "/MidPart/NextPageBtn"));
			Click(Ranks + "/MidPart/FrontPageBtn");
			Assert.Equal("[1036,[1,10]]", Next(wire));
		}
	}

	// J40
	[Fact]
	public void RankLadderShowsEveryRankThePlayersRankAndTheNextOne()
	{
		User(D("jungong", 1000L));
		Prefab("UI/Panels/Rank", p =>
		{
			Ui(p + "/background", typeof(BoxCollider));
			Labels(p + "/bg2", "currank", "nextrank", "nextrankvalue", "rankvalue");
			Ui(p + "/bg2/info");
		});
		Prefab("UI/Panels/RankList", p =>
		{
			for (int i = 1; i <= RankInfo.GetMax(); i++)
				Labels(p + "/rank/rank" + i, "rankname", "rankvalue");
			Ui(p + "/ScrollViewCamera", typeof(UIViewport));
			Ui(p + "/close");
		});
		Rank.Instance().SetVisible(true);
		Assert.Equal("见习士兵", Text(Stretch + "/RankList/rank/rank1/rankname"));
		Assert.Equal("112908", Text(Stretch + "/RankList/rank/rank97/rankvalue"));
		Assert.Equal(RankInfo.GetName(9), Text(Stretch + "/Rank/bg2/currank"));
		Assert.Equal("1000", Text(Stretch + "/Rank/bg2/rankvalue"));
		Assert.Equal(RankInfo.GetName(10), Text(Stretch + "/Rank/bg2/nextrank"));
		Assert.Equal("1200", Text(Stretch + "/Rank/bg2/nextrankvalue"));

		Click(Stretch + "/Rank/bg2/info");
		Assert.True(Shown(Stretch + "/RankList"));
		Assert.False(Shown(Stretch + "/Rank"));
		Click(Stretch + "/RankList/close");
		Frames(1);
		Assert.Null(GameObject.Find(Stretch + "/RankList"));
	}

	[Fact]
	public void MilitaryRankIsTheHighestWhoseMeritIsReached()
	{
		for (int rank = 1; rank <= RankInfo.GetMax(); rank++)
		{
			Assert.Equal(rank, RankInfo.GetLevelByJungong(RankInfo.GetJunGong(rank)));
			Assert.Equal(rank, RankInfo.GetLevelByJungong(RankInfo.GetJunGong(rank) + 1));
			if (rank > 1)
				Assert.Equal(rank - 1, RankInfo.GetLevelByJungong(RankInfo.GetJunGong(rank) - 1));
		}
		Assert.Equal(RankInfo.GetMax(), RankInfo.GetLevelByJungong(int.MaxValue));
	}

	const string Account = Stretch + "/AccountInformation";
	const string NickName = Stretch + "/NickName";

	/// <summary>
	/// The account panel and the nickname dialog (prefabs UI/Panels/AccountInformation, NickName), and the HUD's
	/// player and resource parts where MainInfo.Init keeps them (its prefab carries the resource counters).
	/// </summary>
	static void AccountPrefabs()
	{
		Prefab("UI/Panels/AccountInformation", p =>
		{
			foreach (string child in new[] { "bg2", "changegas", "changejing", "changejunfei", "changename", "changenamecertain",
				"changenamerandon", "changeprotecttime", "nicknameinput" })
				Ui(p + "/" + child);
			Ui(p + "/background", typeof(UISprite), typeof(BoxCollider));
			Ui(p + "/Progress Bar", typeof(UISlider));
			Labels(p, "darknum", "gaschanliang", "gasnum", "jingchanliang", "jingnum", "junfei", "level", "nickname", "personnum", "pretecttime", "uid");
		});
		Prefab("UI/Panels/NickName", p =>
		{
			Ui<UIInput>(p + "/nicknameinput").label = Ui<UILabel>(p + "/nicknameinput/Label");
			foreach (string button in new[] { "changenamerandon", "no", "yes", "fyes" })
				Ui(p + "/" + button);
		});
		string hud = Stretch + "/InfoPanel";
		Labels(hud + "/UserInfo", "NickName", "VIP", "Rank");
		Ui(hud + "/UserInfo/ExpInfo/Progress Bar", typeof(UISlider));
		foreach (string res in new[] { "Gas", "Mineral", "DarkMatter", "Gold" })
			Ui<NumScrollingIconShaking>(hud + "/UserRes/" + res).Text = Ui<UILabel>(hud + "/UserRes/" + res + "/Num");
		Labels(hud + "/UserRes", "DefendCdTime", "Label");
		SetStatic(typeof(MainInfo), "userInfoRoot", Ui(hud + "/UserInfo").transform);
		SetStatic(typeof(MainInfo), "userResRoot", Ui(hud + "/UserRes").transform);
	}

	// J41
	[Fact]
	public void RenameSendsTheCleanedNewNameAndTheServersNameReachesTheHudAndThePanel()
	{
		User(D("name", "Old", "gold", 30L));
		Dialog();
		AccountPrefabs();
		// The panel's resource lines need the city's buildings, which this test does not build.
		Record.Exception(() => AccountInformation.Instance().SetVisible(true));
		Assert.Equal("7", Text(Account + "/uid"));
		Assert.Equal("Old", Text(Account + "/nickname"));
		using (Wire wire = new Wire())
		{
			Click(Account + "/changename");
			Assert.False(Shown(Account));
			Assert.Equal("Old", Ui<UIInput>(NickName + "/nicknameinput").value);
			Assert.True(Shown(NickName + "/fyes"));
			Ui<UIInput>(NickName + "/nicknameinput").value = "No va;";
			Assert.Equal("Nova", Ui<UIInput>(NickName + "/nicknameinput").value);
			Click(NickName + "/fyes");
			Assert.Equal("[1024,[\"Nova\"]]", Next(wire));

			Reply(RpcDispatch.RPC_CLIENT_NICKNAME_CHANGE, L(D("nickname", "Nova", "firstSetNickname", 1L)));
			Assert.Equal("Nova", UserData.Instance.Nickname);
			Assert.Equal("Nova", Text(Stretch + "/InfoPanel/UserInfo/NickName"));
			Assert.Equal("Nova", Text(Account + "/nickname"));
			Assert.Equal(1, AccountInformation.firstsetnickname);
			Reply(RpcDispatch.RPC_CLIENT_CHANGE_NICKNAME, L(0L));
			Assert.Equal("昵称修改成功!", DialogText());
		}
	}

	[Fact]
	public void NicknameMustBeNewAndNotEmptyAndEachServerAnswerShowsItsDialog()
	{
		User(D("name", "Old"));
		Dialog();
		AccountPrefabs();
		Record.Exception(() => AccountInformation.Instance().SetVisible(true));
		Click(Account + "/changename");
		Click(NickName + "/fyes");
		Assert.Equal("请修改昵称!", DialogText());
		Ui<UIInput>(NickName + "/nicknameinput").value = " ";
		Click(NickName + "/fyes");
		Assert.Equal("昵称不能为空!", DialogText());
		Click(NickName + "/changenamerandon");
		Assert.Matches("^[^ ;]+·[^ ;]+$", Ui<UIInput>(NickName + "/nicknameinput").value);

		string[] answers = { "昵称修改成功!", "昵称不合法!", "昵称已存在!", "军费不足!" };
		for (int code = 0; code < answers.Length; code++)
		{
			Reply(RpcDispatch.RPC_CLIENT_CHANGE_NICKNAME, L((long)code));
			Assert.Equal(answers[code], DialogText());
		}
		Reply(RpcDispatch.RPC_CLIENT_CHANGE_NICKNAME, L(7L));
		Assert.Equal(answers[3], DialogText());
	}
	#endregion
}
