/*
 * Owns the single active fight scene. InitInstance tears down any earlier controller with its
 * soldiers and buildings and creates a new module. Init attaches a FightLogic, and Start runs
 * _StartFight, which spawns buildings and defenders one per frame before calling the logic's
 * StartFight. FixedUpdate advances Frame, drives the logic heartbeat and updates every soldier
 * until the end stage. ExitFight runs the teardown over several frames and, unless the fight is a
 * NewbieFight, unloads assets and rebuilds the main scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;

public class FightConsts {
	public const string FIGHT_TYPE = "fight_type";
	public const string FUBEN_ID = "fuben_id";
	public const string BATTLE_ID = "battle_id";
	public const string BUILDINGS = "buildings";
	public const string ATTACKER_SOLDIERS = "attacker_soldier";
	public const string DEFENDER_SOLDIERS = "defender_soldier";
}

public class FightCtrl : MonoBehaviour
{
	/// <summary>
	/// Null outside a fight; InFightScene and the static forwards rely on that.
	/// </summary>
	public static FightCtrl instance;
	
	public FightLogic fightLogic;
	private FightGesture fightGesture = null;
	
	public bool isAutoAI = false;


	/// <summary>
	/// Incremented once per unpaused fixed update in SCUpdate.
	/// </summary>
	public int Frame {
		get;
		set;
	}

	public static void InviteFightCb (bool isSure, object paras)
	{
		if (!isSure) return;
		FightRpc.SendInviteFight ();
	}

	public static void ChallengeInviteFight (string opponentId)
	{
		// A null or empty id is ignored without a tip.
		if (opponentId == null || opponentId.Length == 0) return;
		
		if (SoldierUtil.soldierMap.Count == 0)
		{
			TinyTip.Instance().SetTip("没有士兵,不能挑战约战!");
			return;
		}
		UnityEngine.Debug.Log("ChallengeInviteFight~~~~~~~~~~"+opponentId);
		TcpRpc.ChallengeInviteFight (opponentId);
	}

	public static void StartExercise ()
	{
		if (SoldierUtil.soldierMap.Count == 0)
		{
			TinyTip.Instance().SetTip("没有士兵,不能进行演练!");
			return;
		}
		
		// The soldier check runs first, so the tip can show even while a fight exists; in that
		// case no new fight starts.
		if (instance != null) return;
		
		FightCtrl fc = InitInstance ();
		ExerciseLogic el = new ExerciseLogic();
		el.Init(null,null);
		fc.Init(el);
	}


	// 自动的AI下，如果兵有任务，就会继续做任务
	public void OnAutoAIOn ()
	{
		foreach (var s in SoldierUtil.attackSoldierMap.Values)
		{
			if (s == null) continue;
			// Soldiers with an order other than PositionDefense keep it; those with no order or a
			// PositionDefense order are stopped and set to stand.
			if ((s.order != null) && s.order.orderType != OrderType.PositionDefense) continue;
			s.order = null;
			s.moveHandler.Stop ();
			s.action = null;
			s.PlayStandAni ();
		}
	}
	
	// 取消自动的AI下，直接取消兵所有的任务
	public void OnAutoAIOff ()
	{
		foreach (var s in SoldierUtil.attackSoldierMap.Values)
		{
			if (s == null) continue;
			s.order = null;
			s.moveHandler.Stop ();
			s.action = null;
			s.PlayStandAni ();
		}
	}


	public void ReverseAutoAI ()
	{
		isAutoAI = !isAutoAI;
		
		string msg = "自动";
		// The button text is the opposite action: while auto AI is on it shows the cancel label.
		if (isAutoAI) msg = "取消";

		UtilLog.LogNormal(string.Format("SetAutoUI msg:{0},isAutoUI:{1}",msg,isAutoAI));
		FightCommonUI.Instance().SetAutoUI(msg,isAutoAI);
		
		if (isAutoAI)
		{
			OnAutoAIOn ();
		}
		else
		{
			OnAutoAIOff ();
		}
	}

	
	public static void StartNewbieFight ()
	{
		if (instance != null) return;
		
		FightCtrl fc = InitInstance ();
		NewbieFight nbf = new NewbieFight();
		nbf.Init(null,null);
		fc.Init(nbf);
	}

	public static void RemoveFightGusture()
	{
		if (!instance) return;
		// Relies on Unity's implicit bool conversion, which is false for a missing component.
		if (instance.gameObject.GetComponent<FightGesture>() == true)
		{
			UnityEngine.Object.Destroy(instance.gameObject.GetComponent<FightGesture>());
		}
	}

	public static void UpdateHelpSoldiers(object rpcData)
	{
		if(instance!=null){
			// Only the instance is checked, so fightLogic must already be set.
			instance.fightLogic.UpdateHelpSoldierInfo(rpcData);
		}
	}
	
	public static bool InFightScene ()
	{
		return instance != null;
	}

	public static FightCtrl InitInstance ()
	{
		// An existing fight is torn down in one frame here, in the same order _ExitFight uses but
		// without the asset unload or the main scene rebuild.
		if (instance)
		{
			if (FightCtrl.CanShowLoading (instance.fightLogic)) {
				Loading.BeginShow (Loading.LoadingType.FightProgress);
			}
			if (instance.fightLogic != null) {
				instance.fightLogic.ClearUI ();
			}
			instance.fightLogic = null;
			
			foreach (KeyValuePair<int, Soldier> kv in SoldierUtil.soldierMap)
			{
				int id = kv.Key;
				Soldier soldier = kv.Value;
				if (soldier != null)
				{
					Destroy(soldier.gameObject);
				}
			}
			SoldierUtil.Init();
			foreach (KeyValuePair<int, FightBuilding> kv in FBManager.Instance().fightBuildingMap)
			{
				int id = kv.Key;
				FightBuilding fightBuilding = kv.Value;
				if (fightBuilding != null)
				{
					Destroy(fightBuilding.gameObject);
				}
			}
			FightRadar.Clear();
			FBManager.Clear ();

			UnityEngine.Object.Destroy(instance.gameObject);
			instance = null;
			FightCommonUI.Clear();
		}
		// The new component's Start runs _StartFight, which reads fightLogic, so callers call Init
		// right after this returns, as StartExercise does.
		FightCtrl fc = (FightCtrl)Main.AddModule (typeof (FightCtrl), "FightCtrl");
		instance = fc;
		return fc;
	}
	
	
	public static void OnSoldierHpChange(Soldier soldier, int oldHp)
	{
		if (instance == null || instance.fightLogic == null) return;
		instance.fightLogic.OnSoldierHpChange(soldier, oldHp);
	}
	public static void OnBuildHpChange(FightBuilding fightBuilding, int oldHp)
	{
		if (instance == null || instance.fightLogic == null) return;
		instance.fightLogic.OnBuildHpChange(fightBuilding, oldHp);
	}
	
	
	public void Start ()
	{
		// Drops any earlier gesture component so only one is attached.
		FightGesture fg = instance.gameObject.GetComponent<FightGesture>();
		if (fg)
		{
			Destroy(fg);
		}
		fightGesture = instance.gameObject.AddComponent<FightGesture>();
		StartCoroutine(_StartFight());
	}
	
	public void Init (FightLogic fightLogic)
	{
		this.fightLogic = fightLogic;
		
		Main.SetSceneType (SceneType.Fight);
	}

	public void DeploySoldier (string type, Vector2 pos)
	{
		if (fightLogic == null) return;

		// With the support option selected, the deploy goes to the help-soldier path instead.
		if (!FightCommonUI.Instance().IsSupportSelected())
		{
			fightLogic.DeploySoldier (type, pos);
		} else
		{
			fightLogic.DeployHelpSoldier (type, pos);
		}
	}

	public static bool CanShowLoading (FightLogic fl)
	{
		if (fl == null) return false;
		if (fl is NewbieFight) return false;
		return true;
	}
	
	public static void OnOperateSoldier (Soldier soldier, Order order)
	{
	}

	IEnumerator _StartFight ()
	{
		if (FightCtrl.CanShowLoading (fightLogic)) {
			Loading.BeginShow (Loading.LoadingType.FightProgress);
		}
		if (CityBuildingCtrl.BuildingArea != null) {
			CityBuildingCtrl.BuildingArea.renderer.material.color = Color.red;
		}
		Main.ClearSceneMain(true);
		fightLogic.InitUI();
		// Each yield spreads the work across frames. Example: 20 buildings and 10 defenders take
		// about 32 frames before StartFight runs.
		yield return 0;
		
		foreach (var kv in SoldierUtil.soldierMap)
		{	
			int id = kv.Key;
			Soldier soldier = kv.Value;
			if (soldier != null)
			{
				Destroy(soldier.gameObject);
			}
		}
		SoldierUtil.Init();
		yield return 0;
		
		
		// These lists are filled by the logic's Init, which runs before this coroutine starts.
		foreach (DefenseBuildingData defBldData in fightLogic.defBldDataList)
		{
			Int2 coor = defBldData.coor;
			FightBuilding fb = FBManager.Instance().NewFightBuilding(defBldData.id, defBldData.type, defBldData.level, coor.x, coor.y);
			fightLogic.AddFbForReplay(fb);
			yield return 0;
		}
		
		foreach (DefenseSoldierData defSoldierData in fightLogic.defSoldierDataList)
		{
			Soldier s = SoldierUtil.NewDefenseSoldier(defSoldierData.id, defSoldierData.type, defSoldierData.level, defSoldierData.hp, defSoldierData.worldPos, defSoldierData.aiState);
			
			s.ShowSelection(true, Color.red);
			
			fightLogic.AddSoldierForReplay(s);
			yield return 0;
		}
		SelectArmy.Init ();
		FightRadar.InitInstance(fightLogic.GetRadarSize());
		
		fightLogic.StartFight ();
		
		if (FightCtrl.CanShowLoading (fightLogic)) {
			Loading.EndShow ();
		}
		Main.SetSceneType(SceneType.Fight);
		fightLogic.PlayFightSceneBg();
	}

	IEnumerator _ExitFight ()
	{
		if (FightCtrl.CanShowLoading (fightLogic)) {
			Loading.BeginShow (Loading.LoadingType.FightProgress);
		}
		// Taken before fightLogic is cleared, since the check near the end needs it.
		bool isNewbieFight = fightLogic is NewbieFight;
		if (fightLogic != null) {
			fightLogic.ClearUI ();
		}
		fightLogic = null;
		
		yield return null;
		
		foreach (KeyValuePair<int, Soldier> kv in SoldierUtil.soldierMap)
		{
			int id = kv.Key;
			Soldier soldier = kv.Value;
			if (soldier != null)
			{
				Destroy(soldier.gameObject);
			}
		}
		
		SoldierUtil.Init();
		
		yield return null;
		
		foreach (KeyValuePair<int, FightBuilding> kv in FBManager.Instance().fightBuildingMap)
		{
			int id = kv.Key;
			FightBuilding fightBuilding = kv.Value;
			if (fightBuilding != null)
			{
				Destroy(fightBuilding.gameObject);
			}
		}
		
		yield return null;
		
		FightRadar.Clear();
		FBManager.Clear ();

		UnityEngine.Object.Destroy(instance.gameObject);
		instance = null;
		FightCommonUI.Clear();
		
		if (!isNewbieFight)
		{
			// Unloading and collection happen only after non-newbie fights, together with the main
			// scene rebuild.
			Resources.UnloadUnusedAssets ();
			System.GC.Collect();
			
			Main.InitSceneMain ();	
			
			Login.InitLoginGameData();//加载登陆里需要的资源，防止资源的丢失
		}
	}

	public void ExitFight ()
	{
		StartCoroutine(_ExitFight());
		FightGuide.StopGuide();
	}

	public static void StaticExitFight ()
	{
		if (instance == null) return;
 		instance.ExitFight ();
		// ExitFight only starts the coroutine, so the result screen is cleared before the teardown
		// finishes.
		BattleResult.Clear();
	}

	public void EndFight (object rpcData)
	{
		fightLogic.EndFight (rpcData);
	}

	public void StartFight ()
	{
	}
	
	public void IncrCurrFrameOrderCount ()
	{
	}
	
	public bool CanRequestNewOrder ()
	{
		return true;
	}

	public void FixedUpdate ()
	{
		if (fightLogic == null) return;
		// While paused, neither Frame nor any soldier advances.
		if (fightLogic.IsPaused()) return;
	    SCUpdate();
	}
	
	private void SCUpdate ()
	{
		Frame++;
		
		fightLogic.HeartBeatTemplate();
		
		// The heartbeat still runs at the end stage, but soldiers stop updating.
		if (fightLogic.stage == FightStage.end)
		{
		    return;
		}
		
    	// Copying the values lets soldiers be added to or removed from soldierMap during the loop
    	// without breaking the enumeration.
    	List<Soldier> allSoldiers = new List<Soldier>(SoldierUtil.soldierMap.Values);
		foreach (Soldier s in allSoldiers)
		{
			s.SCUpdate();
		}
	}
}
