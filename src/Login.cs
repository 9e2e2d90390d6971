/*
 * Runs the client's login flow, from entering credentials to a live game-server session.
 * Credentials or third-party SDK data are posted over HTTP for verification. The returned login
 * key fetches a server list, and the chosen server's host is resolved by DNS. Update then polls
 * the TCP socket until it can send the login call, and S2CLogin either starts a countdown dialog
 * or finishes login. Progress lives in the static state field, which asynchronous callbacks set or
 * check; BackToLoginPanel resets it to NotVerify so late verify and server-list responses are
 * dropped. Errors go through dialogs that retry, go back or quit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;

using UnityEngine;

/// <summary>
/// Nearly all members are static; instance methods are reached through the instance field that Init
/// sets from Main.AddModule.
/// </summary>
public class Login : MonoBehaviour
{
	/// <summary>
	/// Seconds CheckConnect waits, measured with Time.realtimeSinceStartup, from its first
	/// WaitConnect frame before reporting a connection timeout.
	/// </summary>
	public static readonly float CONNECT_TIMEOUT = 10.0f;
	private static Login instance;
	
	/// <summary>
	/// Filled from login_key in the verification reply; sent with the server-list request and as
	/// the first argument of the TCP login call.
	/// </summary>
	public static string loginKey = string.Empty;
	/// <summary>
	/// Set only for one channel, from the optional oauth block of the verification reply: the token
	/// object re-serialized to JSON, and the uid string.
	/// </summary>
	public static string login_SDK_token = string.Empty;
	public static string login_SDK_uid = string.Empty;
	/// <summary>
	/// Current step of the login flow; callbacks compare it with NotVerify to drop responses that
	/// arrive after BackToLoginPanel.
	/// </summary>
	public static LoginState state;
	
	public static string chosedServerName = string.Empty;
	
	public static Dictionary<string, object> serverList;
	
	/// <summary>
	/// Start of the connect timer; zero or negative means not started, so CheckConnect stamps it on
	/// its first WaitConnect frame.
	/// </summary>
	private static float startConnectTime;
	
	// ui variable
	private static Transform loginTr;
	/// <summary>
	/// Set when the panel loads and nulled by Clear; while they are null, NoSDKLogin falls back to
	/// stored credentials.
	/// </summary>
	private static UIInput nameIn;
	private static UIInput passwordIn;

	/// <summary>
	/// Start time and length in seconds of the attack countdown, both set in S2CLogin and read by
	/// UpdateBeAttack.
	/// </summary>
	private static float beAttackStartTime;
	private static float beAttackRestTime;
	
	/// <summary>
	/// Set by Init; true makes Start skip loading the login panel.
	/// </summary>
	private static bool isRelogin=false;
	/// <summary>
	/// Resets the login state and registers a fresh Login module; a timer of -1 counts as not
	/// started. BackToLoginPanel calls this again after removing the old module.
	/// </summary>
	public static void Init(bool relogin)
	{
		isRelogin=relogin;
		state = LoginState.NotVerify;		
		loginKey = string.Empty;
		startConnectTime = -1.0f;
		instance = (Login)Main.AddModule(typeof(Login), "Login");
		
	}
	
	/// <summary>
	/// Listed in the order the normal flow passes through; LoginError comes from a connect failure
	/// and BeAttack from a positive countdown in S2CLogin.
	/// </summary>
	public enum LoginState {
		NotVerify,
		WaitVerify,
		WaitReVerify,
		WaitGetLoginKey,
		WaitGetServerList,
		WaitChooseServer,
		WaitGetHost,
		WaitConnect,
		Logined,
		LoginError,
		BeAttack
	}
	
	// Use this for initialization
	void Start ()
	{
		// With relogin set no panel is loaded, so NoSDKLogin reads stored credentials instead of
		// input fields.
		if (isRelogin == false)
		{
			StartCoroutine(LoadLoginPanel());
		}
		AudioManager.PlayLoginBg();
		StartCoroutine(EndLoadingAtTheNextFrame());
	}

	private IEnumerator EndLoadingAtTheNextFrame()
	{
		// yield null resumes on the next frame, so the loading screen is hidden one frame after
		// Start rather than during it.
		yield return null;
		Loading.EndShow();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Each check returns at once unless state is WaitConnect or BeAttack, respectively.
		CheckConnect();
		UpdateBeAttack();
	}
	
	private static void UpdateBeAttack()
	{
		if(state != LoginState.BeAttack) {
			return;	
		}
		// Remaining seconds are the length minus the elapsed real time, truncated by the int cast:
		// a 300 s length after 12.7 s gives 287. After expiry the value is clamped to 0. The
		// dialog text is rewritten every frame.
		int restTime = (int)(beAttackRestTime - (Time.realtimeSinceStartup - beAttackStartTime));
		if(restTime < 0)
		{
			restTime = 0;
		}
		string beatackTimeStr = UtilMath.FormatCdTime(restTime);
 		string str = string.Format ("剩余时间：{0}", UtilString.FormatRed(beatackTimeStr));
        AlertDialog.setMsg(str);
	}
	
	private void CheckConnect()
	{
		if(state != LoginState.WaitConnect) {
			return;
		}
		
		// OnGetHost sets the timer to 0 from the DNS callback, so the start time is taken here, on
		// the main thread. A failed lookup also ends up here and then reaches the timeout below.
		if(startConnectTime <= 0) {
			startConnectTime = Time.realtimeSinceStartup;
		}
		
		Net net = Net.GetInstance();
		if(net == null) {
			return;
		}
		
		// Once the socket reports connected, the login RPC sends loginKey and both version values.
		// The state moves to Logined so the call is made only once; S2CLogin handles the reply.
		if(net.HaveConnected()) {

			
			object[] received = new object[] {
				loginKey,
				Config.versionCode,
				Config.version
			};
			
			TcpRpc.CallLogin(received);
			
			state = LoginState.Logined;
		} else if(Time.realtimeSinceStartup - startConnectTime >= CONNECT_TIMEOUT && state != LoginState.LoginError) {
			state = LoginState.LoginError;
			OnSocketErrorMsg("连接超时！");			
		}
	}
		
	/// <summary>
	/// Posts username and password to the user-management URL; OnVerify handles the reply.
	/// </summary>
	private void Verify(string userName, string password)
	{	
		Loading.ShowStage("正在验证用户名和密码...", 0.3f, 6);
		
		WWWForm form = new WWWForm();
		form.AddField("uname", userName);
		form.AddField("passwd", password);
		state = LoginState.WaitVerify;
		HttpRpc.HttpRequest(Config.umsURL, null, form, OnVerify);
	}
	
	private void OnVerify(WWW www)
	{		
		
		try
		{
			UtilLog.LogNormal("www=" + www.text);
		}catch(System.Exception) {}
		
		
		// A null parse result counts as failure. Success needs a non-zero result and a data.token.
		Dictionary<string, object> jsonResult = (Dictionary<string, object>)HttpRpc.GetJsonResult(www);
		if(jsonResult == null) {
			UtilLog.LogError("verify error");
			AlertMsg("登录失败");
			
			return;
		}
		
		int result = Convert.ToInt32(jsonResult["result"]);
		string msg = (string)jsonResult["message"];
		
		if(result == 0) {	// failed
			AlertMsg(msg );
			
			return;			
		}
		
		Dictionary<string, object> data = (Dictionary<string, object>)jsonResult["data"];	
		// The self-hosted token, with an ampersand appended, is handed to the same path as SDK
		// data, so both kinds of login finish through VerifyThirdPlatForm.
		string token = (string)data["token"] + "&";
		OnLoginThirdPlatformSccess(token);
	}
	
	/// <summary>
	/// Finds the login panel or creates it from the prefab under UI/Panels/LoginPanel. It then
	/// fills the version label, binds the two inputs, restores saved credentials and shows the
	/// controls for the current channel. LoadAccount and OnSetLoginType depend on loginTr and the
	/// inputs set here.
	/// </summary>
	public IEnumerator LoadLoginPanel()
	{
		UtilLog.LogDebug("Loading Login Panel");
		yield return 0;	
		
		loginTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginPanel");
		if(loginTr == null) {
			string childName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/LoginPanel");
			loginTr = UIManager.GetOrCreateUI (
							UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/LoginPanel"), 
							childName,
							GetLoginPrefabPath(childName));
		}
		
		if(loginTr != null) {
			loginTr.localScale = new Vector3(1, 1, 1);
			
			Transform loginCotrolTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginPanel/LoginControl");
			UILabel versionLabel = loginTr.FindChild("Version").GetComponent<UILabel>();
			versionLabel.text = "版本 " + Config.version;
			nameIn = loginCotrolTr.FindChild ("Name").GetComponent<UIInput>();
			passwordIn = loginCotrolTr.FindChild ("Password").GetComponent<UIInput>();
				
			LoadAccount();
			
			OnSetLoginType();
		
		} else {
			UtilLog.LogError("can't find LoginPanel");
		}
	}
	
	//第三方平台登陆成功
	//sdk 是第三方平台即平台返回处理的做了修改 data传的第三方平台返回的json数据
	//然后再unity中调用 ThirdPlatformLogin.UnityCallGetAuthData()方法去取得认证所需的数据
	//然后将认证数据提交到游戏服务器认证
	public void OnLoginThirdPlatformSccess(string data)
	{
		// For these two channels the panel is hidden and the loading stage is shown here, before
		// the server is asked.
		if(Config.chanelId == ConfigDef.ChanelId.KuaiYong || Config.chanelId == ConfigDef.ChanelId.Tongbutui)
		{
			BeforeSDKLogin();
		}
		UtilLog.LogNormal("ThirdPlatformSccess=" + data);
		WWWForm form = new WWWForm();
		
		// The native bridge turns the SDK data into auth data, which is posted with the channel
		// and sub-channel ids as integers.
		string authData = ThirdPlatformLogin.UnityCallGetAuthData(data);
		
		form.AddField("channel_id" , System.Convert.ToInt32(Config.chanelId));
		form.AddField("sub_channel_id" , System.Convert.ToInt32(Config.subChanelId));
		form.AddField("auth_data" , authData);
		VerifyThirdPlatForm(form);	
		
	}
	
	//第三方平台登陆失败
	//sdk 是第三方平台即平台返回处理的做了修改
	//参数 msg 失败原因
	public void OnLoginThirdPlatformError(string msg)
	{
		UtilLog.LogError("登陆失败！ reason:\t" + msg);
		AlertMsg("登陆失败！");
	}
	
	public static Login GetInstance()
	{
		return instance;
	}
	
	public static bool IsSolsavoLogin()
	{
		return Config.chanelId == ConfigDef.ChanelId.SolsaVo;
	}

	public static bool IsTongrenLogin()
	{
		return Config.chanelId == ConfigDef.ChanelId.TongRen;
	}
	
	//显示登陆界面的登陆类型
	public static void OnSetLoginType ()
	{
		// Exactly one control group is active: username/password for the channel that
		// IsSolsavoLogin checks, the SDK group for every other channel.
		Transform solsaVoCtrl = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginPanel/LoginControl");
		Transform sdkLoginCtrl = loginTr.FindChild("SDKLoginCtrl");
		Transform titleTF = loginTr.FindChild("Title");
		bool isNoSDKLogin = IsSolsavoLogin();
		solsaVoCtrl.gameObject.SetActive (isNoSDKLogin);
		sdkLoginCtrl.gameObject.SetActive (!isNoSDKLogin);
	}
	
	public static void CallThirdPlatformLogin()
	{
		Loading.BeginShow (Loading.LoadingType.NormalProgress);
		Loading.ShowStage("正在登陆...", 0.5f, 6);
		ThirdPlatformLogin.UnityCallSDKLogin();
	}
	
	public static void BeforeSDKLogin()
	{
		Acitve(false);
		Loading.BeginShow (Loading.LoadingType.NormalProgress);
		Loading.ShowStage("正在登陆...", 0.5f, 6);
	}
	
	public static void LoginBtOnClick(UIEventSender evtSender)
	{
		OnLoginBtClick();
	}
	
	/// <summary>
	/// Shared by the button and ReLoginClick: the self-hosted channel validates the inputs, and
	/// every other channel opens the SDK login.
	/// </summary>
	public static void OnLoginBtClick()
	{
		if(IsSolsavoLogin()) {
			NoSDKLogin();
		}
		else
		{
			CallThirdPlatformLogin();
		}
	}
	
	//自己服务器验证方式 登陆
	public static void NoSDKLogin()
	{
		string name , password;
		
		// The inputs are null when no panel was loaded or after Clear; stored credentials are used
		// then.
		if(nameIn != null && passwordIn != null) {
			name = nameIn.value;
			password = passwordIn.value;	
		}  else {
			name = ClientStore.GetUserName();
			password = ClientStore.GetPassword();	
		}
		
		// Credentials are saved before verification starts, so they are kept for the next
		// LoadAccount even if login then fails.
		if(CheckNamePWDState(name, password)) {
			Loading.BeginShow (Loading.LoadingType.NormalProgress);
			Loading.ShowStage("正在上传用户名和密码...", 0.2f, 6);
			
			StoreUserInfo(name, password);
			GetInstance().Verify(name, password);
			if(loginTr != null){
				loginTr.gameObject.SetActive(false);
			}
		}	
	}
	
	private static void StoreUserInfo(string name, string password)
	{
		ClientStore.SetUserName(name);
		ClientStore.SetPassword(password);
	}
	
	private static void LoadAccount()
	{
		if(loginTr == null) {
			return;	
		}
		string name = ClientStore.GetUserName();
		string password = ClientStore.GetPassword();
		if(string.IsNullOrEmpty(name)) {
			name = string.Empty;
		}
		if(string.IsNullOrEmpty(password)) {
			password = string.Empty;
		}
		

		nameIn.value = name;
		passwordIn.value = password;
		UtilLog.LogNormal("name=" + name);
	}
	
	
	
	private static string GetLoginPrefabPath(string panelName)
	{
		string path = string.Format("UI/Panels/LoginPanel/{0}", panelName);
		return path;
	}
	
	/// <summary>
	/// Checks run in a fixed order and stop at the first failure, each with its own dialog. Order:
	/// empty name, name characters, name under 4, nickname length too short or too long, empty
	/// password, password characters, password under 6. For example, name ab passes the character
	/// check and fails at the length check.
	/// </summary>
	private static bool CheckNamePWDState(string userName, string password)
	{
		string errMsg = string.Empty;
		if(string.IsNullOrEmpty(userName)) {
			AlertMsg("请输入用户名");
			return false;
		}
		
		if(!UtilString.isManualPwd(userName)){
			AlertMsg("用户名含有特殊字符\n字符范围(0-9, a-z, A-Z)");
			return false;
		}
		
		if( userName.Length < 4){
			AlertMsg("用户名最小长度为4个字符\n(0-9, a-z, A-Z)");
			return false;
		}
		
		//（20 - 5）/2 ->限制用户名在10个汉字之内 英文和数据每2个长度为1个汉字
		if(UtilString.CheckNickNameLen(userName) < 0){
			AlertMsg("用户名太短！");
			return false;	
		}
		if(UtilString.CheckNickNameLen(userName) > 0){
			AlertMsg("用户名太长了！");
			return false;
		}
		if( string.IsNullOrEmpty(password)) {
			AlertMsg("请输入密码！");
			return false;
		}
		
		if(!UtilString.isManualPwd(password)){
			AlertMsg("密码含有特殊字符\n字符范围(0-9, a-z, A-Z)");
			return false;
		}
		
		if( password.Length < 6){
			AlertMsg("密码最小长度为6个字符\n(0-9, a-z, A-Z)");
			return false;
		}
		
		return true;
	}
		
	/// <summary>
	/// The dialog depends on the channel: the self-hosted one offers return or quit, the others
	/// offer relogin or quit.
	/// </summary>
	public static void AlertMsg(string msg)
	{
		if(IsSolsavoLogin()) {
			AlertNoSDKMsg(msg);	
		}else {
			AlertMsgForThirdPlatform(msg);
		}
	}
	
	public static void AlertNoSDKMsg(string msg)
	{
		AlertDialog.ShowDialog(OnSure, null, "提示",
			msg, new string[]{"返回", "退出"}, AlertDialog.Style.Error);	
	}
	
	/// <summary>
	/// The first button resets to a fresh login panel and cuts the loading screen; the second quits
	/// the application.
	/// </summary>
	private static void OnSure(bool isSure, object args)
	{
		if(isSure) {
			BackToLoginPanel();
			Acitve(true);
			Loading.CutShow();
		} else {
			Application.Quit();	
		}
	}
	
	public static void Acitve(bool active)
	{
		// Uses Unity's object truth test, so a destroyed panel is skipped as well as a null one.
		if(loginTr)
		{
			loginTr.gameObject.SetActive(active);
		}
	}
	
	public static void AlertMsgForThirdPlatform(string msg)
	{
		AlertDialog.ShowDialog(OnSureForThirdPlatform, null, "提示",
			msg, new string[]{"重新登录", "退出"}, AlertDialog.Style.Error);		
	}
	
	private static void OnSureForThirdPlatform(bool isSure, object args)
	{
		if(isSure) {
			ReLogin();			
		} else {
			Application.Quit();	
		}
	}
	
	/// <summary>
	/// WaitVerify lets OnVerifyThirdPlatform retry once. The form is kept so the retry can resend
	/// it.
	/// </summary>
	public static void VerifyThirdPlatForm(WWWForm form)
	{
		Loading.ShowStage("正在进行第三方服务器验证...", 2.0f, 6);
		state = LoginState.WaitVerify;
		string url = Config.umsURL;
		if(!IsSolsavoLogin())
		{
			url = Config.thirdPlatformURL;
		}
		verifyForm = form;
		HttpRpc.HttpRequest(Config.thirdPlatformURL, null, form, OnVerifyThirdPlatform);
	}
	
	private static WWWForm verifyForm;
	public static void OnVerifyThirdPlatform(WWW www)
	{
		if(www.error != null && state == LoginState.WaitVerify) {
			state = LoginState.WaitReVerify;
			string url = Regex.Replace( Config.thirdPlatformURL, "http://[^:]+", Config.verifyRetryHost);
			HttpRpc.HttpRequest(url, null, verifyForm, OnVerifyThirdPlatform);
			return;
		}
		
		UtilLog.LogNormal("www=" + www.text);
		Dictionary<string, object> jsonResult = (Dictionary<string, object>)HttpRpc.GetJsonResult(www);
		
		if(jsonResult == null) {
			UtilLog.LogError("verify error");
			AlertMsg("登录失败");
			
			return;
		}
		
		int result = Convert.ToInt32(jsonResult["result"]);
		string msg = (string)jsonResult["message"];
		
		if(result == 0) {	// failed
			AlertMsg(msg );
			
			return;			
		}
		
		Dictionary<string, object> data = (Dictionary<string, object>)jsonResult["data"];	
		// login_key becomes loginKey below. The oauth block is read for one channel only, and each
		// of its parts is optional.
		string token = (string)data["login_key"];
		
		if(data.ContainsKey("oauth")) {
			Dictionary<string, object> oauthData = (Dictionary<string, object>)data["oauth"];
			if(Config.chanelId == ConfigDef.ChanelId.QiHoo){
				if(oauthData.ContainsKey("token")){
					Dictionary<string, object> tokenData = (Dictionary<string, object>)oauthData["token"];
					login_SDK_token = MiniJSON.Json.Serialize(tokenData);
				}
				if(oauthData.ContainsKey("uid")){
					login_SDK_uid = (string) oauthData["uid"];
				}
				
				Debug.Log("login_uid=" + login_SDK_uid);
			}
		}
		
		// If BackToLoginPanel ran while the request was in flight, state is NotVerify and the
		// result is dropped.
		if(state != LoginState.NotVerify)
		{
			loginKey = token;
			state = LoginState.WaitGetLoginKey;
			GetServerList();
		}
		
	}
	
	/// <summary>
	/// Sends the game id, loginKey and both versions to the server-list URL. The WaitGetLoginKey
	/// set just before is replaced at once by WaitGetServerList.
	/// </summary>
	private static void GetServerList()
	{
		
		Loading.ShowStage("正在获取服务器列表...", 2.0f, 6);
		
		// loginKey 不为空即第三方认证过来的登陆key
		WWWForm form = new WWWForm();
		form.AddField("game_id", (int)Config.gameId);
		form.AddField("login_key", loginKey);
		form.AddField("version", Config.version);
		form.AddField("version_code", Config.versionCode);
		
		
		state = LoginState.WaitGetServerList;
		HttpRpc.HttpRequest(Config.serverListURL, null, form, OnGetServerList);
	}
	
	private static void OnGetServerList(WWW www)
	{
		UtilLog.LogNormal("OnGetServerList=" + www.text);
		
		Dictionary<string, object> jsonResult = (Dictionary<string, object>)HttpRpc.GetJsonResult(www);
		if(jsonResult == null) {
			UtilLog.LogError("get server list error");
			AlertMsg("获取服务器列表失败");
			
			return;
		}
		
		int result = Convert.ToInt32(jsonResult["result"]);
		string msg = (string)jsonResult["message"];
		if(result == 0) {	// failed
			AlertMsg(msg );
			
			return;			
		}
		
		List<object> data = (List<object>)jsonResult["data"];
		// An empty list returns without a dialog or a state change.
		if(data.Count <= 0) {
			
			return;	
		}
		
		
		if(state != LoginState.NotVerify) {
			state = LoginState.WaitChooseServer;
			// The whole reply, not just data, goes to ServerList; the player's choice comes back
			// through OnChooseServer.
			ServerList.Open(jsonResult);
		}
	}
	
	//点击连接游戏服务器时调用此方法
	public static void OnChooseServer(int serverId, string address, int port)
	{
		// After a reset the choice is ignored and the panel is reloaded. Otherwise the address and
		// port travel as the DNS call's state object and are read back in OnGetHost.
		if(state != LoginState.NotVerify) {
			ArrayList serverInfo = new ArrayList() { address, port};
			
			state = LoginState.WaitGetHost;
			Dns.BeginGetHostAddresses(address, OnGetHost, serverInfo);
		} else {
			BackToLoginPanel();
		}
	}
	
	public static void OnLoginSuccess()
	{
		UtilLog.LogNormal("login success");
		// OnProgressStop runs when the loading progress stops after the stage below.
		Loading.setOnProgressStop(OnProgressStop);
		Loading.ShowStage("登陆成功，正在初始化用户信息...", 45, 60);
		EventHook.OnLoginSuccess();
	}
	//登陆成功后打开此事件
	public static void OnProgressStop()
	{
		// The panel is destroyed first. InitLoginGameData fetches notices itself only while the
		// guide runs, so on this path, where the guide is off, notices are fetched once, by the
		// call below.
		Clear();
		if ( NewbieGuide.NewbieGuideCtrl.IsRunningGuide() )
			return;
		
		InitLoginGameData();
		GetNoticeAndActivityData();
		//UC专用 游戏服务器都已经得到认证
		if(Config.chanelId == ConfigDef.ChanelId.UC)
		{
			UCGameSdk.OnUCLoginSuccessDo();
		}
	}
	
	public static void InitLoginGameData()
	{
		NewMessageCount.GetS2CNewAmount();	// 新消息
		Ranking.GetMilitaryData(1);		//topbar 军衔奖励
		CashShop.GetGoodCdTime();		// 铁币位置
		LoginActivity.setNewCount();
		if ( NewbieGuide.NewbieGuideCtrl.IsRunningGuide() )
		{
			GetNoticeAndActivityData();
		}
		FarmerCrystal.StartFarmer();
		
	}
	
	public static void GetNoticeAndActivityData()
	{
		LoginActivity.GetLoginInfoData();	// 登录信息
		Notice.GetNoticeData();		//公告
		FirstCharge.GetStatus();
	}
	public static void OnWelcomeSure(bool isOK, object obj)	// 登陆奖励开启
	{
		LoginReward.Open();
	}

	/// <summary>
	/// Progress is current over total buildings. At exactly 1 the Login module is removed and the
	/// loading screen closes. Below that, the stage runs from 5 toward 6: 12 of 24 gives 5 + 0.95 ×
	/// 0.5 = 5.475.
	/// </summary>
	public static void initBuildingProgress( string buidingKey )
	{
		if ( instance == null )
			return;
		float totalBuilding = UserData.GetTotalBuildingAmount();
		float curBuilding = CityBuildingCtrl.GetCurrentBuildingAmount();
		
		float per = curBuilding / totalBuilding;
		if ( per == 1f ) 
		{
			Main.DelModule(GetInstance());
			Loading.ShowStage("初始化建筑成功！", 10, 10);
			Loading.EndShow();
			
			BaseMissionGuide.ShowNewbieGuideFrame();
			MainCamera.Instance.PlayCameraInitEffect();
			BuildingShop.UpdateCanBuildCount(); //取得可建造数
		}
		else
		{
			string buildName = BuildingInfo.GetName( buidingKey );
			Loading.ShowStage("正在初始化建筑...", 5 + 0.95f * per , 6);
		}
	}
	
	/// <summary>
	/// Destroys the panel and drops every UI reference. Later Acitve and LoadAccount calls then do
	/// nothing, and NoSDKLogin uses stored credentials.
	/// </summary>
	public static void Clear()
	{
		if(loginTr != null) {
			GameObject.Destroy(loginTr.gameObject);	
		}
		
		loginTr = null;
		nameIn = null;
		passwordIn = null;
	}

	/// <summary>
	/// Expects a JSON array whose index 1 becomes loginKey and whose index 2 is an address and port
	/// pair, with the port arriving as a long. It then resolves the host as OnChooseServer does.
	/// </summary>
	private static void OnGetLoginKey(WWW www)
	{
		Loading.ShowStage("正在获取ip地址...", 3, 6);
		
		UtilLog.LogNormal("OnGetLoginKey=" + www.text);
		List<object> md5fy = (List<object>)HttpRpc.GetJsonResult(www);
		//output for loginKey
		string low = (string)md5fy[0];
		string full = (string)md5fy[1];
		loginKey = full;
		
		List<object> svr = (List<object>)md5fy[2];	// server
		string address = (string)svr[0];
		int port = (int)((long)svr[1]);
		
		ArrayList serverInfo = new ArrayList() { address, port};
		
		state = LoginState.WaitGetHost;
		Dns.BeginGetHostAddresses(address, OnGetHost, serverInfo);
	}
	
	public static void OnGetHost(IAsyncResult ar)
	{
		ArrayList serverInfo = (ArrayList)ar.AsyncState;
		// Starts empty so a SocketException from the lookup leads into the no-address branch.
		IPAddress[] addresses = new IPAddress[0];
		try {
			addresses = Dns.EndGetHostAddresses(ar as IAsyncResult);
		} catch(System.Net.Sockets.SocketException) {
		}
		if(addresses.Length <= 0) {
			string address = (string)serverInfo[0];
			UtilLog.LogError("no dns addr of:" + address);
			// This runs off the main thread; CheckConnect shows the failure there, as a
			// connect that timed out.
			state = LoginState.WaitConnect;
			startConnectTime = 0;
			return;
		}
		
		// Only the first resolved address is tried.
		string ip = addresses[0].ToString();
		int port = (int)serverInfo[1];
		UtilLog.LogNormal("ip=" + ip + " port=" + port);
		
		// A timer of 0 makes CheckConnect take the start time on its next frame; InitTcp opens the
		// socket that CheckConnect polls.
		state = LoginState.WaitConnect;
		startConnectTime = 0;
		Net net = Net.GetInstance();
		
		Loading.ShowStage("正在建立连接...", 3.5f, 6);
		net.InitTcp(ip, port);
	}
	
	/// <summary>
	/// Also reached from CheckConnect on timeout; the first button relogs and the second returns to
	/// the panel.
	/// </summary>
	public static void OnSocketErrorMsg(string msg)
	{
		state = LoginState.LoginError;
		
		AlertDialog.ShowDialog(OnConnectError, null, "提示", 
			msg, new string[]{"重新登录", "返回"}, AlertDialog.Style.Error);
				
	}

	/// <summary>
	/// Resets to a fresh module and panel, then after 0.5 s replays the login click, which either
	/// reads the credentials or opens the SDK again. A running mission guide is stopped.
	/// </summary>
	public static void ReLogin()
	{
		BackToLoginPanel();
		Acitve(true);
		Loading.CutShow();
		TimeManager.RunAfterTime(0.5f,ReLoginClick, null);
		if(BaseMissionGuide.Instance != null )
		{
			BaseMissionGuide.Instance.Stop();	
		}
	}
	private static void ReLoginClick(object param)
	{
		OnLoginBtClick();
	}
	
	public static void OnConnectError(bool isSure, object args)
	{
		if(isSure) {
			ReLogin();
		} else {
			BackToLoginPanel();
			Acitve(true);
			Loading.CutShow();
		}

	}
	
	
	/// <summary>
	/// Tears down the scene, replays and network, removes this module and registers a new one
	/// through Init(false), whose Start reloads the panel. The NotVerify set there makes in-flight
	/// HTTP callbacks drop their results.
	/// </summary>
	public static void BackToLoginPanel()
	{
		Main.ClearSceneMain(true);
		ReplayManager.Clear();
		Net.Clear();
		
		Main.DelModule(instance);
		Init(false);
	}
	
	public static void OnBeAttackClicked(bool ok, object args)
	{
		Application.Quit();
	}
	
	public static string tokenKey;
	// 被攻击返回的服务器时间就是睡眠时间
	public static void S2CLogin(object content)
	{
		
		// The reply is a list: index 0 is the uid, sent along with device stats; index 2 is the
		// attack countdown in seconds as a long; index 3 is tokenKey. A countdown above 0 shows an
		// undismissable quit-only dialog and sets BeAttack; otherwise login completes.
		List<object> dataList = (List<object>)content;
		object uid = dataList[0];
		
		SendDevStats(uid);
		
		int attackCountdown = (int)((long)dataList[2]);
		tokenKey = (string)dataList[3];
		Debug.Log("tokenKey received");
		if(attackCountdown > 0) {
			beAttackStartTime = Time.realtimeSinceStartup;
			beAttackRestTime = attackCountdown;
			state = LoginState.BeAttack;
			
			AlertDialog.ShowDialogNoClose(OnBeAttackClicked, null, "正在被攻击", 
				string.Empty, new string[]{"退出"}, AlertDialog.Style.BeAttack);
			// Called once right away so the dialog shows the time before the next Update.
			UpdateBeAttack();
			
		} else {
			state = LoginState.Logined;
			AlertDialog.Close();
			OnLoginSuccess();
		}
	}
	
	public static void LoadEffectYunShi()
	{
		LoadBuildingAsset("Building/yunshi.prefab");
		LoadBuildingAsset("Building/yunshi2.prefab");
	}
	
	public static void LoadBuildingAsset(string path)
	{
		// Instantiates the asset at the scene root; the new object is not kept.
		GameObject asset = (GameObject)AssetManager.GetAsset(path);
		GameObject obj = UnityEngine.Object.Instantiate(asset) as GameObject;
		obj.transform.parent = null;
	}
	
	public static void SDKLogOut()
	{
		// The listed channels have nothing to do here. One channel uses its own SDK exit, and
		// every other channel calls the native SDK logout.
		if(IsSolsavoLogin() || Config.chanelId == ConfigDef.ChanelId.AiBei || 
			Config.chanelId == ConfigDef.ChanelId.Mt17173 || Config.chanelId == ConfigDef.ChanelId.DuoKu || 
			Config.chanelId == ConfigDef.ChanelId.JinLi || Config.chanelId == ConfigDef.ChanelId.Lenovo ||
			Config.chanelId == ConfigDef.ChanelId.Muzhiwan || Config.chanelId == ConfigDef.ChanelId.QiHoo ||
			Config.chanelId == ConfigDef.ChanelId.SolsaVo || Config.chanelId == ConfigDef.ChanelId.WanDouJia	||
			Config.chanelId == ConfigDef.ChanelId.XiaoMi || Config.chanelId == ConfigDef.ChanelId.YingYongHui	||
			Config.chanelId == ConfigDef.ChanelId.JiYouWang || Config.chanelId == ConfigDef.ChanelId.YouKu	||
			Config.chanelId == ConfigDef.ChanelId.MoJiChina || Config.chanelId == ConfigDef.ChanelId.NDuo || 
			Config.chanelId == ConfigDef.ChanelId.AnZhi || Config.chanelId == ConfigDef.ChanelId.NineOneAndroid || 
			Config.chanelId == ConfigDef.ChanelId.KooHoo
		)
		{
			return;	
		}
		else if(Config.chanelId == ConfigDef.ChanelId.UC)
		{
			UCGameSdk.exitSDK();
			return;
		}
        
            
		ThirdPlatformLogin.UnityCallSDKLogout();
	}
	
	private static string GetSystemInfoStr(object uid)
	{
		// Values are serialized as a JSON array without names, so their order is the only key for
		// whoever reads them.
		List<object> l = new List<object>();
		
		l.Add (uid);
        l.Add ((int) Config.chanelId);
        l.Add ((int)Config.subChanelId);
        l.Add (Config.version);
        l.Add (Config.versionCode);        
        
        l.Add (SystemInfo.operatingSystem);
        l.Add (SystemInfo.processorType);
        l.Add (SystemInfo.processorCount);
        l.Add (SystemInfo.systemMemorySize);
        l.Add (SystemInfo.graphicsMemorySize);
        l.Add (SystemInfo.graphicsDeviceName);
        l.Add (SystemInfo.graphicsDeviceVendor);
        l.Add (SystemInfo.graphicsDeviceID);
        l.Add (SystemInfo.graphicsDeviceVendorID);
        l.Add (SystemInfo.graphicsDeviceVersion);
        l.Add (SystemInfo.graphicsShaderLevel);
        l.Add (SystemInfo.graphicsPixelFillrate);
        l.Add (SystemInfo.deviceName);
        l.Add (SystemInfo.deviceModel); 
		l.Add (Time.timeSinceLevelLoad);
		l.Add (Time.deltaTime);
        
        return MiniJSON.Json.Serialize(l);
	}
	
	IEnumerator DoSendDevStats(string url)
	{
		// The response is awaited and then discarded.
		WWW www = new WWW(url);
		yield return www;
		
	}
	
	private static void SendDevStats(object uid)
	{
		string jsonStr = GetSystemInfoStr(uid);
		string urlKey = "info";
		// The JSON string goes into the query as the info parameter. The request runs as a
		// coroutine on the instance, so nothing is sent when no instance exists.
		string url = string.Format("{0}?{1}={2}", Config.deviceStatsURL, urlKey, jsonStr);
		if(instance != null) {
			instance.StartCoroutine(instance.DoSendDevStats(url));
		}
	}
}
