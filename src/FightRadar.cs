/*
 * Tracks attacking-side soldiers through a single trigger volume held in the static instance.
 * InitInstance destroys any previous radar, then places the prefab at a fixed centre scaled by
 * size. soldierMap holds the soldiers currently inside. enteredSoldierMap holds every soldier that
 * has entered, and only DeleteSoldier removes them from it.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightRadar : MonoBehaviour
{
    private Dictionary<int, Soldier> soldierMap = new Dictionary<int, Soldier>();
    private Dictionary<int, Soldier> enteredSoldierMap = new Dictionary<int, Soldier>();
    public static FightRadar instance = null;

    public static FightRadar InitInstance(int size)
    {
        Clear();
        Object asset = AssetManager.GetAsset("Colliders/FightRadar.prefab");
        GameObject gObj = (GameObject)Instantiate(asset);
        instance = gObj.AddComponent<FightRadar>();
        instance.transform.position = new Vector3(25f, 0.1f, 25f);
        instance.transform.localScale = new Vector3(size, size, size);
        return instance;
    }

    public static Dictionary<int, Soldier> GetSoldierMap()
    {
        // Without a radar a new empty map is returned, so anything added to it is lost.
        if (instance == null)
        {
            return new Dictionary<int, Soldier>();
        }
        return instance.soldierMap;
    }

    public static Dictionary<int, Soldier> GetEnteredSoldierMap()
    {
        if (instance == null)
        {
            return new Dictionary<int, Soldier>();
        }
        return instance.enteredSoldierMap;
    }

    public static void Clear()
    {
        if (instance != null)
        {
            Destroy(instance.gameObject);
            instance = null;
        }
    }

    public static bool InRange(Soldier soldier)
    {
        if (instance == null)
        {
            return false;
        }
        // Dead or defending soldiers count as out of range even while still in the map.
        if (soldier == null || soldier.Hp <= 0 || soldier.side == Side.defenseSide)
        {
            return false;
        }
        return instance.soldierMap.ContainsKey(soldier.Id);
    }

    public void OnTriggerEnter(Collider col)
    {
        Soldier soldier = SoldierUtil.GetSoldierFromCol(col);
        if (soldier == null)
        {
            return;
        }

        // 防守方目标不进入
        if (soldier.side == Side.defenseSide)
        {
            return;
        }
        if (soldier.Hp > 0)
        {
            // Indexer assignment, so a soldier re-entering replaces its entry instead of throwing
            // on a duplicate key.
            soldierMap[soldier.Id] = soldier;
            enteredSoldierMap[soldier.Id] = soldier;
        }
    }

    public static void DeleteSoldier(Soldier soldier)
    {
        if (instance == null)
        {
            return;
        }
        int id = soldier.Id;
        if (instance.enteredSoldierMap.ContainsKey(id))
        {
            instance.enteredSoldierMap.Remove(id);
        }
        if (instance.soldierMap.ContainsKey(id))
        {
            instance.soldierMap.Remove(id);
        }
    }

    public void OnTriggerExit(Collider col)
    {
        Soldier soldier = SoldierUtil.GetSoldierFromCol(col);
        if (soldier == null)
        {
            return;
        }
        if (soldier.side == Side.defenseSide)
        {
            return;
        }
        // Only the current-presence map changes on exit; Remove on an absent id just returns
        // false.
        soldierMap.Remove(soldier.Id);
    }
}
