using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家自身数据: resources, name, alliance, shield and soldiers. A module under Main, added by
/// Main.InitSceneMain; the server fills it with 1001 and changes it with 2007, 1006 and 2028.
/// </summary>
public class UserData : MonoBehaviour
{
	private static UserData instance = null;
	public static UserData Instance
	{
		get { return instance; }
	}

	/// <summary>
	/// Static, so the count the server announced is known before the module exists and while the
	/// 1003 buildings are still arriving.
	/// </summary>
	private static int totalBuildingAmount = 0;

	public string Nickname { get; set; }
	public int Gold { get; private set; }			// 军费
	public int Mineral { get; private set; }		// 水晶 (cash)
	public int Gas { get; private set; }			// 天然气 (mine)
	private int darkMatter = 0;						// 暗物质 (dark)
	public int Exp { get; private set; }
	public int Jungong { get; private set; }		// 军功
	public int Protecttime { get; private set; }	// 护盾结束的服务器时间，0为没有护盾

	/// <summary>
	/// -1 means not in an alliance.
	/// </summary>
	public int LeagueId { get; set; }
	public AllianceConsts.AllianceTitle Title { get; set; }

	/// <summary>
	/// 兵种等级: soldier type to level, 0 or absent means locked.
	/// </summary>
	public Dictionary<string, int> unlockSoldierMap = new Dictionary<string, int>();

	/// <summary>
	/// 已训练士兵: soldier type to amount.
	/// </summary>
	private Dictionary<string, int> armyMap = new Dictionary<string, int>();

	void Awake()
	{
		instance = this;
		Nickname = string.Empty;
		LeagueId = -1;
		Title = AllianceConsts.AllianceTitle.Member;
	}

	/// <summary>
	/// isDelete is true when leaving for the login screen: the data and the module go. Leaving for
	/// a fight keeps them.
	/// </summary>
	public void Clear(bool isDelete)
	{
		if (!isDelete)
		{
			return;
		}
		totalBuildingAmount = 0;
		Destroy(gameObject);
		instance = null;
	}

	public static int GetTotalBuildingAmount()
	{
		return totalBuildingAmount;
	}

	public int GetMineral()
	{
		return Mineral;
	}

	public int GetGas()
	{
		return Gas;
	}

	public int GetDarkMatter()
	{
		return darkMatter;
	}

	#region 士兵
	public void InitUnlockSoldierMap(object json)
	{
		FillMap(unlockSoldierMap, json);
	}

	public void InitArmyMap(object json)
	{
		FillMap(armyMap, json);
	}

	/// <summary>
	/// Replaces the map's content with the server's {type: number} object.
	/// </summary>
	private static void FillMap(Dictionary<string, int> map, object json)
	{
		Dictionary<string, object> dict = (Dictionary<string, object>)json;
		map.Clear();
		foreach (KeyValuePair<string, object> item in dict)
		{
			map[item.Key] = Convert.ToInt32(item.Value);
		}
	}

	public int GetSoldierLevel(string soldierType)
	{
		int level = 0;
		unlockSoldierMap.TryGetValue(soldierType, out level);
		return level;
	}

	public SoldierState GetCustSoldierState(string soldierType)
	{
		return GetSoldierLevel(soldierType) > 0 ? SoldierState.UnLocked : SoldierState.Locked;
	}

	/// <summary>
	/// Population of the trained soldiers, each counted at its level 1 figure as the training queue
	/// counts it.
	/// </summary>
	public int GetCurPopulation()
	{
		int population = 0;
		foreach (KeyValuePair<string, int> item in armyMap)
		{
			population += item.Value * ArmyNatureInfo.GetPopulation(UtilString.GetIdFromTypeLevel(item.Key, 1));
		}
		return population;
	}

