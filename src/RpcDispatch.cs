/*
 * Maps numeric RPC codes to handler methods for a Unity client. The code declares request codes
 * sent to the server and codes the server sends back. A static constructor builds a table from
 * each incoming code to a static handler. Dispatch looks up each incoming message in that table
 * and calls the handler with the message payload, logging instead of throwing when the code is
 * unknown or the handler fails. A separate group of static wrappers passes login and fight
 * payloads straight to Login and FightRpc without going through the table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Derives from MonoBehaviour, but every member shown is static or const, so the table and Dispatch
/// work without an instance of this component in any scene.
/// </summary>
public class RpcDispatch : MonoBehaviour 
{
	//client to service rpc
	public const int RPC_SERVER_UPDATE_HOME 			= 1001;
	public const int RPC_SERVER_MOVE_BUILDING 			= 1002;
	public const int RPC_SERVER_UPDATE_BUILDING 		= 1003;
	public const int RPC_SERVER_CREATE_BUILDING 		= 1004;
	public const int RPC_SERVER_UPGRADE_BUILDING 		= 1005;
	public const int RPC_SERVER_CANCEL_UPGRADE			= 1006;
	public const int RPC_SERVER_FINISH_UPGRADE			= 1007;
	public const int RPC_SERVER_BUILDING_COLLECT		= 1008;

	/// <summary>
	/// 2001 is also the value of RPC_CLIENT_GET_PVEFUBEN, so this number names both the request and
	/// the incoming message.
	/// </summary>
	public const int RPC_SERVER_GET_PVEFUBEN				= 2001;

	public const int RPC_SERVER_BEGIN_RESEARCH			= 1009;
	public const int RPC_SERVER_CANCEL_RESEARCH			= 1010;
	public const int RPC_SERVER_FINISH_RESEARCH			= 1011;

	public const int RPC_SERVER_DO_TRAIN_ARMY			= 1012;
	public const int RPC_SERVER_UNDO_TRAIN_ARMY			= 1013;
	public const int RPC_SERVER_FINISH_TRAIN_ARMY		= 1014;
	public const int RPC_SERVER_REFRESH_TRAIN_INFO		= 1015;

	public const int RPC_SERVER_UPDATE_RESEARCH_INFO	= 1016;

	public const int RPC_SERVER_SET_MASS_POINT			= 1017;
	public const int RPC_SERVER_SET_SOLDIER_POS			= 1018;
	/// <summary>
	/// 1035 belongs to this soldier group even though it is numbered after the arena codes.
	/// </summary>
	public const int RPC_SERVER_SET_SOLDIER_STATE		= 1035;
	
	public const int RPC_SERVER_EMAIL_INFO 				= 1019;
	public const int RPC_SERVER_EMAIL_READ 				= 1020;
	public const int RPC_SERVER_EMAIL_GM_ASK 			= 1021;
	public const int RPC_SERVER_EMAIL_ACCESSORY 		= 1022;
	public const int RPC_SERVER_EMAIL_NEW_NUM			= 1023;
	public const int RPC_SERVER_CHANGE_NICKNAME			= 1024;
	public const int RPC_SERVER_GET_PVP_ALLLIST			= 1025;
	public const int RPC_SERVER_BUY_GOOD				= 1028;
	public const int RPC_SERVER_GET_GOOD_CDTIME			= 1029;
	public const int RPC_SERVER_SET_NEWBIE_GUIDE_INFO	= 1026;
	public const int RPC_SERVER_GET_NEWBIE_GUIDE_INFO	= 1027;
	public const int RPC_SERVER_SENT_CHAT_MESSAGE		= 2003;
	public const int RPC_SERVER_GET_ACTIVE_MISSION		= 2005;
	public const int RPC_SERVER_FINISH_MISSION			= 2006;
	public const int RPC_SERVER_PICK_MISSION_REWARD		= 2007;
	public const int RPC_SERVER_GET_ARENA_MESSAGE		= 1030;
	public const int RPC_SERVER_GET_ARENA_RANKING		= 1031;
	public const int RPC_SERVER_GET_ARENA_REPORT		= 1032;
	public const int RPC_SERVER_BUY_ARENA_FIGHT			= 1034;
	public const int RPC_SERVER_GET_ARENA_REWARD		= 1033;

	public const int RPC_SERVER_GET_CONSUME_RANK_DATA			= 1038;
	public const int RPC_SERVER_GET_MILITARY_RANK_DATA			= 1036;
	public const int RPC_SERVER_GET_ALLIANCE_RANK_DATA			= 1037;

	public const int RPC_SERVER_GET_CHARGE_RANK_DATA			= 1051;

	//for alliance
	public const int RPC_SERVER_ALLIANCE_CREATE 				= 2011;
	public const int RPC_SERVER_ALLIANCE_JOIN 					= 2012;
	public const int RPC_SERVER_ALLIANCE_DISMISS 				= 2013;
	public const int RPC_SERVER_ALLIANCE_LEAVE 					= 2014;
	public const int RPC_SERVER_ALLIANCE_KICK 					= 2015;
	public const int RPC_SERVER_ALLIANCE_APPOINT 				= 2016;
	public const int RPC_SERVER_ALLIANCE_APPROVE 				= 2017;
	public const int RPC_SERVER_ALLIANCE_DISAPPROVE 			= 2018;
	public const int RPC_SERVER_ALLIANCE_GET_JOIN_REQ_LIST 		= 2019;
	public const int RPC_SERVER_ALLIANCE_SEARCH 				= 2020;
	public const int RPC_SERVER_ALLIANCE_GET_RANDOM_N 			= 2021;
	public const int RPC_SERVER_ALLIANCE_MODIFY 				= 2022;
	public const int RPC_SERVER_ALLIANCE_VIEW 					= 2023;
	public const int RPC_SERVER_ALLIANCE_DAILY_SIGN				= 2024;
	public const int RPC_SERVER_ALLIANCE_PICK_DAILY_SIGN_REWARD	= 2025;
	public const int RPC_SERVER_ALLIANCE_GET_DAILY_SIGN_INFO	= 2026;
	public const int RPC_SERVER_ALLIANCE_VIEW_BY_AID			= 2027;

		//for daily mission
	public const int RPC_SERVER_DAILY_MISSION_GET 				= 2030;
	public const int RPC_SERVER_DAILY_MISSION_FINISH			= 2031;
	public const int RPC_SERVER_DAILY_MISSION_PICK_REWARD		= 2032;
	public const int RPC_SERVER_DAILY_MISSION_RESET 			= 2033;
	public const int RPC_SERVER_DAILY_MISSION_REFRESH 			= 2034;

	public const int RPC_SERVER_HELP_SOLDIER_TIMES				= 2040;

	public const int RPC_SERVER_SIGNED_REWARD_SIGN				= 1039;
	public const int RPC_SERVER_SIGNED_REWARD_RESIGN			= 1040;
	public const int RPC_SERVER_SIGNED_REWARD_GET_SIGNEDREWARD	= 1041;
	public const int RPC_SERVER_LOGIN_REWARD_INFO				= 1042;
	public const int RPC_SERVER_LOGIN_REWARD_GET				= 1043;
	public const int RPC_SERVER_LOGIN_ACTIVITY_INFO				= 1045;
	public const int RPC_SERVER_VISIT_HOME						= 1046;
	public const int RPC_SERVER_GET_NOTICE_INFO					= 1047;

	public const int RPC_SERVER_LOGIN_CDK_GET					= 1048;
	public const int RPC_SERVER_SET_NEWBIE_GUIDE_LOG			= 1049;
	public const int RPC_SERVER_BATTLE_REVANGE_LIST				= 1050;
	
	public const int RPC_SERVER_CHAT_SHORTCUT					= 2035;

	//invite
	public const int RPC_SERVER_INVITE_VIEW			= 1060;
	public const int RPC_SERVER_INVITE_FIGHT         = 1061;
	//seven days event
	public const int RPC_SERVER_7DAY_EVENT_STATUS			= 2050;
	public const int RPC_SERVER_7DAY_EVENT					= 2051;
	public const int RPC_SERVER_7DAY_TARGET_DAY_REWARD		= 2052;
	public const int RPC_SERVER_7DAY_TARGET_FINAL_REWARD	= 2053;

	public const int RPC_SERVER_GET_FIRST_CHARGE_STATUS = 2060;
	public const int RPC_SERVER_GET_FIRST_CHARGE_REWARD_LIST = 2061;
	public const int RPC_SERVER_PICK_FIRST_CHARGE_REWARD = 2062;

	public const int RPC_SERVER_GET_EVP_INFO = 1052;
	public const int RPC_SERVER_GET_EVP_RANKING = 1053;
	public const int RPC_SERVER_RESET_EVP = 1054;
	
	public const int RPC_SERVER_REQ_ORDER_CODE = 1055;

	//service to client rpc
	public const int RPC_CLIENT_UPDATE_USERDATA = 1001;		
	public const int RPC_CLIENT_MOVE_BUILDING 	= 1002;	
	public const int RPC_CLIENT_UPDATE_BUILDING	= 1003;
	public const int RPC_CLIENT_UPDATE_TRAIN_INFO = 1004;
	
	public const int RPC_CLIENT_EMAIL_INFO = 1005;
	public const int RPC_CLIENT_UPDATE_PROTECT_TIME	= 1006;
	public const int RPC_CLIENT_EMAIL_NEW_NUM	= 1007;
	public const int RPC_CLIENT_NICKNAME_CHANGE = 1008;
	public const int RPC_CLIENT_CHANGE_NICKNAME = 1009;

	public const int RPC_CLIENT_GET_PVP_ALLLIST			= 1010;
	public const int RPC_CLIENT_ON_GET_NOTICE_INFO = 1011;
	public const int RPC_CLIENT_UPDATE_NEWBIE_GUIDE			= 1012;
	public const int RPC_CLIENT_BUY_GOOD_RESULT				= 1013;
	public const int RPC_CLIENT_GOOD_CD_TIME				= 1014;
	public const int RPC_CLIENT_BUY_ARENA_RESULT			= 1015;

	public const int RPC_CLIENT_GET_ARENA_MESSAGE		= 1016;
	public const int RPC_CLIENT_GET_ARENA_RANKING		= 1017;
	public const int RPC_CLIENT_BUY_ARENA_FIGHT	= 1018;
	public const int RPC_CLIENT_GET_ARENA_REWARD	= 1019;
	public const int RPC_CLIENT_GET_ARENA_REPORT	= 1020;
	public const int RPC_CLIENT_ON_GET_MILITARY_RANK_DATA	= 1021;
	public const int RPC_CLIENT_ON_GET_ALLIANCE_RANK_DATA	= 1022;
	public const int RPC_CLIENT_ON_GET_CONSUME_RANK_DATA	= 1023;
	/// <summary>
	/// The charge ranking code is 1042, apart from the other rank codes at 1021 to 1023, so the
	/// rank group is not one contiguous range.
	/// </summary>
	public const int RPC_CLIENT_ON_GET_CHARGE_RANK_DATA	= 1042;

	public const int RPC_CLIENT_ON_GET_VIP_INFO	= 1041;

	public const int RPC_CLIENT_LOGIN_REWARD_INFO		= 1025;
	public const int RPC_CLIENT_LOGIN_ACTIVITY_INFO		= 1026;
	public const int RPC_CLIENT_VISIT_HOME				= 1027;
	public const int RPC_CLIENT_GET_ARENA_FIRST				= 1028;
	public const int RPC_CLIENT_GET_SHOW_SERVER_MSG			= 1036;
	public const int RPC_CLIENT_HELP_SOLDIERS				= 1037;
	public const int RPC_CLIENT_HELP_SOLDIER_TIMES			= 1038;
	public const int RPC_CLIENT_REWAED_CDK					= 1039;
	public const int RPC_CLIENT_NEW_DONATE_SOLDIER			= 1040;

	public const int RPC_CLIENT_GET_PVEFUBEN				= 2001;
	public const int RPC_CLIENT_SENT_CHAT_MESSAGE			= 2003;
	public const int RPC_CLIENT_RECEIVE_CHAT_MESSAGE		= 2004;
	public const int RPC_CLIENT_BASE_DATA_CHANGE			= 2007;
	public const int RPC_CLIENT_GET_ACTIVE_MISSION			= 2008;
	public const int RPC_CLIENT_UPDATE_MISSION				= 2009;
	public const int RPC_CLIENT_DELETE_MISSION				= 2010;

	public const int RPC_CLIENT_ALLIANCE_CREATE 				= 2011;
	public const int RPC_CLIENT_ALLIANCE_JOIN 					= 2012;
	public const int RPC_CLIENT_ALLIANCE_DISMISS 				= 2013;
	public const int RPC_CLIENT_ALLIANCE_LEAVE 					= 2014;
	public const int RPC_CLIENT_ALLIANCE_KICK 					= 2015;
	public const int RPC_CLIENT_ALLIANCE_APPOINT 				= 2016;
	public const int RPC_CLIENT_ALLIANCE_APPROVE 				= 2017;
	public const int RPC_CLIENT_ALLIANCE_DISAPPROVE 			= 2018;
	public const int RPC_CLIENT_ALLIANCE_GET_JOIN_REQ_LIST 		= 2019;
	public const int RPC_CLIENT_ALLIANCE_SEARCH 				= 2020;
	public const int RPC_CLIENT_ALLIANCE_GET_RANDOM_N 			= 2021;
	public const int RPC_CLIENT_ALLIANCE_MODIFY 				= 2022;
	public const int RPC_CLIENT_ALLIANCE_VIEW 					= 2023;
	public const int RPC_CLIENT_ALLIANCE_APPLY 					= 2024;
	public const int RPC_CLIENT_ALLIANCE_DAILY_SIGN				= 2025;
	public const int RPC_CLIENT_ALLIANCE_PICK_DAILY_SIGN_REWARD	= 2026;
	public const int RPC_CLIENT_ALLIANCE_GET_DAILY_SIGN_INFO	= 2027;
	public const int RPC_CLIENT_USER_ALLIANCE_INFO				= 2028;
	public const int RPC_CLIENT_ALLIANCE_REQ_TREAT				= 2029;
	public const int RPC_CLIENT_ALLIANCE_VIEW_BY_AID			= 2030;

	public const int RPC_CLIENT_DAILY_MISSION_MISSION_LIST		= 2031;
	public const int RPC_CLIENT_DAILY_MISSION_UPDATE_MISSION	= 2032;
	public const int RPC_CLIENT_DAILY_MISSION_DELETE_MISSION	= 2033;
	public const int RPC_CLIENT_SHOW_TINY_TIPS					= 2034;
	public const int RPC_CLIENT_BATTLE_REVANGE_LIST				= 2035;
	public const int RPC_CLIENT_CHAT_SHORTCUT					= 2036;

	public const int RPC_CLIENT_7DAY_TARGET_GET_STATUS			= 2037;
	public const int RPC_CLIENT_7DAY_TARGET_GET_INFO			= 2038;
	public const int RPC_CLIENT_UPDATE_7DAY_TARGET_ITEM			= 2039;
	public const int RPC_CLIENT_UPDATE_REWARD_STATUE			= 2040;
	public const int RPC_CLIENT_UPDATE_FINAL_REWARD_STATUE		= 2041;

	public const int RPC_CLIENT_ON_GET_FIRST_CHARGE_STATUS		= 2050;
	public const int RPC_CLIENT_ON_GET_FIRST_CHARGE_REWARD_LIST	= 2051;
	
	public const int RPC_CLIENT_DIALOG_MSG					= 1048;
	public const int RPC_CLIENT_ORDER_CODE				    = 1049;

	/// <summary>
	/// The world map codes are 10001 and 10003, outside the 1000 and 2000 ranges used by every
	/// other code here.
	/// </summary>
	public const int RPC_CLIENT_WB_UNIVERSE_INFO			= 10001;
	public const int RPC_CLIENT_WB_UNIVERSE_MAP_INFO		= 10003;
	
	
	public const int RPC_CLIENT_GET_EVP_INFO = 1043;
	public const int RPC_CLIENT_GET_EVP_RANKING = 1044;


	/// <summary>
	/// Lookup from incoming code to handler, filled by the static constructor and read by Dispatch.
	/// It is a public static field that can be written, so any code that replaces or edits it
	/// changes what Dispatch can reach.
	/// </summary>
	public static Dictionary<int, RpcFunc> s2cRpcTab;

	/// <summary>
	/// The runtime runs this once, before the first use of s2cRpcTab or of any static method here.
	/// Reading a const does not run it. Dictionary.Add throws on a repeated key, so registering a
	/// code twice would make this constructor fail. Every later access to the type would then throw
	/// a TypeInitializationException.
	/// </summary>
	static RpcDispatch()	
	{
		// The table is built in a local variable and stored in s2cRpcTab only at the end, after
		// every entry has been added.
		Dictionary<int, RpcFunc> tab = new Dictionary<int, RpcFunc>();
		// Each handler is a method group converted to RpcFunc, so its parameters must match that
		// delegate. A mismatch is caught at compile time, not when the message arrives.
		tab.Add(RPC_CLIENT_UPDATE_USERDATA,			UserData.S2CUpdateUserData);
		tab.Add(RPC_CLIENT_BASE_DATA_CHANGE,		UserData.S2CBaseDataChange);
		// UserData receives three message kinds through this table: full user data (1001), base
		// data changes (2007) and alliance membership info (2028).
		tab.Add(RPC_CLIENT_USER_ALLIANCE_INFO,		UserData.UpdateUserAllianceInfo);

		tab.Add(RPC_CLIENT_UPDATE_BUILDING,			CityBuildingCtrl.S2CUpdateBuilding);
		tab.Add(RPC_CLIENT_MOVE_BUILDING,			CityBuildingCtrl.S2CMoveBuilding);
		tab.Add(RPC_CLIENT_UPDATE_TRAIN_INFO,		TrainArmyCtrl.UpdateTrainInfo);
		
		tab.Add(RPC_CLIENT_GET_PVEFUBEN,			JuQingFuBenChooseUI2.RefleshPVEFubenData);
	
		tab.Add(RPC_CLIENT_SENT_CHAT_MESSAGE,		Chat.OnSendMessageResult);
		tab.Add(RPC_CLIENT_RECEIVE_CHAT_MESSAGE,	Chat.OnReceiveMessage);
		
		tab.Add(RPC_CLIENT_EMAIL_INFO,				Email.OnReceiveMessage);
		tab.Add(RPC_CLIENT_UPDATE_PROTECT_TIME,		UserData.SetProtectTime);

		tab.Add(RPC_CLIENT_GET_PVP_ALLLIST,			PvpFightChoose.OnGetPvpAllList);
		tab.Add(RPC_CLIENT_NICKNAME_CHANGE,			AccountInformation.OnNicknameChange);
		tab.Add(RPC_CLIENT_CHANGE_NICKNAME,			AccountInformation.OnChangeNickname);
		tab.Add(RPC_CLIENT_GET_ACTIVE_MISSION,		MissionCtrl.S2CInitMission);
		
		tab.Add(RPC_CLIENT_DELETE_MISSION,			MissionCtrl.S2CDeleteMission);
		tab.Add(RPC_CLIENT_UPDATE_MISSION,			MissionCtrl.S2CUpdateMission);
		
		tab.Add(RPC_CLIENT_EMAIL_NEW_NUM,			EmailInbox.S2CNewNum);
		tab.Add(RPC_CLIENT_UPDATE_NEWBIE_GUIDE,		NewbieGuide.NewbieGuideRpc.UpdateNewbieGuide);
		tab.Add(RPC_CLIENT_BUY_GOOD_RESULT,			CashShop.OnBuyGoodResult);
		tab.Add(RPC_CLIENT_GOOD_CD_TIME,			CashShop.UpdateGoodServerInfo);
		

		tab.Add(RPC_CLIENT_GET_ARENA_MESSAGE,		Arena.ClientGetArenaMessage);
		tab.Add(RPC_CLIENT_GET_ARENA_RANKING,		Arena.ClientGetArenaRanking);
		tab.Add(RPC_CLIENT_GET_ARENA_REPORT,		Arena.ClientGetArenaReport);
		tab.Add(RPC_CLIENT_ALLIANCE_VIEW,			AllianceDataStore.UpdateAllianceInfo);
		tab.Add(RPC_CLIENT_ALLIANCE_MODIFY,			AllianceDataStore.OnModifyAllianceReturn);
		tab.Add(RPC_CLIENT_ALLIANCE_GET_RANDOM_N,	AllianceDataStore.OnGetRandomAllianceReturn);
		tab.Add(RPC_CLIENT_ALLIANCE_CREATE,			AllianceDataStore.OnCreateAllianceReturn);
		tab.Add(RPC_CLIENT_ALLIANCE_SEARCH,			AllianceDataStore.OnSearchAllianceReturn);
		tab.Add(RPC_CLIENT_ALLIANCE_JOIN,			AllianceDataStore.OnAllianceJoinReturn);
		tab.Add(RPC_CLIENT_ALLIANCE_GET_JOIN_REQ_LIST,AllianceDataStore.OnRequestListReturn);
		// This entry is keyed by RPC_SERVER_ALLIANCE_DISMISS. Its value, 2013, equals
		// RPC_CLIENT_ALLIANCE_DISMISS, so incoming code 2013 reaches OnAllianceDismiss.
		tab.Add(RPC_SERVER_ALLIANCE_DISMISS,		AllianceDataStore.OnAllianceDismiss);
		tab.Add(RPC_CLIENT_ALLIANCE_LEAVE,			AllianceDataStore.OnAllianceMemberLeave);
		tab.Add(RPC_CLIENT_ALLIANCE_KICK,			AllianceDataStore.OnAllianceMemberKicked);
		tab.Add(RPC_CLIENT_ALLIANCE_APPOINT, 		AllianceDataStore.OnAllianceMemberAppointed);
		tab.Add(RPC_CLIENT_ALLIANCE_APPROVE, 		AllianceDataStore.OnAllianceRequestApprove);
		tab.Add(RPC_CLIENT_ALLIANCE_DISAPPROVE,		AllianceDataStore.OnAllianceRequestReject);
        tab.Add(RPC_CLIENT_ALLIANCE_APPLY,			AllianceDataStore.OnAllianceNewRequest);
        tab.Add(RPC_CLIENT_ALLIANCE_REQ_TREAT,		AllianceDataStore.OnRequestProcessedOfficer);
        tab.Add(RPC_CLIENT_ALLIANCE_GET_DAILY_SIGN_INFO,	AllianceDataStore.OnCheckinInfoReturn);
        tab.Add(RPC_CLIENT_ALLIANCE_DAILY_SIGN,		AllianceDataStore.OnCheckinReturn);
        tab.Add(RPC_CLIENT_ALLIANCE_PICK_DAILY_SIGN_REWARD,AllianceDataStore.OnRewardPickReturn);
		tab.Add(RPC_CLIENT_BUY_ARENA_FIGHT,				Arena.ClientBuyArenaFight);
		tab.Add(RPC_CLIENT_BUY_ARENA_RESULT,			Arena.ClientBuyArenaResult);
		tab.Add(RPC_CLIENT_GET_ARENA_REWARD,			Arena.ClientGetArenaReward);
		tab.Add(RPC_CLIENT_GET_ARENA_FIRST,			Arena.ClientGetArenaFirst);
		
		tab.Add(RPC_CLIENT_ON_GET_CONSUME_RANK_DATA,	Ranking.InitConsumeData);
		tab.Add(RPC_CLIENT_ON_GET_MILITARY_RANK_DATA,	Ranking.InitMilitaryData);
		tab.Add(RPC_CLIENT_ON_GET_ALLIANCE_RANK_DATA,	Ranking.InitAllianceData);

		tab.Add(RPC_CLIENT_ON_GET_CHARGE_RANK_DATA,		Ranking.InitChargeData);
		// The two world map codes go to different classes: 10001 to StarSystem and 10003 to
		// StarSystemMap.
		tab.Add(RPC_CLIENT_WB_UNIVERSE_INFO,		StarSystem.S2CSSInfo);
		tab.Add(RPC_CLIENT_GET_SHOW_SERVER_MSG,		Main.S2CMessage);
		tab.Add(RPC_CLIENT_WB_UNIVERSE_MAP_INFO,	StarSystemMap.S2CMapArea);
		tab.Add(RPC_CLIENT_DAILY_MISSION_MISSION_LIST,	MissionCtrl.S2CUpdateDailyMission);
		tab.Add(RPC_CLIENT_DAILY_MISSION_UPDATE_MISSION,	MissionCtrl.S2CUpdateOneDailyMission);
		tab.Add(RPC_CLIENT_DAILY_MISSION_DELETE_MISSION,	MissionCtrl.S2CDeleteDailyMission);
		// Incoming 2030 is handled by Ranking, not AllianceDataStore, even though the code sits
		// with the alliance group.
		tab.Add(RPC_CLIENT_ALLIANCE_VIEW_BY_AID,	Ranking.OnViewAllianceReturn);
		
		tab.Add(RPC_CLIENT_LOGIN_REWARD_INFO,		LoginReward.S2CLoginReward);
		
		tab.Add(RPC_CLIENT_HELP_SOLDIERS,			FightCtrl.UpdateHelpSoldiers);
		
		tab.Add(RPC_CLIENT_LOGIN_ACTIVITY_INFO,		LoginActivity.S2CActivityData);
		tab.Add(RPC_CLIENT_ON_GET_NOTICE_INFO,		Notice.InitNoticeData);
		tab.Add(RPC_CLIENT_HELP_SOLDIER_TIMES,		FightRpc.UpdateUIHelpSoldierTimes);
		
		tab.Add(RPC_CLIENT_SHOW_TINY_TIPS,          TinyTip.OnServerShowTips);
		
		
		tab.Add(RPC_CLIENT_REWAED_CDK,				LoginCDKReward.AnalyzeServerCtrCDKData);
		tab.Add(RPC_CLIENT_VISIT_HOME,				VisitCtrl.ClientVisitHome);
		
		tab.Add(RPC_CLIENT_BATTLE_REVANGE_LIST,		EmailBattleReport.S2CRevangeList);
		
		tab.Add(RPC_CLIENT_CHAT_SHORTCUT,			Chat.OnReceiveChatShortCut);
		tab.Add(RPC_CLIENT_NEW_DONATE_SOLDIER,		SoldierUtil.RpcNewDonateSoldier);
		tab.Add(RPC_CLIENT_ON_GET_VIP_INFO,			VipCtrl.InitVipData);
		tab.Add(RPC_CLIENT_7DAY_TARGET_GET_STATUS,	SevenDaysEvent.OnSevenDayEventStatusReturn);
		tab.Add(RPC_CLIENT_7DAY_TARGET_GET_INFO,	SevenDaysEvent.OnSevenDaysEventReturn);
		tab.Add(RPC_CLIENT_UPDATE_REWARD_STATUE,	SevenDaysEvent.OnSevenDaysEventRewardChanged);
		tab.Add(RPC_CLIENT_UPDATE_7DAY_TARGET_ITEM,	SevenDaysEvent.OnSevenDaysItemUpdate);
		tab.Add(RPC_CLIENT_UPDATE_FINAL_REWARD_STATUE,	SevenDaysEvent.OnSevenDaysFinalRewardStatusUpdate);
		tab.Add(RPC_CLIENT_ON_GET_FIRST_CHARGE_STATUS,	FirstCharge.InitStatus);
		tab.Add(RPC_CLIENT_ON_GET_FIRST_CHARGE_REWARD_LIST,	FirstCharge.InitRewardList);
	
		tab.Add(RPC_CLIENT_DIALOG_MSG,Main.S2CAlertMessage);
		tab.Add(RPC_CLIENT_GET_EVP_INFO,			EvpCtrl.ClientGetEvpInfo);
		tab.Add(RPC_CLIENT_GET_EVP_RANKING,			EvpCtrl.ClientGetEvpRanking);

		tab.Add(RPC_CLIENT_ORDER_CODE,		    ThirdPlatformPay.OnRpcGetOrderCode);
		
		s2cRpcTab = tab;
	}

	/// <summary>
	/// Passes the login payload unchanged to Login.S2CLogin. Neither this nor the fight wrappers
	/// below has an entry in s2cRpcTab, so Dispatch does not reach them; they run only when called
	/// directly.
	/// </summary>
	public static void RpcClientLogin(object rpcData)
	{
		Login.S2CLogin(rpcData);
	}

	/// <summary>
	/// Each start wrapper picks a fight mode by which FightRpc start method it calls (PVP,
	/// challenge, PVE, arena, EVP). Each one passes the payload through unchanged.
	/// </summary>
	public static void RpcClientPVP(object rpcData)
	{
		FightRpc.StartPVP(rpcData);
	}

	/// <summary>
	/// The Debug.Log lines here and in the next wrapper only write to the Unity console and do not
	/// change the fight flow.
	/// </summary>
	public static void RpcClientChallengeFight(object rpcData){
		Debug.Log("RpcClientChallengeFight~~~~~~~~~~~~~~~");
		FightRpc.StartChallengeFight(rpcData);
	}

	public static void RpcClientEndChallengeFight(object rpcData){
		Debug.Log("RpcClientEndChallengeFight~~~~~~~~~~~~~~~~");
		FightRpc.EndFight(rpcData);
	}
	
	public static void RpcClientPVE(object rpcData)
	{
		FightRpc.StartPVE(rpcData);
	}
	
	public static void RpcClientArena(object rpcData)
	{
		FightRpc.StartArena(rpcData);
	}
	
	public static void RpcClientEVP(object rpcData)
	{
		FightRpc.StartEvp(rpcData);
	}

    /// <summary>
    /// Unlike the other wrappers, this one takes no payload, so it cannot be stored as an RpcFunc,
    /// which Dispatch calls with one argument.
    /// </summary>
    public static void RpcClientExitFight()
    {
        FightRpc.ExitFight();
    }

	/// <summary>
	/// The PVP, PVE, arena, EVP and challenge end wrappers all call FightRpc.EndFight with the
	/// payload unchanged. They differ only in logging, so any difference between modes has to come
	/// from EndFight itself or from the payload.
	/// </summary>
	public static void RpcClientPVPEndFight(object rpcData)
	{
        UtilLog.LogNormal("ClientPVPEndFight~~~~~~~~~~~");
		FightRpc.EndFight(rpcData);
	}

	public static void RpcClientPVEEndFight(object rpcData)
	{
		FightRpc.EndFight(rpcData);
	}

	public static void RpcClientArenaEndFight(object rpcData)
	{
		FightRpc.EndFight(rpcData);
	}
	
	public static void RpcClientEvpEndFight(object rpcData)
	{
		FightRpc.EndFight(rpcData);
	}
	
	/// <summary>
	/// Entry point for an incoming server message: rpcId selects the handler, and rpcParam is
	/// passed through untouched. For example, id 1003 runs CityBuildingCtrl.S2CUpdateBuilding,
	/// while id 1024 has no entry, so Dispatch only logs and returns. Handlers run on the calling
	/// thread in call order, and nothing here queues or reorders messages.
	/// </summary>
	public static void Dispatch(int rpcId, object rpcParam)
	{
		RpcFunc f = null;
		// TryGetValue sets f to null when the id is absent, which is what the null check below
		// relies on.
		s2cRpcTab.TryGetValue(rpcId, out f);
		if(f	== null)
		{
			UtilLog.LogError("no rpc func of rpcid:"+rpcId);
			return;
		}

		// A handler exception is caught here, so one failing message does not stop the caller from
		// dispatching the next. Anything the handler changed before it threw stays changed.
		try
		{
			f(rpcParam);
		}
		catch (Exception ex)
		{
			// ex.ToString() includes the exception type, message and stack trace, so the log shows
			// where inside the handler the failure happened, next to the rpc id.
			UtilLog.LogError("rpc error of rpcid:"+rpcId+";reason:"+ex.ToString());
		}
	}
}
