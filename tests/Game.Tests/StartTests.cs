using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

/// <summary>
/// The start and the account (jobs J1-J8): Main as the scene starts it, against the server stand-in on loopback.
/// No prefabs ship: the prefab paths the start loads get blank placeholders holding only the children the code
/// looks up by name, and the scene roots the code expects are made here.
/// </summary>
public class StartTests : GameTest, IDisposable
{
	const string Stretch = UIHierarchy.PATH_STRETCH_PANEL;
	const string TopStretch = UIHierarchy.PATH_TOP_STRETCH_PANEL;
	const string Alert = UIAlertDialog.PATH_ALERTDIALOG_PANEL;
	readonly ITestOutputHelper output;
	GameServerStandIn.GameServer server;

	public StartTests(ITestOutputHelper output)
	{
		this.output = output;
		AlertDialog.Clear();
		UIEventManager.ClearAll();
		Login.Clear();
		Login.state = Login.LoginState.NotVerify;
		Login.loginKey = string.Empty;
		Login.tokenKey = null;
		HttpRpc.clientInvokeURL = string.Empty;
		NewbieGuide.NewbieGuideCtrl.Clear();
		Main.IsQuitDialogOpening = false;
		Loading.stop = null;
		ServerList.Clear();
		LoginedServerInfo.serverName = string.Empty;
		LoginedServerInfo.replayURL = Config.defaultReplayURL;
		Email.totalEmailCount = 0;
		MainInfo.Clear();
		Settings.Clear();
		// The tutorial's fight (J5, J7, J8) leaves the fight's static state behind.
		FightCtrl.instance = null;
		NewbieFight.Instance = null;
		SoldierUtil.Init();
		FBManager.Clear();
		FightCommonUI.Clear();
		// The HUD's half-second click guard counts from the last test's clock.
		typeof(MainInfo).GetField("lastCallTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
	}

	public void Dispose()
	{
		// Login's callback for the end of loading would otherwise run in a later test's fight.
		Loading.stop = null;
		Net.Clear();
		if (UserData.Instance)
			UserData.Instance.Clear(true);
		if (server != null)
			server.Stop();
		foreach (Exception e in Engine.LoggedExceptions)
			output.WriteLine("LOGGED: " + e);
	}

	#region scene, steps
	/// <summary>Steps frames (the HTTP and TCP replies come on the wall clock) until the condition holds.</summary>
	static void Until(Func<bool> condition, string what, int seconds = 10)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		while (!condition())
		{
			Assert.True(DateTime.Now < end, "timed out waiting for " + what);
			Engine.Step();
			System.Threading.Thread.Sleep(2);
		}
	}

	static void Click(string path)
	{
		PlayerClick(path);
	}

	/// <summary>A new account's way into the city: the tutorial (J7), played as the player plays it.</summary>
	static void PlayTutorial()
	{
		Until(NewbieGuide.NewbieGuideCtrl.IsRunningGuide, "the tutorial");
		foreach (string step in new[] { "Step_1/s1_1", "Step_2/s2_1", "Step_3/s3_1" })
		{
			Until(() => GameObject.Find(Stretch + "/NewbieGuide/" + step), step, 60);
			Player.Tap(new Vector2(400f, 300f));
		}
		Until(() => GameObject.Find(Stretch + "/InfoPanel/RenwuBtn"), "the mission button");
		Click(Stretch + "/InfoPanel/RenwuBtn");
		Until(() => !NewbieGuide.NewbieGuideCtrl.IsRunningGuide(), "the end of the tutorial");
		// It ends on the mission panel that its last click opened; the player closes it.
		Until(() => GameObject.Find(UITaskPanel.PATH_TASK_CLOSE_BTN), "the mission panel");
		Click(UITaskPanel.PATH_TASK_CLOSE_BTN);
		Until(() => GameObject.Find(UIMainInfo.PATH_MAIN_CTRL_BTN), "the HUD");
	}

	static string AlertText()
	{
		return AlertDialog.showValue.msg;
	}