	/// <summary>
	/// Sum of the capacities of the built population buildings (补给站); one still under
	/// construction (level 0) gives nothing yet.
	/// </summary>
	public int GetMaxPopulation()
	{
		if (!CityBuildingCtrl.Instance || CityBuildingCtrl.Instance.TypedBuildings == null)
		{
			return 0;
		}
		int population = 0;
		foreach (List<BuildingBase> buildings in CityBuildingCtrl.Instance.TypedBuildings.Values)
		{
			foreach (BuildingBase building in buildings)
			{
				if (building.Level > 0 && building.CapacityType == CapacityType.Population)
				{
					population += building.Capacity;
				}
			}
		}
		return population;
	}
	#endregion

	#region 资源检查
	/// <summary>
	/// cost is [mineral, gas, gold, dark]; missing slots count as 0.
	/// </summary>
	private static int GetCostAt(List<int> cost, int index)
	{
		return index < cost.Count ? cost[index] : 0;
	}

	/// <summary>
	/// True when a cost is larger than what the storages can hold at all; the dialog then tells the
	/// player which storage to upgrade and calls onExceed when closed.
	/// </summary>
	public bool IsExceedResourceLimit(List<int> cost, AlertDialog.Control onExceed)
	{
		string storageName = null;
		if (GetCostAt(cost, 0) > CityBuildingCtrl.GetMineralTotalCapacity())
		{
			storageName = "晶体仓库";
		}
		else if (GetCostAt(cost, 1) > CityBuildingCtrl.GetGasTotalCapacity())
		{
			storageName = "气体储藏库";
		}
		else if (GetCostAt(cost, 3) > CityBuildingCtrl.GetDarkMatterTotalCapacity())
		{
			storageName = "暗物质仓库";
		}
		if (storageName == null)
		{
			return false;
		}

		AudioManager.PlayWarningAudio();
		AlertDialog.ShowDialog(onExceed, null, "提示", string.Format("所需资源超过{0}的容量，请先升级{0}！", storageName),
		                       new string[] { "确定" }, AlertDialog.Style.UnEnough);
		return true;
	}

	/// <summary>
	/// True when the player holds the whole cost. Missing mineral or gas opens a dialog offering to
	/// make it up with gold: onBuyRes gets an ArrayList whose item 0 is the gold to pay (the cost's
	/// own gold included). Missing gold opens a dialog that calls onLessGold. Dark matter cannot be
	/// bought, so missing dark matter only shows an error.
	/// </summary>
	public bool IsSufficientResources(List<int> cost, AlertDialog.Control onBuyRes, AlertDialog.Control onLessGold)
	{
		int gold = GetCostAt(cost, 2);
		if (GetCostAt(cost, 3) > darkMatter)
		{
			AudioManager.PlayWarningAudio();
			AlertDialog.ShowDialog(null, null, "提示", "[FF0000]暗物质不足！[-]",
			                       new string[] { "确定" }, AlertDialog.Style.Error);
			return false;
		}

		int lessMineral = Math.Max(0, GetCostAt(cost, 0) - Mineral);
		int lessGas = Math.Max(0, GetCostAt(cost, 1) - Gas);
		if (lessMineral > 0 || lessGas > 0)
		{
			string resName;
			if (lessMineral > 0 && lessGas > 0)
			{
				resName = "水晶和天然气";
				AudioManager.PlayLessMineralAudio();
			}
			else if (lessMineral > 0)
			{
				resName = "水晶";
				AudioManager.PlayLessMineralAudio();
			}
			else
			{
				resName = "天然气";
				AudioManager.PlayLessGasAudio();
			}
			int needGold = gold + UtilMath.ConvertMineralToGold(lessMineral) + UtilMath.ConvertGasToGold(lessGas);
			AlertDialog.ShowDialog(onBuyRes, new ArrayList { needGold }, "提示",
			                       string.Format("您的{0}不足，是否花费{1}军费补足？", resName, UtilString.FormatGreen(needGold.ToString())),
			                       new string[] { "确定", "取消" }, AlertDialog.Style.Pay);
			return false;
		}

		if (gold > Gold)
		{
			AudioManager.PlayWarningAudio();
			AlertDialog.ShowDialog(onLessGold, null, "提示", "您的军费不足！",
			                       new string[] { "去商城", "取消" }, AlertDialog.Style.UnEnough);
			return false;
		}
		return true;
	}
	#endregion

