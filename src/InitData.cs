/*
 * Builds the data a fight starts from. FightInitData keeps one static instance: InitInstance
 * replaces it with empty building and attacker-soldier lists, and the static AddBuilding and
 * AddSoldier append entries to it, so InitInstance must run first. InitTestData fills it from the
 * city's key buildings plus a fixed soldier entry, and InitFubenData fills it from the building
 * layout stored for a given id. FightInitializer is a base type whose shown methods return null or
 * do nothing; instances come from its generic factory.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FightInitializer
{
	/// <summary>
	/// Generic factory; the new() constraint lets it create any FightInitializer subclass that has
	/// a parameterless constructor.
	/// </summary>
	public static T CreateFightInitializer<T>() where T : FightInitializer, new()
	{
		return new T();
	}
	
	public FightInitData FightData{get; protected set;}
	
	public virtual FightInitData InitData(string json)
	{
		return null;
	}

	protected void InitCommonData(Dictionary<string, object> dict)
	{
	}
	
	protected virtual void InitAttackerData(Dictionary<string, object> dict)
	{
	}
	
	protected virtual void InitDefenderData(Dictionary<string, object> dict)
	{
	}
}

public class BuildingInitData 
{
	public BuildingInitData (string type, int level, Int2 coor)
	{
		this.type = type;
		this.level = level;
		this.coor = coor;
        // strId is computed once here from type and level, and does not follow later changes to
        // the public type or level fields.
        strId = UtilString.GetIdFromTypeLevel(type, level);
	}

	public string type;
	public int level;
	public Int2 coor;
    public string strId;
}

public class SoldierInitData
{
	public SoldierInitData (string type, int level, int amount)
	{
		this.type = type;
		this.level = level;
		this.amount = amount;
        strId = UtilString.GetIdFromTypeLevel(type, level);
	}

	public string type;
	public int level;
	public int amount;
    public string strId;
}

public class FightInitData
{
	/// <summary>
	/// Only Buildings and AttackerSoldiers are created; the other list properties stay null until
	/// assigned.
	/// </summary>
	public FightInitData()
	{
		Buildings = new List<BuildingInitData>();
		AttackerSoldiers = new List<SoldierInitData>();
	}
	public static FightInitData instance = null;

	/// <summary>
	/// Replaces any existing instance, then copies every key building of the current city, followed
	/// by one fixed soldier entry with level 1 and amount 30.
	/// </summary>
	public static void InitTestData()
	{
		InitInstance();
		
		Dictionary<string, BuildingBase> blocks = CityBuildingCtrl.Instance.KeyBuildings;
		foreach (KeyValuePair<string, BuildingBase> kv in blocks) 
		{
			BuildingBase b = (BuildingBase)kv.Value;
			AddBuilding (b.Type, b.Level, b.Coordinate);
		}


		object[] soldierList = new object[]
		{
			new object[] { "s001_01" , 30},
		};
		
		foreach (var s in soldierList)
		{
			object[] sar = s as object[];
			string type = (string)sar[0];
			int level = 1;
			int amount = (int)sar[1];
			AddSoldier(type, level, amount);
		}
	}
	
	/// <summary>
	/// 预设数据, 由副本跳转过来时预设的数据
	/// </summary>
	public static void InitFubenData(int fubenId)
	{
		InitInstance();
		// FubenId is set before the lookup, so when no layout is found the instance still carries
		// the id, with an empty building list.
		instance.FubenId = fubenId;
		
		//先取点
		object fubenObj = FubenPLineInfo.GetFubenObj(fubenId);
		if (fubenObj == null) {
			UtilLog.LogNormal("InitFubenData null:" + fubenId);
			return;
		}
        var blocks = (object[])fubenObj;
        foreach (var b in blocks) {
			Dictionary<object, object> blockDict = b as Dictionary<object, object>;
			// Each entry holds a two-element coordinate array and a building id from which type
			// and level are read. Convert.ToInt32 accepts any boxed numeric type, whereas an (int)
			// cast would throw unless the box held exactly an int.
			object[] coor = (object[])blockDict["coordinate"];
			int x = Convert.ToInt32 (coor [0]);
			int y = Convert.ToInt32 (coor [1]);
			string blockId = System.Convert.ToString(blockDict["building_id"]);
			string blockType = UtilString.GetTypeFromId(blockId);
			int blockLevel = UtilString.GetLevelFromId(blockId);
			AddBuilding(blockType, blockLevel, new Int2(x, y));
		}
	}
	
	public static void InitInstance()
	{
		instance = new FightInitData();
	}
	
	/// <summary>
	/// Returns false and adds nothing when InitInstance has not run; AddSoldier follows the same
	/// rule.
	/// </summary>
	public static bool AddBuilding(string type, int level, Int2 coor)
	{
		if (instance == null)
		{
			return false;
		}
		
		BuildingInitData bid = new BuildingInitData(type, level, coor);
		instance.Buildings.Add(bid);
		return true;
	}
	
	public static bool AddSoldier(string type, int level, int amount)
	{
		if (instance == null)
		{
			return false;
		}
		
		SoldierInitData sid = new SoldierInitData(type, level, amount);
		instance.AttackerSoldiers.Add(sid);
		return true;
	}

	public FightType Type{get; set;}
	public int FubenId{get; set;}
	public int EvpId{get; set;}
	public string BattleId{get; set;}
	
	public List<BuildingInitData> Buildings{get; set;}

	public List<SoldierInitData> AttackerSoldiers{get; set;}	
	public List<object> AttackerLeagueSoldiers{get; set;}
    public List<object> DefenderSoldiers{get; set;}
	public List<object> DefenderLeagueSoldiers{get; set;}

	public float DoubleAwardEndTime{get; set;}
	public string NickName{get; set;}
	public int AttackerMinerals{get; set;}
	public int AttackerMaxMinerals{get; set;}
	public int AttackerGas{get; set;}
	public int AttackerMaxGas{get; set;}
	public int DefenderMinerals{get; set;}
	public int DefenderGas{get; set;}
	public int MaxCanGetExploit{get; set;}
	public int MaxCanLoseExploit{get; set;}
}
