/*
 * Forwards game requests to Java methods on the running Android activity through Unity's JNI
 * bridge. Each forwarding method stores a name in funcName, then calls InitAndroidPlugins to fetch
 * and cache the activity on first use. It then invokes a Java method by string name, with its
 * arguments boxed in an object array. Many regions call the same Java names, such as CallLogin and
 * CallPay, so calls from different regions reach the activity identically and only the logged name
 * differs. The notice, network-check and install calls go to UCGameSdk instead when
 * Config.chanelId equals ConfigDef.ChanelId.UC.
 */
using UnityEngine;

/// <summary>
/// All members are static, so the cached activity and funcName are shared by every caller for as
/// long as the class stays loaded.
/// </summary>
public class AndroidPlugin : MonoBehaviour {
	/// <summary>
	/// Holds the name set by the latest forwarding call. It is read only by the else branch of
	/// InitAndroidPlugins for logging, so it never changes which Java method runs.
	/// </summary>
	private static string funcName = "";
	
	/// <summary>
	/// Cached activity reference, null until the first InitAndroidPlugins call and reused by every
	/// later jo.Call. Nothing in this class sets it back to null.
	/// </summary>
	private static AndroidJavaObject jo = null;
	/// <summary>
	/// Must run before any jo.Call, which is why each forwarding method calls it first. Example:
	/// the first OpenCmgeSys call logs the null message and fetches the activity. A second
	/// OpenCmgeSys call skips the fetch and logs funcName, which is now OpenCmgeSys.
	/// </summary>
	public static void InitAndroidPlugins(){
		if(jo == null){
			Log("jo ins null!");
			// UnityPlayer's static currentActivity field yields the activity hosting the player.
			// AndroidJavaClass and GetStatic go through JNI, so this path works only in an Android
			// player.
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			// If this throws, jo stays null and the next forwarding call tries the fetch again.
			jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		}
		else{
			Log("funcName is :\t" + funcName);
		}
	}


	/// <summary>
	/// The string reaches Java as a String and the byte array as a Java byte array, so the Java
	/// method must accept (String, byte[]) in that order.
	/// </summary>
	public static void OpenSinaWeibo(string str,byte[] imgData){
		funcName = "OpenSinaWeibo";
		
		InitAndroidPlugins();
		
		Log("The device is : \t" + Application.platform);
		
		// The non-generic Call targets a Java method that returns void, so no value comes back to
		// C#. The same holds for every forwarding call here.
		jo.Call("OpenSinaWeibo",new object[]{str,imgData});
	}

	/// <summary>
	/// 开发者平台
	/// </summary>
	public static void OpenCmgeSys(){
		funcName = "OpenCmgeSys";
		
		InitAndroidPlugins();
		
		Log("The device is : \t" + Application.platform);
		
		// An empty object array sends no arguments, so the Java method must take none.
		jo.Call("OpenCmgeSys",new object[0]);
	}

	/// <summary>
	/// for Cub export.
	/// </summary>
	/// <param name="str">String.</param>
	/// <param name="imgData">Image data.</param>
	public static void OpenTecentWeibo(string str,byte[] imgData){
		funcName = "OpenTecentWeibo";
		
		InitAndroidPlugins();
		
		Log("The device is : \t" + Application.platform);
		
		jo.Call("OpenTecentWeibo",new object[]{str,imgData});
	}

	/// <summary>
	/// Sends the notification.
	/// </summary>
	/// <param name="timeSpan">Time span.</param>
	/// <param name="noticeText">Notice text.</param>
	public static void SendNotification(string timeSpan,string noticeText){
		// funcName records the Java method name rather than this C# method's name. It only affects
		// the log.
		funcName = "SendNotice";
		InitAndroidPlugins();
		
		// The third argument is the same fixed string that both cancel methods pass, so a send and
		// a later cancel hand Java identical values in that slot.
		jo.Call("SendNotice",new object[]{timeSpan,noticeText,"88888"});
	}

	/// <summary>
	/// Cancels the notification.
	/// </summary>
	public static void CancelNotification(){
		funcName = "CancelNotice";
		InitAndroidPlugins();

		jo.Call("CancelNotice",new object[]{"88888"});
	}