	#region net msg
	/// <summary>
	/// Applies the keys present in a 1001/2007 dict; absent keys keep their value.
	/// </summary>
	private void UpdateBaseData(Dictionary<string, object> data)
	{
		if (data.ContainsKey("name"))
			Nickname = (string)data["name"];
		if (data.ContainsKey("gold"))
			Gold = Convert.ToInt32(data["gold"]);
		if (data.ContainsKey("cash"))
			Mineral = Convert.ToInt32(data["cash"]);
		if (data.ContainsKey("mine"))
			Gas = Convert.ToInt32(data["mine"]);
		if (data.ContainsKey("dark"))
			darkMatter = Convert.ToInt32(data["dark"]);
		if (data.ContainsKey("exp"))
			Exp = Convert.ToInt32(data["exp"]);
		if (data.ContainsKey("jungong"))
			Jungong = Convert.ToInt32(data["jungong"]);
		if (data.ContainsKey("protect_time"))
			Protecttime = Convert.ToInt32(data["protect_time"]);
		if (data.ContainsKey("aid"))
			LeagueId = Convert.ToInt32(data["aid"]);
		if (data.ContainsKey("alliance_title"))
			Title = (AllianceConsts.AllianceTitle)Convert.ToByte(data["alliance_title"]);
		if (data.ContainsKey("soldier_level_map"))
			InitUnlockSoldierMap(data["soldier_level_map"]);
		if (data.ContainsKey("soldier_amount_map"))
			InitArmyMap(data["soldier_amount_map"]);
	}

	/// <summary>
	/// 1001: [{name, gold, cash, mine, dark, exp, jungong, protect_time, aid, alliance_title,
	/// building_amount, soldier_level_map?, soldier_amount_map?}]. The building count is kept even
	/// without the module, since the buildings that follow are counted against it.
	/// </summary>
	public static void S2CUpdateUserData(object json)
	{
		List<object> list = (List<object>)json;
		Dictionary<string, object> data = (Dictionary<string, object>)list[0];
		if (data.ContainsKey("building_amount"))
		{
			totalBuildingAmount = Convert.ToInt32(data["building_amount"]);
		}
		if (!instance)
		{
			return;
		}
		instance.UpdateBaseData(data);
		MainInfo.Refresh();
	}

	/// <summary>
	/// 2007: [{changed keys of 1001 with their new values}].
	/// </summary>
	public static void S2CBaseDataChange(object json)
	{
		if (!instance)
		{
			return;
		}
		List<object> list = (List<object>)json;
		instance.UpdateBaseData((Dictionary<string, object>)list[0]);
		MainInfo.Refresh();
	}

	/// <summary>
	/// 1006: [protect_time].
	/// </summary>
	public static void SetProtectTime(object json)
	{
		if (!instance)
		{
			return;
		}
		List<object> list = (List<object>)json;
		instance.Protecttime = Convert.ToInt32(list[0]);
		MainInfo.UpdateProtectTime(null);
	}

	/// <summary>
	/// 2028: [aid, alliance_title]. The alliance station's state, and so its menu, follows LeagueId.
	/// </summary>
	public static void UpdateUserAllianceInfo(object json)
	{
		if (!instance)
		{
			return;
		}
		List<object> list = (List<object>)json;
		instance.LeagueId = Convert.ToInt32(list[0]);
		instance.Title = (AllianceConsts.AllianceTitle)Convert.ToByte(list[1]);

		if (CityBuildingCtrl.Instance && CityBuildingCtrl.Instance.Alliance)
		{
			CityBuildingCtrl.Instance.Alliance.UpdateState();
		}
		BuildingMenu.Refresh();
	}
	#endregion
}
