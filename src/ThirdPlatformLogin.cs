/*
 * Routes account and payment actions to whichever third-party channel `Config.chanelId` names. A
 * static constructor fills five tables keyed by `ConfigDef.ChanelId` with handlers for login,
 * logout, user centre, auth-data building and pay, and a sixth table for exit. The public
 * `UnityCall` methods look up the current channel in the matching table at call time, then either
 * invoke the handler or log and return. Most handlers forward straight to `AndroidPlugin` or
 * `UCGameSdk`. The `GetAuthData` handlers split an '&'-joined string into fields and serialize
 * chosen ones into a JSON object with MiniJSON.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// All members except `OnSdkLogOut` are static, so the tables and the dispatch methods work whether
/// or not any instance of this component exists in a scene.
/// </summary>
public class ThirdPlatformLogin : MonoBehaviour 
{
    /// <summary>
    /// Takes the raw '&amp;'-separated string from the SDK side and returns JSON text.
    /// `UnityCallGetAuthData` returns `string.Empty` instead when the channel has no handler.
    /// </summary>
    delegate String GetAuthDataFunc(String args);
    delegate void LoginFunc();
    delegate void LogoutFunc();
	/// <summary>
	/// These two delegates must be public because C# requires a public field's type to be at least
	/// as accessible as the field, and `openPayFuncs` and `openExitFuncs` are public.
	/// </summary>
	public delegate void OpenPayFunc(string data);
    delegate void OpenUserFunc();
	public delegate void OpenExitFunc();

    /// <summary>
    /// Each table maps a channel id to exactly one handler, while one handler may be registered
    /// under several ids.
    /// </summary>
    static Dictionary<ConfigDef.ChanelId, LoginFunc> loginFuncs;
    static Dictionary<ConfigDef.ChanelId, LogoutFunc> logoutFuncs;
    static Dictionary<ConfigDef.ChanelId, OpenUserFunc> openUserFuncs;
    static Dictionary<ConfigDef.ChanelId, GetAuthDataFunc> getAuthDataFuncs;
    /// <summary>
    /// Public and mutable, so other code can add or replace pay and exit handlers after the static
    /// constructor runs. Later `UnityCallPay` and `UnityCallSDKExit` lookups see whatever the table
    /// holds at that moment.
    /// </summary>
    public static Dictionary<ConfigDef.ChanelId, OpenPayFunc> openPayFuncs;
    public static Dictionary<ConfigDef.ChanelId, OpenExitFunc> openExitFuncs;

    /// <summary>
    /// Runs once, before the first access to any static member, so every `UnityCall` entry point
    /// sees filled tables. `Dictionary.Add` throws on a repeated key, so registering a channel
    /// twice in one table makes the type initializer fail, and every later use of this class then
    /// throws `TypeInitializationException`.
    /// </summary>
    static ThirdPlatformLogin()
    {
        loginFuncs = new Dictionary<ConfigDef.ChanelId, LoginFunc>();

        loginFuncs.Add(ConfigDef.ChanelId.WanDouJia, CallWanDouJiaLogin);
        loginFuncs.Add(ConfigDef.ChanelId.JiFeng, CallJiFengLogin);
        loginFuncs.Add(ConfigDef.ChanelId.KuaiYong, CallKuaiYongLogin);
        loginFuncs.Add(ConfigDef.ChanelId.XiaoMi, CallXiaoMiLogin);
        loginFuncs.Add(ConfigDef.ChanelId.PP, CallPPLogin);
        loginFuncs.Add(ConfigDef.ChanelId.UC, CallUCLogin);
        loginFuncs.Add(ConfigDef.ChanelId.DuoKu, CallDuoKuLogin);
        loginFuncs.Add(ConfigDef.ChanelId.QiHoo, CallQiHooLogin);
        loginFuncs.Add(ConfigDef.ChanelId.Muzhiwan, CallMuzhiwanLogin);
        // `AiBei`, `Mt17173`, `JiYouWang`, `MoJiChina` and `NDuo` all map to the `AiBei` handlers
        // here and in the logout, user-centre, auth-data and pay tables. A change to any
        // `CallAiBei` method therefore affects all five channels at once.
        loginFuncs.Add(ConfigDef.ChanelId.AiBei, CallAiBeiLogin);
        loginFuncs.Add(ConfigDef.ChanelId.Mt17173, CallAiBeiLogin);
        loginFuncs.Add(ConfigDef.ChanelId.JiYouWang, CallAiBeiLogin);
        loginFuncs.Add(ConfigDef.ChanelId.YouKu, CallYouKuLogin);
        loginFuncs.Add(ConfigDef.ChanelId.MoJiChina, CallAiBeiLogin);
        loginFuncs.Add(ConfigDef.ChanelId.NDuo, CallAiBeiLogin);
        loginFuncs.Add(ConfigDef.ChanelId.JinLi, CallJinLiLogin);
        loginFuncs.Add(ConfigDef.ChanelId.YingYongHui, CallYingYongHuiLogin);
        loginFuncs.Add(ConfigDef.ChanelId.AnZhi, CallAnZhiLogin);
        loginFuncs.Add(ConfigDef.ChanelId.NineOneIOS, CallNineOneIOSLogin);
        loginFuncs.Add(ConfigDef.ChanelId.Itools, CallItoolsLogin);
		loginFuncs.Add(ConfigDef.ChanelId.NineOneAndroid, CallNineOneAndroidLogin);
		loginFuncs.Add(ConfigDef.ChanelId.Tongbutui, CallTongbutuiLogin);
		loginFuncs.Add(ConfigDef.ChanelId.KooHoo, CallKooHooLogin);
		loginFuncs.Add(ConfigDef.ChanelId.Haima, CallHaimaLogin);
		loginFuncs.Add(ConfigDef.ChanelId.Lenovo, CallLenovoLogin);
		loginFuncs.Add(ConfigDef.ChanelId.HuaWei, CallHuaWeiLogin);
		loginFuncs.Add(ConfigDef.ChanelId.Vivo, CallVivoLogin);




        // Holds the same 27 channel keys as `loginFuncs`, so each channel with a login route also
        // has a logout route.
        logoutFuncs = new Dictionary<ConfigDef.ChanelId, LogoutFunc>();

		logoutFuncs.Add(ConfigDef.ChanelId.WanDouJia, CallWanDouJiaLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.JiFeng, CallJiFengLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.KuaiYong, CallKuaiYongLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.XiaoMi, CallXiaoMiLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.PP, CallPPLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.UC, CallUCLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.DuoKu, CallDuoKuLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.QiHoo, CallQiHooLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.Muzhiwan, CallMuzhiwanLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.AiBei, CallAiBeiLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.Mt17173, CallAiBeiLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.JiYouWang, CallAiBeiLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.YouKu, CallYouKuLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.MoJiChina, CallAiBeiLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.NDuo, CallAiBeiLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.JinLi, CallJinLiLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.YingYongHui, CallYingYongHuiLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.AnZhi, CallAnZhiLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.NineOneIOS, CallNineOneIOSLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.Itools, CallItoolsLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.NineOneAndroid, CallNineOneAndroidLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.Tongbutui, CallTongbutuiLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.KooHoo, CallKooHooLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.Haima, CallHaimaLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.Lenovo, CallLenovoLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.HuaWei, CallHuaWeiLogout);
		logoutFuncs.Add(ConfigDef.ChanelId.Vivo, CallVivoLogout);


		
		
		// Holds the same 27 keys again. A channel missing from this table is reported by
		// `UnityCallSDKUserCenter` only at normal log level, not as an error.
		openUserFuncs = new Dictionary<ConfigDef.ChanelId, OpenUserFunc>();

		openUserFuncs.Add(ConfigDef.ChanelId.WanDouJia, CallWanDouJiaUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.JiFeng, CallJiFengUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.KuaiYong, CallKuaiYongUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.XiaoMi, CallXiaoMiUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.PP, CallPPUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.UC, CallUCUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.DuoKu, CallDuoKuUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.QiHoo, CallQiHooUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.Muzhiwan, CallMuzhiwanUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.AiBei, CallAiBeiUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.Mt17173, CallAiBeiUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.JiYouWang, CallAiBeiUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.YouKu, CallYouKuUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.MoJiChina, CallAiBeiUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.NDuo, CallAiBeiUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.JinLi, CallJinLiUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.YingYongHui, CallYingYongHuiUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.AnZhi, CallAnZhiUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.NineOneIOS, CallNineOneIOSUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.Itools, CallItoolsUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.NineOneAndroid, CallNineOneAndroidUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.Tongbutui, CallTongbutuiUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.KooHoo, CallKooHooUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.Haima, CallHaimaUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.Lenovo, CallLenovoUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.HuaWei, CallHuaWeiUserCenter);
		openUserFuncs.Add(ConfigDef.ChanelId.Vivo, CallVivoUserCenter);







		
		
		
		// Each handler here reads fields at fixed indexes, so the order of the '&'-separated
		// fields produced on the SDK side must match the indexes that channel's handler reads. Too
		// few fields throw `IndexOutOfRangeException` out of `UnityCallGetAuthData`.
		getAuthDataFuncs = new Dictionary<ConfigDef.ChanelId, GetAuthDataFunc>();

		// SolsaVo appears only in this table, so that channel can build auth data but has no
		// login, logout, user-centre or pay route and logs an error or note when those are
		// requested.
		getAuthDataFuncs.Add(ConfigDef.ChanelId.SolsaVo, CallSolsaVoGetAuthData);						

		getAuthDataFuncs.Add(ConfigDef.ChanelId.Lenovo, CallLenovoGetAuthData);						

		getAuthDataFuncs.Add(ConfigDef.ChanelId.WanDouJia, CallWanDouJiaGetAuthData);						

		
		getAuthDataFuncs.Add(ConfigDef.ChanelId.JiFeng, CallJiFengGetAuthData);						

		getAuthDataFuncs.Add(ConfigDef.ChanelId.KuaiYong, CallKuaiYongGetAuthData);						

		getAuthDataFuncs.Add(ConfigDef.ChanelId.XiaoMi, CallXiaoMiGetAuthData);							

		getAuthDataFuncs.Add(ConfigDef.ChanelId.PP, CallPPGetAuthData);										

		getAuthDataFuncs.Add(ConfigDef.ChanelId.UC, CallUCGetAuthData);										

		getAuthDataFuncs.Add(ConfigDef.ChanelId.DuoKu, CallDuoKuGetAuthData);											

		getAuthDataFuncs.Add(ConfigDef.ChanelId.QiHoo, CallQiHooGetAuthData);												

		getAuthDataFuncs.Add(ConfigDef.ChanelId.Muzhiwan, CallMuzhiwanGetAuthData);												

		getAuthDataFuncs.Add(ConfigDef.ChanelId.AiBei, CallAiBeiGetAuthData);													

		getAuthDataFuncs.Add(ConfigDef.ChanelId.Mt17173, CallAiBeiGetAuthData);													

		getAuthDataFuncs.Add(ConfigDef.ChanelId.JiYouWang, CallAiBeiGetAuthData);														

		getAuthDataFuncs.Add(ConfigDef.ChanelId.YouKu, CallYouKuGetAuthData);															

		getAuthDataFuncs.Add(ConfigDef.ChanelId.MoJiChina, CallAiBeiGetAuthData);														

		getAuthDataFuncs.Add(ConfigDef.ChanelId.NDuo, CallAiBeiGetAuthData);																

		getAuthDataFuncs.Add(ConfigDef.ChanelId.JinLi, CallJinLiGetAuthData);																

		getAuthDataFuncs.Add(ConfigDef.ChanelId.YingYongHui, CallYingYongHuiGetAuthData);																	

		getAuthDataFuncs.Add(ConfigDef.ChanelId.AnZhi, CallAnZhiGetAuthData);
		
		getAuthDataFuncs.Add(ConfigDef.ChanelId.NineOneIOS, CallNineOneIOSGetAuthData);


		getAuthDataFuncs.Add(ConfigDef.ChanelId.Itools, CallItoolsGetAuthData);

		getAuthDataFuncs.Add(ConfigDef.ChanelId.NineOneAndroid, CallNineOneAndroidGetAuthData);

		getAuthDataFuncs.Add(ConfigDef.ChanelId.Tongbutui, CallTongbutuiGetAuthData);

		getAuthDataFuncs.Add(ConfigDef.ChanelId.KooHoo, CallKooHooGetAuthData);

		getAuthDataFuncs.Add(ConfigDef.ChanelId.Haima, CallHaimaGetAuthData);

		getAuthDataFuncs.Add(ConfigDef.ChanelId.HuaWei, CallHuaWeiGetAuthData);

		getAuthDataFuncs.Add(ConfigDef.ChanelId.Vivo, CallVivoGetAuthData);







        // Pay handlers receive the data string exactly as `UnityCallPay` got it. Of these
        // handlers, only `CallUCPay` parses it in this class; the others that have a body hand it
        // to `AndroidPlugin` unchanged.
        openPayFuncs = new Dictionary<ConfigDef.ChanelId, OpenPayFunc>();

        openPayFuncs.Add(ConfigDef.ChanelId.WanDouJia, CallWanDouJiaPay);
        openPayFuncs.Add(ConfigDef.ChanelId.QiHoo, CallQiHooPay);
        openPayFuncs.Add(ConfigDef.ChanelId.XiaoMi, CallXiaoMiPay);
        openPayFuncs.Add(ConfigDef.ChanelId.KuaiYong, CallKuaiYongPay);
        openPayFuncs.Add(ConfigDef.ChanelId.DuoKu, CallDuoKuPay);
        openPayFuncs.Add(ConfigDef.ChanelId.PP, CallPPPay);
        openPayFuncs.Add(ConfigDef.ChanelId.NineOneIOS, CallNineOneIOSPay);
        openPayFuncs.Add(ConfigDef.ChanelId.Itools, CallItoolsPay);

		openPayFuncs.Add(ConfigDef.ChanelId.Tongbutui, CallTongbutuiPay);

		openPayFuncs.Add(ConfigDef.ChanelId.Haima, CallHaimaPay);

		openPayFuncs.Add(ConfigDef.ChanelId.Lenovo, CallLenovoPay);

		openPayFuncs.Add(ConfigDef.ChanelId.UC, CallUCPay);

		openPayFuncs.Add(ConfigDef.ChanelId.HuaWei, CallHuaWeiPay);

		openPayFuncs.Add(ConfigDef.ChanelId.AnZhi, CallAnZhiPay);

		openPayFuncs.Add(ConfigDef.ChanelId.YouKu, CallYouKuPay);							// 优酷支付

		openPayFuncs.Add(ConfigDef.ChanelId.AiBei, CallAiBeiPay);							// 艾贝支付

		openPayFuncs.Add(ConfigDef.ChanelId.Mt17173, CallAiBeiPay);							// 艾贝支付

		openPayFuncs.Add(ConfigDef.ChanelId.JiYouWang, CallAiBeiPay);						// 艾贝支付

		openPayFuncs.Add(ConfigDef.ChanelId.MoJiChina, CallAiBeiPay);						// 艾贝支付		

		openPayFuncs.Add(ConfigDef.ChanelId.NDuo, CallAiBeiPay);							// 艾贝支付

		openPayFuncs.Add(ConfigDef.ChanelId.Muzhiwan, CallMuZhiWanPay);

		openPayFuncs.Add(ConfigDef.ChanelId.JinLi, CallJinLiPay);

		openPayFuncs.Add(ConfigDef.ChanelId.NineOneAndroid, CallNineOneAndroidPay);

		openPayFuncs.Add(ConfigDef.ChanelId.Vivo, CallVivoPay);				 				// vivo支付

		openPayFuncs.Add(ConfigDef.ChanelId.JiFeng, CallJiFengPay);


		openPayFuncs.Add(ConfigDef.ChanelId.YingYongHui, CallYingYongHuiPay);

		openPayFuncs.Add(ConfigDef.ChanelId.KooHoo, CallKooHooPay);

		// Only `NineOneAndroid` has an exit handler. Every other channel falls back to
		// `Main.OpenQuitDialog` inside `UnityCallSDKExit`.
		openExitFuncs = new Dictionary<ConfigDef.ChanelId, OpenExitFunc>();
		openExitFuncs.Add(ConfigDef.ChanelId.NineOneAndroid, CallNineOneAndroidExit);			
    }

    /// <summary>
    /// Looks up the handler for whatever channel `Config.chanelId` holds right now, so changing
    /// that value redirects the next call without touching the tables. A miss leaves `func` null,
    /// logs an error and returns `string.Empty` rather than throwing.
    /// </summary>
    public static String UnityCallGetAuthData(String args)
    {
        GetAuthDataFunc func = null;
        getAuthDataFuncs.TryGetValue(Config.chanelId, out func);

        if (func == null)
        {
            UtilLog.LogError("no getAuthData func found for channel id :\t" + Config.chanelId);
            return string.Empty;
        }

        // Exceptions thrown inside the handler, such as a null `args` reaching `Split` or too few
        // fields, are not caught here and propagate to the caller.
        return func(args);
    }
    
    /// <summary>
    /// A missing exit handler is not treated as an error. The game's own quit dialog is shown
    /// instead, and one call never runs both the channel handler and the dialog.
    /// </summary>
    public static void UnityCallSDKExit()
    {
		OpenExitFunc func = null;
        openExitFuncs.TryGetValue(Config.chanelId, out func);

        if (func == null)
        {
        	Main.OpenQuitDialog();
			return;
        }

        func();
    }

    /// <summary>
    /// A miss is logged as an error, unlike user centre and pay, which log at normal level and
    /// return quietly.
    /// </summary>
    public static void UnityCallSDKLogin()
    {
        LoginFunc func = null;
        loginFuncs.TryGetValue(Config.chanelId, out func);

        if (func == null)
        {
            UtilLog.LogError("no login func found for channel id :\t" + Config.chanelId);
            return;
        }

        func();
    }

	/// <summary>
	/// Same lookup pattern as login. Nothing in this class is reset on logout, since its only state
	/// is the handler tables.
	/// </summary>
	public static void UnityCallSDKLogout()
    {
        LogoutFunc func = null;
        logoutFuncs.TryGetValue(Config.chanelId, out func);

        if (func == null)
        {
            UtilLog.LogError("no logout func found for channel id :\t" + Config.chanelId);
            return;
        }

        func();
    }
	
    public static void UnityCallSDKUserCenter()
    {
        OpenUserFunc func = null;
        openUserFuncs.TryGetValue(Config.chanelId, out func);

        if (func == null)
        {
			UtilLog.LogNormal("no open user center func found for channel id :\t" + Config.chanelId);
            return;
        }

        func();
    }

    /// <summary>
    /// Rejects null or empty data before the lookup, so every pay handler can assume a non-empty
    /// string. For example, with `Config.chanelId` set to `UC`, a JSON order string passes this
    /// check, the lookup finds `CallUCPay`, and that method receives the string unchanged.
    /// </summary>
    public static void UnityCallPay(string data)
	{
		if (String.IsNullOrEmpty(data))
		{
			Debug.LogWarning("Warning pay data is null!");
			return;
		}

        OpenPayFunc func = null;
        openPayFuncs.TryGetValue(Config.chanelId, out func);
		
        if (func == null)
        {
			UtilLog.LogNormal("no open pay function func found for channel id :\t" + Config.chanelId + " data=" + data);
            return;
        }
		
		func(data);
    }

    /// <summary>
    /// Keeps only the first '&amp;'-separated field as token and ignores any further fields. A null
    /// argument throws `NullReferenceException` at `Split`. Example: `"abc&amp;x"` yields
    /// `{"token":"abc"}`.
    /// </summary>
    static String CallSolsaVoGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string token = results[0];
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("token", token);

        return Json.Serialize(dic);
    }
	

    /// <summary>
    /// Needs at least three fields because index 2 is read. For example, `"u1&amp;dev&amp;t9"`
    /// yields uid `u1` and token `t9`, and the second field is not written to the output. Two or
    /// fewer fields throw `IndexOutOfRangeException`.
    /// </summary>
    static String CallWanDouJiaGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string uid = results[0];
        string devinfo = results[1];
        string token = results[2];

        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("uid", uid);
        dic.Add("token", token);

        return Json.Serialize(dic);
    }

    static void CallWanDouJiaLogin()
    {		
        AndroidPlugin.CallWanDouJiaLogin();
    }

    static void CallWanDouJiaLogout()
    {
        AndroidPlugin.CallWanDouJiaLogout();
    }

	static void CallWanDouJiaUserCenter()
	{
		AndroidPlugin.CallWanDouJiaUserCenter();
	}
	
    /// <summary>
    /// Forwards the pay string to the plugin unchanged, with no parsing on this side.
    /// </summary>
    static void CallWanDouJiaPay(string data)
    {
        AndroidPlugin.CallWanDouJiaPay(data);
    }	
	
	
    /// <summary>
    /// Uses the same single-field token layout as `CallSolsaVoGetAuthData`; extra fields are
    /// ignored.
    /// </summary>
    static String CallKuaiYongGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string token = results[0];       
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
		dic.Add("token", token);

        return Json.Serialize(dic);
    }

    static void CallKuaiYongLogin()
    {			
    }

    static void CallKuaiYongLogout()
    {	
    }

	static void CallKuaiYongUserCenter()
	{		
	}
	
    static void CallKuaiYongPay(string data)
    {	
    }

    /// <summary>
    /// Uses the single-field token layout: the first field becomes token and the rest are ignored.
    /// </summary>
    static String CallPPGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string token = results[0];
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("token", token);

        return Json.Serialize(dic);
    }

    static void CallPPLogin()
    {		
    }

    static void CallPPLogout()
    {
    }
	
	static void CallPPUserCenter()
	{
	}

    static void CallPPPay(string data)
    {
    }


    /// <summary>
    /// Uses the single-field token layout. Its login, logout and user-centre calls use
    /// `AndroidPlugin` methods named without the `Call` prefix.
    /// </summary>
    static String CallJiFengGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string token = results[0];
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("token", token);

        return Json.Serialize(dic);
    }

    static void CallJiFengLogin()
    {		
        AndroidPlugin.JiFengLogin();
    }

    static void CallJiFengLogout()
    {
        AndroidPlugin.JiFengLogout();
    }

    static void CallJiFengUserCenter()
    {
        AndroidPlugin.JiFengUserCenter();
    }

    static void CallJiFengPay(string data)
    {
        AndroidPlugin.CallJiFengPay(data);
    }


    /// <summary>
    /// The SDK side must send uid first and session second. For example, `"42&amp;s7"` yields uid
    /// `42` and session `s7`, while a single field throws `IndexOutOfRangeException`.
    /// </summary>
    static String CallXiaoMiGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string uid = results[0];
        string session = results[1];
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("session", session);
        dic.Add("uid", uid);

        return Json.Serialize(dic);
    }

    static void CallXiaoMiLogin()
    {			
        AndroidPlugin.CallXiaoMiLogin();
    }

    static void CallXiaoMiLogout()
    {
        AndroidPlugin.CallXiaoMiLogout();
    }
	
	static void CallXiaoMiUserCenter()
	{		
        AndroidPlugin.CallXiaoMiUserCenter();
	}
	
  
    static void CallXiaoMiPay(string data)
    {	
        AndroidPlugin.CallXiaoMiPay(data);
    }

    /// <summary>
    /// Reads three fields, so the input must contain at least three even though only uid and
    /// session reach the JSON. For example, `"u&amp;s&amp;g"` yields uid `u` and session `s`.
    /// </summary>
    static String CallDuoKuGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string uid = results[0];
        string session = results[1];
        string sign = results[2];
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("session", session);
        dic.Add("uid", uid);

        return Json.Serialize(dic);
    }

    static void CallDuoKuLogin()
    {
        AndroidPlugin.CallDuoKuLogin();
    }

    static void CallDuoKuLogout()
    {
        AndroidPlugin.CallDuoKuLogout();
    }
	
	static void CallDuoKuUserCenter()
	{
		AndroidPlugin.CallDuoKuUserCenter();
	}

    static void CallDuoKuPay(string data)
    {
        AndroidPlugin.CallDuoKuPay(data);
    }


    /// <summary>
    /// Sends the single field under the key `code` rather than `token`.
    /// </summary>
    static String CallQiHooGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string code = results[0];
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("code", code);

        return Json.Serialize(dic);
    }

    static void CallQiHooLogin()
    {
        AndroidPlugin.CallQiHooLogin();
    }


    static void CallQiHooLogout()
    {
        AndroidPlugin.CallQiHooLogout();
    }


    static void CallQiHooUserCenter()
    {
        AndroidPlugin.CallQiHooUserCenter();
    }

    static void CallQiHooPay(string data)
    {
        AndroidPlugin.CallQiHooPay(data);
    }


    /// <summary>
    /// Sends the first field under the key `sid`.
    /// </summary>
    static String CallUCGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string sid = results[0];

        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("sid", sid);

        return Json.Serialize(dic);
    }

    /// <summary>
    /// UC is routed to `UCGameSdk` instead of `AndroidPlugin` for login, logout, user centre and
    /// pay.
    /// </summary>
    static void CallUCLogin()
    {
		UCGameSdk.login(false, String.Empty);
    }

    static void CallUCLogout()
    {
		UCGameSdk.logout();
    }
	
	static void CallUCUserCenter()
	{
		UCGameSdk.enterUserCenter();
	}
	
    /// <summary>
    /// Expects a JSON object, not the '&amp;' format the auth handlers use. A missing key throws
    /// `KeyNotFoundException`. `allowContinuousPay` must be a JSON boolean for the cast to succeed,
    /// and the string fields must be JSON strings or null, or the cast throws
    /// `InvalidCastException`.
    /// </summary>
    static void CallUCPay(string data)
    {
		Dictionary<string, object> dic = ((Dictionary<string, object>)Json.Deserialize(data));
		bool allowContinuousPay = (bool)(dic["allowContinuousPay"]);
		double money = Convert.ToDouble(dic["money"]);
		int serverId = Convert.ToInt32(dic["serverId"]);
		string uid = (string)(dic["uid"]);
		string nickName = (string)(dic["nickName"]);
		string grade = (string)(dic["grade"]);
		string orderId = (string)(dic["orderId"]);
		string notifyUrl = (string)(dic["notifyUrl"]);

		// The money value is divided by 100 before the float cast, so 600 becomes 6.0 and 1999
		// becomes 19.99.
		UCGameSdk.pay(allowContinuousPay, (float)(money / 100), UCConfig.serverid, uid, nickName, grade, orderId, notifyUrl);
    }


    static String CallMuzhiwanGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string token = results[0];
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("token", token);

        return Json.Serialize(dic);
    }

    static void CallMuzhiwanLogin()
    {
        AndroidPlugin.CallMuzhiwanLogin();
    }

    static void CallMuzhiwanLogout()
    {
        AndroidPlugin.CallMuzhiwanLogout();
    }

	static void CallMuzhiwanUserCenter()
	{
	}

    static void CallMuZhiWanPay(string data)
    {
        AndroidPlugin.CallMuZhiWanPay(data);
    }

	/// <summary>
	/// The only instance method. It takes one string, so Unity's SendMessage can reach it by name;
	/// it ignores `msg` and returns the player to the login panel.
	/// </summary>
	public void OnSdkLogOut(string msg)
	{
		Login.BackToLoginPanel();
	}


    /// <summary>
    /// Shared by five channel ids. Sends the first field as uid and ignores the rest.
    /// </summary>
    static String CallAiBeiGetAuthData(String data)       
    {
        string[] results = data.Split('&');

        string uid = results[0];
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("uid", uid);

        return Json.Serialize(dic);
    }

    static void CallAiBeiLogin()
    {
        AndroidPlugin.CallAiBeiLogin();
    }

    static void CallAiBeiLogout()
    {
        AndroidPlugin.CallAiBeiLogout();
    }

    static void CallAiBeiUserCenter()
    {
        AndroidPlugin.CallAiBeiUserCenter();
    }

    static void CallAiBeiPay(string data)
    {
        AndroidPlugin.CallAiBeiPay(data);
    }


    /// <summary>
    /// Needs five fields in the order token, playerid, amigoUserId, amigoTn, amigoNa, and copies
    /// each to a JSON key of the same name. Four or fewer fields throw `IndexOutOfRangeException`.
    /// </summary>
    static String CallJinLiGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string token = results[0];
		string playerid = results[1];
		string amigoUserId = results[2];
		string amigoTn = results[3];
		string amigoNa = results[4];
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("token", token);
		dic.Add("playerid", playerid);
		dic.Add("amigoUserId", amigoUserId);
		dic.Add("amigoTn", amigoTn);
		dic.Add("amigoNa", amigoNa);

        return Json.Serialize(dic);
    }

    static void CallJinLiLogin()
    {
        AndroidPlugin.CallJinLiLogin();
    }

    static void CallJinLiLogout()
    {
    }
	
	static void CallJinLiUserCenter()
	{
	}
	
    static void CallJinLiPay(string data)
    {
        AndroidPlugin.CallJinLiPay(data);
    }



    /// <summary>
    /// Reads the first field as a token but sends it under the key `uid`, so the receiving side
    /// sees a uid field.
    /// </summary>
    static String CallYingYongHuiGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string token = results[0];
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("uid", token);

        return Json.Serialize(dic);
    }

    static void CallYingYongHuiLogin()
    {
        AndroidPlugin.CallYingYongHuiLogin();
    }

    static void CallYingYongHuiLogout()
    {
    }
	
	static void CallYingYongHuiUserCenter()
	{
		AndroidPlugin.CallYingYongHuiUserCenter();
	}
	
    static void CallYingYongHuiPay(string data)
    {
        AndroidPlugin.CallYingYongHuiPay(data);
    }


    /// <summary>
    /// Sends the first field under `sid`, the same key `CallUCGetAuthData` uses.
    /// </summary>
    static String CallAnZhiGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string token = results[0];
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("sid", token);

        return Json.Serialize(dic);
    }

    static void CallAnZhiLogin()
    {
        AndroidPlugin.CallAnZhiLogin();
    }

    static void CallAnZhiLogout()
    {
        AndroidPlugin.CallAnZhiLogout();
    }
	
	static void CallAnZhiUserCenter()
	{
        AndroidPlugin.CallAnZhiUserCenter();
	}
	
    static void CallAnZhiPay(string data)
    {
        AndroidPlugin.CallAnZhiPay(data);
    }

    /// <summary>
    /// The input order is uin then sessionid, and both are copied under the same names. For
    /// example, `"7&amp;ab"` yields uin `7` and sessionid `ab`.
    /// </summary>
    static String CallNineOneIOSGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string uin = results[0];
		string sessionid = results[1];
		
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("uin", uin);
		dic.Add("sessionid", sessionid);

        return Json.Serialize(dic);
    }

    static void CallNineOneIOSLogin()
    {
    }

    static void CallNineOneIOSLogout()
    {
    }
	
	static void CallNineOneIOSUserCenter()
	{
	}
	
    static void CallNineOneIOSPay(string data)
    {
    	
    }


    /// <summary>
    /// Sends the first field under the key `sessionid`.
    /// </summary>
    static String CallItoolsGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string token = results[0];
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("sessionid", token);

        return Json.Serialize(dic);
    }

    static void CallItoolsLogin()
    {
    }

    static void CallItoolsLogout()
    {
    }
	
	static void CallItoolsUserCenter()
	{
	}
	
    static void CallItoolsPay(string data)
    {
    	
    }


    /// <summary>
    /// The input order is token, sessionid, uin, and the third field is renamed `loginUin` in the
    /// output. For example, `"t&amp;s&amp;9"` yields token `t`, sessionid `s` and loginUin `9`.
    /// </summary>
    static String CallNineOneAndroidGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string token = results[0];
		string sessionid = results[1];
		string uin = results[2];
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("token", token);
		dic.Add("sessionid", sessionid);
		dic.Add("loginUin", uin);
		   
        return Json.Serialize(dic);
    }

    static void CallNineOneAndroidLogin()
    {
        AndroidPlugin.CallNineOneAndroidLogin();
    }

    static void CallNineOneAndroidLogout()
    {
        AndroidPlugin.CallNineOneAndroidLogout();
    }
	
	static void CallNineOneAndroidUserCenter()
	{
        AndroidPlugin.CallNineOneAndroidUserCenter();
	}
	
    static void CallNineOneAndroidPay(string data)
    {
        AndroidPlugin.CallNineOneAndroidPay(data);
    }
	
    /// <summary>
    /// Reached only through `openExitFuncs`, from `UnityCallSDKExit`.
    /// </summary>
    static void CallNineOneAndroidExit()
    {
        AndroidPlugin.CallNineOneAndroidExit();
    }

    /// <summary>
    /// Uses the single-field token layout; extra fields are ignored.
    /// </summary>
    static String CallTongbutuiGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string token = results[0];
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("token", token);

        return Json.Serialize(dic);
    }

    static void CallTongbutuiLogin()
    {
    }

    static void CallTongbutuiLogout()
    {
    }
	
	static void CallTongbutuiUserCenter()
	{
	}
	
    static void CallTongbutuiPay(string data)
    {
    	
    }

    /// <summary>
    /// Reads indexes 0 and 1, so at least two '&amp;'-separated fields are required, and a single
    /// field throws `IndexOutOfRangeException`.
    /// </summary>
    static String CallKooHooGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string token = results[0];
        string userId = results[1];
        string userName = results[1];
        string sign = results[1];
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("token", token);
		dic.Add("userID", userId);
		dic.Add("userName", userName);
		dic.Add("sign", sign);

        return Json.Serialize(dic);
    }

    static void CallKooHooLogin()
    {
        AndroidPlugin.CallKooHooLogin();
    }

    static void CallKooHooLogout()
    {
        AndroidPlugin.CallKooHooLogout();
    }
	
	static void CallKooHooUserCenter()
	{
        AndroidPlugin.CallKooHooUserCenter();
	}
	
    static void CallKooHooPay(string data)
    {
        AndroidPlugin.CallKooHooPay(data);
    }	
    /// <summary>
    /// The input order is token then realm, and the token is sent under the key `lpsust`. For
    /// example, `"tk&amp;r1"` yields lpsust `tk` and realm `r1`.
    /// </summary>
    static String CallLenovoGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string token = results[0];
        string realm = results[1];
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("lpsust", token);
		dic.Add("realm", realm);

        return Json.Serialize(dic);
    }

    static void CallLenovoLogin()
    {
        AndroidPlugin.CallLenovoLogin();
    }

    static void CallLenovoLogout()
    {
        AndroidPlugin.CallLenovoLogout();
    }
	
	static void CallLenovoUserCenter()
	{
        AndroidPlugin.CallLenovoUserCenter();
	}
	
    static void CallLenovoPay(string data)
    {
        AndroidPlugin.CallLenovoPay(data);
    }

    /// <summary>
    /// Sends the first field as `uid`, the same output shape as `CallYingYongHuiGetAuthData`.
    /// </summary>
    static String CallHaimaGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string token = results[0];
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("uid", token);

        return Json.Serialize(dic);
    }

    static void CallHaimaLogin()
    {
    }

    static void CallHaimaLogout()
    {
    }
	
	static void CallHaimaUserCenter()
	{
	}
	
    static void CallHaimaPay(string data)
    {
    	
    }

    /// <summary>
    /// Sends the first field under `access_token`; `CallVivoGetAuthData` builds the same shape.
    /// </summary>
    static String CallHuaWeiGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string token = results[0];
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("access_token", token);

        return Json.Serialize(dic);
    }

    static void CallHuaWeiLogin()
    {
        AndroidPlugin.CallHuaWeiLogin();
    }

    static void CallHuaWeiLogout()
    {
        AndroidPlugin.CallHuaWeiLogout();
    }
	
	static void CallHuaWeiUserCenter()
	{
        AndroidPlugin.CallHuaWeiUserCenter();
	}
	
    static void CallHuaWeiPay(string data)
    {
        AndroidPlugin.CallHuaWeiPay(data);
    }
    
    /// <summary>
    /// Needs two fields. The first becomes `session`, and the second is sent under the key
    /// `useName`, which the receiving side must match.
    /// </summary>
    static String CallYouKuGetAuthData(String data)
    {
        string[] results = data.Split('&');
        string token = results[0];
        
        string useName = results[1];
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("session", token);
		dic.Add("useName", useName);

        return Json.Serialize(dic);
    }
    
    static void CallYouKuLogin()
    {
        AndroidPlugin.CallYouKuLogin();
    }
    
    static void CallYouKuLogout()
    {
        AndroidPlugin.CallYouKuLogout();
    }
	
	static void CallYouKuUserCenter()
	{
        AndroidPlugin.CallYouKuUserCenter();
	}
	
    static void CallYouKuPay(string data)
    {
        AndroidPlugin.CallYouKuPay(data);
    }
    
    /// <summary>
    /// Produces the same shape as the HuaWei handler: a single `access_token` key taken from the
    /// first field.
    /// </summary>
    static String CallVivoGetAuthData(String data)
    {
        string[] results = data.Split('&');

        string token = results[0];
        
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("access_token", token);

        return Json.Serialize(dic);
    }

    static void CallVivoLogin()
    {
        AndroidPlugin.CallVivoLogin();
    }

    static void CallVivoLogout()
    {
        AndroidPlugin.CallVivoLogout();
    }
	
	static void CallVivoUserCenter()
	{
        AndroidPlugin.CallVivoUserCenter();
	}
	
    static void CallVivoPay(string data)
    {
        AndroidPlugin.CallVivoPay(data);
    }
}