	/// <summary>
	/// Cancels the notification in background.[for Cug Export]
	/// </summary>
	public static void CancelNotificationInBackground(){
		// Same funcName, Java method and argument as CancelNotification, so the two calls have
		// identical effects.
		funcName = "CancelNotice";
		InitAndroidPlugins();
		
		jo.Call("CancelNotice",new object[]{"88888"});
	}
	
	/// <summary>
	/// Gotoes to you ai pay window.
	/// </summary>
	/// <param name="serverId">Server identifier.</param>
	/// <param name="roleName">Role name.</param>
	/// <param name="callback">游戏方透传标识</param>
	/// <param name="amount">游戏道具及价格，（元）。</param>
	public static void GoToYouAiPayWnd(string serverId,string roleName,string callback,int amount){
		funcName = "GotoPay";
		InitAndroidPlugins();
		// amount is boxed as an int and reaches Java as an int, so the Java GotoPay must take
		// (String, String, String, int) in this order.
		jo.Call("GotoPay",new object[]{serverId,roleName,callback,amount});
	}

	/// <summary>
	/// Logins to nineone.[离线SDK]
	/// </summary>
	public static void LoginToNineone(){
	}

	/// <summary>
	/// Logins to anzhi.[安智]
	/// </summary>
	public static void LoginToAnzhi(){
	}

	/// <summary>
	/// Logins to muzhiwan.[木指玩]
	/// </summary>
	public static void LoginToMuzhiwan(){
	}
	
	/// <summary>
	/// Logins to dangle.[当乐]
	/// </summary>
	public static void LoginToDangle(){
		funcName = "openLoginDiag";
		InitAndroidPlugins();

		// Calls openLoginDiag, a Java name that does not follow the Call prefix used by most later
		// regions.
		jo.Call("openLoginDiag", new object[0]);
	}

	/// <summary>
	/// Logins to youai.[优爱]
	/// </summary>
	public static void LoginToYouai(){
		funcName = "LoginToYouai";
		InitAndroidPlugins();
		// The Java method invoked is GoToLogin, while funcName logs the C# method name.
		jo.Call("GoToLogin",new object[0]);
	}

	/// <summary>
	/// Logins to CMGE.[CMGE]
	/// </summary>
	public static void LoginToCMGE(){
		funcName = "LoginToCMGE";
		InitAndroidPlugins();
		jo.Call("OpenLoginWnd",new object[0]);
	}

	/// <summary>
	/// Shows the CMGE float view.[CMGE]
	/// </summary>
	public static void ShowCMGEFloatView(){
		funcName = "ShowCMGEFloatView";
		InitAndroidPlugins();

		// Sends the two int literals as Java ints in this order.
		jo.Call("ShowFloatView",new object[]{10,200});
	}

	/// <summary>
	/// Opens the youai user center.[优爱]
	/// </summary>
	public static void OpenYouaiUserCenter(){
		funcName = "GotoUserCenter";
		InitAndroidPlugins();

		Log("The device is : \t" + Application.platform);
		
		jo.Call("GotoUserCenter",new object[0]);
	}

	///<summary>
	///
	///Log message to console.
	///
	///</summary>
	///
	/// <param name="msg">Message.</param>
	public static void Log(string msg){
        // Every log line in this class goes through here, so changing the logger here covers all
        // forwarding methods.
        UtilLog.LogNormal(msg);
	}

	//-------------------------------------------------------------
	#region XiaoMi

	public static void CallXiaoMiLogin(){
		funcName = "CallXiaoMiLogin";
		InitAndroidPlugins();

		// This region's Java names carry their own forms (CallXMLogin, CallXMLogout,
		// CallOpenUserCenter); only its pay call uses the shared CallPay.
		jo.Call("CallXMLogin", new object[0]);
	}

	public static void CallXiaoMiLogout(){
		funcName = "CallXiaoMiLogout";
		InitAndroidPlugins();

		jo.Call("CallXMLogout", new object[0]);
	}

	/// <summary>
	/// 用户中心
	/// </summary>
	public static void CallXiaoMiUserCenter(){
		funcName = "CallXiaoMiUserCenter";
		InitAndroidPlugins();
		
		jo.Call("CallOpenUserCenter", new object[0]);
	}

	public static void CallXiaoMiPay(string data){
		funcName = "CallXiaoMiPay";
		InitAndroidPlugins();
		
		// data is passed through unchanged as a single Java String. Every pay method below
		// forwards it the same way.
		jo.Call("CallPay", new object[]{data});
	}
	#endregion
	//-------------------------------------------------------------
	
