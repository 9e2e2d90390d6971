using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

/// <summary>
/// The fight hub, the story stages, PvP, arena, space fortress, challenge and exercise fights, playing a fight,
/// replays, the star map and visits (jobs J19-J29), then the rules they rest on. Each runs on the host's scene with
/// the views the build ships; clicks and taps reach the game as the host delivers them (Player).
/// </summary>
public class FightTests : GameTest, IDisposable
{
	const string Stretch = UIHierarchy.PATH_STRETCH_PANEL;
	const string Top = UIHierarchy.PATH_TOP_STRETCH_PANEL;
	const string Panel = Stretch + "/FightCommonUI/";
	readonly ITestOutputHelper output;
	Wire wire;

	public FightTests(ITestOutputHelper output)
	{
		this.output = output;
		FightCtrl.instance = null;
		SoldierUtil.Init();
		FBManager.Clear();
		FightCommonUI.Clear();
		BattleResult2.OnClear();
		MassPointCtrl.Clear();
		StarSystemMap.userDict.Clear();
		StarSystemMap.userObj.Clear();
		VisitCtrl.Clear();
		EvpCtrl.ClearUserData();
		LoginedServerInfo.replayURL = Config.defaultReplayURL;
		typeof(FightGuide).GetField("fubenId", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		typeof(FightChooseUI).GetField("CurFBBtnindex", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 2);
		// The HUD's half-second click guard counts from the last test's clock.
		typeof(MainInfo).GetField("lastCallTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
		foreach (string flag in new[] { "isRecording", "isPlayingBack" })
			typeof(ReplayManager).GetField(flag, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		typeof(ReplayManager).GetField("isPlayBackEnded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		Main.ClearUserData();
		UIEventManager.ClearAll();
		AlertDialog.Clear();
	}

	public void Dispose()
	{
		if (wire != null)
			wire.Dispose();
		foreach (Exception e in Engine.LoggedExceptions)
			output.WriteLine("LOGGED: " + e);
	}

	#region scene, input
	/// <summary>
	/// The host's scene and Main's resident modules as its start adds them (Main.InitResidentModule), less TestFight (a
	/// debug key hook) and the network: the wire is the server's end.
	/// </summary>
	void Game()
	{
		LoadScene();
		foreach (KeyValuePair<Type, string> module in new Dictionary<Type, string> { { typeof(AssetManager), "AssetManager" },
			{ typeof(TimeManager), "TimeManager" }, { typeof(UIManager), "UIManager" }, { typeof(AudioManager), "AudioManager" },
			{ typeof(EffectManager), "EffectManager" }, { typeof(Loading), "Loading" }, { typeof(MoveArmy), "MoveArmy" },
			{ typeof(ResourceTopupEffect), "Resource Topup Effect" }, { typeof(ReplayManager), "Replay Manager" } })
			Main.AddModule(module.Key, module.Value);
		wire = new Wire();
	}

	/// <summary>
	/// The player's city as the game brings it up (the ground of Static/, then Main.InitSceneMain), the server's user
	/// data (1001) and one building (1003) per [uid, type, level, x, y]; the city's other requests at its start
	/// (missions, events, stages, help) go unanswered here.
	/// </summary>
	void City(params object[][] buildings)
	{
		Main.AddModule(typeof(StaticShowLoading), "StaticShowLoading");
		Frames(3);
		Main.InitSceneMain();
		Assert.Equal("[1001,null]", Json(wire.NextRequest()));
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_USERDATA, L(D("name", "我", "gold", 100L, "cash", 1000L, "mine", 1000L, "dark", 0L, "exp", 0L,
			"jungong", 0L, "building_amount", (long)buildings.Length)));
		foreach (object[] b in buildings)
			Reply(RpcDispatch.RPC_CLIENT_UPDATE_BUILDING, L(b[0], D("bldtype", b[1], "bldlvl", (long)(int)b[2], "bldcoor", L((long)(int)b[3], (long)(int)b[4]))));
		Frames(3);
		wire.All();
	}

	/// <summary>The player's own soldiers, placed as the city's train info (1004) reports them.</summary>
	static void OwnSoldiers(int count)
	{
		Dictionary<string, object> soldiers = new Dictionary<string, object>();
		for (int i = 0; i < count; i++)
			soldiers["o" + i] = D("type", "s001", "hp", 45L, "level", 1L, "coordinate", L(300L + 10 * i, 300L), "state", 1L);
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_TRAIN_INFO, L(D("soldier_amount_map", D("s001", (long)count), "soldier_level_map", D("s001", 1L),
			"queue", D(), "soldier_zone", D(), "soldier_fight_info", soldiers)));
	}

	/// <summary>
	/// A chat shortcut the server broadcasts (2036: 1 visit, 2 challenge, 3 replay), shown in the chat opened from the
	/// HUD: the path of its "#&lt;RichtextBtn;op|param&gt;#" link, the line's last item.
	/// </summary>
	static string ChatLink(long flag, params object[] data)
	{
		if (!Shown(Stretch + "/Chat/Middle"))
			PlayerClick(UIMainInfo.PATH_MAIN_CHAT_BTN);
		Reply(RpcDispatch.RPC_CLIENT_CHAT_SHORTCUT, L(0L, D("uid", "8", "nickname", "bob", "type", flag, "time", "12:00", "data", L(data))));
		Transform content = GameObject.Find(Stretch + "/Chat/Middle/ContentLists/WorldScrollParent/Content").transform;
		Transform line = content.GetChild(content.childCount - 1);
		return UtilUnity.GetFullPath(line.GetChild(line.childCount - 1));
	}

	static List<string> Hints()
	{
		List<string> texts = new List<string>();
		foreach (HintText hint in GameObject.Find(Stretch + "/HintPanel").GetComponentsInChildren<HintText>())
			texts.Add(hint.GetComponent<UILabel>().text);
		return texts;
	}

	/// <summary>The replay server's end on loopback: an upload (POST upload.do?vid=) is kept and given back by download.do.</summary>
	sealed class ReplayServer : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		public readonly Dictionary<string, byte[]> Clips = new Dictionary<string, byte[]>();
		public readonly string Url;

		public ReplayServer()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			listener.Prefixes.Add(Url + "/");
			listener.Start();
			listener.BeginGetContext(OnRequest, null);
		}

		void OnRequest(IAsyncResult result)
		{
			HttpListenerContext context;
			try { context = listener.EndGetContext(result); } catch (Exception) { return; }
			listener.BeginGetContext(OnRequest, null);
			string vid = context.Request.QueryString["vid"];
			byte[] body = new byte[0];
			lock (Clips)
			{
				if (context.Request.Url.AbsolutePath == "/api/video/upload.do")
				{
					MemoryStream upload = new MemoryStream();
					context.Request.InputStream.CopyTo(upload);
					Clips[vid] = upload.ToArray();
				}
				else if (!Clips.TryGetValue(vid, out body))
					body = new byte[0];
			}
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}

		public byte[] Clip(string vid)
		{
			for (int i = 0; i < 200; i++)
			{
				Engine.Step();
				lock (Clips)
					if (Clips.ContainsKey(vid))
						return Clips[vid];
				System.Threading.Thread.Sleep(10);
			}
			throw new TimeoutException("no upload");
		}

		public void Dispose()
		{
			listener.Close();
		}
	}

