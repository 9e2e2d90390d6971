/*
 * Main acts as a singleton root object: Awake stores the instance, allows only landscape rotation
 * and caps the frame rate at 30, and Start then initialises platform SDKs, creates the resident
 * modules and starts version checking. Each module is a MonoBehaviour on its own new child
 * GameObject of this object, created through AddModule, so destroying a child removes its module.
 * InitSceneMain, ClearSceneMain and InitSceneFight move the game between the main city and fight
 * states and record the current state in a static field. Static handlers show the quit dialog and
 * server messages through AlertDialog and TinyTip.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Main : MonoBehaviour 
{
	/// <summary>
	/// Set by InitSceneMain, InitSceneFight and SetSceneType, and read by GetSceneType and
	/// IsInFightScene; it holds the enum's default value until one of those setters runs.
	/// </summary>
	private static SceneType sceneType;
	private static Main mInstance = null;
	public static Main Instance
	{
		get
		{
			return mInstance;
		}
	}

	/// <summary>
	/// Set to true by OpenQuitDialog and reset to false one frame after the dialog is answered,
	/// through OnQuitDialog and ResetQuitDialog.
	/// </summary>
	public static bool IsQuitDialogOpening = false;

	void Awake()
	{
		// Every static AddModule and DelModules call goes through mInstance, so nothing can be
		// added before this line runs.
		mInstance = this;
		SetOrientation ();
		Application.targetFrameRate = 30;

		if(Config.chanelId == ConfigDef.ChanelId.UC)
		{
			// The UC callback component goes on the Main object itself rather than on a child, so
			// ClearAllModule does not remove it.
			Instance.gameObject.AddComponent<UCCallbackMessage>();
		}
	}
	#region Screen Orientation
	private void SetOrientation()
	{
		// With AutoRotation on and only the two landscape flags enabled, the screen can flip
		// between the two landscape sides but never turns to portrait.
		Screen.orientation = ScreenOrientation.AutoRotation;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
	}
	#endregion

	private void InitResidentModule()
	{
		// Each resident module gets its own child object named by the second argument; DelModules
		// later looks modules up by these names.
		AddModule (typeof(TestFight), "TestFight");
		AddModule (typeof(Net), "Net");
		AddModule (typeof(AssetManager), "AssetManager");
		AddModule (typeof(TimeManager), "TimeManager");
		AddModule (typeof(UIManager), "UIManager");
		AddModule(typeof(AudioManager), "AudioManager");
		AddModule(typeof(EffectManager), "EffectManager");
		AddModule(typeof(Loading), "Loading");
		AddModule(typeof(MoveArmy), "MoveArmy");
		AddModule(typeof(ResourceTopupEffect), "Resource Topup Effect");
		AddModule(typeof(ReplayManager), "Replay Manager");
	}

	private void InitUCSDK()
	{
		if (Config.chanelId == ConfigDef.ChanelId.UC)
		{
			UCGameSdk.initSDK(UCConfig.debugMode,UCConfig.logLevel,UCConfig.cpid,UCConfig.gameid,UCConfig.serverid,UCConfig.servername,UCConfig.enablePayHistory,UCConfig.enableLogout);
		}
	}

	private void InitSDK()
	{
		// The native SDK is skipped for Tongren logins, but InitUCSDK still runs and does nothing
		// unless the channel is UC.
		if(!Login.IsTongrenLogin())
		{
			IOSInterface.InitSDK();
		}
		InitUCSDK();
	}

	private void ClearAllModule()
	{
		// Destroys every child, which means every module created by AddModule; Unity only removes
		// them at the end of the frame.
		foreach(Transform trans in transform)
		{
			Destroy(trans.gameObject);
		}
	}

	private void StartLogic()
	{
		AddModule (typeof(CheckVersion), "CheckVersion");
		AddModule (typeof(StaticShowLoading), "StaticShowLoading");
	}

	#region MainModule
	void Start () 
	{
		// SDKs are initialised first, then the resident modules, and StartLogic adds CheckVersion
		// only after them.
		InitSDK();  // MONO_SDK,USE_UNITY_SDK
		InitResidentModule();
		StartLogic();
	}
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape, which is also the Android back key, is passed to the third-party SDK's exit
			// flow instead of quitting directly.
			ThirdPlatformLogin.UnityCallSDKExit();
		}
	}

	public static void OpenQuitDialog()
	{
		IsQuitDialogOpening = true;
		string msg = "退出游戏?";
		string[] btns = {"确定", "取消"};
		AlertDialog.ShowDialog (OnQuitDialog, null, 
		                        "退出游戏",
		                        msg, btns, AlertDialog.Style.BeAttack );

	}

	public static void DoQuit()
	{
		Application.Quit ();
	}

	static  void OnQuitDialog(bool ok, object args)
	{
		if(ok)
		{
			DoQuit();
		}
		// The flag is reset one frame later whether the player confirmed or cancelled.
		TimeManager.RunAfterFrame (1, ResetQuitDialog, null);
	}
	
	static void ResetQuitDialog(object param)
	{
		IsQuitDialogOpening = false;
	}
	
	void OnApplicationQuit() // MONO_SDK
	{		
		// On quit, local notifications are registered, the SDK session is logged out, the network
		// is cleared and player prefs are saved.
		SCLocalNotification.RegisterAllLocal ();
		Login.SDKLogOut ();
		Net.Clear ();

		ClientStore.SavePlayerPrefs();
	}

	void OnApplicationPause(bool pause) // home key or lock
	{
		// Passes true when the app resumes and false when it is paused.
		SCLocalNotification.OnLogout (!pause);
	}

	public void OnSdkLogOut()  // MONO_SDK.
	{
		Login.BackToLoginPanel ();
	}

	/// <summary>
	/// Returns null if Main has not woken yet; otherwise every call makes a new child, so calling
	/// twice with the same name gives two objects.
	/// </summary>
	public static MonoBehaviour AddModule (Type type, string goName)
	{
		if (null == mInstance)
		{
			return null;
		}

		GameObject obj = new GameObject (goName);
		obj.transform.parent = mInstance.transform;

		return (MonoBehaviour)obj.AddComponent (type);
	}

	public static T AddModule<T> (string goName)  where T : MonoBehaviour
	{
		if (null == mInstance) {
			return default(T);
		}
		
		GameObject go = new GameObject (goName);
		go.transform.parent = mInstance.transform;
		
		T mod = go.AddComponent<T>();

		return mod;
	}

	public static bool DelModule (MonoBehaviour mod)
	{
		if (null == mod)
		{
			return false;
		}
		
		// Destroys the whole child object, along with any other components on it, not just the
		// module component.
		UnityEngine.Object.Destroy(mod.gameObject);
		return true;		
	}

	public static void DelModules(string[] moduleNames)
	{
		foreach(string name in moduleNames)
		{
			// AddModule puts modules on child objects, so the child with this name is looked up
			// first and the component is then found by type name; names absent here are skipped.
			Transform child = mInstance.transform.Find(name);
			MonoBehaviour module = child == null ? null : (MonoBehaviour)child.GetComponent(name);
			if(module == null)
			{
				continue;
			}
			// Unlike DelModule, only the component is destroyed, and the now-empty child object
			// stays under Main.
			Destroy(module);
		}
	}

	public static void ClearScene()
	{
		string[] delNames = new string[]{
			"CityBuildingCtrl",
			"UserData"
		};
		DelModules(delNames);
	}

	/// <summary>
	/// ReturnToLogin passes true and InitSceneFight passes false. Controllers reached through
	/// Instance are cleared only when they exist, while the static ones are always cleared.
	/// </summary>
	public static void ClearSceneMain(bool isDelete)
	{
		if (CityBuildingCtrl.Instance != null)
		{
			CityBuildingCtrl.Instance.Clear (isDelete);
		}
		if (UserData.Instance != null)
		{
			UserData.Instance.Clear (isDelete);
		}

		if(ArmyResearchCtrl.Instance != null)
		{
			ArmyResearchCtrl.Instance.Clear(isDelete);
		}

		if(BuildingInfoCtrl.Instance != null)
		{
			BuildingInfoCtrl.Instance.Clear(isDelete);
		}

		if(MissionCtrl.Instance != null)
		{
			MissionCtrl.Instance.Clear(isDelete);
		}

		if(CityGuide.Instance != null)
		{
			CityGuide.Instance.Clear();
		}

		SevenDaysEvent.Clear();
		AllianceCtrl.Clear ();
		BuildingShop.Clear ();
		TrainArmyCtrl.Clear ();
		MainInfo.Clear ();
		TaskCtrl.Clear ();
		CashShop.Clear ();
		SoldierInfoCtrl.Clear ();
		Ranking.Clear ();
		TroopReview.Clear ();
		Settings.Close ();
		Notice.Close ();
		Strategy.Clear ();
		FightChooseUI.Clear ();
		JuQingFuBenChooseUI2.Clear ();
		FightCommonUI.Clear ();
		Rank.Clear ();
		Arena.Clear ();
		CompletedImmediately.Clear ();
		TrainSoldierTip.Clear (false);
		Chat.Instance().Active(false);
		PvpFightChoose.Clear ();
		AccountInformation.Clear();
		MassPointCtrl.Clear();
		Email.Clear ();
		NewMessageCount.Clear ();
		FightDialog.Clear ();
		EvpFightUI.Clear ();
		MainInfo.Close();
		SelectArmy.Clear ();
		MoveArmy.Clear();
		StarSystem.Clear();
		ArmyMenu.Clear();
		EvpArmyMenu.Clear();
		LoginActivity.Clear();
		AudioManager.Clear();

		//判断是否为切换账号，true:切换账号 false： 逻辑退出
		if(isDelete)
		{
			//清除异常关闭时没有及时释放资源
			Resources.UnloadUnusedAssets();
			GC.Collect();

            BattleResult.Clear();
            ServerList.Clear();

			FarmerCrystal.DelAllFarmer();
		}
	}

	/// <summary>
	/// Builds the main city state: AudioManager is initialised, and each controller is created only
	/// when it is missing, except CityBuildingCtrl, which is re-initialised when it already exists.
	/// </summary>
	public static void InitSceneMain()
	{
		if (mInstance == null)
		{
			UtilLog.LogError ("main module not inited");
			return;
		}

		AudioManager.Init ();

		// missioncontroll就是依靠缓存检查建筑完成的
		Loading.ShowStage ("正在初始化建筑...", 47, 60);

		CityBuildingCtrl.GetCurrentBuildingAmount(); // preload count for building level of missoncontroll
		UserData.GetTotalBuildingAmount();
		if (!UserData.Instance)
		{
			AddModule(typeof(UserData), "UserData");
		}

		if (!CityBuildingCtrl.Instance)
		{
			AddModule(typeof(CityBuildingCtrl), "CityBuildingCtrl");
		}
		else
		{
			CityBuildingCtrl.Instance.Init();
		}

		if(!MissionCtrl.Instance)
		{
			AddModule(typeof(MissionCtrl), "MissionCtrl");
		}

		// The seven-day event module is not created while the newbie guide is running.
		if(!SevenDaysEvent.Instance && !NewbieGuide.NewbieGuideCtrl.IsRunningGuide())
		{
			AddModule(typeof(SevenDaysEvent), "Seven Days Event");
		}

		if(!CityGuide.Instance)
		{
			AddModule(typeof(CityGuide), "City Guide");
		}

		MainInfo.Open();

		// The scene type becomes MainCity before the BuildingArea check, so it is already set even
		// if the later setup is skipped.
		sceneType = SceneType.MainCity;

		AudioManager.PlayMainSceneBg();

		if(!JuQingFuBenChooseUI2.HasInitFubenData())
		{
			JuQingFuBenChooseUI2.GetPVEFubenData();
		}

		FightRpc.ReqLeftHelpSoldierTimes();

		MassPointCtrl.ClearAndInit();

		#region Init tile
		// Without a BuildingArea the method returns here, so SelectArmy, MoveArmy, fight and arena
		// setup never run.
		if(!CityBuildingCtrl.BuildingArea)
		{
			return;
		}
		// Tints the building area green at 0.2 alpha.
		CityBuildingCtrl.BuildingArea.renderer.material.color = new Color(Color.green.r,Color.green.g,Color.green.b,0.2f);
		#endregion
		SelectArmy.Init ();
		MoveArmy.Init ();
		ArmyMenu.Clear ();

		FightCtrl.StaticExitFight ();
		FightChooseUI.Init ();
		EvpCtrl.Init ();
		Arena.Init ();
	}

	public static void InitSceneFight()
	{
		// Passing false skips the asset unload, GC and server list cleanup done on return to
		// login.
		ClearSceneMain (false);
		sceneType = SceneType.Fight;
		AudioManager.PlayFightSceneBg (string.Empty);
	}

	public static void ClearUserData()
	{
		Chat.Clear ();
		JuQingFuBenChooseUI2.ClearUserData();
		FightChooseUI.ClearUserData ();
		EvpCtrl.ClearUserData ();
		Arena.ClearUserData ();
		VisitCtrl.ClearUserData ();
	}

	public static void ReturnToLogin()
	{
		ClearSceneMain (true);
	}

	public static SceneType GetSceneType()
	{
		return sceneType;
	}

	public static void SetSceneType(SceneType st)
	{
		sceneType = st;
	}

	#endregion

	// net msg
	public static void S2CMessage(object json)
	{
		// The payload is shown as a short tip using its ToString text.
		string message = json.ToString();
		TinyTip.Instance ().SetTip (message);
	}
	
	public static void S2CAlertMessage(object json)
	{
		// The payload must be a List<object> whose first element is the message string; a null or
		// empty message is logged and no dialog is shown.
		List<object> list = (List<object>)json ;
		string msg = (string)list[0];
		if (string.IsNullOrEmpty (msg))
		{
			UtilLog.LogNormal("server show bad tiny tips");
			return ;
		}
		Debug.LogError ("S2CAlertMessage=" + msg);
		
		AlertDialog.ShowDialog (null, null, 
		                        "提示",
		                        msg, new string[]{"确定"}, AlertDialog.Style.Welcome );
	}

	public static bool IsInFightScene()
	{
		return sceneType == SceneType.Fight;
	}

}
