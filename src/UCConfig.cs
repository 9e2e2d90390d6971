using UnityEngine;

public static class UCConfig
{		
	/// <summary>
	/// Platform account ids; these zeros need real values for a live build.
	/// </summary>
	public static int cpid = 0;
	public static int gameid = 0;
	public static int serverid = 0;

    /// <summary>
    /// Server display name passed with the platform settings.
    /// </summary>
    public static string servername = "内测服"; 
    
	// Integer log level
	// LogDebug    2
	// LogInfo     3
	// LogWarn     4
	// LogError    5
	// LogFatal    6
	// Please refer to UCGameSDK.cs UCLogLevel
	public static int logLevel = 2;
	
	// For SDK debug, default is false
	public static bool debugMode = false;

   
	// Show quit / back dialog when back key is pressed or android APP is closed, default is true
	// If you show your own quit dialog, do not use this and to judge whether the dialog should be 
    // show when back key is pressed
    public static bool enableLogout = false;
	
	// Platform screen orientation, default is portrait
    public static int orientation = 1;

	// Platform login UI switch, default is 1
	// Set to 0 for pau requirement
	public static int loginUISwitch = 1;

	// Show payed history on the top of log panel
	public static bool enablePayHistory = false;
	
	// Whether sdk auto init, can be modified in PP
	public static bool inited = false;

	// Android only: auto retry times if init failed because of network reason.
	// The lib automatically retry 2 times which we can't change, 
    // but I add more retry only for the first time. 
    // The total number of trys will be set as below.
    public static int initRetryTimes;
	
	// Whether user logined, PP don't need to care about 
    // because of we can use UCDemoGUI.getSid as the show panel condition since version 3.2.
    public static bool logined = false;
}
