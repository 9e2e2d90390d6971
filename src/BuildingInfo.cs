/*
 * Typed read-only accessors over the building table. Each getter looks up one field of a building
 * id through BuildingData.GetValueByKey and converts the stored object. Getters that use a direct
 * cast need the field to be present and stored as exactly that type. Getters that use Convert
 * accept other numeric types and turn a missing field into zero. Three getters rebuild Unity
 * transform values from three-element arrays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuildingInfo
{
	public BuildingInfo ()
	{
	}

	/// <summary>
	/// Returns null rather than throwing when the id or key is absent; the typed getters below then
	/// either fail or default, depending on how they convert.
	/// </summary>
	public static object GetCellValue(string id, string key)
	{ 
		return BuildingData.GetValueByKey(id,key); 
	}

	public static string GetBase(string id)
	{
		return (string)GetCellValue(id, "Base");
	}

	public static int GetMaxGrade(string id)
	{
		// This is an unboxing cast: a missing field (null) throws NullReferenceException, and a
		// value stored as another numeric type such as long or double throws InvalidCastException.
		return (int)BuildingInfo.GetCellValue(id, "MaxGrade");
	}

	public static BuildingCategory GetCategory (string id)
	{
		// Goes through Convert.ToByte, so any numeric storage works, and a missing field yields
		// byte 0 cast to the enum.
		return (BuildingCategory)(Convert.ToByte(BuildingData.GetValueByKey(id, "build_type")));
	}

	public static int GetCostTime(string id)
	{
		return (int)BuildingInfo.GetCellValue(id,  "CostTime"); 
	}

	public static string GetName(string id)
	{ 
		return (string)GetCellValue(id,  "Name"); 
	}

	public static float GetBlindRange(string id)
	{ 
		return (float)GetCellValue(id,  "BlindRange");
	}

	public static int GetGrade(string id)
	{ 
		return (int)GetCellValue(id,  "Grade");
	}

	public static string GetResourceId(string id)
	{ 
		return (string)GetCellValue(id,  "ResourceId"); 
	}

	public static int GetPrice(string id)
	{ 
		return (int)GetCellValue(id,  "Price");
	}

	public static string GetDescription(string id)
	{ 
		return (string) GetCellValue(id,  "Des");
	}

	public static string GetTinyDescription(string id)
	{ 
		return (string) GetCellValue(id,  "TinyDes");
	}

	public static int GetInterval(string id)
	{ 
		return Convert.ToInt32( GetCellValue(id,  "Interval"));
	}

	public static float GetAttackRange(string id)
	{ 
		return (float)BuildingInfo.GetCellValue(id,  "AttackRange");
	}

	public static float GetBuildingHeight(string id)
	{ 
		return (float)BuildingInfo.GetCellValue(id,  "BuildingHeight");
	}

	public static CapacityType GetCapacityType(string id)
	{ 
		return (CapacityType)(Convert.ToByte(GetCellValue(id,  "CapacityType")));
	}

	public static List<int> GetCost(string id)
	{ 
		// Each element of the array is converted to int in stored order, so {10, 20} gives [10,
		// 20]; a missing field makes costs null and the foreach throws.
		object[] costs = (object[])GetCellValue(id,  "Cost");
		List<int> list = new List<int>();

		foreach (object cost in costs) {
			list.Add(Convert.ToInt32(cost));
		}
		return list;
	}

	public static int GetCapacity(string id)
	{ 
		return (int)(GetCellValue(id,  "Capacity"));
	}

	public static int GetInfoLimit(string id)
	{ 
		return (int)(GetCellValue(id,  "InfoLimit"));
	}

	public static BuildingCategory GetBuildingCategory(string id)
	{ 
		return (BuildingCategory)(Convert.ToByte(GetCellValue(id,  "build_type")));
	}

	public static int GetSize(string id)
	{ 
		return (int)(BuildingInfo.GetCellValue(id,  "Size"));
	}

	public static string GetClickAudioId(string id)
	{ 
		return (string)BuildingInfo.GetCellValue(id,  "ClickAudio");
	}

	public static int GetCashProducity(string id)
	{
		return Convert.ToInt32(GetCellValue(id, "CashProducity"));
	}

	public static int GetMineProducity(string id)
	{
		return Convert.ToInt32(GetCellValue(id, "MineProducity"));
	}


	public static UnityEngine.Vector3 GetModelPos(string id)
	{
		object[] p = (object[])GetCellValue(id, "Transform_p");
		// Each component goes through ToString then float.Parse, so both numeric and string
		// entries work. Parsing uses the current culture, and fewer than three entries throws
		// IndexOutOfRangeException.
		Vector3 pos = new Vector3(float.Parse(p[0].ToString()), float.Parse(p[1].ToString()), float.Parse(p[2].ToString()));
		return pos;
	}

	public static UnityEngine.Quaternion GetModelRot(string id)
	{
		object[] r = (object[])GetCellValue(id, "Transform_r");
		Vector3 rotEluer = new Vector3(float.Parse(r[0].ToString()), float.Parse(r[1].ToString()), float.Parse(r[2].ToString()));
		// The stored values are Euler angles in degrees; assigning eulerAngles converts them into
		// the quaternion.
		Quaternion rot = new Quaternion ();
		rot.eulerAngles = rotEluer;
		return rot;
	}

	public static UnityEngine.Vector3 GetModelScale(string id)
	{
		object[] s = (object[])GetCellValue(id, "Transform_s");
		Vector3 scale = new Vector3(float.Parse(s[0].ToString()), float.Parse(s[1].ToString()), float.Parse(s[2].ToString()));
		return scale;
	}

	public static Dictionary<object,object> GetSingleBuilding(string id)
	{
		Dictionary<object,object> data = BuildingData.GetData();
		// Returns the building's whole field map, the same instance the table holds, or null when
		// the id is absent or null.
		try {
			return (Dictionary<object,object>)(data[id]);
		} catch (Exception ex) {
			return null;
		}
	}
}
