/*
 * Drives the game's chat, alliance, mail, ranking and account screens through the real scene, the
 * way a player and the server would. Each test builds either the whole city (City) or only the
 * player's data module (User). It then clicks, taps and types through Player, and feeds server
 * messages through Reply. It checks the panels' labels, the static data stores, and the requests
 * the game queued on a Wire. Requests are read in the order they were sent, as JSON, through Next,
 * so a test must take them in that order or drain them with All. Because game state is static and
 * outlives each test-class instance, the constructor first resets it through Dispose and then
 * fixes the server time and the user id.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Chat, alliance, mail, rankings and account (jobs J30-J41): the host's scene and the shipped views, the city as
/// Main.InitSceneMain brings it up, the screens opened from the HUD and the alliance hall's menu, the player's taps,
/// clicks and typing as the host delivers them, and the server's replies.
/// </summary>
public class SocialTests : GameTest, IDisposable
{
	/// <summary>
	/// Root of most panel paths below; each screen's path is this prefix plus the panel's name.
	/// </summary>
	const string Stretch = UIHierarchy.PATH_STRETCH_PANEL;
	/// <summary>
	/// Root of the alert dialog; Sure appends the confirm button's path to it.
	/// </summary>
	const string Dlg = UIAlertDialog.PATH_ALERTDIALOG_PANEL;
	/// <summary>
	/// The wire City opened, kept so Dispose can close it when a test drops City's result instead
	/// of disposing it.
	/// </summary>
	Wire wire;

	public SocialTests()
	{
		// The earlier test's statics are still set when this instance is built, so they are
		// cleared first; wire is still null here, so only the static resets run.
		Dispose();
		// The modules added next need the host's scene to be loaded first.
		LoadScene();
		foreach (Type module in new[] { typeof(TimeManager), typeof(UIManager), typeof(AudioManager) })
			Main.AddModule(module, module.Name);
		// A fixed server time makes time-dependent output repeatable; the mail builders below set
		// create and expire times on either side of 1000000.
		TimeManager.SetServerTime(1000000);
		// User id 7 is the player: member rows and troop cards with uid 7 are treated as the
		// player's own, and the account panel shows "7".
		ClientStore.SetUserId("7");
	}

	/// <summary>The game's static state these tests touch, back to its start.</summary>
	public void Dispose()
	{
		// Only a wire opened by City is closed here; tests that build their own Wire dispose it
		// themselves.
		if (wire != null)
			wire.Dispose();
		// UserData exists only once City or User added it; Clear(true) wipes the player's values
		// before the next test adds the module again.
		if (UserData.Instance)
			UserData.Instance.Clear(true);
		if (BaseMissionGuide.Instance != null)
			BaseMissionGuide.Instance.Stop();
		// The calls from here to the end restore each static the tests write, so no test depends
		// on the order the tests run in.
		MassPointCtrl.Clear();
		BuildingFarmer.DelAllFarmer();
		Loading.stop = null;
		Chat.Clear();
		Chat.jieBingMsgTrTable.Clear();
		Chat.recvTroopsTable.Clear();
		AllianceCtrl.Clear();
		Email.Clear();
		NewMessageCount.Clear();
		EmailBattleReport.RevangeList.Clear();
		EmailBattleReport.UnreadCount = 0;
		// Left true, the battle reports would not open on their own when an unread report arrives,
		// which one mail test relies on.
		EmailBattleReport.firstOpenLock = false;
		Ranking.Clear();
		// The private loading flag hides the ranking page buttons while set, so a page left in
		// flight would hide them in the next test.
		SetStatic(typeof(Ranking), "isLoading", false);
		Rank.Clear();
		AccountInformation.Clear();
		AccountInformation.firstsetnickname = 0;
		MainInfo.Clear();
		// The private float is reset by reflection because it has no public setter.
		SetStatic(typeof(MainInfo), "lastCallTime", 0f);
		VisitCtrl.Clear();
		AlertDialog.Clear();
		// DialogText reads this value, so it is replaced to keep an earlier test's dialog message
		// from being read as a new one.
		AlertDialog.showValue = new AlertDialog.ShowValue(null, null, null, null, null);
		UIEventManager.ClearAll();
	}

	/// <summary>
	/// Reaches a private static field by name; a wrong name, or a field that is public or not
	/// static, makes GetField return null, and SetValue then throws.
	/// </summary>
	static void SetStatic(Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
	}

	#region scene objects, input, replies
	/// <summary>The object at a full path, shown or hidden.</summary>
	static GameObject At(string path)
	{
		// Full paths start with '/', so the split gives an empty first part, then the root, then
		// the rest: "/UI Root/A/B" splits into "", "UI Root" and "A/B".
		string[] names = path.Split('/', 3);
		// The leading slash limits the search to top-level objects.
		GameObject root = GameObject.Find("/" + names[1]);
		// Transform.Find also walks inactive children, which is how At reaches objects that are
		// currently hidden.
		Transform t = root != null ? root.transform.Find(names[2]) : null;
		// The failure message names the path, so a renamed or missing object shows up here instead
		// of as a null reference later.
		Assert.True(t != null, "no object " + path);
		return t.gameObject;
	}

	static T At<T>(string path) where T : Component
	{
		// Returns null when the object exists but lacks the component.
		return At(path).GetComponent<T>();
	}

	static string Text(string path)
	{
		return At(path).GetComponent<UILabel>().text;
	}

	static bool Shown(string path)
	{
		// GameObject.Find returns only active objects, so Shown is false both for hidden objects
		// and for missing ones; unlike At, it never fails.
		GameObject go = GameObject.Find(path);
		return go != null && go.activeInHierarchy;
	}

	static string Value(string path)
	{
		return At(path).GetComponent<UIInput>().value;
	}

	/// <summary>Text typed into an input, as the host delivers it.</summary>
	static void Type(string path, string text)
	{
		// Player.Type reports what it did, so a path with no input fails here instead of silently
		// leaving the text untyped.
		Assert.Equal("typed into " + path, Player.Type(path, text));
	}

	static string DialogText()
	{
		// This reads the message AlertDialog was last asked to show, not a label in the scene; the
		// message stays until another dialog replaces it.
		return AlertDialog.showValue.msg;
	}

	static void Sure()
	{
		// Presses the confirm button of whatever dialog is currently open.
		PlayerClick(Dlg + "/Main/Content/BtSure");
	}

	/// <summary>The player's module, added as the game adds it, with the values of the server's user-data message.</summary>
	static void User(Dictionary<string, object> data)
	{
		// Adds the player's module without the city, for tests that only check data stores.
		Main.AddModule(typeof(UserData), "UserData");
		// No building messages follow here, so the count the user data announces is zero.
		data["building_amount"] = 0L;
		// The user-data message is a list holding the single dictionary.
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_USERDATA, L(data));
	}

	/// <summary>
	/// The player in the city as the game enters it: the resident modules as Main's start adds them, Main.InitSceneMain
	/// (the HUD opens), the server's user data (1001) and a 1003 for each building type given (level 1, keyed by
	/// type). The city's other requests at its start go unanswered here.
	/// </summary>
	Wire City(Dictionary<string, object> data, params string[] buildings)
	{
		// These modules are added before InitSceneMain because the city's start-up uses them.
		foreach (Type module in new[] { typeof(AssetManager), typeof(EffectManager), typeof(Loading), typeof(ResourceTopupEffect), typeof(StaticShowLoading) })
			Main.AddModule(module, module.Name);
		// The frames let the new modules run their start before the city comes up.
		Frames(3);
		// The wire is opened before InitSceneMain so it captures the city's first request.
		wire = new Wire();
		Main.InitSceneMain();
		// The city's first request must be the user-data request 1001, with no arguments.
		Assert.Equal(L(1001L, null), wire.NextRequest());
		// The user data announces how many building messages follow, so the count is set to match
		// the buildings passed in.
		data["building_amount"] = (long)buildings.Length;
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_USERDATA, L(data));
		for (int i = 0; i < buildings.Length; i++)
			Reply(RpcDispatch.RPC_CLIENT_UPDATE_BUILDING, L(buildings[i], D("bldtype", buildings[i], "bldlvl", 1L, "bldcoor", L(20 * i, 0))));
		// One frame for the HUD to take in the data before the other start-up requests are
		// dropped.
		Frames(1);
		// Drains the city's other start-up requests, so each test's Next sees only what its own
		// steps send.
		wire.All();
		return wire;
	}

	/// <summary>The HUD's side buttons, slid out with its main button (which takes a click half a second after the last).</summary>
	static void SlideOutHud()
	{
		// The main button ignores clicks that come too soon after the last one; twenty frames let
		// that wait pass.
		Frames(20);
		PlayerClick(UIMainInfo.PATH_MAIN_CTRL_BTN);
		// Frames for the side buttons to finish sliding out before a test clicks them.
		Frames(5);
	}

	/// <summary>The next request the game sent, as JSON: [2011,["Stars",1]].</summary>
	static string Next(Wire wire)
	{
		// Serialising to JSON lets a test compare the request ID and its arguments as one string.
		return MiniJSON.Json.Serialize(wire.NextRequest());
	}
	#endregion

	#region J30 chat
	const string ChatPath = Stretch + "/Chat";
	const string Input = ChatPath + "/Middle/inputkuang";

	/// <summary>The chat panel on the world channel, opened with the HUD's chat button.</summary>
	static void OpenChat()
	{
		// The chat button opens the panel, and the world tab is then chosen explicitly so every
		// test starts on the same channel.
		PlayerClick(UIMainInfo.PATH_MAIN_CHAT_BTN);
		PlayerClick(ChatPath + "/ClassesBtns/WorldBtn");
	}

	static void Say(string text)
	{
		// The line is typed into the input first, because sending reads the input's value.
		Type(Input, text);
		PlayerClick(ChatPath + "/Middle/SendBtn");
	}

	/// <summary>A line the server broadcasts on a channel (2004).</summary>
	static void Heard(long channel, string uid, string words)
	{
		// Channel 0 is the world, 1 the alliance and 2 the speaker, matching the channel numbers
		// the chat tests see in request 2003.
		Reply(RpcDispatch.RPC_CLIENT_RECEIVE_CHAT_MESSAGE, L(channel, D("uid", uid, "nickname", "ann", "time", "12:00", "words", words)));
	}

	/// <summary>The rich-text items of a channel's newest line (Content/RichTextItemN), in order.</summary>
	static Transform[] NewestLine(string channel)
	{
		// Each child of a channel's Content object is one chat line, and the newest line is added
		// last.
		Transform content = At(ChatPath + "/Middle/ContentLists/" + channel + "/Content").transform;
		List<Transform> parts = new List<Transform>();
		// The children of a line are its rich-text items, in the order the text was cut into them.
		foreach (Transform t in content.GetChild(content.childCount - 1))
			parts.Add(t);
		return parts.ToArray();
	}

	// J30
	[Fact]
	public void ChatSendsTheTypedLineOnTheChosenChannelAndTheInviteShortcuts()
	{
		// Gold 50 covers the invite's cost of 10, and aid 3 puts the player in an alliance, so the
		// alliance channel is accepted.
		using (Wire wire = City(D("gold", 50L, "aid", 3L)))
		{
			OpenChat();
			// The surrounding spaces and the [b] tags are stripped before sending, leaving "hello"
			// on channel 0; the input is then emptied.
			Say(" [b]hello[/b] ");
			Assert.Equal("[2003,[0,\"hello\"]]", Next(wire));
			Assert.Equal("", Value(Input));

			// The visit-request shortcut is not offered on the alliance channel.
			PlayerClick(ChatPath + "/ClassesBtns/LianmengBtn");
			Assert.False(Shown(ChatPath + "/Middle/visitshenqing"));
			Say("to the alliance");
			Assert.Equal("[2003,[1,\"to the alliance\"]]", Next(wire));

			PlayerClick(ChatPath + "/ClassesBtns/WorldBtn");
			PlayerClick(ChatPath + "/Middle/visitshenqing");
			// The visit shortcut sends 1060 with an empty string.
			Assert.Equal("[1060,\"\"]", Next(wire));

			PlayerClick(ChatPath + "/Middle/lianmengshenqing");
			// The alliance invite first asks for confirmation, and the dialog names its cost of
			// 10; only Sure sends 2035.
			Assert.Equal("发送联盟邀请，需要[00FF00]10[-]军费进行通信，请问是否执行！", DialogText());
			Sure();
			Assert.Equal("[2035,[0]]", Next(wire));

			// A world line that arrives while the panel is open also reaches the HUD's chat
			// button, coloured as "[00FF00]name:words[-]".
			Heard(0, "8", "hi all");
			PlayerClick(ChatPath + "/CloseBtn");
			// The frames let the closing panel finish before its visibility is checked.
			Frames(20);
			Assert.False(Shown(ChatPath));
			Assert.Equal("[00FF00]ann:hi all[-]", Text(UIMainInfo.PATH_MAIN_CHAT_BTN + "/ChatT"));
		}
	}

	[Fact]
	public void SpeakerLineNeedsConfirmationAndTenGoldAndTheAllianceChannelNeedsAnAlliance()
	{
		// Gold 9 is one short of the speaker's cost of 10.
		using (Wire wire = City(D("gold", 9L)))
		{
			OpenChat();
			PlayerClick(ChatPath + "/ClassesBtns/LabaBtn");
			Say("big news");
			Assert.Equal("使用[00FF00]10[-]军费发送喇叭？", DialogText());
			Sure();
			// Confirming with too little gold shows a short tip, and no request is sent.
			Assert.Equal("军费不足!", Text(Stretch + "/TinyTip/Label"));

			// Not in an alliance: its channel is refused and the line stays on the speaker.
			PlayerClick(ChatPath + "/ClassesBtns/LianmengBtn");
			Frames(1);
			Assert.Equal("指挥官还未加入联盟!", Text(Stretch + "/TinyTip/Label"));
			// A base-data change raises gold to exactly 10, which is enough.
			Reply(RpcDispatch.RPC_CLIENT_BASE_DATA_CHANGE, L(D("gold", 10L)));
			Say("big news");
			Sure();
			Assert.Equal("[2003,[2,\"big news\"]]", Next(wire));
			Heard(2, "8", "big news");
			// Speaker lines reach the HUD's speaker label as "name:words", without a colour tag.
			Assert.Equal("ann:big news", Text(UIMainInfo.PATH_MAIN_LABA_LABEL));

			Frames(5);
			// Send result 1 leaves no dialog message, while result -4 shows the
			// wait-before-sending message.
			Reply(RpcDispatch.RPC_CLIENT_SENT_CHAT_MESSAGE, L(1L));
			Assert.Equal("", DialogText());
			Reply(RpcDispatch.RPC_CLIENT_SENT_CHAT_MESSAGE, L(-4L));
			Assert.Equal("指挥官刚刚向星际传达过命令 请稍等20秒再发送命令吧", DialogText());
		}
	}

	/// <summary>A chat shortcut the server broadcasts (2036): its line ends in a "#&lt;RichtextBtn;op|param&gt;#" link.</summary>
	static string Shortcut(long flag, params object[] data)
	{
		// The shortcut's type and data list decide the link's label and the operation it sends; it
		// is broadcast on the world channel.
		Reply(RpcDispatch.RPC_CLIENT_CHAT_SHORTCUT, L(0L, D("uid", "8", "nickname", "bob", "type", flag, "time", "12:00", "data", L(data))));
		Transform[] line = NewestLine("WorldScrollParent");
		// The link is the last item of the newest world line, and its full path is returned so it
		// can be clicked.
		return UtilUnity.GetFullPath(line[line.Length - 1]);
	}

	[Fact]
	public void ChatLinkShowsTheTextBeforeTheBarAndSendsItsOperationWithTheParameter()
	{
		// aid -1 keeps the player out of any alliance, so the join link has something to do.
		using (Wire wire = City(D("aid", -1L)))
		{
			OpenChat();
			// Type 0 with data "12" and a name makes a join link whose label is the join-alliance
			// text.
			string join = Shortcut(0, "12", "Stars");
			Assert.Equal("加入联盟", Text(join + "/Main/Label"));
			PlayerClick(join);
			// The join link sends the alliance id as a number, 12, while the type-1 link below
			// sends its parameter as the string "33".
			Assert.Equal("[2012,[12]]", Next(wire));

			PlayerClick(Shortcut(1, "33"));
			Assert.Equal("[1046,[\"33\"]]", Next(wire));
		}
	}

	[Fact]
	public void RichTextCutsALineAtItsLinkAndWrapsLongTextCarryingItsColour()
	{
		// City's wire is kept in the field and closed by Dispose.
		City(D("aid", -1L));
		OpenChat();

		// The line "[00FF00]ann[-][FFFFFF][12:00][-]:[00FF00]...[-]" is 8 px a visible character, 500 px a line.
		Heard(0, "8", "recruits!#<RichtextBtn;加入联盟|12>#");
		Transform[] link = NewestLine("WorldScrollParent");
		Assert.Equal("[00FF00]ann[-][FFFFFF][12:00][-]:[00FF00]recruits!", link[0].GetComponent<UILabel>().text);
		Assert.Null(link[1].GetComponent<UILabel>());
		// The button sits after the visible characters: "ann" (3), "[12:00]" (7), ":" (1) and
		// "recruits!" (9) make 20, and 20 × 8 px = 160.
		Assert.Equal(new Vector3(20 * 8, 0, 0), link[1].localPosition);
		Assert.Equal("[-]", link[2].GetComponent<UILabel>().text);

		// A long coloured run wraps, and the wrapped part keeps its colour; an item with no view stays text.
		Heard(0, "8", new string('a', 80) + " ok #<Nope;x>#");
		Transform[] wrapped = NewestLine("WorldScrollParent");
		Assert.Equal("[00FF00]ann[-][FFFFFF][12:00][-]:[00FF00]" + new string('a', 51), wrapped[0].GetComponent<UILabel>().text);
		// The wrapped part reopens [00FF00], so the remaining 29 a's keep their colour; the part
		// is placed one 16 px line down.
		Assert.Equal("[00FF00]" + new string('a', 29) + " ok ", wrapped[1].GetComponent<UILabel>().text);
		Assert.Equal(new Vector3(0, -16, 0), wrapped[1].localPosition);
		Assert.Equal("#<Nope;x>#", wrapped[2].GetComponent<UILabel>().text);
		// "#<Nope;x>#" names no item view, so it stays a label; its x is the 29 a's plus " ok "
		// (4) = 33 characters × 8 px.
		Assert.Equal(new Vector3(33 * 8, -16, 0), wrapped[2].localPosition);
		Assert.Equal("[-]", wrapped[3].GetComponent<UILabel>().text);
	}
	#endregion

	#region J31-J35 alliance
	/// <summary>
	/// Paths of the creation-and-list panel's pages and the main panel's update form.
	/// </summary>
	const string List = Stretch + "/AllianceCreationAndList/MidPart/Alliance List";
	const string Creation = Stretch + "/AllianceCreationAndList/MidPart/Create Alliance";
	const string MainPath = Stretch + "/AllianceMainPanel";
	const string Update = MainPath + "/MidPart/Update Alliance";

	/// <summary>The alliance hall tapped (the host's tap, which FingerManager hands to the city) and a button of its menu.</summary>
	static void Hall(string button)
	{
		// Taps the alliance hall, building b1020, at its screen point, then presses a button of
		// the menu that the tap opened.
		Player.Tap(Player.ScreenPoint(CityBuildingCtrl.Instance.GetBuildingByKey("b1020").gameObject));
		PlayerClick(Stretch + "/BuildingMenu/Container/" + button);
	}

	static string Info(string value)
	{
		// Every info row has a Value label under its own name.
		return Text(MainPath + "/MidPart/Alliance Info/Infos/" + value + "/Value");
	}

	/// <summary>A 2023 alliance dict; need_approve and accept_join as the server sends them.</summary>
	static Dictionary<string, object> Alliance(long needApprove, long acceptJoin, string title, params object[] members)
	{
		// Each member entry is a list that starts with the uid, the name and the title; title 64
		// is the president's title, as in the disband test. Info shows battle 300 plus donate 200
		// as "500/1000".
		return D("id", 5L, "name", "Stars", "level", 3L, "max_amount", 50L, "need_jungong", 100L, "title", title,
			"quarks", D("battle", 300L, "donate", 200L), "next_level_quarks", 1000L,
			"need_approve", needApprove, "accept_join", acceptJoin, "members", L(members));
	}

	/// <summary>One entry of the 2021/2020 alliance list.</summary>
	static Dictionary<string, object> Brief(string name, long rank, long acceptJoin)
	{
		// alliance_top orders the list, and an accept_join of 0 hides that entry's apply button.
		return D("name", name, "alliance_top", rank, "level", 2L, "member_amount", 5L, "max_amount", 50L, "need_jungong", 0L,
			"title", "", "quarks", 700L, "next_level_quarks", 1000L, "need_approve", 0L, "accept_join", acceptJoin);
	}

	// J31
	[Fact]
	public void AllianceFormCreatesOnceTheMineralSufficesAndTheEditChangesTheAnnouncement()
	{
		// Cash 1000 is below the alliance's price, so the first attempt is refused.
		using (Wire wire = City(D("name", "me", "cash", 1000L, "aid", -1L), "b1001", "b1020"))
		{
			Hall("btn09");
			Assert.Equal("[2021,[20]]", Next(wire));
			Assert.True(Shown(Creation));
			// The price is shown in red while the cash falls short of it.
			Assert.Equal("[FF0000]80000[-]", Text(Creation + "/CreateBtn/Price"));
			Type(Creation + "/Inputs/Name", "Stars");
			Type(Creation + "/Inputs/Announcement", "welcome");
			// The Right arrows step the limitation to the apply-to-join option and also change the
			// merit limit.
			PlayerClick(Creation + "/Inputs/Limitation/Right");
			PlayerClick(Creation + "/Inputs/JungongLimit/Right");
			Assert.Equal("申请加入", Text(Creation + "/Inputs/Limitation/Value"));

			PlayerClick(Creation + "/CreateBtn");
			Assert.Equal("[FF0000]您的资源不足![-]", DialogText());
			// Cash 80000 exactly matches the price, which is enough to create the alliance.
			Reply(RpcDispatch.RPC_CLIENT_BASE_DATA_CHANGE, L(D("cash", 80000L)));
			PlayerClick(Creation + "/CreateBtn");
			// The request carries the name first and the announcement fifth.
			Assert.Equal("[2011,[\"Stars\",1,1,1001,\"welcome\",\"\"]]", Next(wire));
			// The create reply's number, 1, becomes the player's league id, and the player becomes
			// president.
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_CREATE, L(0L, 1L));
			Assert.Equal(1, UserData.Instance.LeagueId);
			Assert.Equal(AllianceConsts.AllianceTitle.President, UserData.Instance.Title);

			// The president edits from the info page of the main panel.
			AllianceCtrl.OpenMainPanel();
			// The alliance view reply fills the main panel; the player is its only member.
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_VIEW, L(0L, Alliance(0, 1, "welcome", L(7L, "me", 64L, 5L, 1L, 900L))));
			// The update form opens with the current announcement already filled in.
			PlayerClick(MainPath + "/MidPart/Alliance Info/UpdateBtn");
			Assert.Equal("welcome", Value(Update + "/Inputs/Announcement"));
			Type(Update + "/Inputs/Announcement", "now recruiting");
			PlayerClick(Update + "/Inputs/Limitation/Left");
			PlayerClick(Update + "/UpdateBtn");
			// Opening the main panel sent 2023 and 2019; the update then sends 2022 with the two
			// limitation flags, the merit limit of 100 and the new announcement.
			Assert.Equal("[2023,[]]", Next(wire));
			Assert.Equal("[2019,[]]", Next(wire));
			Assert.Equal("[2022,[false,false,100,\"now recruiting\"]]", Next(wire));
			// Modify result 1 closes the form and returns to the info page, which shows the new
			// values.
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
		using (Wire wire = City(D("aid", -1L), "b1001", "b1020"))
		{
			Hall("btn10");
			// The list button sends the same 2021 [20] request as the creation button.
			Assert.Equal("[2021,[20]]", Next(wire));
			// The reply is keyed by alliance id. The list sorts by rank, so Moons (rank 1) comes
			// first, and its accept_join of 0 hides its apply button.
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_GET_RANDOM_N, L(0L, D("12", Brief("Stars", 2, 1), "13", Brief("Moons", 1, 0))));
			Assert.Equal("Moons", Text(List + "/List/Alliance Item 1/Name"));
			Assert.False(Shown(List + "/List/Alliance Item 1/ApplyBtn"));
			Assert.Equal("Stars", Text(List + "/List/Alliance Item 2/Name"));
			Assert.Equal("5/50", Text(List + "/List/Alliance Item 2/Member"));
			// Only two alliances came back, so the third row stays hidden.
			Assert.False(Shown(List + "/List/Alliance Item 3"));
			PlayerClick(List + "/List/Alliance Item 2/ApplyBtn");
			// Applying sends the id taken from the reply's key, as a number.
			Assert.Equal("[2012,[12]]", Next(wire));

			Type(List + "/Search/Search Name", "Sta");
			PlayerClick(List + "/Search/Search Name/SearchBtn");
			Assert.Equal("[2020,[\"Sta\"]]", Next(wire));
			// Search results replace the list instead of adding to it.
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_SEARCH, L(0L, D("12", Brief("Stars", 2, 1))));
			Assert.Equal("Stars", Text(List + "/List/Alliance Item 1/Name"));
			Assert.False(Shown(List + "/List/Alliance Item 2"));

			// Clicking a row opens that alliance's info page inside the same panel.
			PlayerClick(List + "/List/Alliance Item 1");
			Assert.Equal("Stars", Text(Stretch + "/AllianceCreationAndList/MidPart/Alliance Info/Infos/Name/Value"));
			PlayerClick(Stretch + "/AllianceCreationAndList/MidPart/Alliance Info/ApplyBtn");
			Assert.Equal("[2012,[12]]", Next(wire));

			// A join reply of -4 is a result code, and the league id stays -1.
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_JOIN, L(0L, -4L));
			Assert.Equal(-1, UserData.Instance.LeagueId);
			// A member list as the join reply means the player joined, and the creation-and-list
			// panel closes.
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
		// aid 5 with title 64 makes the player president, so the left menu offers disbanding.
		using (Wire wire = City(D("name", "me", "aid", 5L, "alliance_title", 64L), "b1001", "b1020"))
		{
			Hall("btn11");
			// The hall's main-panel button sends 2023 and then 2019.
			Assert.Equal("[2023,[]]", Next(wire));
			Assert.Equal("[2019,[]]", Next(wire));
			Assert.Equal("解散联盟", Text(MainPath + "/LeftPart/DismissBtn/Label"));
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_VIEW, L(0L, Alliance(1, 1, "hi",
				L(8L, "bob", 0L, 3L, 2L, 300L, L(0L, 7200L)), L(9L, "ann", 16L, 4L, 3L, 500L), L(7L, "me", 64L, 5L, 1L, 900L))));
			Assert.Equal("Stars", Info("Name"));
			Assert.Equal("3/50", Info("Members"));
			Assert.Equal("申请加入", Info("Limitation"));
			Assert.Equal("500/1000", Info("Exp"));
			// One pending request, from uid 10.
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_GET_JOIN_REQ_LIST, L(0L, L(L(10L, "dan", 2L, 50L))));

			// Online first, higher titles first; the offline member last.
			PlayerClick(MainPath + "/LeftPart/MemberBtn");
			Assert.Equal("[00FF00]me[-]", Text(Members + "0/Name"));
			Assert.Equal("[00FF00]参谋官[-]", Text(Members + "1/Title"));
			Assert.Equal("[666666]离线超过2小时[-]", Text(Members + "2/Offline"));
			// Selecting a row reveals its kick button.
			PlayerClick(Members + "2");
			Assert.True(Shown(Members + "2/KickBtn"));
			PlayerClick(Members + "2/KickBtn");
			Assert.Equal("确定踢出该成员吗？", DialogText());
			Sure();
			Assert.Equal("[2015,[8]]", Next(wire));
			// The kick reply removes uid 8, and the count drops from 3 to 2.
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_KICK, L(0L, D("uid", 8L, "nick_name", "bob")));
			Assert.Equal("2/50", Info("Members"));

			PlayerClick(MainPath + "/LeftPart/RequestBtn");
			Assert.Equal("dan", Text(MainPath + "/MidPart/Request List/List/Alliance Request Item 0/Name"));
			PlayerClick(MainPath + "/MidPart/Request List/List/Alliance Request Item 0/ApproveBtn");
			Assert.Equal("[2017,[10]]", Next(wire));
			// Approving removes the request locally as it sends 2017, without waiting for a reply.
			Assert.Empty(AllianceDataStore.Alliance.Requests);

			PlayerClick(MainPath + "/LeftPart/DismissBtn");
			Assert.Equal("确定要解散联盟吗？", DialogText());
			Sure();
			// Disbanding sends 2013 with no arguments; the server's dismiss then clears the league
			// id and the roster and closes the panel.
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
		using (Wire wire = City(D("name", "me", "aid", 5L), "b1001", "b1020"))
		{
			// The hall's event button sends 2023, 2019 and 2026, in that order.
			Hall("btn28");
			Assert.Equal("[2023,[]]", Next(wire));
			Assert.Equal("[2019,[]]", Next(wire));
			Assert.Equal("[2026,[]]", Next(wire));
			// Package 2 is the 15-person package, with an amount of 5.
			Assert.Equal("15[00FF00]人签到礼包[-]", Text(Package(2) + "/Title"));
			Assert.Equal("X5", Text(Package(2) + "/Amount"));

			// The first element, 0, means the player has not checked in yet. Four names are
			// listed, one short of the first package's five.
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_GET_DAILY_SIGN_INFO, L(0L, L(0L, L("dan", "ann", "bob", "cat"), 0L, L())));
			// The first row shows "ann" although "dan" is listed first, so the names are not shown
			// in the server's order.
			Assert.Equal("ann", Text(Checkin + "/Checkedin List/List/Check in Item 0/Name"));
			Assert.Equal("bluebutton", At<UISprite>(Checkin + "/Checkin Btn/Sprite").spriteName);
			Assert.Equal("[FF0000]不可领[-]", Text(Package(1) + "/PickBtn/Label"));

			PlayerClick(Checkin + "/Checkin Btn");
			Assert.Equal("[2024,[]]", Next(wire));
			// Check-in result 1 adds the player as the fifth name, disables the button and makes
			// package 1 collectable; package 2 still needs 15.
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_DAILY_SIGN, L(0L, 1L));
			Assert.Equal("me", Text(Checkin + "/Checkedin List/List/Check in Item 4/Name"));
			Assert.False(At<BoxCollider>(Checkin + "/Checkin Btn").enabled);
			Assert.Equal("领取", Text(Package(1) + "/PickBtn/Label"));
			Assert.Equal("[FF0000]不可领[-]", Text(Package(2) + "/PickBtn/Label"));

			PlayerClick(Package(1) + "/PickBtn");
			// Collecting sends the package level and marks the package as collected, one of the
			// four.
			Assert.Equal("[2025,[1]]", Next(wire));
			Assert.Equal("[717171]已领[-]", Text(Package(1) + "/PickBtn/Label"));
			Assert.Equal("1/4", Text(Checkin + "/Package List/Labels/Picked Value"));
		}
	}

	[Fact]
	public void CheckinRewardLevelIsTheHighestWhoseHeadCountIsReached()
	{
		// Needs only the player's module: the reward level is computed in the data store.
		User(D("name", "me"));
		foreach (int[] count in new[] { new[] { 4, 0 }, new[] { 5, 1 }, new[] { 14, 1 }, new[] { 15, 2 }, new[] { 49, 3 }, new[] { 50, 4 } })
		{
			List<object> names = new List<object>();
			// The list holds count - 1 names, and the player's own check-in makes count. For 14
			// that is 13 + 1, below 15, so the level is 1.
			for (int i = 1; i < count[0]; i++)
				names.Add("m" + i);
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_GET_DAILY_SIGN_INFO, L(0L, L(0L, names, 0L, L())));
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_DAILY_SIGN, L(0L, 1L));
			Assert.Equal(count[1], AllianceDataStore.CheckinInfo.RewardLevel);
		}
	}

	/// <summary>
	/// A troop request card on the alliance channel: a line "#&lt;DonateTroops;uid|capacity&gt;#" the server
	/// broadcasts (2004), shown as the rich text's item.
	/// </summary>
	static string Card(string uid, string param)
	{
		// The card's parameter is "uid|capacity", broadcast on the alliance channel by the
		// requester's uid.
		Heard(1, uid, "#<DonateTroops;" + param + ">#");
		foreach (Transform part in NewestLine("LianmengScrollParent"))
			if (part.GetComponent<DonateTroops>() != null)
				return UtilUnity.GetFullPath(part);
		// Fails the test when the line has no DonateTroops item.
		throw new Xunit.Sdk.XunitException("no card in the line");
	}

	// J35
	[Fact]
	public void TroopRequestCardShowsTheDonationsAndOpensTheDonationList()
	{
		// aid 5 lets the player open the alliance channel.
		City(D("aid", 5L));
		OpenChat();
		PlayerClick(ChatPath + "/ClassesBtns/LianmengBtn");
		string other = Card("1024", "1024|30");
		string mine = Card("7", "7|20");
		Frames(1);
		// Cards are indexed by the requester's uid, here 1024, and the table holds the card's
		// transform.
		Assert.Same(At(other).transform, Chat.jieBingMsgTrTable[1024]);
		Assert.True(Shown(other + "/DonateBtn"));
		// The player's own card (uid 7) has no donate button.
		Assert.False(Shown(mine + "/DonateBtn"));

		// No message of the client fills the received-troops table (jobs.md J35): set as a donation would.
		Chat.recvTroopsTable[1024] = 12;
		// The card picks up the received count on the next frame.
		Frames(1);
		Assert.Equal("12/30", Text(other + "/DonateProgress"));
		// 12 of a capacity of 30 gives 0.4 on the slider.
		Assert.Equal(0.4f, At<UISlider>(other + "/JieBingProgressBar").value, 3);

		PlayerClick(other + "/DonateBtn");
		// The donation list replaces the chat lines while it is open.
		Assert.True(Shown(ChatPath + "/TroopDonateListPanel"));
		Assert.False(Shown(ChatPath + "/Middle/ContentLists"));
		Frames(2);
		// The list's items are bound to the requester's uid.
		Assert.Equal(1024, At<DonateTroopListItem>(ChatPath + "/TroopDonateListPanel/Icons/s001").recvUid);
		Assert.Equal("0/5", Text(ChatPath + "/TroopDonateListPanel/Time"));
		Assert.Equal("s001_1", At<UISprite>(ChatPath + "/TroopDonateListPanel/Icons/s001/Icon").spriteName);
		PlayerClick(ChatPath + "/TroopDonateListPanel/returnBtn");
		Assert.True(Shown(ChatPath + "/Middle/ContentLists"));
	}

	[Fact]
	public void AllianceRepliesTakeANumberAsAResultCodeAndAnythingElseAsData()
	{
		User(D("aid", -1L));
		// Neither a data dictionary nor result -3 in the create reply sets a league id.
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_CREATE, L(0L, D("id", 5L)));
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_CREATE, L(0L, -3L));
		Assert.Equal(-1, UserData.Instance.LeagueId);

		// A view reply of -1 is a result code and leaves the roster empty.
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_VIEW, L(0L, -1L));
		Assert.Empty(AllianceDataStore.Alliance.Members);
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_VIEW, L(0L, Alliance(1, 0, "", L(8L, "bob", 0L, 3L, 2L, 300L))));
		// need_approve 1 with accept_join 0 gives a limitation of 2.
		Assert.Equal(2, AllianceDataStore.Alliance.Limitation);
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_JOIN, L(0L, L(9L, "eve", 0L, 4L, 3L, 10L)));
		// The same member joining twice is kept once, and the -9 code adds no one.
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_JOIN, L(0L, L(9L, "eve", 0L, 4L, 3L, 10L)));
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_JOIN, L(0L, -9L));
		Assert.Equal(new[] { "bob", "eve" }, AllianceDataStore.Alliance.Members.ConvertAll(m => m.Name));
		// Another member's join (uid 9, not 7) leaves the player's league id alone.
		Assert.Equal(-1, UserData.Instance.LeagueId);

		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_GET_JOIN_REQ_LIST, L(0L, 0L));
		// Result 0 is ignored, and duplicate requests collapse to one.
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_GET_JOIN_REQ_LIST, L(0L, L(L(10L, "dan", 2L, 50L), L(10L, "dan", 2L, 50L))));
		Assert.Single(AllianceDataStore.Alliance.Requests);

		// The league id is set directly, since no join reply set it here.
		UserData.Instance.LeagueId = 5;
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_APPOINT, L(0L, 1L));
		// The appoint data lists (uid, name, title): title 32 makes the player vice president and
		// 16 makes eve, the second member, an advisor.
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_APPOINT, L(0L, L(0L, 0L, L(L(7L, "me", 32L), L(9L, "eve", 16L)))));
		Assert.Equal(AllianceConsts.AllianceTitle.VicePresident, UserData.Instance.Title);
		Assert.Equal(AllianceConsts.AllianceTitle.Advisor, AllianceDataStore.Alliance.Members[1].Title);

		// A leave reply with a dictionary removes the member it names; the 0 code changes nothing.
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_LEAVE, L(0L, D("uid", 8L, "nick_name", "bob")));
		Assert.Equal("eve", Assert.Single(AllianceDataStore.Alliance.Members).Name);
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_LEAVE, L(0L, 0L));
		Assert.Equal(5, UserData.Instance.LeagueId);
		// A kick naming the player's own uid, 7, takes the player out of the alliance.
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_KICK, L(0L, D("uid", 7L, "nick_name", "me")));
		Assert.Equal(-1, UserData.Instance.LeagueId);

		// A first element of 1 means the player has checked in; the later 0 code keeps that.
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_GET_DAILY_SIGN_INFO, L(0L, L(1L, L("eve"), 1L, L(1L))));
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_GET_DAILY_SIGN_INFO, L(0L, 0L));
		Assert.True(AllianceDataStore.CheckinInfo.Checked);
		// Check-in result -4 leaves the names as they were, without adding the player.
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_DAILY_SIGN, L(0L, -4L));
		Assert.Equal(new List<string> { "eve" }, AllianceDataStore.CheckinInfo.Members);
	}

	/// <summary>The server tells every member of a kick or a leave, also those whose roster lacks that member.</summary>
	[Fact]
	public void KickOrLeaveOfAMemberNotInTheRosterLeavesTheRosterAsItIs()
	{
		User(D("aid", 5L));
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_VIEW, L(0L, Alliance(1, 0, "", L(8L, "bob", 0L, 3L, 2L, 300L))));
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_KICK, L(0L, D("uid", 9L, "nick_name", "eve")));
		Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_LEAVE, L(0L, D("uid", 10L, "nick_name", "dan")));
		Assert.Equal("bob", Assert.Single(AllianceDataStore.Alliance.Members).Name);
	}
	#endregion

	#region J36-J38 mail
	const string MailBadge = UIMainInfo.PATH_MAIN_MAIL_BTN + "/NewCount";
	const string ReportBadge = UIMainInfo.PATH_MAIN_JUN_QING_BTN + "/NewCount";

	/// <summary>The mail panel's i-th row (the grid names its rows by a running number).</summary>
	static string MailRow(int i)
	{
		// Rows are taken by their place under the scroll parent, not by name.
		return UtilUnity.GetFullPath(At(UIEmail.PATH_CONTENT_SCROLL_PARENT).transform.GetChild(i));
	}

	static string Badge(string badge)
	{
		// Only the badge's own active flag is checked, and a hidden badge reads as "hidden".
		return At(badge).activeSelf ? Text(badge + "/Label") : "hidden";
	}

	static Dictionary<string, object> Mail(string key, long type, long status, Dictionary<string, object> details, long gold = 0, long created = 999000)
	{
		// The default times fall on either side of the server time 1000000. In the mailbox test,
		// the gold given here shows under the row's Cash icon.
		return D("mailKey", key, "create_time", created, "expire_time", 1099000L, "status", status, "type", type,
			"details", details, "resource", D("dark", 0L, "cash", 0L, "gold", gold, "mine", 0L));
	}

	static Dictionary<string, object> Report(string key, string uid, long win, long status, long created = 999000)
	{
		// Reports are type 2, and their win flag decides the result text.
		return Mail(key, 2, status, D("uid", uid, "name", "raider" + uid, "win", win, "percent", 45L, "jungong", 12L, "replay", "b" + key), 0, created);
	}

	// J36
	[Fact]
	public void MailboxListsTheMailsCountsTheUnreadReadsOneAndTakesItsAttachment()
	{
		using (Wire wire = City(D("name", "me")))
		{
			SlideOutHud();
			// Opening the mailbox sends 1050 and then 1019.
			PlayerClick(UIMainInfo.PATH_MAIN_MAIL_BTN);
			Assert.Equal("[1050,[]]", Next(wire));
			Assert.Equal("[1019,[]]", Next(wire));
			Frames(1);
			Assert.Equal("没有邮件", Text(UIEmail.PATH_CONTENT_NODE + "/NoItemInfo"));
			// The type-2 report goes to the battle reports, not to the mail list, so only two rows
			// are made.
			Reply(RpcDispatch.RPC_CLIENT_EMAIL_INFO, L(
				Mail("b", 1, 1, D("question", "q", "answer", "a")),
				Mail("a", 0, 0, D("content", "gift"), gold: 100, created: 999500),
				Report("r", "8", 0, 1)));
			Frames(3);
			Assert.Equal(2, At(UIEmail.PATH_CONTENT_SCROLL_PARENT).transform.childCount);
			Assert.False(Shown(UIEmail.PATH_CONTENT_NODE + "/NoItemInfo"));
			Assert.Equal(new[] { "r" }, Email.EmailsBattle.Keys);
			// The counts are mail unread, report unread and total, so the mail badge shows 1.
			Reply(RpcDispatch.RPC_CLIENT_EMAIL_NEW_NUM, L(1L, 0L, 3L));
			Assert.Equal("1", Badge(MailBadge));
			Assert.Equal(3, Email.totalEmailCount);

			// The newest first: the unread system mail with its attachment.
			Assert.Equal("系统邮件", Text(MailRow(0) + "/Title"));
			Assert.True(Shown(MailRow(0) + "/New"));
			Assert.Equal("100", Text(MailRow(0) + "/Icons/Cash/Amount"));
			Assert.False(Shown(MailRow(0) + "/Icons/Gold"));
			Assert.Equal("客服回复", Text(MailRow(1) + "/Title"));

			// Reading an unread mail sends 1020 with its key and lowers the mail badge from 1 to
			// hidden.
			PlayerClick(MailRow(0));
			Assert.True(Shown(UIEmail.PATH_EMAIL_READ));
			Assert.False(Shown(UIEmail.PATH_CONTENT_NODE));
			Assert.Equal("系统邮件", Text(UIEmail.PATH_EMAIL_READ + "/Title"));
			Assert.Equal("[1020,[\"a\"]]", Next(wire));
			Assert.Equal("hidden", Badge(MailBadge));

			PlayerClick(UIEmail.PATH_EMAIL_READ_BACK_BT);
			Assert.True(Shown(UIEmail.PATH_CONTENT_NODE));
			// Read once: opening it again asks nothing.
			PlayerClick(MailRow(0));
			PlayerClick(UIEmail.PATH_EMAIL_READ_BACK_BT);
			Assert.Empty(wire.All());
			// Taking the attachment sends 1022 with the mail's key and disables the button.
			PlayerClick(MailRow(0) + "/Icons/GetBtn");
			Assert.Equal("[1022,[\"a\"]]", Next(wire));
			Assert.False(At<BoxCollider>(MailRow(0) + "/Icons/GetBtn").enabled);
		}
	}

	// J37
	[Fact]
	public void FirstUnreadReportOpensTheReportsWhichOfferRevengeOnlyToTheRevengeList()
	{
		using (Wire wire = City(D("name", "me")))
		{
			// r1 is the only unread report (status 0), and it is the newer of the two.
			Reply(RpcDispatch.RPC_CLIENT_EMAIL_INFO, L(Report("r1", "8", 0, 0, 999500), Report("r2", "9", 1, 1)));
			Assert.Equal(1, EmailBattleReport.UnreadCount);
			// An unread report count of 1 opens the reports on their own, because Dispose left
			// firstOpenLock false.
			Reply(RpcDispatch.RPC_CLIENT_EMAIL_NEW_NUM, L(0L, 1L, 2L));
			// The reports open on their own, and the unread one, shown, is read.
			Assert.Equal(Email.EmailType.Report, Email.emailType);
			// The shown unread report is read (1020) before the list requests 1050 and 1019.
			Assert.Equal("[1020,[\"r1\"]]", Next(wire));
			Assert.Equal("[1050,[]]", Next(wire));
			Assert.Equal("[1019,[]]", Next(wire));
			Assert.Equal("hidden", Badge(ReportBadge));
			Assert.Equal(0, EmailBattleReport.UnreadCount);

			// Only uid 8 is on the revenge list, so only r1's row offers revenge.
			Reply(RpcDispatch.RPC_CLIENT_BATTLE_REVANGE_LIST, L("8"));
			Frames(3);
			Assert.Equal(2, At(UIEmail.PATH_CONTENT_SCROLL_PARENT).transform.childCount);
			Assert.Equal("raider8", Text(MailRow(0) + "/Name"));
			// Win 0 is shown as a failed defence in red, and win 1 as a success in green.
			Assert.Equal("[FF0000]防守失败[-]", Text(MailRow(0) + "/Result"));
			Assert.True(Shown(MailRow(0) + "/RevengeBtn"));
			Assert.False(Shown(MailRow(0) + "/New"));
			Assert.Equal("[00FF00]防守成功[-]", Text(MailRow(1) + "/Result"));
			Assert.False(Shown(MailRow(1) + "/RevengeBtn"));

			PlayerClick(MailRow(1) + "/ReplayBtn");
			// Playing a replay closes the mail panel.
			Assert.False(Shown(UIEmail.PATH_EMAIL_PANEL));
		}
	}

	// J38
	[Fact]
	public void FeedbackIsSentWithItsTypeAfterConfirmationAndNotWhenEmpty()
	{
		using (Wire wire = City(D("name", "me")))
		{
			SlideOutHud();
			PlayerClick(UIMainInfo.PATH_MAIN_MAIL_BTN);
			Assert.Equal("[1050,[]]", Next(wire));
			Assert.Equal("[1019,[]]", Next(wire));
			// The contact tab holds the feedback form.
			PlayerClick(UIEmail.PATH_EMAIL_CONTACT_BT);
			PlayerClick(UIEmail.PATH_EMAIL_FEEDBACK_BT);
			// Sending with empty content shows a dialog and sends nothing.
			Assert.Equal("发送内容不能为空", DialogText());

			Type(UIEmail.PATH_EMAIL_FEEDBACK_CONTENT, "the shop is closed");
			PlayerClick(UIEmail.PATH_EMAIL_FEEDBACK_BT);
			Assert.Equal("确定发送？", DialogText());
			Sure();
			// The type shown first (the popup's first item).
			Assert.Equal("[1021,[\"the shop is closed\",1]]", Next(wire));
			// The content is cleared once the feedback is sent.
			Assert.Equal("", Value(UIEmail.PATH_EMAIL_FEEDBACK_CONTENT));
		}
	}

	[Fact]
	public void UnreadCountsFollowTheServerAndFallByOneForEachUnreadMailRead()
	{
		using (Wire wire = City(D("name", "me")))
		{
			// The lock stops the reports from opening on their own, so the counts can be checked
			// alone.
			EmailBattleReport.firstOpenLock = true;
			Email.ShowEmail(Email.EmailType.Email);
			// The counts are mail and report unread, taken as the server sends them.
			Reply(RpcDispatch.RPC_CLIENT_EMAIL_NEW_NUM, L(2L, 3L, 9L));
			Assert.Equal("2", Badge(MailBadge));
			Assert.Equal("3", Badge(ReportBadge));
			// An empty count list leaves the badges as they were.
			Reply(RpcDispatch.RPC_CLIENT_EMAIL_NEW_NUM, L());
			Assert.Equal("2", Badge(MailBadge));

			// Reading a mail that was already read (status 1) changes no count.
			EmailRead.Show(Mail("a", 0, 1, D("content", "old")));
			Assert.Equal("2", Badge(MailBadge));
			foreach (string key in new[] { "b", "c", "d" })
				EmailRead.Show(Mail(key, 0, 0, D("content", "new")));
			Assert.Equal("hidden", Badge(MailBadge));
			Assert.Equal(0, NewMessageCount.GetAmountType(NewMessageCount.NewsCountType.Email));

			// Two reports have status 0, while the read report and the plain mail don't count.
			Reply(RpcDispatch.RPC_CLIENT_EMAIL_INFO, L(Report("r1", "8", 0, 0), Report("r2", "8", 0, 0), Report("r3", "8", 0, 1), Mail("m", 0, 0, D("content", ""))));
			Assert.Equal(2, EmailBattleReport.UnreadCount);
			// Reloading sets the report badge from the unread count.
			EmailBattleReport.ReloadReportCount();
			Assert.Equal("2", Badge(ReportBadge));
		}
	}
	#endregion

	#region J39-J41 rankings, rank ladder, account
	const string Ranks = Stretch + "/RankingPanel";

	/// <summary>A 1021 military page: [myJungong, myRank, rows, start, total].</summary>
	static List<object> Military(long start, long total, params object[] rows)
	{
		// Rows are (uid, name, merit, ...), and the player's merit and rank are fixed at 500 and
		// 3.
		return L(L(500L, 3L, L(rows), start, total));
	}

	// J39
	[Fact]
	public void RankingShowsTheMilitaryPagesTurnsThemAndOpensAnAllianceFromItsTab()
	{
		using (Wire wire = City(D("jungong", 500L)))
		{
			// Page 1 is asked for at login.
			Reply(RpcDispatch.RPC_CLIENT_ON_GET_MILITARY_RANK_DATA, Military(1, 25, L("u1", "ann", 1200L, "", ""), L("u2", "bob", 900L, "", "")));
			SlideOutHud();
			PlayerClick(UIMainInfo.PATH_MAIN_RANK_BTN);
			string rows = Ranks + "/MidPart/MilitaryList/ScrollParent/MilitaryItem";
			Assert.Equal("ann", Text(rows + "0/Label1"));
			// Merit 1200 falls on rank 10, the same threshold the rank ladder shows as the next
			// rank.
			Assert.Equal(RankInfo.GetName(10), Text(rows + "0/Label2"));
			Assert.Equal("500", Text(rows + "0/Prize/Label4"));
			// The first column is the start plus the row's index: 1 + 1 = 2.
			Assert.Equal("2", Text(rows + "1/Label0"));
			Assert.False(Shown(rows + "2"));
			Assert.Equal("3", Text(Ranks + "/MidPart/MilitaryList/SelfInfo/Labels/Rank"));
			// The front-page button is hidden on the page starting at 1.
			Assert.False(Shown(Ranks + "/MidPart/FrontPageBtn"));

			PlayerClick(Ranks + "/MidPart/NextPageBtn");
			// The next page asks for 10 rows starting at 11.
			Assert.Equal("[1036,[11,10]]", Next(wire));
			Reply(RpcDispatch.RPC_CLIENT_ON_GET_MILITARY_RANK_DATA, Military(11, 25, L("u3", "cat", 100L, "", "")));
			Assert.Equal("11", Text(rows + "0/Label0"));
			// Row 11 has no prize.
			Assert.False(Shown(rows + "0/Prize"));
			Assert.True(Shown(Ranks + "/MidPart/FrontPageBtn"));

			PlayerClick(Ranks + "/LeftPart/AllianceBtn");
			// The alliance tab asks for its first 10 rows.
			Assert.Equal("[1037,[1,10]]", Next(wire));
			Reply(RpcDispatch.RPC_CLIENT_ON_GET_ALLIANCE_RANK_DATA, L(L("a1", "Stars", 700L, 1L, L(L("a1", "Stars", 3L, 12L, 700L)), 1L, 1L)));
			Assert.Equal("Stars", Text(Ranks + "/MidPart/AllianceList/ScrollParent/AllianceItem0/Label1"));
			Assert.Equal("1", Text(Ranks + "/MidPart/AllianceList/SelfInfo/Labels/Rank"));
			PlayerClick(Ranks + "/MidPart/AllianceList/ScrollParent/AllianceItem0/VisitBtn");
			// Visiting sends the alliance id, and the view-by-aid reply replaces the list with
			// that alliance's info page.
			Assert.Equal("[2027,[\"a1\"]]", Next(wire));
			Reply(RpcDispatch.RPC_CLIENT_ALLIANCE_VIEW_BY_AID, L(0L, Alliance(0, 1, "hi", L(7L, "me", 64L, 5L, 1L, 900L))));
			Assert.True(Shown(Ranks + "/MidPart/Alliance Info"));
			Assert.False(Shown(Ranks + "/MidPart/AllianceList"));
			Assert.Equal("1/50", Text(Ranks + "/MidPart/Alliance Info/Infos/Members/Value"));
		}
	}

	/// <summary>
	/// A single row shared by the paging steps below.
	/// </summary>
	static readonly List<object> Row = L("u1", "ann", 1200L, "", "");

	[Fact]
	public void RankPagesStepByTenAndTheLastPageIsTheOneHoldingTheTotal()
	{
		// The player's module alone is enough; Ranking.Open builds the panel without the city.
		User(D("jungong", 0L));
		using (Wire wire = new Wire())
		{
			// A total of 20 with a start of 1 leaves entries 11-20 for a next page.
			Reply(RpcDispatch.RPC_CLIENT_ON_GET_MILITARY_RANK_DATA, Military(1, 20, Row));
			Ranking.Open();
			Assert.False(Shown(Ranks + "/MidPart/FrontPageBtn"));
			Assert.True(Shown(Ranks + "/MidPart/NextPageBtn"));
			PlayerClick(Ranks + "/MidPart/NextPageBtn");
			Assert.Equal("[1036,[11,10]]", Next(wire));
			// Still loading: no page button until the page comes.
			Assert.False(Shown(Ranks + "/MidPart/NextPageBtn"));
			// The page starting at 11 covers 11-20 and holds the total of 20, so it is the last.
			Reply(RpcDispatch.RPC_CLIENT_ON_GET_MILITARY_RANK_DATA, Military(11, 20, Row));
			Assert.True(Shown(Ranks + "/MidPart/FrontPageBtn"));
			Assert.False(Shown(Ranks + "/MidPart/NextPageBtn"));

			// A total of 21 lies past entry 20, so the next page is offered again.
			Reply(RpcDispatch.RPC_CLIENT_ON_GET_MILITARY_RANK_DATA, Military(11, 21, Row));
			Assert.True(Shown(Ranks + "/MidPart/NextPageBtn"));
			PlayerClick(Ranks + "/MidPart/FrontPageBtn");
			// Going back asks for the page starting at 1.
			Assert.Equal("[1036,[1,10]]", Next(wire));
		}
	}

	// J40
	[Fact]
	public void RankLadderShowsEveryRankThePlayersRankAndTheNextOne()
	{
		// Merit 1000 sits between rank 9 and the 1200 that rank 10 needs.
		City(D("jungong", 1000L));
		PlayerClick(UIMainInfo.PATH_MAIN_RANK);
		Assert.Equal("见习士兵", Text(Stretch + "/RankList/rank/rank1/rankname"));
		Assert.Equal("112908", Text(Stretch + "/RankList/rank/rank97/rankvalue"));
		Assert.Equal(RankInfo.GetName(9), Text(Stretch + "/Rank/bg2/currank"));
		Assert.Equal("1000", Text(Stretch + "/Rank/bg2/rankvalue"));
		Assert.Equal(RankInfo.GetName(10), Text(Stretch + "/Rank/bg2/nextrank"));
		Assert.Equal("1200", Text(Stretch + "/Rank/bg2/nextrankvalue"));

		// The info button swaps the rank panel for the full ladder.
		PlayerClick(Stretch + "/Rank/bg2/info");
		Assert.True(Shown(Stretch + "/RankList"));
		Assert.False(Shown(Stretch + "/Rank"));
		PlayerClick(Stretch + "/RankList/close");
		// After a frame the closed ladder can no longer be found at its path.
		Frames(1);
		Assert.Null(GameObject.Find(Stretch + "/RankList"));
	}

	[Fact]
	public void MilitaryRankIsTheHighestWhoseMeritIsReached()
	{
		for (int rank = 1; rank <= RankInfo.GetMax(); rank++)
		{
			// Exactly a rank's threshold, or one above it, gives that rank, and one below gives
			// the rank before.
			Assert.Equal(rank, RankInfo.GetLevelByJungong(RankInfo.GetJunGong(rank)));
			Assert.Equal(rank, RankInfo.GetLevelByJungong(RankInfo.GetJunGong(rank) + 1));
			if (rank > 1)
				Assert.Equal(rank - 1, RankInfo.GetLevelByJungong(RankInfo.GetJunGong(rank) - 1));
		}
		// Merit past the top threshold stays at the top rank.
		Assert.Equal(RankInfo.GetMax(), RankInfo.GetLevelByJungong(int.MaxValue));
	}

	const string Account = Stretch + "/AccountInformation";
	const string NickName = Stretch + "/NickName";

	// J41
	[Fact]
	public void RenameSendsTheCleanedNewNameAndTheServersNameReachesTheHudAndThePanel()
	{
		// Two buildings are needed for the player-info button to open the account panel.
		using (Wire wire = City(D("name", "Old", "gold", 30L), "b1001", "b1002"))
		{
			PlayerClick(UIMainInfo.PATH_MAIN_PLAYER_INFO_BTN);
			// The uid label shows the id set in the constructor.
			Assert.Equal("7", Text(Account + "/uid"));
			Assert.Equal("Old", Text(Account + "/nickname"));
			PlayerClick(Account + "/changename");
			// Choosing to rename hides the account panel and opens the nickname form with the
			// current name.
			Assert.False(Shown(Account));
			Assert.Equal("Old", Value(NickName + "/nicknameinput"));
			Assert.True(Shown(NickName + "/fyes"));
			Type(NickName + "/nicknameinput", "No va;");
			// Spaces and ';' are removed as they are typed, so "No va;" becomes "Nova".
			Assert.Equal("Nova", Value(NickName + "/nicknameinput"));
			PlayerClick(NickName + "/fyes");
			Assert.Equal("[1024,[\"Nova\"]]", Next(wire));

			// The nickname-change reply updates the player's data, the HUD, the account panel and
			// the first-set flag.
			Reply(RpcDispatch.RPC_CLIENT_NICKNAME_CHANGE, L(D("nickname", "Nova", "firstSetNickname", 1L)));
			Assert.Equal("Nova", UserData.Instance.Nickname);
			Assert.Equal("Nova", Text(Stretch + "/InfoPanel/UserInfo/NickName"));
			Assert.Equal("Nova", Text(Account + "/nickname"));
			Assert.Equal(1, AccountInformation.firstsetnickname);
			// The change-nickname answer carries only a code; 0 shows the success dialog.
			Reply(RpcDispatch.RPC_CLIENT_CHANGE_NICKNAME, L(0L));
			Assert.Equal("昵称修改成功!", DialogText());
		}
	}

	[Fact]
	public void NicknameMustBeNewAndNotEmptyAndEachServerAnswerShowsItsDialog()
	{
		City(D("name", "Old"), "b1001", "b1002");
		PlayerClick(UIMainInfo.PATH_MAIN_PLAYER_INFO_BTN);
		PlayerClick(Account + "/changename");
		// Confirming the unchanged name shows a please-change dialog instead of sending.
		PlayerClick(NickName + "/fyes");
		Assert.Equal("请修改昵称!", DialogText());
		// A single space is stripped as it is typed, leaving an empty name and its dialog.
		Type(NickName + "/nicknameinput", " ");
		PlayerClick(NickName + "/fyes");
		Assert.Equal("昵称不能为空!", DialogText());
		PlayerClick(NickName + "/changenamerandon");
		// A random name is two parts joined by '·', with no spaces or ';'.
		Assert.Matches("^[^ ;]+·[^ ;]+$", Value(NickName + "/nicknameinput"));

		string[] answers = { "昵称修改成功!", "昵称不合法!", "昵称已存在!", "军费不足!" };
		// Codes 0 to 3 each show their own dialog.
		for (int code = 0; code < answers.Length; code++)
		{
			Reply(RpcDispatch.RPC_CLIENT_CHANGE_NICKNAME, L((long)code));
			Assert.Equal(answers[code], DialogText());
		}
		// Code 7 is past the known codes and shows the same dialog as code 3.
		Reply(RpcDispatch.RPC_CLIENT_CHANGE_NICKNAME, L(7L));
		Assert.Equal(answers[3], DialogText());
	}
	#endregion
}