	/// <summary>A tap on the ground at (x, z), at the screen point where the main camera sees it, as the host delivers it.</summary>
	static void Tap(float x, float z)
	{
		Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(x, 0f, z));
		Player.Tap(new Vector2(screen.x, screen.y));
	}

	static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	/// <summary>The tiny tip's text (UIManager puts it below the UI root's stretch panel; a new tip ends the old one).</summary>
	static string Tip()
	{
		Engine.Step();
		return Text(Stretch + "/TinyTip/Label");
	}

	static bool Shown(string path)
	{
		return GameObject.Find(path) != null;
	}

	/// <summary>Frames until the condition holds, for at most the given seconds.</summary>
	static void Until(Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds * 30 && !condition(); i++)
			Engine.Step();
		Assert.True(condition());
	}

	static int Count(Type script)
	{
		return UnityEngine.Object.FindObjectsOfType(script).Length;
	}

	static string Json(object message)
	{
		return MiniJSON.Json.Serialize(message);
	}
	#endregion

	#region fight data
	static Dictionary<string, object> Attack(string type, int count, long population = 20)
	{
		List<object> soldiers = new List<object>();
		for (int i = 0; i < count; i++)
			soldiers.Add(D("id", "a" + i, "type", type, "hp", 45L, "level", 1L));
		return D("soldierList", soldiers, "cash", 100L, "maxCash", 1000L, "mine", 100L, "maxMine", 1000L, "name", "攻方",
			"population", population, "level", 3L, "dark", 0L);
	}

	static Dictionary<string, object> Building(string id, string type, long x, long y)
	{
		return D("id", id, "type", type, "level", 1L, "pos", L(x, y));
	}

	static Dictionary<string, object> Defense(params Dictionary<string, object>[] buildings)
	{
		return D("soldierList", L(), "buildingList", new List<object>(buildings), "cash", 500L, "maxCash", 1000L, "mine", 500L,
			"maxMine", 1000L, "name", "守方", "level", 2L, "dark", 0L);
	}

	/// <summary>A story fight started by the server's PvE start (D3), its buildings placed.</summary>
	void Pve(Dictionary<string, object> attack, params Dictionary<string, object>[] buildings)
	{
		Game();
		TcpRpc.OnRpcClient(Frame(L(3L, L(8L, attack, Defense(buildings)))));
		Frames(10 + buildings.Length);
	}

	/// <summary>The cells a soldier's move handler is walking through (its path from the fight's path finder).</summary>
	static List<Vector2> PathOf(Soldier soldier)
	{
		return (List<Vector2>)typeof(MoveHandler).GetField("wayPointList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(soldier.moveHandler);
	}
	#endregion

	// J19
	[Fact]
	public void TheFightHubOpensOnTheStoryTabAndRoutesItsTabsOrSaysWhatIsMissing()
	{
		Game();
		City(new object[] { "h", "b1001", 1, 20, 20 });
		OwnSoldiers(1);
		const string hub = Stretch + "/FightChoosePanel/";

		PlayerClick(UIMainInfo.PATH_MAIN_FIGHT_BTN);
		Assert.True(Shown(hub + "main/left/mainwidget/ScrollView/fbtip2"));
		Assert.Equal("btn7", GameObject.Find(hub + "main/right/FBBtn2/background").GetComponent<UISprite>().spriteName);

		// Story stages before their data came: a tip, nothing opens.
		PlayerClick(hub + "main/right/startBtn");
		Assert.Equal("数据没刷新!", Tip());
		PlayerClick(hub + "main/right/FBBtn3");
		Assert.False(Shown(hub + "main/left/mainwidget/ScrollView/fbtip2"));
		PlayerClick(hub + "main/right/startBtn");
		Assert.Equal("[FF0000]功能尚未开放，敬请期待！[-]", AlertDialog.showValue.msg);
		// The arena tab asks the server for the arena.
		PlayerClick(hub + "main/left/FBBtn4");
		PlayerClick(hub + "main/right/startBtn");
		Assert.Equal("[2,[1030,[]]]", Json(wire.Next()));
		Assert.True(Arena.isfightchoose);
	}

	// J20
	[Fact]
	public void StoryStagesShowTheProgressLockTheStagesAheadAndAttackTheChosenStage()
	{
		Game();
		City(new object[] { "h", "b1001", 1, 20, 20 });
		OwnSoldiers(1);
		const string view = Stretch + "/JuQingFuBenChoosePanel2/main/content/View/";

		// The stage data (2001, asked at city start): stage 3 is next, the first two were fought. The hub's story tab.
		Reply(RpcDispatch.RPC_CLIENT_GET_PVEFUBEN, D("max", 60L, "cur", 3L, "destroyRate", D("1", 100L, "2", 60L, "3", 0L),
			"resource", D("1", D("cash", 0L, "mine", 0L), "2", D("cash", 50L, "mine", 20L), "3", D("cash", 500L, "mine", 300L)),
			"first", D("1", 0L, "2", 0L, "3", 1L)));
		PlayerClick(UIMainInfo.PATH_MAIN_FIGHT_BTN);
		PlayerClick(Stretch + "/FightChoosePanel/main/right/startBtn");
		Frames(40);
		Assert.Equal("2/60", Text(Stretch + "/JuQingFuBenChoosePanel2/main/fubentip"));
		Assert.Equal("[b]100%", Text(view + "pveicon1/complete/label"));
		Assert.Equal("[b]60%", Text(view + "pveicon2/complete/label"));
		Assert.True(Shown(view + "pveicon3/scale"));
		Assert.False(Shown(view + "pveicon3/lock"));
		Assert.True(Shown(view + "pveicon4/lock"));
		Assert.True(Shown(Stretch + "/JuQingFuBenChoosePanel2/main/attach"));

		// A wholly destroyed stage can't be fought again; a locked one can't be chosen.
		PlayerClick(view + "pveicon1");
		Assert.False(Shown(Stretch + "/JuQingFuBenChoosePanel2/main/attach"));
		PlayerClick(view + "pveicon5");
		Assert.False(Shown(Stretch + "/JuQingFuBenChoosePanel2/main/attach"));
		PlayerClick(view + "pveicon2");
		Assert.True(Shown(Stretch + "/JuQingFuBenChoosePanel2/main/attach"));
		PlayerClick(Stretch + "/JuQingFuBenChoosePanel2/main/attach");
		Assert.Equal("[4,2]", Json(wire.Next()));
		PlayerClick(view + "pveicon3");
		PlayerClick(Stretch + "/JuQingFuBenChoosePanel2/main/attach");
		Assert.Equal("[4,3]", Json(wire.Next()));
		Assert.True(JuQingFuBenChooseUI2.FirstFight(3));
		Assert.False(JuQingFuBenChooseUI2.FirstFight(2));

		// Its start (D3): a first fight opens on the stage's story, the adjutant on the left; skipped, the fight's panel shows.
		TcpRpc.OnRpcClient(Frame(L(3L, L(3L, Attack("s001", 1), Defense(Building("b1", "b1002", 20, 20))))));
		Frames(15);
		Assert.Equal("副官", Text(Stretch + "/FightDialog/nameleft"));
		Assert.False(Shown(Stretch + "/FightDialog/nameright"));
		Assert.False(Shown(Stretch + "/FightCommonUI"));
		PlayerClick(Stretch + "/FightDialog/JumpBtn");
		Frames(1);
		Assert.False(Shown(Stretch + "/FightDialog"));
		Assert.True(Shown(Stretch + "/FightCommonUI"));
	}

	// J21
	[Fact]
	public void PvpListsOpponentsAttacksTheChosenOneAndTheDeployPhaseEndsAtTheFirstDeploy()
	{
		Game();
		City(new object[] { "h", "b1001", 1, 20, 20 });
		const string list = Stretch + "/PvpFightChoose/Middle/";

		// The hub's PvP tab with no shield up: the list, asked from the server.
		OwnSoldiers(2);
		PlayerClick(UIMainInfo.PATH_MAIN_FIGHT_BTN);
		PlayerClick(Stretch + "/FightChoosePanel/main/left/FBBtn5");
		PlayerClick(Stretch + "/FightChoosePanel/main/right/startBtn");
		Assert.Equal("[1025,null]", Json(wire.NextRequest()));
		Assert.True(Shown(list + "Loading"));
		Reply(RpcDispatch.RPC_CLIENT_GET_PVP_ALLLIST, L(D("u8", L(D("dark", 0L, "cash", 300L, "mine", 200L), 5L, 0L, "甲"),
			"u9", L(D("dark", 0L, "cash", 100L, "mine", 100L), 9L, 0L, "乙"))));
		Assert.False(Shown(list + "Loading"));
		Assert.Equal("乙", Text(list + "Main/Content/player2/Name"));
		Assert.False(Shown(list + "Main/Content/player3"));
		PlayerClick(list + "Main/Content/player2/FightBtn");
		Assert.Equal("[5,\"u9\"]", Json(wire.Next()));

		// The PvP start [id, attack, defence, battle id]: 30 s to look and deploy, then 180 s of fight.
		TcpRpc.OnRpcClient(Frame(L(4L, L("u9", Attack("s001", 2), Defense(Building("b1", "b1002", 20, 20)), "B77"))));
		Frames(30);
		FightLogic logic = FightCtrl.instance.fightLogic;
		Assert.IsType<PVPFightLogic>(logic);
		Assert.Equal("B77", logic.battleId);
		Assert.Equal(FightStage.preparing, logic.stage);
		Assert.Equal("[b][00FF00]0:29", Text(Panel + "header/time/time"));
		Assert.False(ReplayManager.IsStarted);
		Tap(-3f, -3f);
		Assert.Equal(FightStage.started, logic.stage);
		Assert.True(ReplayManager.IsStarted);
		Frames(35);
		Assert.Equal("[b][00FF00]2:59", Text(Panel + "header/time/time"));
	}

	// J22
	[Fact]
	public void TheArenaListsOpponentsCountsTheDaysFightsAndItsFightEndsInTheRankResult()
	{
		Game();
		City(new object[] { "h", "b1001", 1, 20, 20 });
		OwnSoldiers(1);
		const string arena = Stretch + "/ArenaPanel/";
		Dictionary<string, object> info = D("rank", 20L, "fight_cnt", 0L, "buy_cnt", 0L, "buy_price", 10L, "reward", 0L,
			"targets", L(D("uid", "u7", "name", "对手", "level", 7L, "rank", 15L)));

		// The city's arena building (it asked for the ranking at the city's start): the number one's name over it; a
		// click on it asks for the top ten and shows them.
		List<object> ranking = L(L(D("uid", "u1", "name", "冠军", "level", 30L, "rank", 1L), D("uid", "u7", "name", "对手", "level", 7L, "rank", 2L)));
		Reply(RpcDispatch.RPC_CLIENT_GET_ARENA_RANKING, ranking);
		Assert.Equal("冠军", Text("/3dUiRoot/3dUiPanel/arenabuilding/Name"));
		PlayerClick("/3dUiRoot/3dUiPanel/arenabuilding");
		Assert.Equal("[1031,[]]", Json(wire.NextRequest()));
		Reply(RpcDispatch.RPC_CLIENT_GET_ARENA_RANKING, ranking);
		Assert.False(Shown(Stretch + "/InfoPanel"));
		PlayerClick(Stretch + "/ArenaFirstTen/CloseBtn");
		Assert.True(Shown(Stretch + "/InfoPanel"));

		Frames(20);
		PlayerClick(UIMainInfo.PATH_MAIN_CTRL_BTN); // the HUD's side buttons slide out
		Frames(5);
		PlayerClick(UIMainInfo.PATH_MAIN_FIGHT_SQUARE_BTN);
		Assert.Equal("[1030,[]]", Json(wire.NextRequest()));
		Reply(RpcDispatch.RPC_CLIENT_GET_ARENA_MESSAGE, L(info));
		Assert.Equal("20", Text(arena + "MyInfo/Rank"));
		Assert.Equal("对手", Text(arena + "Targets/0/Name"));
		Assert.False(Shown(arena + "Targets/1"));
		// No fight left today: refused with a tip.
		PlayerClick(arena + "Targets/0/FightBtn");
		Assert.Equal("今日挑战次数已用完，可购买挑战次数！", Tip());
		info["fight_cnt"] = 3L;
		Reply(RpcDispatch.RPC_CLIENT_GET_ARENA_MESSAGE, L(info));
		Assert.Equal("3", Text(arena + "MyInfo/FightCnt"));
		PlayerClick(arena + "Targets/0/FightBtn");
		Assert.Equal("[8,\"u7\"]", Json(wire.Next()));

		// The arena start [id, attack, defence] closes the panel; the end [won, ranks, names, level] shows the result.
		TcpRpc.OnRpcClient(Frame(L(8L, L("u7", Attack("s001", 1), Defense(Building("b1", "b1002", 20, 20))))));
		Assert.IsType<ArenaFightLogic>(FightCtrl.instance.fightLogic);
		Frames(30);
		Assert.False(Shown(Stretch + "/ArenaPanel"));
		Assert.Equal(FightStage.preparing, FightCtrl.instance.fightLogic.stage);
		TcpRpc.OnRpcClient(Frame(L(9L, L(1L, 20L, 15L, "我", 15L, "对手", 7L))));
		Assert.True(Shown(Stretch + "/ArenaResult/win"));
		Assert.False(Shown(Stretch + "/ArenaResult/bubian"));
		Assert.Equal("我", Text(Stretch + "/ArenaResult/myname"));
		// The rank from 20 to 15; nothing destroyed.
		Assert.Equal("20 15 0%", Text(Stretch + "/ArenaResult/wintip/start") + " " + Text(Stretch + "/ArenaResult/wintip/end") + " " + Text(Stretch + "/ArenaResult/percent"));
		Assert.False(Shown(Stretch + "/ArenaResult/return"));
		Frames(50);
		PlayerClick(Stretch + "/ArenaResult/return");
		Frames(5);
		Assert.Null(FightCtrl.instance);
	}

	// J23
	[Fact]
	public void TheSpaceFortressNeedsALevelThreeBaseTakesTheArmyAsItsDefenceAndPlaysTheNextChapter()
	{
		Game();
		City(new object[] { "h", "b1001", 2, 20, 20 });
		OwnSoldiers(2);
		const string evp = Stretch + "/EvpUI/main/";

		// What the activities panel's fortress button does: refused below a level-3 base.
		EvpCtrl.IntoEvpWnd();
		Assert.Equal("指挥官主城等级未到[FF0000]三[-]级，不能进入太空堡垒！", AlertDialog.showValue.msg);
		Assert.Empty(wire.All());
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_BUILDING, L("h", D("bldtype", "b1001", "bldlvl", 3L, "bldcoor", L(20L, 20L))));
		EvpCtrl.IntoEvpWnd();
		Assert.Equal("[1053,[]]", Json(wire.NextRequest()));
		Assert.Equal("[1052,[]]", Json(wire.NextRequest()));
		// The player's base and army as the defence, positions scaled by ten.
		Dictionary<string, object> defence = (Dictionary<string, object>)EvpCtrl.defensedata;
		Assert.Equal("[{\"level\":3,\"type\":\"b1001\",\"pos\":[20,20],\"id\":\"h\"}]", Json(defence["buildingList"]));
		Assert.Equal(2, ((List<object>)defence["soldierList"]).Count);

		// Play before the progress came: refused; then chapter 2 of the stages is done, the third is played.
		EvpCtrl.EvpWndPlayBtnCallback(null);
		Assert.Equal("太空堡垒数据未刷新!", Tip());
		Reply(RpcDispatch.RPC_CLIENT_GET_EVP_INFO, L(D("now_chapter", 2L, "max_chapter", 5L, "reset_cnt", 0L, "buy_fix_cnt", 0L)));
		Reply(RpcDispatch.RPC_CLIENT_GET_EVP_RANKING, L(L(L(1L, 9L, "甲"), L(2L, 7L, "乙"))));
		Assert.Equal("[00FF00]2[-]/[FF0000]" + EvpBaseInfo.GetCount() + "[-]", Text(evp + "main/guan"));
		Assert.Equal("[b]3", Text(evp + "main/level"));
		Assert.Equal("乙", Text(evp + "table/item1/name"));
		Assert.True(Shown(evp + "reset"));
		PlayerClick(evp + "play");
		Assert.Equal("[14,3]", Json(wire.Next()));

		// Its start (D12 [stage, attack]): the wait panel; play brings the stage's waves from their deploy points onto
		// the player's own army, and they fight on their own. The end (D13 [score, soldiers]): the win panel.
		TcpRpc.OnRpcClient(Frame(L(12L, L(3L, Attack("s011", 7)))));
		Frames(30);
		Assert.Equal("3", Text(Stretch + "/EvpFightStart/level"));
		PlayerClick(Stretch + "/EvpFightStart/play");
		Frames(1);
		Assert.True(Shown(Stretch + "/EvpFighting/completed/precent"));
		Until(() => SoldierUtil.attackSoldierMap.Count > 0, 30);
		// The player defends here: select all takes its own soldiers (2 s after they show), and the fortress's menu
		// commands them.
		Frames(40);
		PlayerClick(Stretch + "/EvpFighting/selectall");
		Soldier own = new List<Soldier>(SoldierUtil.defenseSoldierMap.Values)[0];
		Assert.True(own.transform.Find("Selection").gameObject.activeSelf);
		Frames(10);
		PlayerClick(UIEvpArmyMenu.PATH_ATTACK);
		Assert.Equal(SoldierCommandState.Attack, own.commandState);
		Until(() => SoldierUtil.defenseSoldierMap.Count < 2, 30);
		TcpRpc.OnRpcClient(Frame(L(13L, L(90L, 2L))));
		Until(() => Shown(Stretch + "/EvpFightEndWin/nextbtn"), 5);
	}

	[Fact]
	public void TheFortressAsksItsEndOnceHalfItsBaseIsDestroyed()
	{
		Game();
		City(new object[] { "h", "b1001", 3, 20, 20 });
		OwnSoldiers(1);
		EvpCtrl.IntoEvpWnd();
		Reply(RpcDispatch.RPC_CLIENT_GET_EVP_INFO, L(D("now_chapter", 0L, "max_chapter", 0L, "reset_cnt", 0L, "buy_fix_cnt", 0L)));
		TcpRpc.OnRpcClient(Frame(L(12L, L(1L, Attack("s001", 5)))));
		Frames(30);
		PlayerClick(Stretch + "/EvpFightStart/play");
		Frames(1);
		wire.All();
		foreach (FightBuilding building in new List<FightBuilding>(FBManager.Instance().fightBuildingMap.Values))
			building.Hp = 0;
		Assert.Contains(wire.All(), m => Json(m) == "[7,\"\"]");
	}

	// J24
	[Fact]
	public void AChallengeIsBroadcastThenTakenFromItsChatLinkAndEndsWithoutLoot()
	{
		Game();
		City(new object[] { "h", "b1001", 1, 20, 20 });
		ClientStore.SetUserId("42");

		// The chat's challenge button: confirmed, the invitation goes out.
		PlayerClick(UIMainInfo.PATH_MAIN_CHAT_BTN);
		PlayerClick(UIChat.PATH_CHAT_FIGHT_BTN);
		Assert.Equal("发起约战，需要10军费进行宣传广播，请问是否执行！约战战斗，不会有资源损失！", AlertDialog.showValue.msg);
		PlayerClick(Top + "/AlertDialog/Main/Content/BtSure");
		Assert.Equal("[1061,\"\"]", Json(wire.NextRequest()));

		// A challenge's "attack" link: not one's own, and not without soldiers.
		PlayerClick(ChatLink(2, "42"));
		Assert.Equal("不能攻击自己!", Tip());
		PlayerClick(ChatLink(2, "7"));
		Assert.Equal("没有士兵,不能挑战约战!", Tip());
		OwnSoldiers(2);
		PlayerClick(ChatLink(2, "7"));
		Assert.Equal("[13,\"7\"]", Json(wire.Next()));

		// The challenge start [id, attack, defence, battle id]; the end [deploy map, win, user id] shows the result.
		TcpRpc.OnRpcClient(Frame(L(10L, L("7", Attack("s001", 2), Defense(Building("b1", "b1002", 20, 20)), "C1"))));
		Assert.IsType<ChallengeLogic>(FightCtrl.instance.fightLogic);
		Assert.Equal("C1", FightCtrl.instance.fightLogic.battleId);
		Frames(30);
		Tap(-3f, -3f);
		Assert.True(ReplayManager.IsStarted);
		using (ReplayServer server = new ReplayServer())
		{
			LoginedServerInfo.replayURL = server.Url;
			TcpRpc.OnRpcClient(Frame(L(11L, L(D("s001", 1L), 0L, 42L))));
			Assert.NotEmpty(UtilProtobuf.Deserialize<ReplayManager.ReplayClip>(server.Clip("C1")).Frames);
		}
		Assert.Equal(FightStage.end, FightCtrl.instance.fightLogic.stage);
		Assert.True(Shown(Stretch + "/BattleResult2/Lost"));
		Assert.False(Shown(Stretch + "/BattleResult2/Win"));
		Frames(100);
		Assert.Equal("0", Text(Stretch + "/BattleResult2/Detail/Crystal"));
		Assert.Equal("s001", GameObject.Find(Stretch + "/BattleResult2/xiaohao/SoldierList/0/Icon").GetComponent<UISprite>().spriteName);
	}

	// J25
	[Fact]
	public void AnExerciseFightsACopyOfTheOwnBaseWithTheOwnSoldiersAndSendsNothing()
	{
		Game();
		City(new object[] { "h", "b1001", 1, 20, 20 }, new object[] { "d", "b1003", 1, 30, 20 }, new object[] { "x", "b1008", 1, 10, 30 });
		// A tap on the defence lab selects it; its menu's exercise button.
		Player.Tap(Player.ScreenPoint(CityBuildingCtrl.Instance.GetBuildingByKey("x").gameObject));
		PlayerClick(Stretch + "/BuildingMenu/Container/btn23");
		Assert.Equal("没有士兵,不能进行演练!", Tip());
		Assert.Null(FightCtrl.instance);

		OwnSoldiers(3);
		PlayerClick(Stretch + "/BuildingMenu/Container/btn23");
		Assert.IsType<ExerciseLogic>(FightCtrl.instance.fightLogic);
		Frames(30);
		List<FightBuilding> copies = new List<FightBuilding>(FBManager.Instance().fightBuildingMap.Values);
		Assert.Equal(new[] { "b1001", "b1003", "b1008" }, copies.ConvertAll(b => b.BldType));
		Assert.Equal(new Int2(30, 20), copies[1].WorldCoor);
		Assert.Equal(3, SoldierUtil.defenseSoldierMap.Count);
		Assert.Equal("[b]3", Text(Panel + "soldierlist/soldier/scrollbar/slot0/num"));
		Assert.Empty(wire.All());

		// Deploying sends nothing (no sync in an exercise); the exit button goes straight home.
		Tap(-3f, -3f);
		Tap(-3f, -3f);
		Assert.Equal(2, SoldierUtil.attackSoldierMap.Count);
		Frames(40);
		Assert.Empty(wire.All());
		PlayerClick(Panel + "returnbutton");
		Frames(5);
		Assert.Null(FightCtrl.instance);
		Assert.Contains(wire.All(), m => Json(m) == "[2,[1001,null]]");
	}

	// J26
	[Fact]
	public void AFightRefusesTheRedZoneCallsReinforcementsMovesThemAndTheEndShowsTheResultThenHome()
	{
		Pve(Attack("s001", 2), Building("b1", "b1002", 20, 20));
		Assert.False(Shown(Panel + "soldierlist/yuanbingbutton"));

		// Inside the defended square: refused.
		Tap(25f, 25f);
		Assert.Equal(new List<string> { "[FF0000]只允许在红线区域外投放战斗单位[-]" }, Hints());
		Assert.Empty(SoldierUtil.attackSoldierMap);

		// One free call left: the call asks the server, whose soldiers are then offered instead of the button.
		Reply(RpcDispatch.RPC_CLIENT_HELP_SOLDIERS, L(L(), 30L, 1L, 2L));
		Assert.Equal("1", Text(Panel + "soldierlist/leftyuanbing/time"));
		PlayerClick(Panel + "soldierlist/yuanbingbutton");
		Assert.Equal("[11,\"\"]", Json(wire.Next()));
		Reply(RpcDispatch.RPC_CLIENT_HELP_SOLDIERS, L(L(D("id", "h0", "type", "s003", "hp", 80L, "level", 2L)), 30L, 0L, 1L));
		Assert.False(Shown(Panel + "soldierlist/yuanbingbutton"));
		Assert.Equal("[b]1", Text(Panel + "soldierlist/supportsoldier/slot0/num"));
		PlayerClick(Panel + "soldierlist/supportsoldier/slot0");
		Tap(-3f, -3f);
		Soldier help = new List<Soldier>(SoldierUtil.attackSoldierMap.Values)[0];
		Assert.True(help.isHelpSoldier);
		Assert.Equal("s003", help.Type);
		Assert.Equal(0, FightCtrl.instance.fightLogic.deployManager.roundDeployedPopulation);
		Assert.Equal("[6,[[1,\"h0\"]]]", Json(wire.Next()));

		// Selected, it is sent to a point of the map (off the map: refused) and holds there.
		PlayerClick(Panel + "soldierlist/selectall");
		Tap(-60f, -60f);
		Assert.Contains("[FF0000]士兵不能移动到该位置![-]", Hints());
		Tap(-10f, 10f);
		Until(() => help.moveHandler.moveStatus == MoveStatus.STOPPED, 20);
		Assert.Equal(OrderType.MoveTo, help.OrderType);
		Assert.True((help.GetV2Pos() - new Vector2(-10f, 10f)).magnitude < 1f);

		// No free call left: the price is asked first, then the purchase goes out.
		Reply(RpcDispatch.RPC_CLIENT_HELP_SOLDIERS, L(L(), 30L, 0L, 1L));
		Assert.Equal("30", Text(Panel + "soldierlist/qingqiujunfei"));
		PlayerClick(Panel + "soldierlist/yuanbingbutton");
		Assert.Equal("30", Text(Top + "/SupportSoldierTip(Clone)/ask/junfei"));
		PlayerClick(Top + "/SupportSoldierTip(Clone)/yes");
		Assert.Equal("[12,\"\"]", Json(wire.Next()));

		// The server's end: [deploy map, star, lose point, win, fight time]; the result's return goes home.
		TcpRpc.OnRpcClient(Frame(L(7L, L(D("s003", 1L), 1L, 0L, 1L, 62L))));
		Assert.Equal(FightStage.end, FightCtrl.instance.fightLogic.stage);
		Assert.True(Shown(Stretch + "/BattleResult2/Win"));
		Assert.False(Shown(Stretch + "/BattleResult2/Lost"));
		Frames(100);
		Assert.False(Shown(Stretch + "/FightCommonUI"));
		Assert.Equal("s003", GameObject.Find(Stretch + "/BattleResult2/xiaohao/SoldierList/0/Icon").GetComponent<UISprite>().spriteName);
		Assert.Equal("1", Text(Stretch + "/BattleResult2/xiaohao/SoldierList/0/Count"));
		PlayerClick(Stretch + "/BattleResult2/BackBtTrigger");
		Frames(5);
		Assert.Null(FightCtrl.instance);
		Assert.Empty(SoldierUtil.soldierMap);
		// Back in the city: its modules come up again and ask for their data (the missions first).
		Assert.Contains(wire.All(), m => Json(m) == "[2,[2005,null]]");
	}

	// J27
	[Fact]
	public void APvpFightIsRecordedUploadedAtItsEndAndPlaysBackFromTheChatLink()
	{
		Game();
		City(new object[] { "h", "b1001", 1, 20, 20 });
		using (ReplayServer server = new ReplayServer())
		{
			LoginedServerInfo.replayURL = server.Url;
			Login.tokenKey = "tk";
			TcpRpc.OnRpcClient(Frame(L(4L, L("u9", Attack("s001", 3), Defense(Building("b1", "b1002", 20, 20), Building("b2", "b1003", 30, 8)), "B77"))));
			Frames(30);
			FightBuilding target = FBManager.Instance().GetFightBuildingById("b1");
			for (int i = 0; i < 3; i++)
				Tap(-3f, -3f);
			PlayerClick(Panel + "soldierlist/selectall");
			Tap(21.5f, 21.5f);
			Until(() => !target, 60);
			float fightTime = Time.realtimeSinceStartup;

			// The PvP end [deploy map, win type, extra gold, destroyer, update, result, loot]: the clip is uploaded.
			TcpRpc.OnRpcClient(Frame(L(6L, L(D("s001", 3L), 1L, 0L, 0L, 0L, 1L, 0L))));
			Assert.False(ReplayManager.IsStarted);
			ReplayManager.ReplayClip clip = UtilProtobuf.Deserialize<ReplayManager.ReplayClip>(server.Clip("B77"));
			Assert.Equal(new[] { "b1002", "b1003" }, clip.InitialState.ConvertAll(b => b.Type));
			Assert.Equal(new[] { 21.5f, 0.2f, 21.5f }, clip.InitialState[0].Pos);
			List<ReplayManager.SoldierState> firsts = clip.Frames.FindAll(f => f.Soldier != null && f.Soldier.Type != null).ConvertAll(f => f.Soldier);
			Assert.Equal(3, firsts.Count);
			Assert.All(firsts, s => Assert.Equal("s001", s.Type));
			ReplayManager.Frame fall = clip.Frames.Find(f => f.StateChangedBuilding != null);
			Assert.Equal((byte)ReplayState.Dead, fall.StateChangedBuilding.State);
			Assert.Equal(clip.InitialState[0].Id, fall.StateChangedBuilding.Id);
			Assert.Contains(clip.Frames, f => f.Soldier != null && f.Soldier.State == (byte)ReplayState.Attacking && f.Soldier.Target == clip.InitialState[0].Id);

			// Home, then the chat's replay link: downloaded and played, the base falls again and the finish shows.
			Frames(100);
			PlayerClick(Stretch + "/BattleResult2/BackBtTrigger");
			Frames(5);
			PlayerClick(ChatLink(3, "B77", "甲 vs 乙"));
			Assert.True(Shown(Top + "/ReplayPanel/Loading"));
			// The download runs on its own thread, so the frames wait for it in real time too.
			for (int i = 0; i < 200 && Shown(Top + "/ReplayPanel/Loading"); i++)
			{
				Engine.Step();
				System.Threading.Thread.Sleep(10);
			}
			Assert.False(Shown(Top + "/ReplayPanel/Loading"));
			Assert.Equal(2, Count(typeof(ReplayBuilding)));
			Until(() => Count(typeof(ReplaySoldier)) == 3, 10);
			Until(() => Count(typeof(ReplayBuilding)) == 1, clip.Length + 5);
			Until(() => Shown(Top + "/ReplayPanel/Finish"), 10);
		}
	}

	// J28
	[Fact]
	public void TheStarMapCentresOnTheBaseAsksForTheAreaInViewAndAttacksAPlayerOnIt()
	{
		Game();
		City(new object[] { "h", "b1001", 1, 20, 20 });
		OwnSoldiers(1);
		ClientStore.SetUserId("42");
		const string map = Stretch + "/StarSystem/Map/";

		// Not yet allowed (flag 0): a dialog, no map.
		PlayerClick(UIMainInfo.PATH_MAIN_STARSYS_BTN);
		Assert.Equal("[9,\"\"]", Json(wire.Next()));
		Reply(RpcDispatch.RPC_CLIENT_WB_UNIVERSE_INFO, L(0L, 0L, 0L));
		Assert.Equal("等级不足", AlertDialog.showValue.msg);
		Assert.False(Shown(Stretch + "/StarSystem"));

		// The base at (100, 200): the map centres there and asks for the screen-sized area around it.
		PlayerClick(UIMainInfo.PATH_MAIN_STARSYS_BTN);
		wire.Next();
		Reply(RpcDispatch.RPC_CLIENT_WB_UNIVERSE_INFO, L(1L, 100L, 200L));
		Assert.False(Shown(Stretch + "/StarSystem/Citys"));
		Assert.Equal(new Vector3(24000f, 23000f, 0f), GameObject.Find(map + "Seacher").transform.localPosition);
		Assert.Equal("[10,[43,168,156,232]]", Json(wire.Next()));
		Reply(RpcDispatch.RPC_CLIENT_WB_UNIVERSE_MAP_INFO, L(L(), L(L(42L, "我", 100L, 200L), L(7L, "邻居", 110L, 205L))));
		List<StarSystemItem> items = new List<StarSystemItem>(GameObject.Find(map + "Seacher").GetComponentsInChildren<StarSystemItem>());
		Assert.Equal(new[] { "我", "邻居" }, items.ConvertAll(i => i.transform.Find("Name").GetComponent<UILabel>().text));
		Assert.Equal(new Vector3(1100f, 2050f, 0f), items[1].transform.localPosition);

		// One's own base can't be attacked; the neighbour's can. (The items share one name, which no path tells apart:
		// the click goes to each as the host's click delivers it, UICamera.Notify.)
		UICamera.Notify(items[0].gameObject, "OnClick", null);
		Assert.False(Shown(Stretch + "/StarSystem/StarUserInfo/Type/AttackBt"));
		UICamera.Notify(items[1].gameObject, "OnClick", null);
		PlayerClick(Stretch + "/StarSystem/StarUserInfo/Type/AttackBt");
		Assert.Equal("[5,\"7\"]", Json(wire.Next()));
		Assert.False(Shown(Stretch + "/StarSystem"));
	}

	// J29
	[Fact]
	public void AVisitAsksOnceShowsACopyOfTheOtherCityAndGoesHome()
	{
		Game();
		City(new object[] { "h", "b1001", 1, 20, 20 });
		const string visit = Stretch + "/VisitPanel/";

		// The chat's visit link; a second click while the answer is awaited sends nothing.
		string link = ChatLink(1, "u5");
		PlayerClick(link);
		PlayerClick(link);
		Assert.Equal("[1046,[\"u5\"]]", Json(wire.NextRequest()));
		Assert.Empty(wire.All());
		Reply(RpcDispatch.RPC_CLIENT_VISIT_HOME, L(D("name", "邻居", "vip_level", 3L,
			"buildingList", L(Building("v1", "b1001", 10, 10), Building("v2", "b1003", 20, 10)),
			"soldierList", L(D("id", "s1", "type", "s001", "hp", 40L, "state", 1L, "level", 2L, "pos", L(125L, 40L))))));
		Frames(10);
		Assert.Equal("邻居", Text(visit + "UserInfo/NickName"));
		Assert.Equal("VIP:3", Text(visit + "UserInfo/VIP"));
		Assert.Equal("1,000", Text(visit + "UserRes/Mineral/Num"));
		BuildingBase[] copies = VisitCtrl.Instance.GetComponentsInChildren<BuildingBase>();
		Assert.Equal(new[] { "v1", "v2" }, Array.ConvertAll(copies, b => b.Uid));
		Assert.Same(copies[1], VisitCtrl.Instance.GetBuildingByCoor(new Int2(21, 11)));
		Soldier guest = new List<Soldier>(SoldierUtil.soldierMap.Values).Find(x => x.ServerId == "s1");
		Assert.Equal(40, guest.Hp);
		Assert.Null(CityBuildingCtrl.Instance);

		PlayerClick(visit + "CreateBtn");
		Frames(25);
		Assert.Null(VisitCtrl.Instance);
		Assert.Contains(wire.All(), m => Json(m) == "[2,[1001,null]]");
	}

	// J26 played through: deploy, command, sync, stars, end request
	[Fact]
	public void SoldiersPathRoundABuildingToDestroyTheirTargetAndThreeStarsSendTheEnd()
	{
		Pve(Attack("s001", 10), Building("b1", "b1001", 20, 20), Building("b2", "b1003", 8, 8));
		FightBuilding target = FBManager.Instance().GetFightBuildingById("b1");
		FightBuilding blocker = FBManager.Instance().GetFightBuildingById("b2");
		Assert.Equal("[b]10", Text(Panel + "soldierlist/soldier/scrollbar/slot0/num"));

		// Ten taps on the ground deploy the selected marines; the first deploy is sent at once, the rest batched.
		for (int i = 0; i < 10; i++)
			Tap(-3f, -3f);
		Assert.Equal(10, SoldierUtil.attackSoldierMap.Count);
		Assert.Equal("[b]0", Text(Panel + "soldierlist/soldier/scrollbar/slot0/num"));
		Assert.Equal("[6,[[1,\"a0\"]]]", Json(wire.Next()));
		Frames(40);
		Assert.Equal("[6,[[1,\"a1\"],[1,\"a2\"],[1,\"a3\"],[1,\"a4\"],[1,\"a5\"],[1,\"a6\"],[1,\"a7\"],[1,\"a8\"],[1,\"a9\"]]]", Json(wire.Next()));

		// All selected, a tap on the main base: each path goes round the supply depot's inside cell (9,9).
		PlayerClick(Panel + "soldierlist/selectall");
		Tap(21.5f, 21.5f);
		Frames(2);
		foreach (Soldier soldier in SoldierUtil.attackSoldierMap.Values)
		{
			Assert.Equal(OrderType.MoveToAttackBuild, soldier.OrderType);
			List<Vector2> path = PathOf(soldier);
			Assert.DoesNotContain(path, p => Mathf.FloorToInt(p.x) == 9 && Mathf.FloorToInt(p.y) == 9);
			Assert.Equal(new Vector2(20.5f, 20.5f), path[path.Count - 1]);
		}
		Until(() => !target, 60);
		// 4 of 7 points: 57 %, one star; the surrender button is the exit again.
		Assert.Equal("57%", Text(Panel + "completed/precent"));
		Assert.True(Shown(Panel + "completed/star1"));
		Assert.False(Shown(Panel + "completed/star2"));
		Assert.Equal("退出战斗", Text(Panel + "returnbutton/text"));
		Assert.Empty(wire.All().FindAll(m => (long)m[0] == TcpRpc.RPC_TYPE_SERVER_END_FIGHT));

		// Auto AI: the soldiers take the depot too; at 100 % (three stars) the last damage is synced and the end asked.
		PlayerClick(Panel + "soldierlist/autoai");
		Until(() => !blocker, 40);
		Assert.True(Shown(Panel + "completed/star3"));
		List<List<object>> sent = wire.All();
		Assert.Equal("[7,\"\"]", Json(sent[sent.Count - 1]));
		int subHp = 0;
		foreach (List<object> m in sent)
			if ((long)m[0] == TcpRpc.RPC_TYPE_SERVER_FIGHT_EVENT)
				foreach (List<object> e in (List<object>)m[1])
					subHp += e[1].Equals("b2") ? (int)(long)e[2] : 0;
		Assert.Equal(500, subHp);
		Assert.Empty(Engine.LoggedExceptions);
	}

	#region rules

	[Fact]
	public void SoldiersTowersAndDefendersFindEachOtherInRangeAndFightOnTheirOwn()
	{
		// A defender at (2, 2) and a tower of range 6 at (6, 6) before the main base; four marines under the auto AI.
		Game();
		Dictionary<string, object> defence = Defense(Building("b1", "b1016", 6, 6), Building("b2", "b1001", 30, 30));
		defence["soldierList"] = L(D("id", "d1", "type", "s001", "hp", 45L, "level", 1L, "pos", L(20L, 20L)));
		TcpRpc.OnRpcClient(Frame(L(3L, L(8L, Attack("s001", 4), defence))));
		Frames(12);
		FightBuilding tower = FBManager.Instance().GetFightBuildingById("b1");
		Soldier defender = new List<Soldier>(SoldierUtil.defenseSoldierMap.Values)[0];
		for (int i = 0; i < 4; i++)
			Tap(-3f, -3f);
		PlayerClick(Panel + "soldierlist/autoai");

		// The defender and the marines sense each other and fight until the defender falls; the marines go on to the
		// tower, which shoots at them as they come into its range while they attack it.
		Until(() => defender.inAttackRangeMap.Count > 0, 5);
		Until(() => defender.Hp <= 0, 10);
		Until(() => tower.Target != null, 10);
		Until(() => tower.Hp < 600 && tower.Target != null && tower.Target.Hp < 45, 10);
		Assert.Empty(Engine.LoggedExceptions);
	}
	[Fact]
	public void StarsComeAtHalfThreeQuartersAndAllOfTheBaseAndThreeStarsAskTheEnd()
	{
		Pve(Attack("s001", 1), Building("b1", "b1001", 0, 0), Building("b2", "b1001", 10, 0), Building("b3", "b1001", 20, 0), Building("b4", "b1001", 30, 0));
		MethodInfo calStar = typeof(FightLogic).GetMethod("CalStar", BindingFlags.NonPublic | BindingFlags.Instance);
		int[] percents = { 0, 49, 50, 74, 75, 99, 100 };
		Assert.Equal(new[] { 0, 0, 1, 1, 2, 2, 3 }, Array.ConvertAll(percents, p => (int)calStar.Invoke(FightCtrl.instance.fightLogic, new object[] { p })));

		// Four equal bases: each falling adds a quarter; the shown stars follow.
		string[] shown = new string[4];
		for (int i = 0; i < 4; i++)
		{
			FBManager.Instance().GetFightBuildingById("b" + (i + 1)).Hp = 0;
			shown[i] = Text(Panel + "completed/precent") + " " + (Shown(Panel + "completed/star1") ? 1 : 0) +
				(Shown(Panel + "completed/star2") ? 1 : 0) + (Shown(Panel + "completed/star3") ? 1 : 0);
		}
		Assert.Equal(new[] { "25% 000", "50% 100", "75% 110", "100% 111" }, shown);
		Assert.Equal("[6,[[3,\"b1\",1500],[3,\"b2\",1500],[3,\"b3\",1500],[3,\"b4\",1500]]]", Json(wire.Next()));
		Assert.Equal("[7,\"\"]", Json(wire.Next()));
	}

	[Fact]
	public void FightEventsGoInBatchesAtMostOnceASecondAndTheEndIsAskedOnceAfterTheLastFlush()
	{
		Pve(Attack("s001", 3), Building("b1", "b1002", 20, 20));
		Tap(-3f, -3f);
		Assert.Equal("[6,[[1,\"a0\"]]]", Json(wire.Next()));
		Tap(-3f, -3f);
		FBManager.Instance().GetFightBuildingById("b1").Hp -= 120;
		Frames(20);
		Assert.Empty(wire.All());
		Frames(15);
		Assert.Equal("[6,[[1,\"a1\"],[3,\"b1\",120]]]", Json(wire.Next()));

		// Soldier hp goes as the new value; the last soldier dead with none left to deploy ends the fight.
		Tap(-3f, -3f);
		List<Soldier> soldiers = new List<Soldier>(SoldierUtil.attackSoldierMap.Values);
		soldiers[0].Hp = 20;
		foreach (Soldier soldier in soldiers)
			soldier.Hp = 0;
		Assert.Equal("[6,[[1,\"a2\"],[2,\"a0\",20],[2,\"a0\",0],[2,\"a1\",0],[2,\"a2\",0]]]", Json(wire.Next()));
		Assert.Equal("[7,\"\"]", Json(wire.Next()));
		PlayerClick(Panel + "returnbutton");
		Frames(40);
		Assert.Empty(wire.All());
	}
	[Fact]
	public void PlunderIsTheResourceShareOfTheTrackedBuildingsHpDestroyedAndShowsInTwentiethSteps()
	{
		RobManager cash = new RobManager(0, new List<string> { "b1001", "b1004" });
		cash.AddHp(1500, "b1001");
		cash.AddHp(1000, "b1004");
		cash.AddHp(500, "b1002");
		cash.InitResource(1000);
		cash.SubHp(250, "b1001");
		cash.SubHp(400, "b1002");
		Assert.Equal(100, cash.GetRobAmount());
		Assert.True(cash.IsShow());
		cash.Show();
		cash.SubHp(100, "b1004");
		Assert.Equal(140, cash.GetRobAmount());
		Assert.False(cash.IsShow());
		cash.SubHp(2150, "b1001");
		Assert.Equal(1000, cash.GetRobAmount());
		Assert.True(cash.IsShow());

		// A rich base: 200 000 crystal over 20 000 hp, 18 000 of it destroyed.
		RobManager rich = new RobManager(200000, new List<string> { "b1001" });
		rich.AddHp(20000, "b1001");
		rich.SubHp(18000, "b1001");
		Assert.Equal(180000, rich.GetRobAmount());
	}

	[Fact]
	public void EndMessagesListTheDeployMapAtLevelOneAreDroppedOutsideAFightAndTheExitMessageLeaves()
	{
		Game();
		TcpRpc.OnRpcClient(Frame(L(7L, L(D("s001", 1L), 1L, 0L, 1L, 10L))));
		TcpRpc.OnRpcClient(Frame(L(5L, null)));
		Assert.Null(BattleResult2.battleResultTr);

		TcpRpc.OnRpcClient(Frame(L(3L, L(8L, Attack("s001", 4), Defense(Building("b1", "b1002", 20, 20))))));
		Frames(15);
		TcpRpc.OnRpcClient(Frame(L(7L, L(D("s001", 3L, "s002", 1L), 0L, 5L, 0L, 30L))));
		Assert.True(Shown(Stretch + "/BattleResult2/Lost"));
		Assert.False(Shown(Stretch + "/BattleResult2/Win"));
		Frames(100);
		string rows = Stretch + "/BattleResult2/xiaohao/SoldierList/";
		Assert.Equal(new[] { "s001", "3", "1★" }, new[] { GameObject.Find(rows + "0/Icon").GetComponent<UISprite>().spriteName, Text(rows + "0/Count"), Text(rows + "0/Level") });
		Assert.Equal(new[] { "s002", "1", "1★" }, new[] { GameObject.Find(rows + "1/Icon").GetComponent<UISprite>().spriteName, Text(rows + "1/Count"), Text(rows + "1/Level") });
		Assert.Equal("3", Text(rows + "2/bg2"));
		Assert.False(Shown(rows + "2/Count"));
		Assert.Equal("9", Text(rows + "8/bg2"));

		// The server's exit ends the fight scene.
		TcpRpc.OnRpcClient(Frame(L(5L, null)));
		Frames(5);
		Assert.Null(FightCtrl.instance);
		Assert.Empty(SoldierUtil.soldierMap);
		Assert.Empty(FBManager.Instance().fightBuildingMap);
	}

	[Fact]
	public void AReplayClipKeepsItsFramesThroughTheJsonFormAndTheProtobufUpload()
	{
		ReplayManager.ReplayClip clip = new ReplayManager.ReplayClip
		{
			InitialState = new List<ReplayManager.BuildInitState> { new ReplayManager.BuildInitState { Id = 1, Type = "b1001", Pos = new[] { 12f, 0.25f, 10f }, Level = 2 } },
			InitialSoldierState = new List<ReplayManager.SoldierState> { new ReplayManager.SoldierState { Id = 2, Pos = new[] { 5f, 6.5f }, State = 0, Type = "s001", Hp = 45, MaxHp = 45, Side = 1, Level = 1 } },
			Frames = new List<ReplayManager.Frame>
			{
				new ReplayManager.Frame { DeltaToNextFrame = 0.5f, NextFrame = 2, Soldier = new ReplayManager.SoldierState { Id = 3, Pos = new[] { -3f, -2.5f }, State = 1, Type = "s003", Hp = 80, MaxHp = 80, Side = 2, Level = 2 } },
				new ReplayManager.Frame { DeltaToNextFrame = 1.25f, FramTime = 0.5f, StateChangedBuilding = new ReplayManager.BuildState { Id = 1, State = 2, Target = 3 } },
				new ReplayManager.Frame { FramTime = 1.75f, Soldier = new ReplayManager.SoldierState { Id = 3, State = 2, Target = 1 } },
			},
			Length = 1.75f,
		};
		string json = Json(ReplayManager.ReplayClipToJson(clip));
		Assert.Equal("[[[1,\"b1001\",[12,0.25,10],2]],[[0.5,0,2,-1,[3,[-3,-2.5],1,-1,\"s003\",80,80,2,2]],[1.25,0.5,0,[1,2,3],-1]," +
			"[0,1.75,0,-1,[3,null,2,1]]],1.75,[[2,[5,6.5],0,-1,\"s001\",45,45,1,1]]]", json);

		ReplayManager.ReplayClip fromJson = ReplayManager.JsonToClip((List<object>)MiniJSON.Json.Deserialize(json));
		ReplayManager.ReplayClip fromBytes = UtilProtobuf.Deserialize<ReplayManager.ReplayClip>(UtilProtobuf.Serialize(clip));
		foreach (ReplayManager.ReplayClip back in new[] { fromJson, fromBytes })
		{
			Assert.Equal(json, Json(ReplayManager.ReplayClipToJson(back)));
			ReplayManager.SoldierState update = back.Frames[2].Soldier;
			Assert.Null(update.Pos);
			Assert.Null(update.Type);
			Assert.Null(update.Hp);
			Assert.Null(back.Frames[0].StateChangedBuilding);
			Assert.Null(back.Frames[0].Soldier.Target);
		}
	}

	[Fact]
	public void TheStarMapAsksForTheScreenAroundTheBaseKeptInsideTheMapAndKeepsOneItemAPlayer()
	{
		Game();
		string[] asked = new string[3];
		long[][] bases = { new[] { 0L, 0L }, new[] { 5000L, 5000L }, new[] { 2500L, 10L } };
		for (int i = 0; i < 3; i++)
		{
			Reply(RpcDispatch.RPC_CLIENT_WB_UNIVERSE_INFO, L(1L, bases[i][0], bases[i][1]));
			asked[i] = Json(wire.Next());
		}
		Assert.Equal(new[] { "[10,[0,0,113,64]]", "[10,[4886,4936,5000,5000]]", "[10,[2443,0,2556,64]]" }, asked);

		// A player seen again moves; an empty answer leaves the map as it is.
		Reply(RpcDispatch.RPC_CLIENT_WB_UNIVERSE_MAP_INFO, L(L(), L(L(7L, "邻居", 10L, 10L), L(8L, "远方", 20L, 20L))));
		Reply(RpcDispatch.RPC_CLIENT_WB_UNIVERSE_MAP_INFO, L(L(), L(L(7L, "邻居", 11L, 12L))));
		Reply(RpcDispatch.RPC_CLIENT_WB_UNIVERSE_MAP_INFO, L(L(), L()));
		Frames(1);
		StarSystemItem[] items = GameObject.Find(Stretch + "/StarSystem/Map/Seacher").GetComponentsInChildren<StarSystemItem>();
		Assert.Equal(new[] { new Vector3(200f, 200f, 0f), new Vector3(110f, 120f, 0f) }, Array.ConvertAll(items, t => t.transform.localPosition));
	}

	[Fact]
	public void TheFightsPathGoesRoundABuildingsInsideEndsAtItsEdgeAndGoesStraightOnceItFalls()
	{
		Pve(Attack("s001", 1), Building("b1", "b1001", 10, 8));
		SimplePathFinder finder = SimplePathFinder.Instance();
		Func<List<Vector2>, bool> entersInside = path => path.Exists(p => p.x >= 11f && p.x < 13f && p.y >= 9f && p.y < 11f);

		List<Vector2> round = finder.FindPath(new Vector2(-3.5f, 9.5f), new Vector2(25.5f, 9.5f));
		Assert.False(entersInside(round));
		Assert.Equal(new Vector2(25.5f, 9.5f), round[round.Count - 1]);
		for (int i = 1; i < round.Count - 1; i++)
			Assert.True(Mathf.Abs(round[i].x - round[i - 1].x) <= 1f && Mathf.Abs(round[i].y - round[i - 1].y) <= 1f);
		// Into the building: to its edge cell nearest the start; out of it: first to an edge cell.
		List<Vector2> into = finder.FindPath(new Vector2(-3.5f, 9.5f), new Vector2(12f, 10f));
		Assert.Equal(new Vector2(10.5f, 9.5f), into[into.Count - 1]);
		Assert.False(entersInside(into));
		List<Vector2> outOf = finder.FindPath(new Vector2(11.5f, 9.5f), new Vector2(-3.5f, 9.5f));
		Assert.Equal(new Vector2(10.5f, 9.5f), outOf[0]);

		FBManager.Instance().GetFightBuildingById("b1").Hp = 0;
		List<Vector2> straight = finder.FindPath(new Vector2(-3.5f, 9.5f), new Vector2(25.5f, 9.5f));
		Assert.True(entersInside(straight));
		Assert.Equal(29, straight.Count);
	}

	#endregion
}
