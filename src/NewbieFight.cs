/*
 * Runs a scripted tutorial fight. The attack side is filled from a fixed table of soldier ids and
 * counts, and the defense side from NewbieFightData entries that are buildings, soldiers or scene
 * objects. StartFight makes defenders wander and attack, highlights them one by one on a timer,
 * and registers gesture handlers; ReqEndFight undoes this and exits locally. Deaths are counted
 * per type and side so guide steps can query them. DumbSync is installed, so nothing is synced to
 * the server.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewbieFight : FightLogic {

    public const int FIGHT_UNIT_BUILDING = 1;
    public const int FIGHT_UNIT_SOLDIER = 2;
    public const int FIGHT_UNIT_RESOURCE = 3;

    private bool haveStarted = false;
    /// <summary>
    /// Static, so it keeps the last StartFight time across instances.
    /// </summary>
    private static float startTime = -1;

    /// <summary>
    /// Each entry deploys its count of that id. The ten entries of 10 give 100 attackers, named
    /// attSoldier_1 to attSoldier_100.
    /// </summary>
    private static Dictionary<string, int> attackSoldierTable = new Dictionary<string, int>
    {
        {"s001_01", 10},
        {"s018_01", 10}, 
        {"s101_01", 10},
        {"s102_01", 10}, 

        {"s019_05", 10},
        {"s001_05", 10},
        {"s003_05", 10},
        {"s011_05", 10}, 

        {"s400_01", 10},
        {"s401_01", 10},
        
    };

    /// <summary>
    /// Death counts keyed by soldier.Type, filled by OnSoldierDead and checked against guide
    /// tables.
    /// </summary>
    private Dictionary<string, int> attackDieTable = new Dictionary<string, int>();
    private Dictionary<string, int> defenseDieTable = new Dictionary<string, int>();
    private bool isPaused = false;

    /// <summary>
    /// Set in Init and read by the static ForceEndFight.
    /// </summary>
    private static NewbieFight mInstance;

    List<GameObject> resources = new List<GameObject>();

    public override void Init(object attData, object defData)
    {
        // Assigned before base.Init, so anything reached from base.Init that reads Instance
        // already sees this fight.
        mInstance = this;
        base.Init(attData, defData);
    }
    
    public override void InitAttack(object attackData)
    {
        // The counter runs across all table entries, so generated ids stay unique between types.
        int index = 1;
        foreach(string id in attackSoldierTable.Keys)
        {
            int amount = attackSoldierTable[id];
            for(int i = 0; i < amount; i++)
            {
                var soldierId = "attSoldier_" + index;
                index++;
                // Hp is looked up with the full id, while type and level are parsed out of it.
                int soldierHp = ArmyNatureInfo.GetSoldierHp(id);
                string soldierType = UtilString.GetTypeFromId(id);
                int soldierLevel = UtilString.GetLevelFromId(id);
                AddDeploySoldier(soldierId, soldierType, soldierLevel, soldierHp);
            }
        }
    }

    public override void InitDefense(object defenseData)
    {
        var dataMap = NewbieFightData.GetData();
        object raw = dataMap["newbie_fight"];
        // The data must be an object[] of maps. objType and the coordinates are unboxed directly
        // as int, so a boxed long there would throw.
        object[] newbie_fight_data = (object[])raw;
        int soldierId = 1;
        int buildingId = 1;
        foreach(object obj in newbie_fight_data)
        {
            var objMap = (Dictionary<object, object>)obj;
            int objType = (int)objMap["objType"];
            object[] pos = (object[])objMap["coordinate"];
            int x = (int) pos[0];
            int y = (int) pos[1];
            // Type 1 is a building placed on an Int2 grid cell, 2 is a soldier at a Vector2, and 3
            // is a scene object; any other type is skipped silently.
            if(objType == FIGHT_UNIT_BUILDING)
            {
                string saveId = (string) objMap["idOrPath"];
                string type = UtilString.GetTypeFromId(saveId);
                int level = UtilString.GetLevelFromId(saveId);
                string char_id = "defBuilding_" + buildingId;
                buildingId++;
                AddDefenseBuilding(char_id, type, level, new Int2(x, y));
            }
            else if(objType == FIGHT_UNIT_SOLDIER)
            {
                string saveId = (string) objMap["idOrPath"];
                string type = UtilString.GetTypeFromId(saveId);
                int level = UtilString.GetLevelFromId(saveId);
                string char_id = "defSoldier_" + soldierId;
                soldierId++;
                int hp = ArmyNatureInfo.GetSoldierHp(saveId);
                AddDefenseSoldier(char_id, type, level, hp, new Vector2(x, y), 1);
            }
            else if(objType == FIGHT_UNIT_RESOURCE)
            {
                string path = (string) objMap["idOrPath"];

                object[] position = (object[]) objMap["position"];
                object[] rotation = (object[]) objMap["rotation"];
                object[] scale = (object[]) objMap["scale"];
                float p_x = (float)System.Convert.ToDouble(position[0]);
                float p_y = (float)System.Convert.ToDouble(position[1]);
                float p_z = (float)System.Convert.ToDouble(position[2]);
                float r_x = (float)System.Convert.ToDouble(rotation[0]);
                float r_y = (float)System.Convert.ToDouble(rotation[1]);
                float r_z = (float)System.Convert.ToDouble(rotation[2]);
                float s_x = (float)System.Convert.ToDouble(scale[0]);
                float s_y = (float)System.Convert.ToDouble(scale[1]);
                float s_z = (float)System.Convert.ToDouble(scale[2]);

                GameObject resourceOrigin = (GameObject)AssetManager.GetAsset(path);
                if(resourceOrigin == null)
                {
                    UtilLog.LogError("no newbie guide resouce:" + path);
                    // A missing asset is logged and skipped, and the loop moves on to the
                    // remaining entries.
                    continue;
                }
                GameObject build = (GameObject) GameObject.Instantiate(resourceOrigin);
                build.transform.localPosition = new Vector3(p_x, p_y, p_z);
                build.transform.eulerAngles = new Vector3(r_x, r_y, r_z);
                build.transform.localScale = new Vector3(s_x, s_y, s_z);

                // The animation key must be present; an empty value or a missing Animation
                // component skips playback.
                var default_anim = (string)objMap["animation"];
                if(!string.IsNullOrEmpty(default_anim) && build.animation != null)
                {
                    build.animation.Play(default_anim);
                }

                // Kept so that ReqEndFight can destroy these objects when the fight ends.
                resources.Add(build);
            }
        }
    }

	/// <summary>
	/// Ends the tutorial fight locally without a server request. It destroys the scene objects,
	/// removes the guide hand, exits the fight, notifies the guide, and unregisters the four
	/// gestures that StartFight registered under key 1.
	/// </summary>
	public override void ReqEndFight()
    {
		foreach(GameObject go in resources)
		{
			GameObject.Destroy(go);
		}

        NewbieGuide.NewbieGuideCtrl.DelGuideHand();
        FightCtrl.StaticExitFight();
        NewbieGuide.NewbieGuideCtrl.OnEndNewbieFight();
        FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 1);
		FingerManager.UnregisterEvent(FingerManager.GestureType.DragBegin, 1);
		FingerManager.UnregisterEvent(FingerManager.GestureType.DragMove, 1);
		FingerManager.UnregisterEvent(FingerManager.GestureType.DragEnd, 1);
    }

    public override void InitUI()
    {
    }

    public override void StartFight()
    {
        base.StartFight();

        haveStarted = true;

        startTime = Time.realtimeSinceStartup;

        // Defenders are set moving and their highlight chain is started before input handlers are
        // registered.
        StartDefenseAction();

        // OnTap and OnDrag only return true. All four registrations use key 1, the same key
        // ReqEndFight removes.
        FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 1, OnTap);
        FingerManager.RegisterEvent(FingerManager.GestureType.DragBegin, 1, OnDrag);
		FingerManager.RegisterEvent(FingerManager.GestureType.DragMove, 1, OnDrag);
		FingerManager.RegisterEvent(FingerManager.GestureType.DragEnd, 1, OnDrag);

    }

    public bool OnTap(object args)
    {
        return true;
    }
        
    public bool OnDrag(object args)
    {
        return true;
        
    }

    /// <summary>
    /// Each defense-side soldier gets an NGRandomMove component and the Attack command state. The
    /// collected list then drives the timed highlight chain.
    /// </summary>
    void StartDefenseAction()
    {
        var soldierMap = SoldierUtil.GetSoldierMap();
        var soldierList = new List<Soldier>();
        foreach (var soldier in soldierMap.Values)
        {
            if (soldier.side == Side.defenseSide)
            {
                soldierList.Add(soldier);
                ((Component)soldier).gameObject.AddComponent<NewbieGuide.NGRandomMove>();
                soldier.SetCommandState(SoldierCommandState.Attack);
            }
        }

        // The list and the next index are packed into one object because ScheduleCallback takes a
        // single parameter.
        List<object> liXSoldier = new List<object>
        {
            soldierList,
            0
        };
        TimeManager.RunAfterTime(0.1f, new ScheduleCallback(ShowOneSelection), liXSoldier);
    }
    
    /// <summary>
    /// Highlights the soldier at the index in red, starts its random move, then reschedules itself
    /// 0.08 s later with index + 1. It stops at the end of the list or at a null entry. With 5
    /// defenders the last is shown at 0.1 + 4 × 0.08 = 0.42 s.
    /// </summary>
    static void ShowOneSelection(object param)
    {
        List<object> liXSoldier = (List<object>)param;
        var soldierList = (List<Soldier>)liXSoldier[0];
        // The index was boxed as int, so it unboxes directly as int.
        var index = (int)liXSoldier[1];
        if(index >= soldierList.Count)
            return;
        var soldier = (Soldier)soldierList[index];
        if(soldier == null)
            return;
        soldier.ShowSelection(true, Color.red);
        var rm = ((Component)soldier).gameObject.GetComponent<NewbieGuide.NGRandomMove>();
        if (rm != null)
        {
            rm.NewMove(soldier);
        }

        index++;
        List<object> liXSoldier2 = new List<object>
        {
            soldierList,
            index
        };
        TimeManager.RunAfterTime(0.08f, new ScheduleCallback(ShowOneSelection), liXSoldier2);
    }

    /// <summary>
    /// Static entry point; it does nothing before any NewbieFight has run Init.
    /// </summary>
    public static void ForceEndFight(object args)
    {
        if (mInstance == null)
            return;
        mInstance.ReqEndFight();
    }

    public bool HaveStarted()
    {
        return haveStarted;
    }

    /// <summary>
    /// Empty, so the normal deploy path does nothing here; tutorial deploys go through
    /// DeployNewbieSoldier.
    /// </summary>
    public override void DeploySoldier(string type, Vector2 pos)
    {
    }

    public void DeployNewbieSoldier(string type, Vector2 soldierPos)
    {
        // Takes the next queued soldier of that type from deployManager and spawns it as an
        // attacker at the given position.
        DeploySoldierData soldierData = deployManager.PopSoldier(type);
        Soldier soldier = SoldierUtil.NewAttackSoldier(soldierData.id,
			soldierData.type, soldierData.level, soldierData.hp, soldierPos);
        OnDeploySoldier(soldier);
    }

    protected override void OnDeploySoldier(Soldier soldier, bool isHelp = false)
    {
        // isHelp is not forwarded, so the base always receives its default false.
        base.OnDeploySoldier(soldier);
        // Every deploy adds 1 to the guide's count for the soldier type.
        NewbieGuide.NGDeployActive.AddDeploy(soldier.Type, 1);
    }

    protected override void OnSoldierDead(Soldier soldier)
    {
        if(soldier.side == Side.defenseSide)
        {
            int num = 0;
            // TryGetValue leaves num at 0 for an unseen type, so the first death stores 1.
            defenseDieTable.TryGetValue(soldier.Type, out num);
            num ++;
            defenseDieTable[soldier.Type] = num;
        }
        else
        {
            int num = 0;
            attackDieTable.TryGetValue(soldier.Type, out num);
            num ++;
            attackDieTable[soldier.Type] = num;
        }
    }

	public override void InitFightSync ()
	{
		fightSync = new DumbSync();
	}

    public static NewbieFight Instance
    {
        set
        {
            mInstance = value;
        }

        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// Returns true when every type in checkTab has at least its listed deaths in dieTab; a null or
    /// empty checkTab also passes. Check {a: 2} against deaths {a: 1} gives false.
    /// </summary>
    private bool CheckDieTable(Dictionary<string, int> checkTab, Dictionary<string, int> dieTab)
    {
        if(checkTab == null)
            return true;

        foreach(string id in checkTab.Keys)
        {
            int objDieCount = checkTab[id];
            int num = 0;
            dieTab.TryGetValue(id, out num);
            if(num < objDieCount)
            {
                return false;
            }
        }

        return true;
    }

    public bool HaveReachedDefDieTable(Dictionary<string, int> checkTab)
    {
        return CheckDieTable(checkTab, defenseDieTable);
    }

    public bool HaveReachedAttDieTable(Dictionary<string, int> checkTab)
    {
        return CheckDieTable(checkTab, attackDieTable);
    }

    /// <summary>
    /// True once any death has been recorded for the side; ClearDefDieTable resets it.
    /// </summary>
    public bool HaveDefDead()
    {
        if(defenseDieTable == null)
            return false;
        if(defenseDieTable.Count <= 0)
            return false;
        return true;
    }

    public bool HaveAttDead()
    {
        if(attackDieTable == null)
            return false;
        if(attackDieTable.Count <= 0)
            return false;
        return true;
    }

    public void ClearDefDieTable()
    {
        defenseDieTable.Clear();
    }

    public void ClearAttDieTable()
    {
        attackDieTable.Clear();
    }

    /// <summary>
    /// Picks a random living-list soldier from the opposite side and returns null when that side is
    /// empty.
    /// </summary>
    public override Order NewOrder(Soldier soldier)
    {
        List<Soldier> list;
        if(soldier.side == Side.attackSide)
        {
            list = SoldierUtil.GetSoldiersBySide(Side.defenseSide);
        }
        else
        {
            list = SoldierUtil.GetSoldiersBySide(Side.attackSide);
        }
        if(list.Count <= 0)
            return null;
        Soldier target = UtilCollections.RandomChoice(list);

        // A pick of type "s018" sets the target to null, and the order is still built with that
        // null target.
        if(target.Type == "s018")
        {
            target = null;
        }

        var order = new ChaseAttackSoldierOrder(soldier, target, true);
        // Every order returned here uses a target range of 50.
        order.SetTargetRange(50);
        return order;
    }

}

/// <summary>
/// Runs the base defender setup, then copies fuben_id into FightData.FubenId. A missing key throws
/// KeyNotFoundException, and Convert.ToInt32 accepts any numeric box.
/// </summary>
public class PveInitializer : FightInitializer
{
	protected override void InitAttackerData(Dictionary<string, object> dict)
	{
		base.InitAttackerData(dict);
	}
	
	protected override void InitDefenderData(Dictionary<string, object> dict)
	{
		base.InitDefenderData(dict);
		FightData.FubenId = System.Convert.ToInt32(dict["fuben_id"]);
	}
}
