/*
 * Runs a level-based defense fight chosen by evpId. Init loads that level's strategy rows and
 * creates one deploy point per distinct position. StartFight enters the preparing stage, and
 * HeartBeat counts down maxPrepareTime. OnPrepareEnd then adds EvpArmy, opens the in-fight window
 * and starts each point's scheduled deploy; it is reached on timeout or when the player presses
 * play. Destroying half of totalScore, or losing every attacking soldier with none left to deploy,
 * requests the end. EndFight waits two seconds, then tears down the points and UI and shows a win
 * or fail window chosen by score.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EvpFightLogic : FightLogic
{
	/// <summary>
	/// Selects the strategy rows, the wait and end windows, and the level requested after a win
	/// (evpId + 1).
	/// </summary>
	public int evpId = 0;
	protected int maxPrepareTime = 30;
	protected int maxPvpFightTime = 180;
	float endPrepareTime;
	/// <summary>
	/// Each row is an object[] holding [0] start time, [1] a count read as pailNum, [2] a type id
	/// string, [3] level and [4] a four-number position array. Both point creation and deploy start
	/// read it.
	/// </summary>
	object[] fightData;
	/// <summary>
	/// Deploy point objects created for this fight; they are looked up by exact position and
	/// destroyed at the end or by ClearUI.
	/// </summary>
	List<GameObject> deploysoldierpointlist = new List<GameObject>();
	
	public EvpFightLogic()
	{
	}

	protected void OnPrepareEnd()
	{
		stage = FightStage.started;
		endPrepareTime = Time.realtimeSinceStartup;
		IntoEvpFighting();
	}
	protected void ModifyCountDownSeconds( int leftTime )
	{
		EvpFightUI.ModifyEvpWaitWndLeftTime(leftTime);
	}
	public override void EndFight (object rpcData)
	{
		base.EndFight(rpcData);
			// The base handling runs at once, while the teardown and the result window wait two
			// seconds, with rpcData passed through unchanged.
			TimeManager.RunAfterTime(2.0f, _EndFight, rpcData);
	}
	public void _EndFight(object rpcData)
	{
		DestroyAllDeploySoldierPoint();

		EvpFightUI.Clear();
		AlertDialog.Close();
		// Removes the EvpArmy that IntoEvpFighting added, so it does not stay on the controller
		// after the fight.
		if (FightCtrl.instance.gameObject.GetComponent<EvpArmy>()) {
			UnityEngine.Object.Destroy(FightCtrl.instance.gameObject.GetComponent<EvpArmy>());
		}
		
		List<object> data = (List<object>)rpcData;
		
		stage = FightStage.end;

		// data[0] is the score and data[1] the soldier amount. A score of 0 shows the fail window,
		// and any other score shows the win window.
		int score = (int)((long)data[0]);
		int soldierAmount = (int)((long)data[1]);
		if ( score == 0 ) {  // 失败
			EvpFightUI.InitEvpEndFailWnd( OnFightLostHomeBtn, OnFightLostRestartBtn, evpId );
		}
		else { // 胜利
			EvpFightUI.InitEvpEndWinWndById ( OnFightWinCertainBtn, OnFightLostHomeBtn, OnFightWinCertainBtn, evpId );
		}
		
	}

	public override void InitUI ()
	{
		// Replaces the base UI with the wait window: its home button exits the fight, and its play
		// button ends preparation early.
		EvpFightUI.InitEvpWaitWndById( EvpWaitWndGoHomeCallback, EvpWaitWndPlayCallback, evpId );
		FightCtrl.RemoveFightGusture();
	}
	
	public override void Init (object attackData, object defenseData)
	{
		base.Init (attackData, defenseData);
		fightData = EvpStrategyInfo.GetStrategy( evpId );
		CreateDelplySoldierPoint();
	}

	public override void StartFight ()
	{
		// ic is the preparation start time. Real time is used, so the countdown ignores time
		// scale.
		ic = Time.realtimeSinceStartup;
		stage = FightStage.preparing;
		
		FightCtrl.instance.isAutoAI = true;
		SelectArmy.Clear();
		foreach( Soldier s in SoldierUtil.defenseSoldierMap.Values ){
			s.ShowSelection( false, Color.red );
			s.ShowCommandStateIcon( false );
		}
		
		
		MainCamera.Instance.PlayCameraInitEffect ();
	}
	
	public override void HeartBeat ()
	{
		if (stage == FightStage.none) return;
		
		float ct = Time.realtimeSinceStartup;

		// Example: with maxPrepareTime 30, preparation ends once 30 real seconds have passed.
		// Stage is then started, so the countdown block below is skipped.
		if (stage == FightStage.preparing 
			&& (ct-ic) >= maxPrepareTime)
		{
			OnPrepareEnd();
		}
		
		if (stage == FightStage.preparing)
		{
			// Example: 12.6 s elapsed rounds to 13, so with 30 s allowed the window shows 17.
			int wasteTime = Mathf.RoundToInt(ct-ic);
			int leftTime = maxPrepareTime - wasteTime;
			ModifyCountDownSeconds (leftTime);
		}
	}

	private void EvpWaitWndGoHomeCallback(object args)
	{
		EvpFightUI.Clear();
		FightCtrl.StaticExitFight();
	}
	
	private void EvpWaitWndPlayCallback(object args)
	{
		EvpFightUI.DestroyEvpWaitWnd();
		OnPrepareEnd();
	}

	/// <summary>
	/// The point receives the full Vector4 from the strategy row, and it is stored so
	/// GetHasDeploySoldierPoint and the teardown can find it.
	/// </summary>
	private void CreateDeploySoldierPoint( Vector4 pos )
	{
		UnityEngine.Object obj = AssetManager.GetAsset("Building/DeploySoldierPoint.prefab");
		GameObject go = (GameObject)UnityEngine.Object.Instantiate( obj );
		go.GetComponent<DeploySoldierPoint>().SetPostion( pos );
		deploysoldierpointlist.Add( go );
	}
	private void DestroyAllDeploySoldierPoint()
	{
		foreach( GameObject o in deploysoldierpointlist ) {
			UnityEngine.Object.Destroy( o );
		}
		deploysoldierpointlist.Clear();
	}
	
	public override void DeploySoldier( string type, Vector2 pos )
	{
		// With none of this type left, the method only logs; otherwise PopSoldier takes one from
		// the pool before it is spawned.
		int amount = deployManager.GetAmountByType(type);
		if (amount == 0) {
			UtilLog.LogDebug("该兵种不足");
			return;
		}
		AudioManager.PlayOnce( "m141" );
		DeploySoldierData pSoldier = deployManager.PopSoldier(type);
		Soldier s = SoldierUtil.NewAttackSoldier( pSoldier.id, pSoldier.type, pSoldier.level, pSoldier.hp, pos );
		s.ShowSelection( true, Color.red );
		OnDeploySoldier( s, false );
	}
	
	protected override void OnFirstDeploy()
	{
		UtilLog.LogNormal("OnFirstDeploy~~~~~~~");
		// Pending events are pushed once, at the first deploy.
		fightSync.SyncAllEvent();
	}
	
	protected override void OnDeploySoldier( Soldier soldier, bool isHelp = false )
	{
		EffectManager.Play("e050", null, soldier.transform.position + new Vector3(0,0.1f,0), Quaternion.identity, Vector3.one);
		// Only attack-side soldiers are counted; OnSoldierDead decrements the same counter.
		if (soldier.side == Side.attackSide) attackSoldierAmount++;
		fightSync.AddDeployEvent( soldier.ServerId );
		CheckFirstDeploy();
	}
	
	public override void OnBuildHpChange (FightBuilding fb,int oldHp)
	{
		int deltaHp = oldHp - fb.hp;
		
		// The event carries the hp lost. Example: oldHp 500 and hp 320 send 180.
		fightSync.AddSubBuildHpEvent (fb.ServerId,oldHp-fb.hp);
		
		if (fb.hp == 0) {
			OnBuildingDestroy(fb);
		}
	}
	
	protected override void OnBuildingDestroy (FightBuilding fightBuilding)
	{
		fightBuilding.ReplayState = ReplayState.Dead;
		
		KeyState(fightBuilding, null);
				
		// Frees the building's cells in the path finder so routes can pass through them.
		SimplePathFinder.Instance().DeleteBuilding(fightBuilding.WorldCoor, fightBuilding.Size);
		score += GetBuildingScore(fightBuilding);
		// Integer percent, truncated. Example: score 37 of totalScore 80 gives 46, and 40 of 80
		// gives 50, which requests the end.
		int precent = (int)(score*100f/totalScore);
		EvpFightUI.ChangeEvpingDestroy( precent );
		if ( precent >= 50 ) {
			GameObject precentObj = GameObject.Find("UIRoot/Camera/Stretch/StretchPanel/EvpFighting/completed/precent");
			if ( precentObj ) {
				precentObj.animation.Stop();
				precentObj.animation.Play();
			}
			ReqEndFight();
		}
	}
	
	protected override void OnSoldierDead (Soldier soldier)
	{
		soldier.ReplayState = ReplayState.Dead;
		KeyState(null, soldier);
		
		if (soldier.side == Side.attackSide) attackSoldierAmount--;
		
		// The end is requested only when the deploy pool is empty and no attacker is alive; in
		// that case EvpArmy is not told about this death.
		if (deployManager.HasNoMoreSoldier() && attackSoldierAmount <= 0) {
			ReqEndFight();
			return;
		}
		
		EvpArmy.OnSoldierDead (soldier);
	}

	public override void ClearUI ()
	{
		DestroyAllDeploySoldierPoint();
	}
	private void IntoEvpFighting()
	{

		// This component is removed again in _EndFight.
		FightCtrl.instance.gameObject.AddComponent<EvpArmy>();
		stage = FightStage.started;
		EvpFightUI.DestroyEvpWaitWnd();
		EvpFightUI.InitEvpingWnd( OnIngBackHomeBtn, OnIngRepairHomeBtn, OnSelectAllBtn, OnUnSelectBtn);
		int len = fightData.Length;
		for ( int i=0; i<len; i++ )
		{
			object[] pData = (object[])fightData[i];
			// Convert accepts whichever numeric type the strategy data holds.
			float time = (float) Convert.ToDouble(pData[0]);
			float pailNum = (float)Convert.ToDouble(pData[1]);    
			string type = (string)pData[2];
			int level = Convert.ToInt32(pData[3]);
			Vector2 pos;
			object[] dic = (object[])pData[4];
			Vector4 pos2 = new Vector4( (float)Convert.ToDouble(dic[0]),
						                (float)Convert.ToDouble(dic[1]),
						                (float)Convert.ToDouble(dic[2]),
						                (float)Convert.ToDouble(dic[3]) );
			Debug.Log("get"+pos2.ToString() );
			// The lookup relies on CreateDelplySoldierPoint having made a point at this exact
			// position during Init; the type id string is converted to a type before the deploy is
			// scheduled.
			GetHasDeploySoldierPoint( pos2 ).GetComponent<DeploySoldierPoint>().StartDeploy( time, pailNum, level, UtilString.GetTypeFromId(type) );
		}
	}
	/// <summary>
	/// Creates at most one point per distinct position, so several rows that share a position share
	/// one point.
	/// </summary>
	private void CreateDelplySoldierPoint()
	{
		int len = fightData.Length;
		for ( int i=0; i<len; i++ ) {
			object[] pData = (object[])fightData[i];
			object[] dic = (object[])pData[4];
			Vector4 pos2 = new Vector4( (float)Convert.ToDouble(dic[0]),
						                (float)Convert.ToDouble(dic[1]),
						                (float)Convert.ToDouble(dic[2]),
						                (float)Convert.ToDouble(dic[3]) );
			if ( GetHasDeploySoldierPoint( pos2 ) != null ) {
				continue;
			}
			Debug.Log("create" + pos2.ToString() );
			CreateDeploySoldierPoint( pos2 );
		}
	}
	private GameObject GetHasDeploySoldierPoint( Vector4 pos )
	{
		int count = deploysoldierpointlist.Count;
		for ( int i=0; i<count; i++ )
		{
			// Vector4.Equals compares components exactly, so positions match only when they are
			// read from identical numbers.
			if ( deploysoldierpointlist[i].GetComponent<DeploySoldierPoint>().GetPostion().Equals( pos ) )
			{
				return deploysoldierpointlist[i];
			}
		}
		return null;
	}
	
	private void OnIngBackHomeBtn( object args )
	{
		AlertDialog.ShowDialog( OnBackHomeBtn , args, "提示", "指挥官是否决定暂停本关防守？", new string[]{ "确定", "取消" },AlertDialog.Style.BeAttack);
	}
	
	private void OnIngRepairHomeBtn( object args )
	{
		// The displayed cost is (buy_fix_cnt + 1) * 100. Example: after two repairs it shows 300.
		AlertDialog.ShowDialog( OnReapirHomeBtn , args, "提示", string.Format("指挥官是否需要使用[00FF00]{0}[-]军费,超时空修复基地？", (EvpCtrl.buy_fix_cnt+1) * 100 ), new string[]{ "确定", "取消" },AlertDialog.Style.Pay);
	}
	
	private void OnSelectAllBtn( object args )
	{
		EvpArmy.SelectAllDefendSoldier();
	}
	
	private void OnUnSelectBtn( object args )
	{
		EvpArmy.UnselectAllSoldiers();
	}
	
	private void OnBackHomeBtn ( bool isSure, object args )   //点击确定时，清空数据
	{
		if ( isSure ) {
			// Pending events are pushed before the shutdown request and the exit.
			fightSync.SyncAllEvent();
			EvpFightUI.Clear();
			TcpRpc.ReqEvpShutdown();
			FightCtrl.StaticExitFight();
		}
	}
	
	private void OnReturnHomeBtn ( bool isSure, object args )   //点击确定时，清空数据
	{
		if ( isSure ) {
			EvpFightUI.Clear();
			FightCtrl.StaticExitFight();
		}
	}
	
	private void OnReapirHomeBtn ( bool isSure, object args )
	{
		if ( isSure ) {
			TcpRpc.BuyEvpReset();
		}
	}
	
	private void OnFightLostHomeBtn ( object args )
	{
		EvpFightUI.Clear();
		FightCtrl.StaticExitFight();
	}
	
	private void OnFightLostRestartBtn ( object args )
	{
		// Refreshes defense data and requests the same level again.
		EvpCtrl.UpdateEvpDefenseData();
		EvpFightUI.DestroyEvpEndFailWnd();
		TcpRpc.ReqStartEVP( evpId );
	}
	
	private void OnFightWinCertainBtn ( object args )
	{
		// An evpId at or above the level count means the last level is done; otherwise the next
		// level is requested.
		if ( evpId >= EvpBaseInfo.GetCount() )
		{
			AlertDialog.ShowDialog( OnReturnHomeBtn , args, "提示", "指挥官所有关卡已通关!", new string[]{ "确定" },AlertDialog.Style.UnEnough);
			return;
		}
		EvpCtrl.UpdateEvpDefenseData();
		TcpRpc.ReqStartEVP( evpId + 1 );
	}
	
	/// <summary>
	/// Handles the repair purchase reply, reaching the fight through FightCtrl.instance. On
	/// "success" it increments the repair count, which raises the next displayed cost. It also
	/// restores full hp to every building, but only when the active logic is EvpFightLogic. Any
	/// other result shows a shortage tip.
	/// </summary>
	public static void EvpReset( object args )
	{
		if ( null == FightCtrl.instance ) {
			return;
		}
		if ( FightCtrl.instance.fightLogic == null ) {
			return;
		}
		List<object> datas = (List<object>)args;
		string result = (string)datas[0];
		if ( result == "success" )
		{
			EvpCtrl.buy_fix_cnt ++;
			if ( FightCtrl.instance.fightLogic is EvpFightLogic ) {
				foreach (FightBuilding fb in FightCtrl.instance.fightLogic.AllBuildings.Values) {
					fb.hp = fb.MaxHp;
				}
			}
		}
		else {
			TinyTip.Instance().SetTip("指挥官的军费不足!");
		}
	}
}