	//-------------------------------------------------------------
	#region WanDouJia
	public static void CallWanDouJiaLogin(){
		funcName = "CallWanDouJiaLogin";
		InitAndroidPlugins();
		
		// From here on, each login method calls CallLogin, and the logout, user-center and pay
		// methods call CallLogout, CallUserCenter and CallPay. So this is the same JNI request as
		// the login in every later region that has one.
		jo.Call("CallLogin", new object[0]);
	}

	public static void CallWanDouJiaLogout(){
		funcName = "CallWanDouJiaLogout";
		InitAndroidPlugins();
		
		jo.Call("CallLogout", new object[0]);
	}
	
	/// <summary>
	/// 用户中心
	/// </summary>
	public static void CallWanDouJiaUserCenter(){
		funcName = "CallWanDouJiaUserCenter";
		InitAndroidPlugins();

		jo.Call("CallUserCenter", new object[0]);
	}
	
	public static void CallWanDouJiaPay(string data){
		funcName = "CallWanDouJiaPay";
		InitAndroidPlugins();
		
		jo.Call("CallPay", new object[]{data});
	}
	#endregion
	//-------------------------------------------------------------
	
	//-------------------------------------------------------------
	#region JiFeng
	public static void JiFengLogin(){
		// funcName here differs from the method name; it only changes the log line.
		funcName = "OpenJiFengLogin";
		InitAndroidPlugins();
		
		jo.Call("CallLogin", new object[0]);
	}

	public static void JiFengLogout(){
		funcName = "JiFengLogout";
		InitAndroidPlugins();
		
		jo.Call("CallLogout", new object[0]);
	}
	
	/// <summary>
	/// 用户中心
	/// </summary>
	public static void JiFengUserCenter(){
		funcName = "JiFengUserCenter";
		InitAndroidPlugins();

		jo.Call("CallUserCenter", new object[0]);
	}
	
	public static void CallJiFengPay(string data){
		funcName = "CallJiFengPay";
		InitAndroidPlugins();
		
		jo.Call("CallPay", new object[]{data});
	}
	#endregion
	//---------------------------------------------------------------

	//-------------------------------------------------------------
	#region DuoKu
	public static void CallDuoKuLogin(){
		funcName = "CallDuoKuLogin";
		InitAndroidPlugins();
		
		jo.Call("CallLogin", new object[0]);
	}

	public static void CallDuoKuLogout(){
		funcName = "CallDuoKuLogout";
		InitAndroidPlugins();
		
		jo.Call("CallLogout", new object[0]);
	}
	
	/// <summary>
	/// 用户中心
	/// </summary>
	public static void CallDuoKuUserCenter(){
		funcName = "CallDuoKuUserCenter";
		InitAndroidPlugins();
		
		jo.Call("CallUserCenter", new object[0]);
	}
	
	public static void CallDuoKuPay(string data){
		funcName = "CallDuoKuPay";
		InitAndroidPlugins();
		
		jo.Call("CallPay", new object[]{data});
	}
	#endregion
	//-------------------------------------------------------------
	
	//-------------------------------------------------------------
	#region QiHoo
	public static void CallQiHooLogin(){
		funcName = "CallQiHooLogin";
		InitAndroidPlugins();
		
		jo.Call("CallLogin", new object[0]);
	}

	public static void CallQiHooLogout(){
		funcName = "CallQiHooLogout";
		InitAndroidPlugins();
		
		jo.Call("CallLogout", new object[0]);
	}
	
	/// <summary>
	/// 用户中心
	/// </summary>
	public static void CallQiHooUserCenter(){
		funcName = "CallQiHooUserCenter";
		InitAndroidPlugins();
		
		jo.Call("CallUserCenter", new object[0]);
	}
	
	public static void CallQiHooPay(string data){
		funcName = "CallQiHooPay";
		InitAndroidPlugins();
		
		jo.Call("CallPay", new object[]{data});
	}
	#endregion
	//-------------------------------------------------------------

	//-------------------------------------------------------------

	#region MuZhiWan

	public static void CallMuzhiwanLogin(){
		funcName = "CallMuzhiwanLogin";
		InitAndroidPlugins();
		// Identical JNI request to the other regions' login calls; only funcName differs.
		jo.Call("CallLogin",new object[0]);
	}

