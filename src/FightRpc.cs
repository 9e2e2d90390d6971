/*
 * Turns server RPC payloads into fights. Each Start method unpacks a positional List<object>,
 * builds the matching FightLogic subclass and runs its Init with the attack and defense data. It
 * then creates the FightCtrl singleton and hands it the prepared logic. The remaining methods pass
 * end and exit to the current FightCtrl, or send fixed-id requests through TcpRpc.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightRpc
{
   /// <summary>
   /// 开始战斗，限于pvp
   /// </summary>
   /// <param name="rpcData"></param>
	public static void StartPVP(object rpcData)
	{
		UtilLog.LogNormal("StartPVP~~~~~~~");
		// When a fight is already running, the call does nothing, so a repeated start message
		// never builds a second controller.
		if(FightCtrl.instance!=null)
		{
			return;
		}
		// Payload layout: [0] id string, [1] attack data, [2] defense data, [3] battle id string.
		// A shorter list or a different element type throws at the index or the cast.
		var objList = (List<object>)rpcData;
		string idStr = (string)objList[0];
		object attackData = objList[1];
		object defenseData = objList[2];
		string battleId = (string) objList[3];
		// Init runs before battleId is assigned, so during Init the logic still holds its earlier
		// battleId value.
		PVPFightLogic logic = new PVPFightLogic();
		logic.Init(attackData, defenseData);
		logic.battleId = battleId;
		// InitInstance creates the controller that the instance check above tests. fc.Init
		// receives logic that is already initialized.
		FightCtrl fc = FightCtrl.InitInstance();
		fc.Init(logic);
	}

	//开始挑战
	/// <summary>
	/// 开始挑战
	/// </summary>
	/// <param name="rpcData">Rpc data.</param>
	public static void StartChallengeFight(object rpcData)
	{
		UtilLog.LogNormal("StartChallenge~~~~~~~");
		if(FightCtrl.instance!=null)
		{
			return;
		}
		// Same four-slot layout as StartPVP; only the logic class differs.
		var objList = (List<object>)rpcData;
		string idStr = (string)objList[0];
		object attackData = objList[1];
		object defenseData = objList[2];
		string battleId = (string) objList[3];
		
		ChallengeLogic logic = new ChallengeLogic();
		logic.Init(attackData, defenseData);
		logic.battleId = battleId;
		FightCtrl fc = FightCtrl.InitInstance();
		fc.Init(logic);
	}

   /// <summary>
   /// 开始战斗，限于pve
   /// </summary>
   /// <param name="rpcData"></param>
	public static void StartPVE(object rpcData)
	{
		UtilLog.LogNormal("StartPVE~~~~~~~~~~~~");
		if(FightCtrl.instance!=null)
		{
			return;
		}
		var objList = (List<object>)rpcData;
		// Slot 0 is the fuben id, unboxed as long first because casting a boxed long straight to
		// int throws InvalidCastException.
		int fubenId = (int)(long)objList[0];
		object attackData = objList[1];
		object defenseData = objList[2];

		PVEFightLogic logic = new PVEFightLogic();
		// fubenId is set before Init, unlike battleId in the PvP paths, so Init can already read
		// it.
		logic.fubenId = fubenId;
		logic.Init(attackData, defenseData);
		FightCtrl fc = FightCtrl.InitInstance();
		fc.Init(logic);
	}
	
	/// <summary>
   /// 开始战斗，限于竞技场
   /// </summary>
   /// <param name="rpcData"></param>
	public static void StartArena(object rpcData)
	{
		UtilLog.LogNormal("StartArena~~~~~~~~~~~~");
		if(FightCtrl.instance!=null)
		{
			return;
		}
		var objList = (List<object>)rpcData;
		string idStr = (string)objList[0];
		object attackData = objList[1];
		object defenseData = objList[2];
		ArenaFightLogic logic= new ArenaFightLogic();
		logic.Init(attackData, defenseData);
		FightCtrl fc = FightCtrl.InitInstance();
		fc.Init(logic);
		// Arena.Clear runs only after the fight controller has been set up with the arena logic.
		Arena.Clear();
	}
	
	/// <summary>
   /// 开始战斗，限于演兵场
   /// </summary>
   /// <param name="rpcData"></param>
	public static void StartEvp(object rpcData)
	{
		UtilLog.LogNormal("StartEvp~~~~~~~~~~~~");
		// Only slots 0 and 1 are read; the defense side comes from EvpCtrl.defensedata instead of
		// the payload.
		var objList = (List<object>)rpcData;
		int evpId = (int)(long)objList[0];
		object attackdata = objList[1];
		// The cast keeps the same dictionary object, so the values written below change the
		// payload map itself.
		Dictionary<string, object> newattackdata = (Dictionary<string, object>)attackdata;

		// These fixed values replace whatever the server sent for these keys, stored as boxed
		// longs. With evpId 3 the name becomes "EVP3".
		newattackdata["level"] = 1L;
		newattackdata["name"] = "EVP" + evpId;
		newattackdata["mine"] = 1L;        // 秘银
		newattackdata["maxMine"] = 1L;     // 秘银容量
		newattackdata["cash"] = 1L;        // 金钱
		newattackdata["maxCash"] = 1L;     // 金钱容量
		newattackdata["dark"] = 0L;        //  黑暗圣典
		newattackdata["maxDark"] = 0L;     // 黑暗圣典容量
		newattackdata["mainBuildLevel"] = 0L;
		newattackdata["population"] = 9999L;
		
		object defensedata = EvpCtrl.defensedata;
		EvpFightLogic logic = new EvpFightLogic();
		logic.evpId = evpId;
		logic.Init(newattackdata, defensedata);
		FightCtrl fc = FightCtrl.InitInstance();
		fc.Init(logic);
	}

	/// <summary>
	/// 更新协助兵种出兵次数
	/// </summary>
	/// <param name="rpcData"></param>
	public static void UpdateUIHelpSoldierTimes(object rpcData)
	{
		UtilLog.LogNormal("UpdateUIHelpSoldierTimes~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
		// The payload is a single boxed long, narrowed to int for the UI.
		var times = (int) (long) rpcData;

		FightChooseUI.SetLeftYuanBingTimes(times);
	}

	/// <summary>
	/// 从客户端向服务器请求协助我军兵员的出兵剩余次数（一般在战斗开始的时候发送）
	/// </summary>
	public static void ReqLeftHelpSoldierTimes()
	{
		UtilLog.LogNormal("ReqLeftHelpSoldierTimes~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
		TcpRpc.Call(2040,string.Empty);
	}

	public static void EndFight(object rpcData)
	{
		// An end message that arrives while no fight is running is ignored.
		if(FightCtrl.instance==null)
		{
			return;
		}
		FightCtrl.instance.EndFight(rpcData); 
	}

	public static void ExitFight()
	{
		UtilLog.LogNormal("FightRpc ExitFight~~~~~~~~~~~~~~~~");
		// The instance is read once into a local, so the null check and the ExitFight call use the
		// same controller.
		FightCtrl fc = FightCtrl.instance;
		if(fc ==  null)
		{
			return;
		}
		fc.ExitFight();
	}

	public static void ReqEndFight()
	{
		TcpRpc.ReqEndFight();
	}

	public static void SendInviteFight()
	{
		TcpRpc.Call(1061, string.Empty);
	}

}
