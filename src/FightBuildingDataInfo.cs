using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static typed getters over FightBuildingData, keyed by building id ("b1016_03"); the getters that
/// take a type and a level build that id. A missing id or key gives zero, null or an invalid
/// position, depending on the getter.
/// </summary>
public class FightBuildingDataInfo {

	public static string GetString(string strId, string key)
	{
		var value = FightBuildingData.GetValueByKey(strId, key);
		if (value == null) {
			return null;
		}
		return Convert.ToString(value);
	}

	public static float GetFloat(string strId, string key)
	{
		var value = FightBuildingData.GetValueByKey(strId, key);
		if (value == null) {
			return 0f;
		}
		return (float)Convert.ToDouble(value);
	}

	public static int GetInt(string strId, string key)
	{
		var value = FightBuildingData.GetValueByKey(strId, key);
		if (value == null) {
			return 0;
		}
		return Convert.ToInt32(value);
	}

	/// <summary>
	/// The entry must be an object array of at least three numbers.
	/// </summary>
	public static Vector3 GetVector3(string strId, string key)
	{
		var value = FightBuildingData.GetValueByKey(strId, key);
		if (value == null) {
			return CommonMacro.INVALID_VECTOR3;
		}
		return ToVector3((object[])value);
	}

	private static Vector3 ToVector3(object[] array)
	{
		var x = (float)Convert.ToDouble(array[0]);
		var y = (float)Convert.ToDouble(array[1]);
		var z = (float)Convert.ToDouble(array[2]);
		return new Vector3(x, y, z);
	}

	/// <summary>
	/// The entry is an object array of three-number arrays; a missing entry gives null.
	/// </summary>
	private static List<Vector3> GetVector3List(string strId, string key)
	{
		var value = FightBuildingData.GetValueByKey(strId, key);
		if (value == null) {
			return null;
		}
		List<Vector3> list = new List<Vector3>();
		foreach (object pos in (object[])value) {
			list.Add(ToVector3((object[])pos));
		}
		return list;
	}

	public static int GetHp(string type, int level)
	{
		return GetInt(UtilString.GetIdFromTypeLevel(type, level), "HP");
	}

	public static int GetAirAttack(string type, int level)
	{
		return GetInt(UtilString.GetIdFromTypeLevel(type, level), "AirAttack");
	}

	public static int GetGroundAttack(string type, int level)
	{
		return GetInt(UtilString.GetIdFromTypeLevel(type, level), "GroundAttack");
	}

	/// <summary>
	/// Offset of the hp bar and the city HUD above the building.
	/// </summary>
	public static Vector3 GetHpBarPos(string type, int level)
	{
		return GetVector3(UtilString.GetIdFromTypeLevel(type, level), "hpPos");
	}

	/// <summary>
	/// Seconds between two shots.
	/// </summary>
	public static float GetAttackInterval(string strId)
	{
		return GetFloat(strId, "AttackInterval");
	}

	/// <summary>
	/// Bullet prefab under "Bullets/"; null or empty means the shot hits at once.
	/// </summary>
	public static string GetBullet(string strId)
	{
		return GetString(strId, "Bullet");
	}

	public static string GetShotEffectId(string strId)
	{
		return GetString(strId, "ShotEffect");
	}

	/// <summary>
	/// Path of the turning part under the building model; null or empty means nothing turns.
	/// </summary>
	public static string GetRotatePartPath(string strId)
	{
		return GetString(strId, "RotatePart");
	}

	/// <summary>
	/// Offsets from the building where hit effects play.
	/// </summary>
	public static List<Vector3> GetHitEffectPosList(string strId)
	{
		return GetVector3List(strId, "HitEffectPos");
	}

	/// <summary>
	/// Offsets from the building where shots start.
	/// </summary>
	public static List<Vector3> GetShotPosList(string strId)
	{
		return GetVector3List(strId, "ShotPos");
	}
}
