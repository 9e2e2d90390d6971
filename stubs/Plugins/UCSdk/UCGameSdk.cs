// Stand-in for the UC game SDK's Unity bridge (UCGameSdk): the phone platform's sign-in, user centre,
// billing and local notifications. No such service exists here: each call is logged and nothing more
// happens. Nobody gets signed in (no login callback comes), and pay never succeeds: the order stays
// unpaid, since no payment callback ever comes back.
using UnityEngine;

public static class UCGameSdk
{
	static void Log(string call)
	{
		Debug.Log("UCGameSdk." + call + ": no UC platform here, nothing done");
	}

	public static void initSDK(bool debugMode, int logLevel, int cpId, int gameId, int serverId, string serverName,
		bool enablePayHistory, bool enableLogout)
	{
		Log("initSDK(cpId " + cpId + ", gameId " + gameId + ", serverId " + serverId + ", " + serverName + ")");
	}

	public static void login(bool enableGameAccount, string gameAccountTitle)
	{
		Log("login");
	}

	public static void logout()
	{
		Log("logout");
	}

	public static void enterUserCenter()
	{
		Log("enterUserCenter");
	}

	public static void exitSDK()
	{
		Log("exitSDK");
	}

	public static void OnUCLoginSuccessDo()
	{
		Log("OnUCLoginSuccessDo");
	}

	public static void showFloatButton(int x, int y, bool visible)
	{
		Log("showFloatButton(" + x + ", " + y + ", " + visible + ")");
	}

	public static void pay(bool allowContinuousPay, float amount, int serverId, string roleId, string roleName,
		string grade, string customInfo, string notifyUrl)
	{
		Log("pay(" + amount + " for order " + customInfo + " of role " + roleId + ") - not paid");
	}

	public static void CallSendNotice(int timeSpan, string noticeText, string titleText, int noticeId, string other)
	{
		Log("CallSendNotice(" + noticeId + " in " + timeSpan + " s)");
	}

	public static void CallCancelNotice(string noticeId)
	{
		Log("CallCancelNotice(" + noticeId + ")");
	}

	public static void CallCheckConnect()
	{
		Log("CallCheckConnect");
	}

	public static void CallInstallApp(string appPath)
	{
		Log("CallInstallApp(" + appPath + ")");
	}
}