	void StartServer(int versionCode = 1)
	{
		GameServerStandIn.GameServer started = new GameServerStandIn.GameServer();
		started.Log = null;
		started.VersionCode = versionCode;
		started.Start();
		server = started;
	}

	/// <summary>The scene as the host loads it: Main's start brings up the modules and runs the version check.</summary>
	void Launch()
	{
		StartServer();
		LoadScene(true);
		Until(() => GameObject.Find(Stretch + "/LoginPanel"), "the login panel");
	}

	const string Servers = TopStretch + "/ServerListPanel/Other/Servers";

	static bool InCity()
	{
		return CityBuildingCtrl.Instance && UserData.GetTotalBuildingAmount() > 0
			&& CityBuildingCtrl.GetCurrentBuildingAmount() == UserData.GetTotalBuildingAmount();
	}

	static long Now()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	/// <summary>The player types the account into the login panel and presses the login button.</summary>
	static void LogIn(string name, string password)
	{
		Player.Type(Stretch + "/LoginPanel/LoginControl/Name", name);
		Player.Type(Stretch + "/LoginPanel/LoginControl/Password", password);
		Click(Stretch + "/LoginPanel/LoginControl/LoginBt");
	}
	#endregion

	// J1
	[Fact]
	public void LaunchBringsUpTheModulesAndPassesTheVersionCheckToTheLoginScreen()
	{
		Launch();
		Transform main = GameObject.Find("/Main").transform;
		foreach (string module in new[] { "Net", "AssetManager", "TimeManager", "Loading", "Replay Manager", "Login" })
			Assert.True(main.Find(module) != null, module);
		Assert.Equal("版本 1.0.0", GameObject.Find(Stretch + "/LoginPanel/Version").GetComponent<UILabel>().text);
		Assert.True(GameObject.Find(Stretch + "/LoginPanel/LoginControl"));
		Assert.False(GameObject.Find(Stretch + "/LoginPanel/SDKLoginCtrl"));
	}

	// (b) the version check's error path: no server answers.
	[Fact]
	public void VersionCheckWithNoServerShowsTheErrorDialogAndStops()
	{
		LoadScene();
		Main.AddModule(typeof(CheckVersion), "CheckVersion");
		Until(() => AlertText() == "获取版本信息出错", "the error dialog");
		Assert.Equal("版本更新", AlertDialog.showValue.title);
		Click(Alert + "/Main/Content/BtSure");
		Frames(10);
		Assert.True(GameObject.Find(Alert));
		Assert.False((bool)Login.GetInstance());
	}

	// J2
	[Fact]
	public void OwnAccountLoginSavesTheAccountAndFetchesTheServerList()
	{
		Launch();
		LogIn("pilot7", "abc12");
		Assert.Equal("密码最小长度为6个字符\n(0-9, a-z, A-Z)", AlertText());
		Assert.Equal(string.Empty, ClientStore.GetUserName());
		Assert.Equal(Login.LoginState.NotVerify, Login.state);

		LogIn("pilot7", "secret1");
		Until(() => GameObject.Find(Servers + "/Server_1"), "the server list");
		Assert.Equal("pilot7", ClientStore.GetUserName());
		Assert.Equal("secret1", ClientStore.GetPassword());
		Assert.NotEqual(string.Empty, Login.loginKey);
		Assert.Equal(Login.LoginState.WaitChooseServer, Login.state);
		Assert.Equal("本地1服", GameObject.Find(Servers + "/Server_1/Label").GetComponent<UILabel>().text);
		Assert.False(GameObject.Find(Stretch + "/LoginPanel"));
	}