	public static void CallMuzhiwanLogout(){
		funcName = "CallMuzhiwanLogout";
		InitAndroidPlugins();
		jo.Call("CallLogout",new object[0]);
	}
	
	public static void CallMuZhiWanPay(string data){
		funcName = "CallMuZhiWanPay";
		InitAndroidPlugins();
		
		jo.Call("CallPay",new object[]{data});
	}
	#endregion
	//--------------------------------------------------------------

	//--------------------------------------------------------------
	#region Ai Bei
	public static void CallAiBeiLogin(){
		funcName = "CallAiBeiLogin";
		InitAndroidPlugins();
		// Same shared CallLogin request as the other regions.
		jo.Call("CallLogin",new object[0]);
	}

	public static void CallAiBeiLogout(){
		funcName = "CallAiBeiLogout";
		InitAndroidPlugins();
		jo.Call("CallLogout",new object[0]);
	}

	public static void CallAiBeiUserCenter(){

	}

	public static void CallAiBeiPay(string data){
		funcName = "CallAiBeiPay";
		InitAndroidPlugins();

		jo.Call("CallPay", new object[]{data});
	}


	#endregion
	//--------------------------------------------------------------

    //-------------------------------------------------------------
	#region JinLi
	public static void CallJinLiLogin(){
		funcName = "CallJinLiLogin";
		InitAndroidPlugins();
		jo.Call("CallLogin",new object[0]);
	}
	
	public static void CallJinLiLogout(){

	}
	
	public static void CallJinLiUserCenter(){

	}
	
	public static void CallJinLiPay(string data){
		funcName = "CallJinLiPay";
		InitAndroidPlugins();
		
		// Forwards data to the shared CallPay like every other region's pay method.
		jo.Call("CallPay", new object[]{data});
	}
	
	
	#endregion
	//--------------------------------------------------------------

    //-------------------------------------------------------------
	#region YingYongHui
	public static void CallYingYongHuiLogin(){
		funcName = "CallJinLiLogin";
		InitAndroidPlugins();
		// The Java side receives the same CallLogin request as from any other region.
		jo.Call("CallLogin",new object[0]);
	}
	
	public static void CallYingYongHuiLogout(){

	}
	
	public static void CallYingYongHuiUserCenter(){
		funcName = "CallJinLiUserCenter";
		InitAndroidPlugins();
		jo.Call("CallUserCenter",new object[0]);
	}
	
	public static void CallYingYongHuiPay(string data){
		funcName = "CallYingYongHuiPay";
		InitAndroidPlugins();
		
		jo.Call("CallPay", new object[]{data});
	}
	#endregion
	//--------------------------------------------------------------

    //-------------------------------------------------------------
	#region AnZhi
	
	public static void CallAnZhiLogin(){
		funcName = "CallAnZhiLogin";
		InitAndroidPlugins();
		
		jo.Call("CallLogin",new object[0]);
	}
	
	public static void CallAnZhiLogout(){
		funcName = "CallAnZhiLogout";
		InitAndroidPlugins();
		jo.Call("CallLogout",new object[0]);
	}
	
	public static void CallAnZhiUserCenter(){
		funcName = "CallAnZhiUserCenter";
		InitAndroidPlugins();
		
		jo.Call("CallUserCenter",new object[0]);
	}
	
	public static void CallAnZhiPay(string data){
		funcName = "CallAnZhiPay";
		InitAndroidPlugins();

		// Same CallPay request as the other regions; data passes through unchanged.
		jo.Call("CallPay", new object[]{data});
	}
	
	#endregion
	//--------------------------------------------------------------

    //-------------------------------------------------------------
	#region NineOneAndroid
	public static void CallNineOneAndroidLogin(){
		funcName = "CallNineOneAndroidLogin";
		InitAndroidPlugins();
		jo.Call("CallLogin",new object[0]);
	}
	
	public static void CallNineOneAndroidLogout(){
		funcName = "CallNineOneAndroidLogout";
		InitAndroidPlugins();
		jo.Call("CallLogout",new object[0]);
	}
	
	public static void CallNineOneAndroidUserCenter(){
		funcName = "CallNineOneAndroidUserCenter";
		InitAndroidPlugins();
		jo.Call("CallUserCenter",new object[0]);
	}
	
