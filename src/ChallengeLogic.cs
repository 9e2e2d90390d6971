/*
 * Ends a challenge fight on the client. It stops replay recording, idles every soldier, clears
 * bullets, and reads the RPC result list: index 0 is the left side's soldier map, index 1 is the
 * win flag and index 2 is a user id. It then shows the battle result screen, whose return button
 * exits the fight, and hides the common fight UI.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;

public class ChallengeLogic : PVPFightLogic
{

	public ChallengeLogic (){


	}
	
	public override void InitUI ()
	{
		base.InitUI ();
		FightCommonUI ui = FightCommonUI.Instance();
		// The countdown covers the preparation window and the fight window together, so it starts
		// from their sum.
		ModifyCountDownSeconds (maxPrepareTime+maxPvpFightTime,true);
		MainCamera.Instance.PlayCameraInitEffect ();
	}

	//---------------------------------------------------
	//------------------战斗结束---------------------------
	
	public override void EndFight (object rpcData)
	{
		ReplayManager.StopRecord ();
		stage = FightStage.end;
		FightUtil.MakeAllSoldierIdle ();
		FightUtil.DestroyAllBullets ();
		
		List<object> data = (List<object>)rpcData;
		
		stage = FightStage.end;
		
		int silverDiff = 0;
		int cupDiff = 0;
		
		// The flag arrives boxed as a long, so it is unboxed to long before the int cast; any
		// nonzero value counts as a left-side win.
		bool isLeftWin = ((int)(long)data[1]==0)?false:true;
		int starNum = 0;
		int userId = (int)(long)data[2];

		var leftSoldierFightingDict = (Dictionary<string, object>)data[0];

		var armyListBean = DeployMap2ArrayList( leftSoldierFightingDict );
		
	 	BattleResult2.BattleResultBean resultBean = new BattleResult2.BattleResultBean (isLeftWin, userId,  silverDiff, 0, cupDiff, starNum, armyListBean);
		
		BattleResult2.ShowResult(resultBean);
		BattleResult2.ClickReturnCallBack = new BattleResult2.OnClickReturnCallBack (FightCtrl.StaticExitFight);
		FightCommonUI.Instance().SetVisible(false);
		
		AudioManager.Clear ();
	}

}