	// J3: the channel SDK stand-in signs in nobody; its answer reaches the game by SendMessage to the object "Login".
	[Fact]
	public void ChannelSdkLoginAnswerIsAuthenticatedThroughTheLoginObject()
	{
		Launch();
		Login.CallThirdPlatformLogin();
		Frames(5);
		Assert.Equal(Login.LoginState.NotVerify, Login.state);

		GameObject login = GameObject.Find("/Main/Login");
		login.SendMessage("OnLoginThirdPlatformError", "cancelled", SendMessageOptions.RequireReceiver);
		Assert.Equal("登陆失败！", AlertText());

		// The platform's sign-in, done natively by the SDK, hands the game a token.
		var form = new System.Net.Http.FormUrlEncodedContent(new Dictionary<string, string> { { "uname", "sdkuser" }, { "passwd", "secret1" } });
		string reply;
		using (var platform = new System.Net.Http.HttpClient())
			reply = platform.PostAsync(Config.umsURL, form).Result.Content.ReadAsStringAsync().Result;
		string token = (string)((Dictionary<string, object>)((Dictionary<string, object>)MiniJSON.Json.Deserialize(reply))["data"])["token"];
		login.SendMessage("OnLoginThirdPlatformSccess", token + "&", SendMessageOptions.RequireReceiver);
		Until(() => GameObject.Find(Servers + "/Server_1"), "the server list");
		Assert.NotEqual(string.Empty, Login.loginKey);
	}

	// J4
	[Fact]
	public void ChoosingTheRecommendedServerConnectsAndLogsInOverTcp()
	{
		Launch();
		LogIn("pilot7", "secret1");
		Until(() => GameObject.Find(Servers + "/Server_1"), "the server list");
		const string recent = TopStretch + "/ServerListPanel/Recent";
		Assert.Equal("推荐登录", GameObject.Find(recent + "/Title/Recent").GetComponent<UILabel>().text);
		Assert.Equal("本地1服", GameObject.Find(recent + "/ServerBtn/Label").GetComponent<UILabel>().text);

		Click(recent + "/ServerBtn");
		Assert.False(GameObject.Find(TopStretch + "/ServerListPanel"));
		Until(() => !string.IsNullOrEmpty(Login.tokenKey), "the TCP login");
		Assert.Equal(Login.LoginState.Logined, Login.state);
		Assert.True(Net.GetInstance().HaveConnected());
		Assert.Equal("本地1服", LoginedServerInfo.serverName);
		Assert.Equal("http://127.0.0.1:18080", LoginedServerInfo.replayURL);
		Assert.Equal(string.Empty, HttpRpc.clientInvokeURL);
	}

	// J4
	[Fact]
	public void AServerWhoseHostDoesNotResolveEndsInTheConnectTimeoutDialog()
	{
		Launch();
		LogIn("pilot7", "secret1");
		Until(() => GameObject.Find(Servers + "/Server_1"), "the server list");
		// What a server button of the list hands on (ServerList.OnChooseServer), with a name that resolves to nothing.
		Login.OnChooseServer(1, "nosuch.invalid", 18081);
		Until(() => Login.state == Login.LoginState.LoginError, "the connect's end", 20);
		Assert.Equal("连接超时！", AlertText());
	}

	// J5
	[Fact]
	public void NetworkErrorOffersReloginWhichSignsInAgainAndChangeAccountReturnsToLogin()
	{
		Launch();
		LogIn("pilot7", "secret1");
		Until(() => GameObject.Find(Servers + "/Server_1"), "the server list");
		Click(Servers + "/Server_1");
		PlayTutorial();
		Until(InCity, "the city");

		// Change account, from the settings the HUD opens: back to the login screen.
		Login before = Login.GetInstance();
		Click(UIMainInfo.PATH_MAIN_CTRL_BTN);
		Frames(5);
		Click(UIMainInfo.PATH_MAIN_SETTING_BTN);
		Click(UISettings.PATH_SETTINGS_CHANGE_BTN);
		Assert.NotSame(before, Login.GetInstance());
		Assert.Equal(Login.LoginState.NotVerify, Login.state);
		Assert.Equal(string.Empty, Login.loginKey);
		Until(() => GameObject.Find(Stretch + "/LoginPanel/LoginControl/LoginBt"), "the login panel");
		Click(Stretch + "/LoginPanel/LoginControl/LoginBt");
		Until(() => GameObject.Find(Servers + "/Server_1"), "the server list");
		Click(Servers + "/Server_1");
		Until(InCity, "the city");

		server.Stop();
		Until(() => AlertText() == "网络异常，请检查您的网络连接或账号是否在别处登录", "the network error dialog");
		Assert.False(Net.GetInstance().HaveConnected());
		StartServer();
		Click(Alert + "/Main/Content/BtSure");
		Assert.False(CityBuildingCtrl.Instance);
		Assert.Null(UserData.Instance);
		Until(() => GameObject.Find(Servers + "/Server_1"), "the server list after the relogin");
		Assert.Equal(Login.LoginState.WaitChooseServer, Login.state);
	}