	public static void CallNineOneAndroidPay(string data){
		funcName = "CallNineOneAndroidPay";
		InitAndroidPlugins();
		
		jo.Call("CallPay",new object[]{data});
	}
	
	public static void CallNineOneAndroidExit(){
		funcName = "CallNineOneAndroidExit";
		InitAndroidPlugins();
		// The only method in this class that calls the Java CallExit.
		jo.Call("CallExit",new object[0]);
	}
	
	#endregion
	//--------------------------------------------------------------

    //-------------------------------------------------------------
	#region Notice
	public static void CallSendNotice(int timeSpan,string noticeText,string titleText,int noticeId,string other){
		// Routing is decided on every call from Config.chanelId. On the UC branch
		// InitAndroidPlugins is not called, so jo is not touched.
		if(Config.chanelId == ConfigDef.ChanelId.UC){
			UCGameSdk.CallSendNotice(timeSpan,noticeText,titleText,noticeId,other);
		}else{
			funcName = "CallSendNotice";
			InitAndroidPlugins();
			// The boxed values reach Java as int, String, String, int, String, and the Java
			// signature must match that order.
			jo.Call("CallSendNotice",new object[]{timeSpan,noticeText,titleText,noticeId,other});
		}
	}

	/// <summary>
	/// Calls the cancel notice.
	/// </summary>
	/// <param name="noticeId">Notice identifier.</param>
	public static void CallCancelNotice(string noticeId){
		if(Config.chanelId == ConfigDef.ChanelId.UC){
			// Only the notice, network-check and install methods branch to UCGameSdk; every other
			// method here always uses jo.
			UCGameSdk.CallCancelNotice(noticeId);
		}else{
			funcName = "CallCancelNotice";
			InitAndroidPlugins();
			jo.Call("CallCancelNotice",new object[]{noticeId});
		}
	}
	#endregion
	//--------------------------------------------------------------

	//--------------------------------------------------------------
	#region Network
	/// <summary>
	/// Calls the check connect.
	/// </summary>
	public static void CallCheckConnect(){
		if(Config.chanelId == ConfigDef.ChanelId.UC){
			UCGameSdk.CallCheckConnect();
		}else{
			funcName = "CallCheckConnect";
			InitAndroidPlugins();
			// Sends no arguments and gets no result back through this call.
			jo.Call("CallCheckConnect",new object[0]);
		}
	}
	#endregion
	//--------------------------------------------------------------

	//--------------------------------------------------------------
	#region KooHoo
	/// <summary>
	/// Calls the koo hoo login.
	/// </summary>
	public static void CallKooHooLogin(){
		funcName = "CallKooHooLogin";
		InitAndroidPlugins();
		jo.Call("CallLogin",new object[0]);
	}

	/// <summary>
	/// Calls the koo hoo logout.
	/// </summary>
	public static void CallKooHooLogout(){

	}

	/// <summary>
	/// Calls the koo hoo user center.
	/// </summary>
	public static void CallKooHooUserCenter(){

	}

	/// <summary>
	/// Calls the koo hoo pay.
	/// </summary>
	/// <param name="data">Data.</param>
	public static void CallKooHooPay(string data){
		funcName = "CallKooHooPay";
		InitAndroidPlugins();
		
		jo.Call("CallPay",new object[]{data});
	}
	#endregion
	//--------------------------------------------------------------

	/// <summary>
	/// Calls the install app.
	/// </summary>
	/// <param name="appPath">App path.</param>
	public static void CallInstallApp(string appPath){
		// CheckVersion calls this with the full path of the update package it just saved under
		// persistentDataPath.
		if(Config.chanelId == ConfigDef.ChanelId.UC){
			UCGameSdk.CallInstallApp(appPath);
		}else{
			funcName = "CallInstallApp";
			InitAndroidPlugins();
			// appPath reaches Java as a single String.
			jo.Call("CallInstallApp",new object[]{appPath});
		}
	}
//--------------------------------------------------------------
	#region Lenovo
	/// <summary>
	/// Calls the lenovo login.
	/// </summary>
	public static void CallLenovoLogin(){
		funcName = "CallLenovoLogin";
		InitAndroidPlugins();
		jo.Call("CallLogin",new object[0]);
	}

