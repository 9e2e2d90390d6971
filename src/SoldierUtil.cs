/*
 * A static registry that creates, looks up and removes soldiers. NewSoldier builds the GameObject
 * from a type-level id string, gives it a numeric Id from a running counter, and names the object
 * after that Id. It then records the soldier in soldierMap and in the per-type count. The
 * side-specific creators set hp, side, layer and sensor, then add the soldier to the attack or
 * defense map. Colliders are mapped back to soldiers through their names, and Init clears all maps
 * between fights.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoldierUtil
{

    /// <summary>
    /// The next Id to hand out. NewSoldier post-increments it, so ids run 10000, 10001 and so on,
    /// and Init does not reset it.
    /// </summary>
    public static int IdBase = 10000;
    public static Dictionary<int, Soldier> soldierMap = new Dictionary<int, Soldier>();
    public static Dictionary<int, Soldier> defenseSoldierMap = new Dictionary<int, Soldier>();
    public static Dictionary<int, Soldier> attackSoldierMap = new Dictionary<int, Soldier>();
    /// <summary>
    /// Count of soldiers created per type. This class only increments it and Init clears it, so
    /// removals do not lower it.
    /// </summary>
    public static Dictionary<string, int> soldierTypeAmountMap = new Dictionary<string, int>();
 
    private static Transform soldierParent = null;

    public static bool IsSoldierId(int id)
    {
        // Only ids from 10000 up to, but not including, 20000 count as soldier ids; 10000 is
        // the first id NewSoldier assigns.
        return id >= 10000 && id < 20000;
    }

    public static Object LoadSoldierPrefab(string path)
    {
        Object original = AssetManager.GetAsset(path);
        return original;  
    }

    public static Soldier GetSoldier(int id)
    {
        Soldier ret = null;
        soldierMap.TryGetValue(id, out ret);
        return ret;
    }

    public static Dictionary<string, int> GetSoldierTypeAmountMap()
    {
        return soldierTypeAmountMap;
    }

    public static Transform SoldierParent
    {
        get
        {
            // Found lazily by name and cached. In a scene without an object named SoldierParent,
            // obj is null and this access throws.
            if (soldierParent == null)
            {
                GameObject obj = GameObject.Find("SoldierParent");
                soldierParent = obj.transform;
            }
            return soldierParent;
        }
    }

    private static Vector3 GetSoldierPutPos(Vector3 pos)
    {
        // Scatters the spawn point by up to 0.99 on x and z and keeps y, so (5, 0, 5) may become
        // (5.4, 0, 4.2).
        return new Vector3(pos.x+UnityEngine.Random.Range(-0.99f, 0.99f), pos.y, pos.z+ UnityEngine.Random.Range(-0.99f, 0.99f));
    }

    public static void Init()
    {
        soldierMap.Clear();
        attackSoldierMap.Clear();
        defenseSoldierMap.Clear();
        soldierTypeAmountMap.Clear();
    }

    /// <summary>
    /// Removes the soldier from the side map, soldierMap and the radar, but leaves the GameObject
    /// alive. DestroySoldier does the opposite: it destroys the object but clears only soldierMap.
    /// </summary>
    public static void DeleteSoldier(Soldier soldier)
    {   
        int id = soldier.Id;
        // Any side other than attackSide is treated as the defense side.
        if (soldier.side == Side.attackSide)
        {
            attackSoldierMap.Remove(id);
        }
        else
        {
            defenseSoldierMap.Remove(id);
        }
        soldierMap.Remove(id);
        FightRadar.DeleteSoldier(soldier);
    }

    public static int GetAttackSoldierAmount()
    {
        return attackSoldierMap.Count;
    }

    public static string MakeSoldierName(int id)
    {
        return string.Format("{0}", id);
    }

    public static Soldier GetSoldierFromCol(Collider col)
    {
        if(!(col.tag.Equals("Soldier")))
        {
            return null;
        }
        // The name is the decimal Id set by MakeSoldierName, and Convert.ToInt32 throws on a name
        // that is not a number.
        int id = GetSoldierIdByName(col.name);
        Soldier ret = null;
        soldierMap.TryGetValue(id, out ret);
        return ret;
    }

    public static int GetSoldierIdByName(string name)
    {
        return System.Convert.ToInt32(name);
    }

    public static Soldier NewSoldier(string Id, Vector3 pos)
    {
        pos = GetSoldierPutPos(pos);

        // Type is everything but the last three characters and level is the last two, so an id
        // such as "s001_05" gives type "s001" and level 5.
        string type = GetSoldierTypeFromId(Id);
        int level = GetSoldierLevelFromId(Id);
        Object original = LoadSoldierPrefab(string.Format("Role/{0}.prefab", type));
        GameObject obj = (GameObject)GameObject.Instantiate(original);
        Soldier npc = obj.AddComponent<Soldier>();

        FightUnitComponent fuComp = (FightUnitComponent)obj.AddComponent<FightUnitComponent>();
        fuComp.fightUnit = npc;
        npc.fightUnitComp = fuComp;

        // The object name must match the Id, because GetSoldierFromCol parses the Id back from
        // collider names.
        npc.Id = IdBase++;
        npc.transform.position = pos;
        npc.tag = "Soldier";
        npc.gameObject.name = MakeSoldierName(npc.Id);

        npc.createTime = Time.realtimeSinceStartup;

		npc.Init(type, level);
        // Every new soldier starts on the DefSoldier layer; NewAttackSoldier moves attackers to
        // AtkSoldier afterwards.
        npc.gameObject.layer = LayerMask.NameToLayer("DefSoldier");
        npc.transform.parent = SoldierParent;

        soldierMap[npc.Id] = npc;

        if (!soldierTypeAmountMap.ContainsKey(npc.Type))
        {
            soldierTypeAmountMap[npc.Type] = 0;
        }
        soldierTypeAmountMap[npc.Type] += 1;
        return npc;
    }

    public static Soldier NewDefenseSoldier(string serverId, string type, int level, int hp, Vector2 pos, int aiState = 0)
    {
        string id = UtilString.GetIdFromTypeLevel(type, level);
        // Map coordinates are 2D: pos.y becomes world z, and the height is fixed at 0.
        Soldier soldier = NewSoldier(id, new Vector3(pos.x, 0, pos.y));
        // The caller's hp replaces whatever Init set, and the bar is redrawn to match.
        soldier.hp = hp;
        soldier.RefreshHpBar();
        soldier.ServerId = serverId;
        soldier.side = Side.defenseSide;
        soldier.SetCommandState((SoldierCommandState)aiState);
        soldier.ShowCommandStateIcon(true);
        soldier.gameObject.layer = LayerMask.NameToLayer("DefSoldier");
        soldier.InitSensor();
        defenseSoldierMap[soldier.Id] = soldier;
        return soldier;
    }


    public static Soldier NewAttackSoldier(string serverId, string type, int level, int hp, Vector2 pos)
    {
        string id = UtilString.GetIdFromTypeLevel(type, level);
        Soldier soldier = NewSoldier(id, new Vector3(pos.x, 0, pos.y));
        soldier.hp = hp;
        soldier.RefreshHpBar();
        soldier.ServerId = serverId;
        soldier.side = Side.attackSide;
        soldier.gameObject.layer = LayerMask.NameToLayer("AtkSoldier");
        soldier.InitSensor();

        soldier.PlayStandAni();
        attackSoldierMap[soldier.Id] = soldier;
        return soldier;
    }

    public static string GetSoldierTypeFromId(string id)
    {
        return id.Substring(0, id.Length - 3);
    }

    public static int GetSoldierLevelFromId(string id)
    {
        return UtilMath.ToInt(id.Substring(id.Length - 2, 2));
    }


	/**  销毁  */

    public static void DestroySoldier(Soldier soldier)
    {
        if (soldier == null)
        {
            return;
        }
        int id = soldier.Id;
        GameObject.Destroy(soldier.gameObject);
        soldierMap.Remove(id);
    }

    public static Dictionary<int, Soldier> GetSoldierMap()
    {
        return soldierMap;
    }

    public static List<Soldier> GetSoldiersByType(string type)
    {
        // Both list helpers build a new list, which is empty when no soldier matches, and skip
        // null entries.
        List<Soldier> ret = new List<Soldier>();
        if (soldierMap == null)
        {
            return ret;
        }
        foreach (Soldier soldier in soldierMap.Values)
        {
            if (soldier == null)
            {
                continue;
            }
            if (soldier.Type == type)
            {
                ret.Add(soldier);
            }
        }
        return ret;
    }

    public static void RpcNewDonateSoldier(object paras)
    {

        Debug.Log("RpcNewDonateSoldier~~~~~~~~~~~~~~~~~~~~~");
        // Each entry is a list of server id, type, level as a boxed long, and a two-element
        // position of boxed longs. The double cast throws on any other boxed type.
        List<object> list = (List<object>)paras;

        foreach (var item in list)
        {
            List<object> alist = ((List<object>)item);
            string sid = (string)alist[0];
            string type = (string)alist[1];
            int level = (int)(long)alist[2];
            List<object> pos = (List<object>)alist[3];
            // Positions arrive in tenths, so [35, 120] becomes (3.5, 12).
            Vector2 position = new Vector2((int)(long)pos[0] / 10f, (int)(long)pos[1] / 10f);

            string id = UtilString.GetIdFromTypeLevel(type, level);
            int hp = ArmyNatureInfo.GetSoldierHp(id);
            // The soldier spawns near the origin with the full hp from ArmyNatureInfo and is then
            // ordered to walk to the sent position.
            Soldier soldier = NewDonateSoldier(sid, type, level, hp, new Vector2(0, 0), 0);
            soldier.GiveMoveOrder(position);
        }
    }

    public static Soldier NewDonateSoldier(string serverId, string type, int level, int hp, Vector2 pos, int aiState = 0)
    {
        Soldier soldier = NewAttackSoldier(serverId, type, level, hp, pos);
        soldier.SetCommandState((SoldierCommandState)aiState);
        soldier.ShowCommandStateIcon(true);
        // The soldier is also indexed by server id in MassPointCtrl.soldierTable, which overwrites
        // any earlier soldier with that id.
        MassPointCtrl.soldierTable[serverId] = soldier;
        return soldier;
    }

    //按不同的侧 获取
    public static List<Soldier> GetSoldiersBySide(Side side)
    {
        List<Soldier> ret = new List<Soldier>();
        if (soldierMap == null)
        {
            return ret;
        }
        foreach (Soldier soldier in soldierMap.Values)
        {
            if (soldier == null)
            {
                continue;
            }
            if (soldier.side == side)
            {
                ret.Add(soldier);
            }
        }
        return ret;
    }

    public static void HideAllDefendSoldierCommandIcon()
    {
        foreach(Soldier s in defenseSoldierMap.Values)
        {
            s.ShowCommandStateIcon(false);
        }
    }
}
