/*
 * Tracks the soldiers waiting to be deployed in a fight and the resource share earned from Hp
 * removed. SoldierDeployManager keeps one first-in-first-out DeploySoldierQueue per soldier type,
 * in separate maps for own and help soldiers. Queues are created on first add and removed when
 * popped empty, so an empty map means nothing of that kind is left. It also caps the population
 * deployed per round at half the maximum, rounded up, and NewRound resets the round counters.
 * RobManager turns Hp removed from listed types into a proportional share of a resource amount and
 * decides when a rise is large enough to show.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DeploySoldierData
{
    public DeploySoldierData(string id, string type, int level, int hp)
    {
        this.id = id;
        this.type = type;
        this.level = level;
        this.hp = hp; 
    }
    public string id;
    public string type;
    public int level;
    public int hp;
}

public class DefenseSoldierData
{
    public DefenseSoldierData(string id, string type, int level, int hp, Vector2 worldPos, int aiState)
    {
        this.id = id;
        this.type = type;
        this.level = level;
        this.hp = hp;
        this.worldPos = worldPos;
        this.aiState = aiState;
    }

    public string id;
    public string type;
    public int level;
    public int hp;
    public Vector2 worldPos;
    /// <summary>
    /// The initializer value 1 is always replaced, because the only constructor assigns aiState.
    /// </summary>
    public int aiState = 1;
}

public class DefenseBuildingData
{
    public DefenseBuildingData(string id, string type, int level, Int2 coor)
    {
        this.id = id;
        this.type = type;
        this.level = level;
        this.coor = coor;
    }

    public string id;
    public string type;
    public int level;
    public Int2 coor;
}

/// <summary>
/// First-in-first-out holder of one type's waiting soldiers. population is the value ArmyNatureInfo
/// gives for the level-1 id of the first soldier added.
/// </summary>
public class DeploySoldierQueue
{
    public DeploySoldierQueue()
    {

    }

    private LinkedList<DeploySoldierData> queue = new LinkedList<DeploySoldierData>();
    public int population = 0;

    public int Count()
    {
        return queue.Count;
    }

    public void Add(DeploySoldierData soldierData)
    {
        queue.AddLast(soldierData);
        // Looked up only while population is 0, so it is read once from the first soldier added; a
        // lookup that yields 0 is repeated on the next Add.
        if (population == 0)
        {
            string id = UtilString.GetIdFromTypeLevel(soldierData.type, 1);
            population = ArmyNatureInfo.GetInt(id, "population");
        }
    }

    public DeploySoldierData Pop()
    {
        // Returns null on an empty queue instead of throwing; otherwise removes and returns the
        // oldest entry.
        if (queue.Count == 0) return null;
        var ret = queue.First.Value;
        queue.RemoveFirst();
        return ret;
    }
}

public class SoldierDeployManager
{
    public Dictionary<string, DeploySoldierQueue> typeQueueMap = new Dictionary<string,DeploySoldierQueue>();
    public Dictionary<string, DeploySoldierQueue> helpTypeQueueMap = new Dictionary<string,DeploySoldierQueue>();

    /// <summary>
    /// Both counters grow by the same amounts in AddRoundPopulation and are reset together in
    /// NewRound.
    /// </summary>
    public int roundDeployedPopulation = 0;
    public int leftRoundDeployedPopulation = 0;
    public bool currRoundReachedMax = false;
    private int maxPopulation = 0;
    public int MaxRoundPopulation { get; set; }

    /// <summary>
    /// Half of maxPopulation rounded up: 7 gives 4, 8 gives 4 and 0 gives 0.
    /// </summary>
    private void CalMaxRoundPopulation()
    {
        if (maxPopulation % 2 == 0) MaxRoundPopulation = maxPopulation / 2;
        else MaxRoundPopulation = maxPopulation / 2 + 1;
    }

    public int MaxPopulation
    {
        get { return maxPopulation; }
        // Setting the maximum recomputes the per-round cap. MaxRoundPopulation can also be set
        // directly, but it is then overwritten on the next MaxPopulation assignment.
        set { maxPopulation = value; CalMaxRoundPopulation(); }
    }

    public void AddRoundPopulation(int population)
    {
        roundDeployedPopulation += population;
        leftRoundDeployedPopulation += population;
        // The flag is set only on an exact match with the cap: with a cap of 4, adding 2 and then
        // 2 sets it.
        if (MaxRoundPopulation == leftRoundDeployedPopulation)
        {
            currRoundReachedMax = true;
        }
    }

    public SoldierDeployManager()
    {
    }

    public void AddHelpSoldier(string id, string type, int level, int hp)
    {
        DeploySoldierData newSoldierData = new DeploySoldierData(id, type, level, hp);

        DeploySoldierQueue soldierQueue = null;
        // TryGetValue leaves soldierQueue null for an unknown type, which leads to creating and
        // storing a new queue; AddSoldier does the same for the own-soldier map.
        helpTypeQueueMap.TryGetValue(type, out soldierQueue);
        if (soldierQueue == null)
        {
            soldierQueue = new DeploySoldierQueue();
            helpTypeQueueMap[type] = soldierQueue;
        }
        soldierQueue.Add(newSoldierData);
    }

    public void AddSoldier(string id, string type, int level, int hp)
    {
        DeploySoldierData newSoldierData = new DeploySoldierData(id, type, level, hp);

        DeploySoldierQueue soldierQueue = null;
        typeQueueMap.TryGetValue(type, out soldierQueue);
        if (soldierQueue == null)
        {
            soldierQueue = new DeploySoldierQueue();
            typeQueueMap[type] = soldierQueue;
        }
        soldierQueue.Add(newSoldierData);
    }

    public int GetAmountByType(string type)
    {
        DeploySoldierQueue soldierQueue = null;
        typeQueueMap.TryGetValue(type, out soldierQueue);
        if (soldierQueue == null) return 0;
        else return soldierQueue.Count();
    }

    public int GetHelpAmountByType(string type)
    {
        DeploySoldierQueue soldierQueue = null;
        helpTypeQueueMap.TryGetValue(type, out soldierQueue);
        if (soldierQueue == null) return 0;
        else return soldierQueue.Count();
    }

    /// <summary>
    /// Returns 0 once the cap has been hit, otherwise the cap minus what was added this round: a
    /// cap of 4 with 3 added leaves 1.
    /// </summary>
    public int GetCurRoundLeftPop()
    {
        if (currRoundReachedMax) return 0;
        else return MaxRoundPopulation - leftRoundDeployedPopulation;
    }

    /// <summary>
    /// Smallest population value among all queues in both maps, for example 2 when the queues hold
    /// values 2 and 5. With no queues at all, the starting value 9999 is returned.
    /// </summary>
    public int GetMinDeployPop()
    {
        int ret = 9999;
        foreach (var pair in typeQueueMap)
        {
            if (pair.Value.population < ret) ret = pair.Value.population;
        }
        foreach(var pair in helpTypeQueueMap) {
            if (pair.Value.population < ret) ret = pair.Value.population;
        }
        return ret;
    }

    public void NewRound()
    {
        roundDeployedPopulation = 0;
        currRoundReachedMax = false;
        leftRoundDeployedPopulation = 0;
    }

    /// <summary>
    /// Returns a new dictionary mapping each type to its waiting count, so callers can change it
    /// without touching the queues.
    /// </summary>
    public Dictionary<string, int> GetTypeAmountDict()
    {
        Dictionary<string, int> ret = new Dictionary<string, int>();
        foreach (var pair in typeQueueMap)
        {
            string type = pair.Key;
            var soldierQueue = pair.Value;
            ret[type] = soldierQueue.Count();
        }
        return ret;
    }

    public Dictionary<string, int> GetHelpTypeAmountDict()
    {
        Dictionary<string, int> ret = new Dictionary<string, int>();
        foreach (var pair in helpTypeQueueMap)
        {
            string type = pair.Key;
            var soldierQueue = pair.Value;
            ret[type] = soldierQueue.Count();
        }
        return ret;
    }

    public DeploySoldierData PopSoldier(string type)
    {
        DeploySoldierQueue soldierQueue = null;
        typeQueueMap.TryGetValue(type, out soldierQueue);
        if (soldierQueue == null || soldierQueue.Count() == 0) return null;
        var ret = soldierQueue.Pop();

        // Dropping the emptied queue keeps the map holding only non-empty queues, so
        // HasNoMoreSoldier sees an empty map and GetMinDeployPop ignores types with nothing left.
        if (soldierQueue.Count() == 0)
        {
            typeQueueMap.Remove(type);
        }

        return ret;
    }

    public DeploySoldierData PopHelpSoldier(string type) {
        DeploySoldierQueue soldierQueue = null;
        helpTypeQueueMap.TryGetValue(type, out soldierQueue);
        if(soldierQueue == null || soldierQueue.Count() == 0) return null;
        var ret = soldierQueue.Pop();

        if(soldierQueue.Count() == 0) {
            helpTypeQueueMap.Remove(type);
        }
        return ret;
    }

    public bool HasNoMoreHelpSoldier() {
        return helpTypeQueueMap.Count == 0;
    }

    /// <summary>
    /// True only when both the own and help maps are empty.
    /// </summary>
    public bool HasNoMoreSoldier() {
        return typeQueueMap.Count == 0 && helpTypeQueueMap.Count == 0;
    }
}

public class RobManager
{
    public RobManager(int amount, List<string> typeList)
    {
        // A null list keeps the empty default, so IsValidType then rejects every type and no Hp is
        // counted.
        if (typeList != null)
        {
            this.typeList = typeList;
        }
        InitResource(amount);
    }

    public void InitResource(int amount)
    {
        resourceAmount = amount;
    }

    public void SubHp(int hp)
    {
        gotHp += hp;
        // Share of resources in proportion to Hp destroyed, e.g. 1000 resources with 250 of 2000
        // Hp gone gives 125. totalHp must be registered first; with it at 0 the division gives
        // infinity or NaN.
        totalRobAmount = (int)(resourceAmount * (double)gotHp / totalHp);
    }

    public void SubHp(int hp, string type)
    {
        if (IsValidType(type))
        {
            SubHp(hp);
        }
    }

    public bool IsValidType(string type)
    {
        foreach (var t in typeList)
        {
            if (type.Equals(t))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only Hp of types in typeList adds to totalHp, the denominator of the share computed in
    /// SubHp.
    /// </summary>
    public void AddHp(int hp, string type)
    {
        if (IsValidType(type))
        {
            totalHp += hp;
        }
    }

    public int GetRobAmount()
    {
        return totalRobAmount;
    }

    public int GetLastShowAmount()
    {
        return lastShowRobAmount;
    }

    /// <summary>
    /// A rise is shown only when it reaches one twentieth of the resource amount since the last
    /// Show. With 1000 resources the step is 50, so a rise of 40 waits and a rise of 60 is shown.
    /// The threshold uses integer division, so below 20 resources any positive rise qualifies.
    /// </summary>
    public bool IsShow()
    {
        int delta = totalRobAmount - lastShowRobAmount;
        if (delta <= 0) return false;
        if (delta < resourceAmount / 20) return false;
        return true;
    }

    /// <summary>
    /// Records the current amount as shown, so IsShow measures the next rise from here.
    /// </summary>
    public void Show()
    {
        lastShowRobAmount = totalRobAmount;
    }

    private int resourceAmount = 0;
    private int totalHp = 0;
    private int gotHp = 0;
    private int lastShowRobAmount = 0;
    private int totalRobAmount = 0;
    private List<string> typeList = new List<string>();
}