	// J6
	[Fact]
	public void BackKeyAsksBeforeQuittingAndQuittingSavesThePrefs()
	{
		Launch();
		Input.PressKey("escape");
		Frames(1);
		Assert.Equal("退出游戏?", AlertText());
		Click(Alert + "/Main/Content/BtCancel");
		Frames(10);
		Assert.False(Engine.HasQuit);
		Assert.False(Main.IsQuitDialogOpening);
		Assert.Equal(0, ClientStore.GetRunTimes());

		Input.PressKey("escape");
		Frames(1);
		Assert.True(Main.IsQuitDialogOpening);
		Click(Alert + "/Main/Content/BtSure");
		Frames(1);
		Assert.True(Engine.HasQuit);
		Assert.True(ClientStore.GetRunTimes() > 0);
	}

	// J7: the tutorial on its shipped step views, the player tapping as the host does, the server's steps fed in.
	[Fact]
	public void NewbieGuidePlaysTheFirstFightAndTheCityStepsAndReportsEachFinishedStep()
	{
		LoadScene();
		foreach (Type module in new[] { typeof(AssetManager), typeof(TimeManager), typeof(AudioManager), typeof(EffectManager),
			typeof(Loading), typeof(StaticShowLoading) })
			Main.AddModule(module, module.Name);
		using (Wire wire = new Wire())
		{
			wire.Send(L(1, L("10001", Now(), 0, "tk")));
			Assert.Equal(L(1027, ""), wire.NextRequest());
			wire.Send(L(2, L(1012, L(L(0, D())), Now())));
			Assert.True(NewbieGuide.NewbieGuideCtrl.IsRunningGuide());
			Assert.True(GameObject.Find(Stretch + "/NewbieGuide/Step_1"));

			// The scripted fight starts by itself; a tap lands the first wave; the won fight finishes the step.
			Shown(Stretch + "/NewbieGuide/Step_1/s1_1", 300);
			Assert.True(NewbieFight.Instance.HaveStarted());
			Player.Tap(new Vector2(400f, 300f));
			Frames(15);
			Assert.Equal(5, SoldierUtil.GetSoldiersBySide(Side.attackSide).Count);
			Assert.Equal(L(1026, L(1, D())), Request(wire, 1026, 6000));
			Assert.Empty(SoldierUtil.GetSoldiersBySide(Side.defenseSide));
			wire.Send(L(2, L(1012, L(L(1, D())), Now())));
			Frames(1);
			Assert.Equal(2, NewbieGuide.NewbieGuideCtrl.GetCurGuideStep());
			Assert.False(GameObject.Find(Stretch + "/NewbieGuide/Step_1"));
			Assert.False(FightCtrl.InFightScene());

			// A stale update for an earlier step changes nothing; a tap after the story finishes step 2.
			wire.Send(L(2, L(1012, L(L(0, D())), Now())));
			Assert.Equal(2, NewbieGuide.NewbieGuideCtrl.GetCurGuideStep());
			Shown(Stretch + "/NewbieGuide/Step_2/s2_1", 100);
			Player.Tap(new Vector2(400f, 300f));
			Assert.Equal(L(1026, L(2, D())), Request(wire, 1026, 300));

			// Step 3 builds the city from the server's data; a tap finishes it.
			wire.Send(L(2, L(1012, L(L(2, D())), Now())));
			Assert.Equal(L(1001, null), Request(wire, 1001, 300));
			wire.Send(L(2, L(1001, L(D("name", "pilot7", "gold", 100, "cash", 1000, "mine", 1000, "building_amount", 1)), Now())));
			wire.Send(L(2, L(1003, L("1", D("bldtype", "b1001", "bldlvl", 1, "bldcoor", L(23, 23))), Now())));
			Until(() => CityBuildingCtrl.GetCurrentBuildingAmount() == 1, "the home");
			Shown(Stretch + "/NewbieGuide/Step_3/s3_1", 100);
			Player.Tap(new Vector2(400f, 300f));
			Assert.Equal(L(1026, L(3, D())), Request(wire, 1026, 300));

			// Step 4 frames the mission button on the HUD; its click stamps the finish, and the server's answer ends the guide.
			wire.Send(L(2, L(1012, L(L(3, D())), Now())));
			Shown(Stretch + "/InfoPanel/RenwuBtn", 100);
			Click(Stretch + "/InfoPanel/RenwuBtn");
			List<object> finish = Request(wire, 1026, 300);
			Assert.Equal(4L, ((List<object>)finish[1])[0]);
			long finishTime = (long)((Dictionary<string, object>)((List<object>)finish[1])[1])["finishTime"];
			Assert.InRange(finishTime, Now() - 5, Now());
			wire.Send(L(2, L(1012, L(L(4, D("finishTime", finishTime))), Now())));
			Frames(1);
			Assert.False(NewbieGuide.NewbieGuideCtrl.IsRunningGuide());
			Assert.False(GameObject.Find(Stretch + "/NewbieGuide"));
			Assert.True(SevenDaysEvent.Instance);
		}
	}

