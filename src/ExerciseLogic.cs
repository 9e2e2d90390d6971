/*
 * Runs a practice fight against the player's own base. Every soldier in soldierMap becomes a
 * deployable attacker, with population capped at the user's maximum. Key city buildings and the
 * same soldiers at their current positions and command states become the defense. Sync is a
 * DumbSync, ending the fight exits straight away, and the header, resource and time displays are
 * hidden.
 */
using UnityEngine;

public class ExerciseLogic : FightLogic
{
	public ExerciseLogic()
	{
	}
	
	/// <summary>
	/// One random id from 100000 to 999999 is shared by all `amount` copies. The hp is looked up
	/// once from the type-level id.
	/// </summary>
	private void AddTestDeploySoldier (string type, int level, int amount)
	{
		string id = string.Format("{0}", Random.Range(100000, 1000000));
		
		string tank = UtilString.GetIdFromTypeLevel(type, level);
		int hp = ArmyNatureInfo.GetHp(tank);
		
		for (int i = 0; i < amount; i++)
		{
			AddDeploySoldier (id, type, level, hp);
		}
	}
	
	/// <summary>
	/// Adds 30 level-1 soldiers for each of the 15 listed types, 450 entries in all.
	/// </summary>
	private void TestAddDeploySoldier ()
	{
		AddTestDeploySoldier("s001", 1, 30);
		AddTestDeploySoldier("s002", 1, 30);
		AddTestDeploySoldier("s003", 1, 30);
		AddTestDeploySoldier("s004", 1, 30);
		AddTestDeploySoldier("s005", 1, 30);
		AddTestDeploySoldier("s006", 1, 30);
		AddTestDeploySoldier("s007", 1, 30);
		
		AddTestDeploySoldier("s010", 1, 30);
		AddTestDeploySoldier("s011", 1, 30);
		AddTestDeploySoldier("s012", 1, 30);
		
		AddTestDeploySoldier("s015", 1, 30);
		AddTestDeploySoldier("s016", 1, 30);
		AddTestDeploySoldier("s017", 1, 30);
		AddTestDeploySoldier("s018", 1, 30);
		AddTestDeploySoldier("s019", 1, 30);
	}
	
	
	private void TestAddDefenseSoldier ()
	{
		for (int i = 0; i < 10; i++)
		{
			// Each soldier gets its own random id, and all are placed at the origin.
			string id = string.Format("{0}", Random.Range(100000, 1000000));
			AddDefenseSoldier(id, "s001", 1, 300, new Vector2(0,0), 1);
		}
	}
	
	public override void InitAttack (object attackData)
	{
		foreach (var kv in SoldierUtil.soldierMap) {
			Soldier s = kv.Value;
			Vector2 tp =s.GetV2Pos();
			// The same soldiers are used again by InitDefense, so each appears on both sides.
			AddDeploySoldier(s.ServerId,s.Type,s.Level,s.Hp);
		}
		population = (int)UserData.Instance.GetMaxPopulation();
		deployManager.MaxPopulation = population;
	}
    
   	public override void InitDefense (object dataObj)
	{
		CityBuildingCtrl ctrl = CityBuildingCtrl.Instance;
		foreach ( var kv in ctrl.KeyBuildings ){
			BuildingBase b = kv.Value;
			Int2 tp = b.Coordinate;
			AddDefenseBuilding(b.Id,b.Type,b.Level,tp);
		}

		foreach (var kv in SoldierUtil.soldierMap) {
			Soldier s = kv.Value;
			Vector2 tp =s.GetV2Pos();
			AddDefenseSoldier(s.ServerId,s.Type,s.Level,s.Hp,tp,(int)s.commandState);
		}
	}

	public override void InitUI()
	{
		base.InitUI();
		
		FightCommonUI ui = FightCommonUI.Instance();
		ui.SetResourceVisible( false );
		ui.SetHasResourceVisible( false);
		ui.SetHeaderVisible(false);
		ui.SetTimeVisible(false);
		MainCamera.Instance.PlayCameraInitEffect ();
	}

	public override void InitFightSync ()
	{
		fightSync = new DumbSync();
	}

	/// <summary>
	/// Sends no request to the server; it only leaves the fight.
	/// </summary>
	public override void ReqEndFight ()
	{
		FightCtrl.StaticExitFight();
	}

	protected override void UIBtnClickCb(FightCommonUI.ButtonFlag flag)
	{
		if (flag == FightCommonUI.ButtonFlag.reutrnhome) {
			FightCtrl.StaticExitFight();
		}else if ( flag == FightCommonUI.ButtonFlag.autoai ){
			FightCtrl.instance.ReverseAutoAI();
		}else if (flag == FightCommonUI.ButtonFlag.soldierbtnclick){
			SelectArmy.UnselectAllSoldiers();
		}else if (flag == FightCommonUI.ButtonFlag.selectall){
			SelectArmy.SelectAllAttackSoldier();
		}
	}
}