	/// <summary>
	/// Calls the lenovo logout.
	/// </summary>
	public static void CallLenovoLogout(){

	}

	/// <summary>
	/// Calls the lenovo user center.
	/// </summary>
	public static void CallLenovoUserCenter(){
		funcName = "CallLenovoUserCenter";
		InitAndroidPlugins();
		// Shared CallUserCenter request, identical to the other regions'.
		jo.Call("CallUserCenter",new object[0]);
	}

	/// <summary>
	/// Calls the lenovo pay.
	/// </summary>
	/// <param name="data">Data.</param>
	public static void CallLenovoPay(string data){
		funcName = "CallLenovoPay";
		InitAndroidPlugins();
		
		jo.Call("CallPay",new object[]{data});
	}
	#endregion
	//--------------------------------------------------------------

	/// <summary>
	/// 华为
	/// </summary>
	#region HuaWei
	public static void CallHuaWeiLogin(){
		funcName = "CallHuaWeiLogin";
		InitAndroidPlugins();
		// Same CallLogin request as the other regions; the chosen region changes only funcName.
		jo.Call("CallLogin",new object[0]);
	}

	/// <summary>
	/// 华为退出
	/// </summary>
	public static void CallHuaWeiLogout(){
		funcName = "CallHuaWeiLogout";
		InitAndroidPlugins();
		jo.Call("CallLogout",new object[0]);
	}

	/// <summary>
	/// 华为用户中心
	/// </summary>
	public static void CallHuaWeiUserCenter(){
		funcName = "CallHuaWeiUserCenter";
		InitAndroidPlugins();
		jo.Call("CallUserCenter",new object[0]);
	}

	/// <summary>
	/// 华为支付
	/// </summary>
	/// <param name="data">Data.</param>
	public static void CallHuaWeiPay(string data){
		funcName = "CallHuaWeiPay";
		InitAndroidPlugins();
		
		// data goes unchanged to the shared Java CallPay.
		jo.Call("CallPay",new object[]{data});
	}
	#endregion
	//--------------------------------------------------------------

	#region YouKu
	/// <summary>
	/// Calls the you ku login.
	/// </summary>
	public static void CallYouKuLogin(){
		funcName = "CallYouKuLogin";
		InitAndroidPlugins();
		jo.Call("CallLogin",new object[0]);
	}

	/// <summary>
	/// Calls the you ku logout.
	/// </summary>
	public static void CallYouKuLogout(){
		funcName = "CallYouKuLogout";
		InitAndroidPlugins();
		jo.Call("CallLogout",new object[0]);
	}

	/// <summary>
	/// Calls the you ku user center.
	/// </summary>
	public static void CallYouKuUserCenter(){

	}

	/// <summary>
	/// Calls the you ku pay.
	/// </summary>
	/// <param name="data">Data.</param>
	public static void CallYouKuPay(string data){
		funcName = "CallYouKuPay";
		InitAndroidPlugins();

		// Same CallPay request as every other region's pay method.
		jo.Call("CallPay",new object[]{data});

	}
	#endregion

	//--------------------------------------------------------------

	/// <summary>
	/// Calls the vivo login.
	/// </summary>
	#region vivo
	public static void CallVivoLogin(){
		funcName = "CallVivoLogin";
		InitAndroidPlugins();
		jo.Call("CallLogin",new object[0]);
	}

	/// <summary>
	/// Calls the vivo logout.
	/// </summary>
	public static void CallVivoLogout(){
		funcName = "CallVivoLogout";
		InitAndroidPlugins();
		// Shared CallLogout request; only funcName distinguishes it in the log.
		jo.Call("CallLogout",new object[0]);
	}

	/// <summary>
	/// Calls the vivo user center.
	/// </summary>
	public static void CallVivoUserCenter(){
		funcName = "CallVivoUserCenter";
		InitAndroidPlugins();
		jo.Call("CallUserCenter",new object[0]);
	}

	/// <summary>
	/// Calls the vivo pay.
	/// </summary>
	/// <param name="data">Data.</param>
	public static void CallVivoPay(string data){
		funcName = "CallVivoPay";
		InitAndroidPlugins();
		
		// Like every pay method, this passes data unchanged as one String to the shared Java
		// CallPay.
		jo.Call("CallPay",new object[]{data});
		
	}
	#endregion

}