	/// <summary>Steps frames until the object at the path is shown.</summary>
	static void Shown(string path, int frames)
	{
		for (int i = 0; i < frames && !(GameObject.Find(path) && GameObject.Find(path).activeInHierarchy); i++)
			Frames(1);
		Assert.True(GameObject.Find(path) && GameObject.Find(path).activeInHierarchy, path);
	}

	/// <summary>The next web-proxy request with the id the game sends within the frames; the others on the way are passed over.</summary>
	static List<object> Request(Wire wire, int msgId, int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			System.Threading.Thread.Sleep(2);
			foreach (List<object> message in wire.All())
			{
				if ((long)message[0] == TcpRpc.RPC_TYPE_WEB_PROXY && (long)((List<object>)message[1])[0] == msgId)
					return (List<object>)message[1];
			}
		}
		throw new TimeoutException("no request " + msgId);
	}

	// J8: the whole start chain through the game's own code against the server stand-in.
	[Fact]
	public void StartChainReachesTheCityWithEveryBuildingTheServerHolds()
	{
		Launch();
		LogIn("pilot7", "secret1");
		Until(() => GameObject.Find(Servers + "/Server_1"), "the server list");
		Assert.NotEqual(string.Empty, Login.loginKey);

		Click(Servers + "/Server_1");
		PlayTutorial();
		Until(InCity, "the city");
		Assert.Equal("10001", ClientStore.GetUserId());
		Assert.InRange(TimeManager.serverTime, Now() - 5, Now() + 5);
		Assert.False(NewbieGuide.NewbieGuideCtrl.IsRunningGuide());
		Assert.Equal("pilot7", UserData.Instance.Nickname);
		Assert.Equal("b1001", CityBuildingCtrl.Instance.GetBuildingByKey("1").Type);
		Assert.False(GameObject.Find("/Main/Login"));
	}

	[Fact]
	public void LoginNameAndPasswordRules()
	{
		LoadScene();
		MethodInfo check = typeof(Login).GetMethod("CheckNamePWDState", BindingFlags.NonPublic | BindingFlags.Static);
		string[,] rejected = {
			{ "", "secret1", "请输入用户名" },
			{ "pilot_7", "secret1", "用户名含有特殊字符\n字符范围(0-9, a-z, A-Z)" },
			{ "abc", "secret1", "用户名最小长度为4个字符\n(0-9, a-z, A-Z)" },
			{ "abcdefghij0123456789x", "secret1", "用户名太长了！" },
			{ "pilot7", "", "请输入密码！" },
			{ "pilot7", "secret 1", "密码含有特殊字符\n字符范围(0-9, a-z, A-Z)" },
			{ "pilot7", "abc12", "密码最小长度为6个字符\n(0-9, a-z, A-Z)" },
		};
		for (int i = 0; i < rejected.GetLength(0); i++)
		{
			Assert.False((bool)check.Invoke(null, new object[] { rejected[i, 0], rejected[i, 1] }), rejected[i, 2]);
			Assert.Equal(rejected[i, 2], AlertText());
		}
		Assert.True((bool)check.Invoke(null, new object[] { "abcd", "abc123" }));
		Assert.True((bool)check.Invoke(null, new object[] { "abcdefghij0123456789", "ABCdef" }));
	}

	[Fact]
	public void VersionCheckGoesToLoginOnlyWhenTheClientIsNotOlder()
	{
		LoadScene();
		StartServer(0);
		foreach (int serverVersion in new[] { 0, 1, 2 })
		{
			server.VersionCode = serverVersion;
			Main.AddModule(typeof(CheckVersion), "CheckVersion");
			Until(() => Login.GetInstance() || AlertText() == "请下载更新", "the version check");
			Assert.Equal(serverVersion <= Config.versionCode, (bool)Login.GetInstance());
			Main.DelModule(Login.GetInstance());
			Frames(1);
		}
		// No download address: the update dialog keeps its one button and stays.
		Assert.Equal("版本更新", AlertDialog.showValue.title);
		Click(Alert + "/Main/Content/BtSure");
		Frames(10);
		Assert.True(GameObject.Find(Alert));
		Assert.False(GameObject.Find(Alert + "/Main/Content/BtCancel"));
	}

	[Fact]
	public void NetJoinsAFrameSplitOverTwoReadsAndSplitsTwoFramesReadAtOnce()
	{
		using (Wire wire = new Wire())
		{
			byte[] first = Wire.Framed(L(2, L(1007, L(0, 0, 7), 111)));
			byte[] second = Wire.Framed(L(2, L(9999, null, 222)));
			byte[] both = new byte[first.Length + second.Length];
			first.CopyTo(both, 0);
			second.CopyTo(both, first.Length);
			wire.SendBytes(both, 0, both.Length);
			Until(() => TimeManager.serverTime == 222, "both frames");
			Assert.Equal(7, Email.totalEmailCount);

			byte[] third = Wire.Framed(L(2, L(1007, L(0, 0, 5), 333)));
			wire.SendBytes(third, 0, 6);
			System.Threading.Thread.Sleep(20);
			Frames(3);
			Assert.Equal(222, TimeManager.serverTime);
			wire.SendBytes(third, 6, third.Length - 6);
			Until(() => TimeManager.serverTime == 333, "the rest of the frame");
			Assert.Equal(5, Email.totalEmailCount);
		}
	}

	[Fact]
	public void TcpLoginUnderAttackBlocksWithACountdownWhoseOnlyButtonQuits()
	{
		LoadScene();
		Login.Init(false);
		using (Wire wire = new Wire())
		{
			wire.Send(L(1, L("10001", Now(), 65, "tk")));
			Assert.Equal(Login.LoginState.BeAttack, Login.state);
			Assert.Equal("正在被攻击", AlertDialog.showValue.title);
			Assert.Equal("剩余时间：[FF0000]00:01:05[-]", AlertText());
			Frames(15);
			Assert.Equal("剩余时间：[FF0000]00:01:04[-]", AlertText());
			Assert.Empty(wire.All());
			Click(Alert + "/Main/Content/BtSure");
			Frames(1);
			Assert.True(Engine.HasQuit);
		}
	}
}
