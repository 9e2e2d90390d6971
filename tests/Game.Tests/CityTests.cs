/*
 * Runs the city end to end. City loads the scene, adds the resident modules, runs
 * Main.InitSceneMain, answers the 1001 request with a user dictionary built by User, then replays
 * one 1003 reply per building built by Bld. Player input goes through helpers: At, Tap, Drag and
 * Select turn ground coordinates into screen points through the main camera, while Menu and
 * PlayerClick click UI paths. Outgoing web-proxy requests are read back with Sent, which steps the
 * engine and filters the Wire's messages. Static state is reset both in the constructor and in
 * Dispose, so each test starts and ends with those statics cleared; the later facts check the
 * rules the job tests rest on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The city and its economy (jobs J9-J18): the host's scene, the city as Main.InitSceneMain brings it up with the
/// shipped views, the buildings the server's 1003 replies create, and the player's taps, drags and clicks on them.
/// </summary>
public class CityTests : GameTest, IDisposable
{
	/// <summary>
	/// Root of every UI path the tests click or read; panels, tips and menus are all found by name
	/// beneath it.
	/// </summary>
	const string Stretch = UIHierarchy.PATH_STRETCH_PANEL;
	/// <summary>
	/// Set by City after the modules are added and before Main.InitSceneMain runs, so it catches
	/// the 1001 request; it stays null in a test that never calls City, which Dispose allows for.
	/// </summary>
	Wire wire;

	public CityTests()
	{
		// Clearing here as well as in Dispose keeps a test from depending on statics left set by
		// whatever ran before it.
		ResetStatics();
	}

	public void Dispose()
	{
		// Only closed when City has created it.
		if (wire != null)
			wire.Dispose();
		// The implicit bool check skips Clear when there is no live UserData instance.
		if (UserData.Instance)
			UserData.Instance.Clear(true);
		ResetStatics();
	}

	/// <summary>The static state the city's jobs keep beside the objects Engine.Reset destroys.</summary>
	static void ResetStatics()
	{
		// A guide started by a test stays as BaseMissionGuide.Instance until its steps end;
		// stopping it here keeps it out of the next test.
		if (BaseMissionGuide.Instance != null)
			BaseMissionGuide.Instance.Stop();
		AlertDialog.Clear();
		BuildingShop.Clear();
		TrainArmyCtrl.Clear();
		TroopReview.Clear();
		SoldierInfoCtrl.Clear();
		CompletedImmediately.Clear();
		MainInfo.Clear();
		MassPointCtrl.Clear();
		// SoldierUtil is re-initialised rather than cleared, so its SoldierParent and soldier
		// state start fresh.
		SoldierUtil.Init();
		BuildingFarmer.DelAllFarmer();
		UIEventManager.ClearAll();
		// FinishNowCostsAGoldPerStartedMinuteAndIsFreeWithinTheVipTime sets this to 1; putting it
		// back to 0 keeps later finish-now prices from being free.
		VipCtrl.vipLevel = 0;
		Loading.stop = null;
	}

	#region the city, the server, the player
	/// <summary>
	/// The city as the game enters it: the host's scene, the resident modules and the ground as Main's start adds
	/// them, then Main.InitSceneMain; the server's user data (1001) and one 1003 per building.
	/// </summary>
	void City(Dictionary<string, object> user, params object[] buildings)
	{
		LoadScene();
		// The same eight modules each time, each added under its own class name as the object
		// name.
		foreach (Type module in new[] { typeof(AssetManager), typeof(TimeManager), typeof(UIManager), typeof(AudioManager), typeof(EffectManager),
			typeof(Loading), typeof(ResourceTopupEffect), typeof(StaticShowLoading) })
			Main.AddModule(module, module.Name);
		// Steps the engine so the added modules run a few frames before Main.InitSceneMain uses
		// them.
		Frames(3);
		wire = new Wire();
		Main.InitSceneMain();
		// The first request must be 1001 with a null body; NextRequest takes it off the wire
		// before the others are drained.
		Assert.Equal(new List<object> { 1001L, null }, wire.NextRequest());
		// The city's other requests at its start (missions, events, stages, help) go unanswered here.
		Sent();
		// building_amount follows the number of Bld arguments, so it matches the 1003 replies that
		// follow: passing two buildings gives 2L.
		user["building_amount"] = (long)buildings.Length;
		// The user dictionary is the only element of the reply's argument list.
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_USERDATA, new List<object> { user });
		// Each building is already a [uid, data] list, so it is passed as the reply's arguments
		// unchanged.
		foreach (List<object> building in buildings)
			Reply(RpcDispatch.RPC_CLIENT_UPDATE_BUILDING, building);
	}

	/// <summary>A 1003 reply: [uid, {bldtype, bldlvl, bldcoor, extra keys...}].</summary>
	static List<object> Bld(string uid, string type, int level, int x, int y, params object[] extra)
	{
		// The extra arguments become key/value pairs first, so an extra named bldtype, bldlvl or
		// bldcoor is overwritten by the fixed values below.
		Dictionary<string, object> data = D(extra);
		data["bldtype"] = type;
		data["bldlvl"] = (long)level;
		// The coordinate is the [x, y] list L builds, the same form the 1002 move request and
		// reply use.
		data["bldcoor"] = L(x, y);
		return new List<object> { uid, data };
	}

	/// <summary>
	/// The user reply's resource keys: in UserDataRepliesSetOnlyTheKeysTheyCarry, cash 20 reads
	/// back as GetMineral and mine 30 as GetGas.
	/// </summary>
	static Dictionary<string, object> User(int gold, int cash, int mine, params object[] extra)
	{
		Dictionary<string, object> user = D(extra);
		user["gold"] = (long)gold;
		user["cash"] = (long)cash;
		user["mine"] = (long)mine;
		return user;
	}

	static BuildingBase B(string uid)
	{
		// Null when no building has that uid, as for a type with no data row.
		return CityBuildingCtrl.Instance.GetBuildingByKey(uid);
	}

	/// <summary>The web-proxy requests sent since the last call, as [id, data].</summary>
	List<List<object>> Sent()
	{
		// Step runs the frame, and the short sleep gives requests that frame queued time to reach
		// the wire before All reads them.
		Engine.Step();
		System.Threading.Thread.Sleep(10);
		// Only RPC_TYPE_WEB_PROXY messages are kept; each payload is [request id, data], for
		// example L(1002, L("g", 30, 10)).
		return wire.All().Where(m => (long)m[0] == TcpRpc.RPC_TYPE_WEB_PROXY).Select(m => (List<object>)m[1]).ToList();
	}

	const string Sure = UIAlertDialog.PATH_ALERT_SURE_BUTTON;

	static string Dialog()
	{
		// Reads the message AlertDialog last showed, so a check must follow the action that opens
		// the dialog it expects.
		return AlertDialog.showValue.msg;
	}

	static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	/// <summary>A building menu button (BuildingMenu's click table by the button's path).</summary>
	static void Menu(string button)
	{
		// Button names such as btn01 (info), btn03 (cancel), btn04 (finish now) and btn05 (train)
		// follow what the tests do after clicking them.
		PlayerClick(Stretch + "/BuildingMenu/Container/" + button);
	}

	/// <summary>The screen point of a point of the ground, through the main camera.</summary>
	static Vector2 At(float x, float z)
	{
		// The ground is the y = 0 plane, so the x and z arguments are ground coordinates, and the
		// projection depends on where the main camera currently is.
		Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(x, 0f, z));
		return new Vector2(screen.x, screen.y);
	}

	/// <summary>A tap on the ground, as the host hands it to FingerManager.</summary>
	static void Tap(float x, float z)
	{
		// Tapping empty ground such as (45, 45) deselects the selected building, which is what
		// sends a pending move in the drag tests.
		Player.Tap(At(x, z));
	}

	/// <summary>A tap on the building (the player's `tap PATH`): CityBuildingCtrl selects what the ray meets.</summary>
	static void Select(string uid)
	{
		// The tap lands on the building's own screen point, so it hits whatever the ray from there
		// meets first.
		Player.Tap(Player.ScreenPoint(B(uid).gameObject));
	}

	static void Drag(float x1, float z1, float x2, float z2)
	{
		// The start point is taken on the building being moved, for example (21.5, 21.5) for a
		// building at (20, 20).
		Player.Drag(At(x1, z1), At(x2, z2));
	}


	static string Tip()
	{
		// TinyTip shows short refusals such as a full storage or an occupied cell.
		return Text(Stretch + "/TinyTip/Label");
	}
	#endregion

	// J9
	[Fact]
	public void ShopPurchaseWithTooLittleCrystalPaysGoldAndCreateSendsTheBuildingWhichTheServerBuilds()
	{
		// With 10 gold, 150 crystal and one main base, the shop's supply depot needs more crystal
		// than the player has.
		City(User(10, 150, 5000), Bld("h", "b1001", 1, 0, 0));
		const string shop = Stretch + "/BuildingShopPanel";
		PlayerClick(Stretch + "/InfoPanel/CreateBtn");
		// Two supply depots are allowed and none is built yet.
		Assert.Equal("0/2", Text(shop + "/MidPart/ContentLists/ScrollParent/s1002/Count"));
		PlayerClick(shop + "/MidPart/ContentLists/ScrollParent/s1002");
		// 补给站 costs 200 crystal: the 50 missing are offered for 1 gold.
		Assert.Equal("您的水晶不足，是否花费[00FF00]1[-]军费补足？", Dialog());
		PlayerClick(Sure);
		Frames(2);
		// The purchase places an unconfirmed building, selected, at a free spot; nothing has been
		// sent yet.
		BuildingBase placed = CityBuildingCtrl.GetSelectedBuilding();
		Assert.True(placed.IsUnconfirmed);
		PlayerClick(Stretch + "/BuildingHud/Create");
		// The 1004 request carries the building type, the placed cell and a trailing 1, and the
		// unconfirmed object is destroyed, so Unity's bool check on it is false.
		Assert.Equal(L(1004, L("b1003", placed.Coordinate.x, placed.Coordinate.y, 1)), Sent().Last());
		Assert.False(placed);

		// The server's reply, under a new uid at level 0 with an upgrade timer, is what creates
		// the real building; the count is 2 with the base.
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_BUILDING, Bld("n1", "b1003", 0, placed.Coordinate.x, placed.Coordinate.y, "bld_upgd_start_tm", 1000000, "bld_upgd_need_tm", 600));
		Assert.Equal(BuildingState.Upgrading, B("n1").State);
		Assert.Equal(2, CityBuildingCtrl.GetCurrentBuildingAmount());
	}

	// J10
	[Fact]
	public void DraggedBuildingIsSentWhenDeselectedAndTheServerMoveTakesItsNewCells()
	{
		City(User(0, 0, 0), Bld("h", "b1001", 1, 0, 0), Bld("g", "b1003", 1, 20, 20));
		// Dropped onto the main base: refused, it goes back and nothing is sent.
		Select("g");
		// The drop point lies over the main base at (0, 0), so the move is refused when the
		// building is deselected.
		Drag(21.5f, 21.5f, 1.5f, 1.5f);
		Tap(45f, 45f);
		Assert.Empty(Sent());
		Assert.Equal(new Int2(20, 20), B("g").Coordinate);

		Select("g");
		// The drag moves by (+10.2, -9.8) from (20, 20): 30.2 and 10.2 give the cell (30, 10) that
		// is sent.
		Drag(21.5f, 21.5f, 31.7f, 11.7f);
		Tap(45f, 45f);
		Assert.Equal(new List<List<object>> { L(1002, L("g", 30, 10)) }, Sent());

		Reply(RpcDispatch.RPC_CLIENT_MOVE_BUILDING, L("g", 30, 10));
		// Only the server's move reply re-registers the cells: (32, 12) now lies inside the
		// building at (30, 10), and (21, 21) is free.
		Assert.Same(B("g"), CityBuildingCtrl.Instance.GetBuildingByCoor(new Int2(32, 12)));
		Assert.Null(CityBuildingCtrl.Instance.GetBuildingByCoor(new Int2(21, 21)));
	}

	// J11
	[Fact]
	public void UpgradeFromInfoPanelThenCancelThenUpgradeAndFinishNowForGold()
	{
		// The stores at level 1 with nothing stored let the resource and capacity checks pass for
		// the upgrade.
		City(User(100, 10000, 10000), Bld("h", "b1001", 2, 0, 0), Bld("m", "b1007", 1, 20, 20),
			Bld("c", "b1004", 1, 30, 30, "bld_rc_map", D("cash", 0)),
			Bld("s", "b1005", 1, 40, 40, "bld_rc_map", D("mine", 0)));
		Select("m");
		Menu("btn01");
		PlayerClick(Stretch + "/BuildingInfoPanel/UpgradeBtn");
		// The upgrade request is [uid, 0].
		Assert.Equal(L(1005, L("m", 0)), Sent().Last());
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_BUILDING, Bld("m", "b1007", 1, 20, 20, "bld_upgd_start_tm", 1000000, "bld_upgd_need_tm", 3590));
		Assert.Equal(BuildingState.Upgrading, B("m").State);

		// btn03 cancels the upgrade after the confirmation, sending 1006 with the uid only.
		Menu("btn03");
		PlayerClick(Sure);
		Assert.Equal(L(1006, L("m")), Sent().Last());
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_BUILDING, Bld("m", "b1007", 1, 20, 20));
		Assert.Equal(BuildingState.Normal, B("m").State);

		// Past the one-second guard against a repeated upgrade tap.
		Engine.Step(1.1f);
		Menu("btn01");
		PlayerClick(Stretch + "/BuildingInfoPanel/UpgradeBtn");
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_BUILDING, Bld("m", "b1007", 1, 20, 20, "bld_upgd_start_tm", 1000000, "bld_upgd_need_tm", 3590));
		Menu("btn04");
		// 60 gold matches ConvertBuildTimeToGold's one gold per started minute for a 3590 s need
		// time: 3590 s is 59 minutes and 50 seconds, so 60.
		Assert.Equal("是否花费[00FF00]60[-]军费立即完成建造", Dialog());
		PlayerClick(Sure);
		Assert.Equal(L(1007, L("m")), Sent().Last());
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_BUILDING, Bld("m", "b1007", 2, 20, 20));
		// The 1003 reply with level 2 and no timer keys ends the upgrade.
		Assert.Equal(2, B("m").Level);
		Assert.Equal(BuildingState.Normal, B("m").State);
	}

	// J12
	[Fact]
	public void InfoPanelShowsStorageFillAndTowerAttackWithNextLevelGains()
	{
		City(User(0, 0, 0), Bld("h", "b1001", 1, 0, 0), Bld("t", "b1009", 1, 20, 20),
			Bld("c", "b1004", 1, 30, 30, "bld_rc_map", D("cash", 3000)));
		const string panel = Stretch + "/BuildingInfoPanel/";
		Select("c");
		Menu("btn01");
		Assert.Equal("晶体仓库", Text(panel + "InfoValues/Name"));
		// The fill is shown as stored/capacity, with the next level's capacity gain in brackets.
		Assert.Equal("[00FF00]3000/5000[-]【[FFC917]升级[-][00FF00]+5000[-]】", Text(panel + "Infos/Capacity/Value"));
		// A storage has no attack row, and the tower below has no capacity row.
		Assert.False(GameObject.Find(panel + "Infos/Attack1"));

		PlayerClick(panel + "CloseBtn");
		Select("t");
		Menu("btn01");
		Assert.Equal("机枪地堡", Text(panel + "InfoValues/Name"));
		Assert.Equal("[00FF00]800[-]【[FFC917]升级[-][00FF00]+800[-]】", Text(panel + "Infos/Hp/Value"));
		Assert.Equal("[00FF00]12[-]【[FFC917]升级[-][00FF00]+12[-]】", Text(panel + "Infos/Attack1/Value"));
		// The range has no next-level gain, so it is a bare number.
		Assert.Equal("5", Text(panel + "Infos/AttackRange/Value"));
		Assert.False(GameObject.Find(panel + "Infos/Capacity"));
	}

	// J13
	[Fact]
	public void CollectSendsTheProducerAndRestartsItsTimerButNotWhileTheGasStoragesAreFull()
	{
		// Both producers last collected 120 s before the 1000000 used elsewhere as a start time,
		// so each has something to collect.
		City(User(0, 0, 0), Bld("h", "b1001", 1, 0, 0), Bld("g", "b1002", 1, 20, 20, "bld_last_collect_tm", 1000000 - 120),
			Bld("g2", "b1002", 1, 25, 20, "bld_last_collect_tm", 1000000 - 120),
			Bld("s", "b1005", 1, 40, 40, "bld_rc_map", D("mine", 100)));
		Frames(2);
		// A tap on a producer with something to collect collects it.
		Select("g");
		// The tap collects at once, sending 1008 with the uid, and the producer's CanCollect
		// clears.
		Assert.Equal(L(1008, L("g")), Sent().Last());
		Assert.False(((ResourceBuilding)B("g")).CanCollect);

		// The gas storage now holds 5000, which makes it full.
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_BUILDING, Bld("s", "b1005", 1, 40, 40, "bld_rc_map", D("mine", 5000)));
		Select("g2");
		Menu("btn06");
		Assert.Equal("天然气仓库已满!", Tip());
		// A refused collect sends nothing and leaves the producer still collectable.
		Assert.Empty(Sent());
		Assert.True(((ResourceBuilding)B("g2")).CanCollect);
	}

	// J14
	[Fact]
	public void TrainingQueuesSoldiersUntilPopulationIsFullThenUndoAndFinishNow()
	{
		// 18 s001 soldiers already count against the population.
		City(User(100, 0, 1000, "soldier_level_map", D("s001", 1), "soldier_amount_map", D("s001", 18)),
			Bld("h", "b1001", 1, 0, 0), Bld("m", "b1007", 1, 20, 20), Bld("p", "b1003", 1, 30, 30));
		const string panel = Stretch + "/TrainPanel/";
		Select("m");
		Menu("btn05");
		// 18 of the 20 population of one supply depot are used: two 机枪兵 fit, the third does not.
		for (int i = 0; i < 3; i++)
			PlayerClick(panel + "SoldierList/AddSoldierItem0");
		Assert.Equal("人口不足，需要更多的补给站！", Tip());
		// Each accepted soldier is its own 1012 [building, type, 1]; the third click sends
		// nothing.
		Assert.Equal(new List<List<object>> { L(1012, L("m", "s001", 1)), L(1012, L("m", "s001", 1)) }, Sent());
		Assert.Equal("20/20", Text(panel + "Population/Num"));

		// The 1004 reply replaces the barracks' queue with two s001 soldiers in training.
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_TRAIN_INFO, L(D("soldier_amount_map", D("s001", 18), "soldier_level_map", D("s001", 1), "soldier_zone", D(), "soldier_fight_info", D(),
			"queue", D("m", D("train_list", L(L("s001", 2)), "train_start_tm", 1000000)))));
		Assert.Equal(2, ((MilitaryBuilding)B("m")).GetTrainingSoldierAmount("s001"));
		// Clicking a queued item undoes one soldier, sending 1013 with the same arguments as the
		// training request.
		PlayerClick(panel + "TrainList/Item0");
		Assert.Equal(L(1013, L("m", "s001", 1)), Sent().Last());

		// The open panel refreshes its countdown and price every 0.25 s.
		Frames(8);
		PlayerClick(panel + "FinishBtn");
		// The price here is shown in red markup, unlike the green of the building dialogs.
		Assert.Equal("确定花费[FF0000]1[-]军费立即完成训练吗？", Dialog());
		PlayerClick(Sure);
		Assert.Equal(L(1014, L("m")), Sent().Last());
	}

	// J15
	[Fact]
	public void ResearchBeginsOnlyWhereTheResearcherLevelAllowsThenCancelAndFinishNow()
	{
		City(User(100, 10000, 10000, "soldier_level_map", D("s001", 1)), Bld("h", "b1001", 1, 0, 0), Bld("r", "b1014", 1, 20, 20),
			Bld("c", "b1004", 1, 30, 30, "bld_rc_map", D("cash", 0)), Bld("s", "b1005", 1, 40, 40, "bld_rc_map", D("mine", 0)));
		const string list = Stretch + "/ArmyResearchPanel/LeftContent/Content/Lists/";
		Select("r");
		Menu("btn08");
		// Unlocking 医务兵 needs a level 2 fusion researcher.
		PlayerClick(list + "s002/ActionButton/ResearchBtn");
		Assert.Equal("聚变研究所需达[00FF00]2[-]级", Dialog());
		PlayerClick(list + "s001/ActionButton/ResearchBtn");
		// The research request is [building, soldier type, 0].
		Assert.Equal(new List<List<object>> { L(1009, L("r", "s001", 0)) }, Sent());

		// Research info in a 1003 reply switches the researcher's state to Researching.
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_BUILDING, Bld("r", "b1014", 1, 20, 20, "bld_tech_research_info", D("research_target", "s001", "research_start_tm", 1000000, "research_need_tm", 600)));
		Assert.Equal(BuildingState.Researching, B("r").State);
		PlayerClick(list + "s001/ActionButton/CancelBtn");
		PlayerClick(Sure);
		Assert.Equal(L(1010, L("r", "s001")), Sent().Last());
		PlayerClick(list + "s001/ActionButton/FinishBtn");
		// 600 s of research is 10 started minutes, hence 10 gold.
		Assert.Equal("是否花费[00FF00]10[-]军费立即完成研究", Dialog());
		PlayerClick(Sure);
		Assert.Equal(L(1011, L("r", "s001")), Sent().Last());
	}

	// J16
	[Fact]
	public void RallyPointTappedOnFreeGroundIsSentForTheBarracks()
	{
		// A main base below level 4 would add the rally guide's hand and tips.
		City(User(0, 0, 0), Bld("h", "b1001", 4, 0, 0), Bld("m", "b1007", 1, 20, 20));
		Select("m");
		Menu("btn18");
		// A point inside the barracks itself is refused as a rally point.
		Tap(21.7f, 21.7f);
		Assert.Equal("不能将集结点设置在建筑上", Tip());
		// (35.7, 5.7) falls in cell (35, 5), the cell the 1017 request carries after btn19.
		Tap(35.7f, 5.7f);
		Menu("btn19");
		Assert.Equal(new List<List<object>> { L(1017, L("m", 35, 5)) }, Sent());
		Assert.False(MassPointCtrl.IsSettingMassPoint());
		// The server's next 1004 carries the barracks' zone, the rally point the city keeps and shows, and a soldier on it.
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_TRAIN_INFO, L(D("soldier_amount_map", D(), "soldier_level_map", D(), "queue", D(), "soldier_zone", D("m", L(36, 6)),
			"soldier_fight_info", D("x", D("type", "s001", "hp", 45L, "level", 1L, "coordinate", L(365L, 65L), "state", 1L)))));
		// The city keeps the server's zone (36, 6), not the (35, 5) it sent.
		Assert.Equal(new Int2(36, 6), MassPointCtrl.GetMassPoint("m"));
		// A tap on free ground lets the barracks go; a double tap on the soldier (selectable 2 s after it shows) shows
		// its selection ring, green, and its command state.
		Tap(30f, 40f);
		Frames(61);
		Soldier soldier = SoldierUtil.SoldierParent.GetChild(0).GetComponent<Soldier>();
		Player.DoubleTap(Player.ScreenPoint(soldier.gameObject));
		// The selection ring's material colour is what shows the selection.
		Assert.Equal(Color.green, soldier.transform.Find("Selection").renderer.material.color);
		Assert.True(soldier.commandStateIcon.gameObject.activeSelf);

		// A later 1004 with a new soldier whose factory (b1013) the city lacks skips it and still updates the others.
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_TRAIN_INFO, L(D("soldier_amount_map", D(), "soldier_level_map", D(), "queue", D(), "soldier_zone", D("m", L(36, 6)),
			"soldier_fight_info", D("y", D("type", "s010", "hp", 60L, "level", 1L, "coordinate", L(365L, 65L), "state", 1L),
				"x", D("type", "s001", "hp", 20L, "level", 1L, "coordinate", L(365L, 65L), "state", 1L)))));
		// The same soldier object is updated in place from 45 to 20 hp.
		Assert.Equal(20, soldier.Hp);
		// The s010 soldier is left out of soldierTable, which holds only x.
		Assert.Equal(new[] { "x" }, MassPointCtrl.soldierTable.Keys);
	}

	// J17
	[Fact]
	public void TroopReviewShowsPopulationAndListsTheDefenceBuildings()
	{
		City(User(0, 0, 0, "soldier_amount_map", D("s001", 5)), Bld("h", "b1001", 1, 0, 0), Bld("p", "b1003", 1, 10, 10),
			Bld("t", "b1009", 1, 20, 20), Bld("l", "b1016", 2, 30, 30));
		const string panel = Stretch + "/TroopReviewPanel/";

		PlayerClick(Stretch + "/InfoPanel/HidePart/ReviewBtn");
		Assert.Equal("5/20", Text(panel + "Population/Num"));
		Assert.Equal("您还没有一兵一卒", Text(panel + "Tips/Tips"));
		// The defence list is ordered tower then laser, and the laser shows its level 2.
		PlayerClick(panel + "DefendTroopBtn");
		Assert.Equal("机枪地堡", Text(panel + "SoldierList/ScrollParent/TroopItem0/Item0/Title/Name"));
		Assert.Equal("轻型激光炮", Text(panel + "SoldierList/ScrollParent/TroopItem0/Item1/Title/Name"));
		Assert.Equal("2", Text(panel + "SoldierList/ScrollParent/TroopItem0/Item1/Title/Level"));
	}

	// J18
	[Fact]
	public void SoldierInfoFromTheTrainingItemShowsItsRowAndNextLevelGain()
	{
		City(User(0, 0, 0, "soldier_level_map", D("s001", 1, "s002", 1)), Bld("h", "b1001", 1, 0, 0), Bld("m", "b1007", 1, 20, 20));
		const string info = Stretch + "/SoldierInfoPanel/";
		Select("m");
		Menu("btn05");

		PlayerClick(Stretch + "/TrainPanel/SoldierList/AddSoldierItem0/InfoBtn");
		Assert.Equal("机枪兵", Text(info + "Title/SoldierName"));
		// The hp row shows the current value and the next level's gain in brackets.
		Assert.Equal("[00FFFF]45[-]【[FFFF00]升级[-][00FFFF]+7[-]】", Text(info + "Contents/Hp"));
		Assert.Equal("攻击力 地", Text(info + "Labels/Label4"));
		PlayerClick(info + "CloseBtn");
		PlayerClick(Stretch + "/TrainPanel/SoldierList/AddSoldierItem1/InfoBtn");
		Assert.Equal("医务兵", Text(info + "Title/SoldierName"));
		Assert.Equal("治疗量", Text(info + "Labels/Label4"));
	}

	// The guides BaseMissionGuide.StartGuide starts for a mission (the task panel's "指引我", through MissionCtrl).
	[Fact]
	public void UpgradeAndTrainMissionGuidesPointTheWayAndEndWhenTheUpgradeBeginsOrTheSoldiersAreQueued()
	{
		City(User(100, 50000, 50000, "soldier_level_map", D("s001", 1)), Bld("h", "b1001", 1, 0, 0), Bld("m", "b1007", 1, 20, 20),
			Bld("p", "b1003", 1, 30, 30), Bld("c", "b1004", 1, 40, 40, "bld_rc_map", D("cash", 0)), Bld("s", "b1005", 1, 40, 30, "bld_rc_map", D("mine", 0)));
		// Single throws unless exactly one guide indicator is under the 3D UI panel, so each call
		// also checks that no duplicate marker exists.
		Transform marker() => GameObject.Find("/3dUiRoot/3dUiPanel").transform.Cast<Transform>().Single(t => t.name.Contains("3DGuideIndicator"));

		// 1005 升级主基地 (to level 2): the marker over the base, then its info button, then the panel's upgrade button.
		BaseMissionGuide.StartGuide("1005");
		BaseMissionGuide guide = BaseMissionGuide.Instance;
		Assert.IsType<UpgradeBuildingGuide>(guide);
		// The guide first waits for a tap on the main base, with the marker at the base's Hud3D
		// point.
		Assert.Same(B("h").transform, guide.WaitingTransformToBeClicked);
		Assert.Equal(B("h").Hud3D.position, marker().localPosition);
		Select("h");
		// Selecting the base moves the wait and the 2D hand to the menu's upgrade button and hides
		// the 3D marker.
		Assert.Same(BuildingMenu.UpgradeButton, guide.WaitingTransformToBeClicked);
		Assert.Same(BuildingMenu.UpgradeButton, GuideUtil.guide2D.parent);
		Assert.False(marker().gameObject.activeSelf);
		Menu("btn01");
		Transform upgrade = GameObject.Find(Stretch + "/BuildingInfoPanel/UpgradeBtn").transform;
		Assert.Same(upgrade, guide.WaitingTransformToBeClicked);
		Assert.Same(upgrade, GuideUtil.guide2D.parent);
		PlayerClick(Stretch + "/BuildingInfoPanel/UpgradeBtn");
		Assert.Equal(L(1005, L("h", 0)), Sent().Last());
		// Sending the upgrade does not end the guide; only the server's reply that starts the
		// upgrade does.
		Assert.Same(guide, BaseMissionGuide.Instance);
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_BUILDING, Bld("h", "b1001", 1, 0, 0, "bld_upgd_start_tm", 1000000, "bld_upgd_need_tm", 600));
		Assert.Null(BaseMissionGuide.Instance);
		Assert.False(GuideUtil.guide2D.gameObject.activeSelf);

		// 1002 训练机枪兵 (5 of s001): the barracks, its train button, then the 机枪兵 item until five are queued.
		BaseMissionGuide.StartGuide("1002");
		guide = BaseMissionGuide.Instance;
		Assert.IsType<TrainNSoldierGuide>(guide);
		Assert.Same(B("m").transform, guide.WaitingTransformToBeClicked);
		Assert.Equal(B("m").Hud3D.position, marker().localPosition);
		Select("m");
		// The train button is looked up by the barracks type.
		Assert.Same(BuildingMenu.GetTrainButton("b1007"), guide.WaitingTransformToBeClicked);
		Menu("btn05");
		const string item = Stretch + "/TrainPanel/SoldierList/AddSoldierItem0";
		Assert.Same(GameObject.Find(item).transform, guide.WaitingTransformToBeClicked);
		Assert.Same(GameObject.Find(item).transform, GuideUtil.guide2D.parent);
		// Four queued soldiers keep the guide alive; the fifth click ends it, and all five 1012
		// requests go out.
		for (int i = 0; i < 4; i++)
			PlayerClick(item);
		Assert.Same(guide, BaseMissionGuide.Instance);
		PlayerClick(item);
		Assert.Null(BaseMissionGuide.Instance);
		Assert.Equal(Enumerable.Repeat(L(1012, L("m", "s001", 1)), 5), Sent().TakeLast(5));
	}

	// Rules the jobs rest on.

	[Fact]
	public void PlacementTakesTheFreeSpotNearestTheCentreAndDropsOnTheBaseAreRefusedAndPastTheEdgeClamped()
	{
		City(User(10, 5000, 5000), Bld("h", "b1001", 1, 24, 24), Bld("g", "b1003", 1, 10, 10));
		// The base covers 24..27: the nearest free 3-cell origin to (25,25), first by row.
		Assert.Equal(new Int2(24, 21), CityBuildingCtrl.Instance.GetAvailableSpaceForNewBuilding(3));
		CityBuildingCtrl.Instance.PurchaseBuilding("s1002", 0);
		Frames(2);
		BuildingBase placed = CityBuildingCtrl.GetSelectedBuilding();
		Assert.Equal(new Int2(24, 21), placed.Coordinate);
		// The drag moves the new building from (24, 21) onto the base's cells, so Create is
		// refused and the building stays.
		Drag(25.5f, 22.5f, 25.7f, 25.7f);
		PlayerClick(Stretch + "/BuildingHud/Create");
		Assert.Equal("此处已被占用！请移动至空地。", Tip());
		Assert.True(placed);
		// Cancel drops the unconfirmed building without any request.
		PlayerClick(Stretch + "/BuildingHud/Cancel");
		Assert.Empty(Sent());

		Select("g");
		// The x drag of 58.5 cells would put the building far past the edge; its origin is clamped
		// to 47 while y stays 10.
		Drag(11.5f, 11.5f, 70f, 11.7f);
		Tap(45f, 45f);
		Assert.Equal(new List<List<object>> { L(1002, L("g", 47, 10)) }, Sent());
	}

	[Fact]
	public void UpgradeWaitsForTheBaseLevelAndForABusyBuilderThenGoesOutWhenTheOtherIsDone()
	{
		City(User(100, 50000, 50000), Bld("h", "b1001", 1, 0, 0), Bld("m", "b1007", 1, 20, 20),
			Bld("t", "b1009", 1, 30, 30, "bld_upgd_start_tm", 1000000, "bld_upgd_need_tm", 3590),
			Bld("c", "b1004", 1, 40, 40, "bld_rc_map", D("cash", 0)), Bld("s", "b1005", 1, 40, 30, "bld_rc_map", D("mine", 0)));
		Select("m");
		Menu("btn01");
		PlayerClick(Stretch + "/BuildingInfoPanel/UpgradeBtn");
		// The barracks' upgrade needs the main base at level 2, and the refusal sends nothing.
		Assert.Equal("需要主基地2级!", Tip());

		Reply(RpcDispatch.RPC_CLIENT_UPDATE_BUILDING, Bld("h", "b1001", 2, 0, 0));
		PlayerClick(Stretch + "/BuildingInfoPanel/UpgradeBtn");
		// The one builder is busy with the tower: its finish-now offer opens and the upgrade waits.
		Assert.Equal("机枪地堡 Lv.1", Text(Stretch + "/CompletedImmediately/Name"));
		Assert.Equal(CompletedImmediately.FollowUp.Upgrade, CompletedImmediately.GetFollowup());
		Assert.Empty(Sent());
		// The tower's finishing reply frees the builder, and the waiting upgrade goes out by
		// itself as 1005 while the offer closes.
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_BUILDING, Bld("t", "b1009", 2, 30, 30));
		Assert.Equal(new List<List<object>> { L(1005, L("m", 0)) }, Sent());
		Assert.Null(CompletedImmediately.GetInstance());
	}

	[Fact]
	public void FinishNowCostsAGoldPerStartedMinuteAndIsFreeWithinTheVipTime()
	{
		// A timer already run out costs nothing.
		Assert.Equal(new[] { 0, 0, 1, 1, 2 }, new[] { -5, 0, 1, 60, 61 }.Select(UtilMath.ConvertBuildTimeToGold));
		City(User(0, 0, 0), Bld("h", "b1001", 2, 0, 0), Bld("m", "b1007", 1, 20, 20, "bld_upgd_start_tm", 1000000, "bld_upgd_need_tm", 3590));
		Select("m");
		Menu("btn04");
		// With 0 gold the confirmation gives way to the shortage dialog and nothing is sent.
		PlayerClick(Sure);
		Assert.Equal("您的军费不足！", Dialog());
		Assert.Empty(Sent());
		// The first dialog's closing leaves the second one up.
		Frames(10);
		Assert.Equal("您的军费不足！", Dialog());

		VipCtrl.vipLevel = 1;
		// With VIP level 1 and a 200 s need time the finish is free, and the VIP dialog's Sure
		// sends 1007 at once.
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_BUILDING, Bld("m", "b1007", 1, 20, 20, "bld_upgd_start_tm", 1000000, "bld_upgd_need_tm", 200));
		Menu("btn04");
		Assert.Equal("[FF0000]使用vip特权加速！[-]", Dialog());
		PlayerClick(Sure);
		Assert.Equal(new List<List<object>> { L(1007, L("m")) }, Sent());
	}

	[Fact]
	public void ResourceChecksNameWhatIsMissingAndPriceItInGold()
	{
		City(User(5, 500, 50, "dark", 10), Bld("h", "b1001", 1, 0, 0), Bld("c", "b1004", 1, 10, 10, "bld_rc_map", D("cash", 0)),
			Bld("s", "b1005", 1, 20, 20, "bld_rc_map", D("mine", 0)), Bld("d", "b1006", 1, 30, 30, "bld_rc_map", D("dark", 0)));
		UserData user = UserData.Instance;
		// Cost lists are [crystal, gas, gold, dark matter] against the 500, 50, 5 and 10 held; 11
		// dark matter cannot be bought with gold.
		Assert.False(user.IsSufficientResources(new List<int> { 0, 0, 0, 11 }, null, null));
		Assert.Equal("[FF0000]暗物质不足！[-]", Dialog());
		ArrayList offer = null;
		// 1000 missing crystal and 200 missing gas together are priced at 5 gold, and after Sure
		// the callback receives that price as the first argument.
		Assert.False(user.IsSufficientResources(new List<int> { 1500, 250, 2, 0 }, (sure, args) => offer = (ArrayList)args, null));
		Assert.Equal("您的水晶和天然气不足，是否花费[00FF00]5[-]军费补足？", Dialog());
		PlayerClick(Sure);
		Assert.Equal(5, offer[0]);
		Assert.False(user.IsSufficientResources(new List<int> { 0, 60, 0, 0 }, null, null));
		Assert.Equal("您的天然气不足，是否花费[00FF00]1[-]军费补足？", Dialog());
		// A gold shortfall gets a plain refusal with no offer.
		Assert.False(user.IsSufficientResources(new List<int> { 0, 0, 6, 0 }, null, null));
		Assert.Equal("您的军费不足！", Dialog());
		// Exact amounts pass: the checks use greater-than.
		Assert.True(user.IsSufficientResources(new List<int> { 500, 50, 5, 10 }, null, null));

		// Amounts equal to the capacities (5000, 5000, 1000 dark matter) do not exceed them, and
		// the gold entry is not checked against a capacity.
		Assert.False(user.IsExceedResourceLimit(new List<int> { 5000, 5000, 999, 1000 }, null));
		// A two-entry list is enough: 5001 gas exceeds the 5000 gas storage.
		Assert.True(user.IsExceedResourceLimit(new List<int> { 0, 5001 }, null));
		Assert.Equal("所需资源超过气体储藏库的容量，请先升级气体储藏库！", Dialog());
		Assert.True(user.IsExceedResourceLimit(new List<int> { 0, 0, 0, 1001 }, null));
		Assert.Equal("所需资源超过暗物质仓库的容量，请先升级暗物质仓库！", Dialog());
	}

	[Fact]
	public void PopulationCountsLevelOneFiguresAndBuiltDepotsAndTheQueueRefusesWhenGasOrSlotsRunOut()
	{
		Dictionary<string, object> levels = D("s001", 1, "s002", 1, "s003", 1, "s004", 1, "s005", 1, "s006", 1);
		City(User(0, 0, 45, "soldier_level_map", levels, "soldier_amount_map", D("s001", 4, "s003", 3)),
			Bld("h", "b1001", 1, 0, 0), Bld("m", "b1007", 1, 20, 20), Bld("p", "b1003", 2, 30, 30),
			Bld("q", "b1003", 0, 40, 40, "bld_upgd_start_tm", 1000000, "bld_upgd_need_tm", 600));
		// s001 counts 1 population each and s003 counts 2: 4 × 1 + 3 × 2 = 10.
		Assert.Equal(4 * 1 + 3 * 2, UserData.Instance.GetCurPopulation());
		// 40 comes with the level-2 depot p built and depot q still at level 0.
		Assert.Equal(40, UserData.Instance.GetMaxPopulation());
		const string items = Stretch + "/TrainPanel/SoldierList/AddSoldierItem";
		Select("m");
		Menu("btn05");
		// 喷火兵 (s003, third in the barracks' list) costs 50 gas.
		PlayerClick(items + "2");
		// 45 gas is below s003's 50.
		Assert.Equal("你的天然气不足！", Dialog());

		// Four soldier kinds already fill part of the barracks' queue.
		List<object> queue = L(L("s002", 1), L("s004", 1), L("s005", 1), L("s006", 1));
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_TRAIN_INFO, L(D("soldier_amount_map", D(), "soldier_level_map", levels, "soldier_zone", D(), "soldier_fight_info", D(),
			"queue", D("m", D("train_list", queue, "train_start_tm", 1000000)))));
		PlayerClick(items + "0");
		Assert.Equal(L(1012, L("m", "s001", 1)), Sent().Last());
		// s003 now gets the full-queue dialog, not the gas one, so the slot check comes before the
		// resource check.
		PlayerClick(items + "2");
		Assert.Equal("生产训练队列已满，\n请指挥官先完成现有生产训练！", Dialog());
		Assert.Empty(Sent());
	}

	[Fact]
	public void TimersThatRunOutAreReportedOnceAndTheServerReplyEndsThem()
	{
		// The upgrade started 100 s back with 50 s needed, and the research 700 s back with 600 s
		// needed, so both timers have run out.
		City(User(0, 0, 0), Bld("h", "b1001", 2, 0, 0), Bld("m", "b1007", 1, 20, 20, "bld_upgd_start_tm", 1000000 - 100, "bld_upgd_need_tm", 50),
			Bld("r", "b1014", 1, 30, 30, "bld_tech_research_info", D("research_target", "s001", "research_start_tm", 1000000 - 700, "research_need_tm", 600)));
		Assert.Equal(BuildingState.Researching, B("r").State);
		Frames(45);
		List<List<object>> sent = Sent();
		// Over 45 frames each run-out timer is reported exactly once: 1003 for the upgrade and
		// 1016 for the research.
		Assert.Equal(2, sent.Count);
		Assert.Contains(L(1003, L("m")), sent);
		Assert.Contains(L(1016, L("r")), sent);

		Reply(RpcDispatch.RPC_CLIENT_UPDATE_BUILDING, Bld("m", "b1007", 2, 20, 20));
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_BUILDING, Bld("r", "b1014", 1, 30, 30));
		Assert.Equal(BuildingState.Normal, B("m").State);
		Assert.Equal(BuildingState.Normal, B("r").State);
	}

	[Fact]
	public void UserDataRepliesSetOnlyTheKeysTheyCarry()
	{
		// Before the city's modules exist, 1001 still keeps the count of buildings to come.
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_USERDATA, L(D("building_amount", 3, "gold", 9)));
		// The count survives even though no city exists yet to take the gold.
		Assert.Equal(3, UserData.GetTotalBuildingAmount());

		City(User(10, 20, 30, "dark", 40, "name", "cmdr", "exp", 50, "jungong", 60, "aid", 7, "alliance_title", 64,
			"soldier_level_map", D("s001", 2)), Bld("h", "b1001", 1, 0, 0));
		UserData user = UserData.Instance;
		// The alliance_title value 64 reads back as President.
		Assert.Equal(new object[] { "cmdr", 10, 20, 30, 40, 50, 60, 7, AllianceConsts.AllianceTitle.President, 2 },
			new object[] { user.Nickname, user.Gold, user.GetMineral(), user.GetGas(), user.GetDarkMatter(), user.Exp, user.Jungong, user.LeagueId, user.Title, user.GetSoldierLevel("s001") });
		Reply(RpcDispatch.RPC_CLIENT_BASE_DATA_CHANGE, L(D("cash", 1200, "gold", 50)));
		// The change reply touches only cash and gold; gas and the nickname keep their values.
		Assert.Equal(new object[] { 50, 1200, 30, "cmdr" }, new object[] { user.Gold, user.GetMineral(), user.GetGas(), user.Nickname });
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_PROTECT_TIME, L(2000000));
		Reply(RpcDispatch.RPC_CLIENT_USER_ALLIANCE_INFO, L(-1, 0));
		// An alliance reply of [-1, 0] sets the league id to -1 and the title to Member.
		Assert.Equal(new object[] { 2000000, -1, AllianceConsts.AllianceTitle.Member }, new object[] { user.Protecttime, user.LeagueId, user.Title });
	}

	[Fact]
	public void BuildingRepliesMakeKnownRowsReplaceTheirStateAndCancellingAnUnbuiltOneRemovesIt()
	{
		City(User(0, 0, 0), Bld("h", "b1001", 1, 0, 0), Bld("c", "b1004", 1, 30, 30, "bld_rc_map", D("cash", 3000)),
			Bld("x", "b1015", 1, 10, 10), Bld("n", "b1003", 0, 40, 40, "bld_upgd_start_tm", 1000000, "bld_upgd_need_tm", 600));
		// b1015 has no row: no building.
		Assert.Null(B("x"));
		// Three buildings remain: h, c and n.
		Assert.Equal(3, CityBuildingCtrl.GetCurrentBuildingAmount());
		// A building still being built (level 0) reads the level 1 row.
		Assert.Equal("b1003_01", B("n").Id);
		Assert.Equal(new object[] { "b1003", 1 }, new object[] { UtilString.GetTypeFromId(B("n").Id), UtilString.GetLevelFromId(B("n").Id) });
		// Levels are written with two digits: 12 gives _12 and 1 gives _01.
		Assert.Equal("b1001_12", UtilString.GetIdFromTypeLevel("b1001", 12));

		ResourceBuilding store = (ResourceBuilding)B("c");
		Assert.False(store.IsFull);
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_BUILDING, Bld("c", "b1004", 1, 30, 30, "bld_rc_map", D("cash", 5000)));
		// 5000 cash is the level-1 storage's capacity, so it is full.
		Assert.True(store.IsFull);
		// A storage key the client does not know aborts the update before any field changes.
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_BUILDING, Bld("c", "b1004", 2, 30, 30, "bld_rc_map", D("gold", 1)));
		Assert.Equal(1, store.Level);
		Assert.Equal(5000, store.Resources[CapacityType.CashCapacity]);

		Select("n");
		Menu("btn03");
		PlayerClick(Sure);
		Assert.Equal(new List<List<object>> { L(1006, L("n")) }, Sent());
		// Cancelling a level-0 building removes it at once, frees its cell (41, 41) inside (40,
		// 40), and lowers the count to 2.
		Assert.Null(CityBuildingCtrl.Instance.GetBuildingByKey("n"));
		Assert.Null(CityBuildingCtrl.Instance.GetBuildingByCoor(new Int2(41, 41)));
		Assert.Equal(2, CityBuildingCtrl.GetCurrentBuildingAmount());
	}

	[Fact]
	public void EveryBuildingAndSoldierRowTheCityReadsIsThere()
	{
		// b1001 is added to the shop types, since the rows are checked for the main base as well.
		foreach (object type in BuildGoodData.GetData().Keys.Concat(new object[] { "b1001" }))
		{
			string first = UtilString.GetIdFromTypeLevel((string)type, 1);
			int max = BuildingInfo.GetMaxGrade(first);
			for (int level = 1; level <= max; level++)
			{
				string id = UtilString.GetIdFromTypeLevel((string)type, level);
				Assert.True(BuildingInfo.GetSize(id) > 0 && BuildingInfo.GetCost(id).Count == 4 && BuildingInfo.GetCostTime(id) > 0, id);
				Assert.Equal(BuildingInfo.GetCategory(first), BuildingInfo.GetCategory(id));
				Assert.True(FightBuildingDataInfo.GetHp((string)type, level) > 0, id);
				// GetInfoLimit must not exceed the level of the row being read.
				Assert.True(BuildingInfo.GetInfoLimit(id) <= level, id);
			}
			// The alliance station's normal state tells whether the player is in an alliance.
			BuildingState[] states = (string)type == "b1020"
				? new[] { BuildingState.NormalAndLeagueEntered, BuildingState.NormalAndLeagueNotEntered, BuildingState.Upgrading }
				: new[] { BuildingState.Normal, BuildingState.Upgrading };
			foreach (BuildingState state in states)
				Assert.NotNull(BuildingMenuData.GetValueByKey(UtilString.GetIdFromTypeLevel((string)type, (int)state), "Buttons"));
		}
		foreach (object type in SoldierBuildData.GetData().Keys)
		{
			int max = ArmyNatureInfo.GetMaxLevel(UtilString.GetIdFromTypeLevel((string)type, 1));
			// The soldier's max level must agree between ArmyNatureInfo and SoldierBuildInfo, so
			// the level loop covers both tables.
			Assert.Equal(max, SoldierBuildInfo.GetMaxLevel((string)type));
			for (int level = 1; level <= max; level++)
			{
				string id = UtilString.GetIdFromTypeLevel((string)type, level);
				Assert.True(ArmyNatureInfo.GetPopulation(id) > 0 && ArmyNatureInfo.GetTrainCost(id) > 0 && ArmyNatureInfo.GetTrainTime(id) > 0, id);
				// Research costs follow the same four-entry layout as building costs.
				Assert.Equal(4, ArmyResearchInfo.GetCost(id).Count);
			}
		}
	}
}
