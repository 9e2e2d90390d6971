/*
 * Typed static readers over the army nature table. Each one passes an id and a field key to
 * ArmyNatureData.GetValueByKey and converts the result. When the lookup gives null, which also
 * covers a missing id or key, the method returns a default: 0 or 0f for numbers, null or
 * string.Empty for strings depending on the method, and CommonMacro.INVALID_VECTOR3 for vectors.
 * Conversion runs outside the lookup's try block, so a stored value of the wrong shape throws to
 * the caller. No state is kept between calls.
 */
using System;
using UnityEngine;

public class ArmyNatureInfo {

    public ArmyNatureInfo()
    {

    }

	/// <summary>
	/// Uses Convert.ToString, so numeric values come back as text instead of failing; a missing
	/// field gives null, not string.Empty.
	/// </summary>
	public static string GetString(string strId, string key)
	{
		var value = ArmyNatureData.GetValueByKey(strId, key);
		if (value == null) {
			return null;
		}
		return Convert.ToString(value);
	}

	/// <summary>
	/// Converts through double before narrowing to float, so integers, doubles and numeric strings
	/// all convert; a non-numeric string throws FormatException.
	/// </summary>
	public static float GetFloat(string strId, string key)
	{
		var value = ArmyNatureData.GetValueByKey(strId, key);
		if (value == null) {
			return 0f;
		}
		return (float)Convert.ToDouble (value);
	}
    
    public static int GetMaxLevel(string strId)
    {
        var value = ArmyNatureData.GetValueByKey(strId, "maxlevel");
        if (value == null) {
            return 0;
        }
        // Convert.ToInt32 rounds a stored double to the nearest integer, and halves go to the even
        // one: 2.5 gives 2 and 3.5 gives 4.
        return Convert.ToInt32(value);
    }

    public static string GetShotEffectId(string strId)
    {
        var data = ArmyNatureData.GetValueByKey(strId, "ShotEffect");
        if (data == null) {
            return null;
        }
        return Convert.ToString(data);
    }

    /// <summary>
    /// Expects the stored value to be an object array of at least three numbers, read as x, y, z.
    /// Any other type throws InvalidCastException, and a shorter array throws
    /// IndexOutOfRangeException. This is the same conversion as GetVector3 with the key fixed to
    /// hpPos.
    /// </summary>
    public static Vector3 GetHpBarPos(string strId)
    {
        var value = ArmyNatureData.GetValueByKey(strId, "hpPos");
        if (value == null) {
            return CommonMacro.INVALID_VECTOR3;
        }
        var array = (object[])value;
        var x = (float)Convert.ToDouble(array[0]);
        var y = (float)Convert.ToDouble(array[1]);
        var z = (float)Convert.ToDouble(array[2]);
        return new Vector3(x, y, z);
    }

    public static Vector3 GetVector3(string strId, string key) {
        var value = ArmyNatureData.GetValueByKey(strId, key);
        if (value == null) {
            return CommonMacro.INVALID_VECTOR3;
        }
        var data = (object[])value;
        var x = (float)Convert.ToDouble(data[0]);
        var y = (float)Convert.ToDouble(data[1]);
        var z = (float)Convert.ToDouble(data[2]);
        return new Vector3(x, y, z);
    }

    public static string GetHitAudioId(string strId)
    {
        var data = ArmyNatureData.GetValueByKey(strId, "HitAudio");
        if (data == null) {
            return null;
        }
        return Convert.ToString(data);
    }

    public static string GetShotAudioId(string strId)
    {
        var data = ArmyNatureData.GetValueByKey(strId, "ShotAudio");
        if (data == null) {
            return null;
        }
        return Convert.ToString(data);
    }

    /// <summary>
    /// Delegates to GetFloat, so a missing size reads as 0f.
    /// </summary>
    public static float GetSoldierSize(string strId)
    {
        return ArmyNatureInfo.GetFloat(strId, "SoldierSize");
    }

    /// <summary>
    /// Reads the same hp key as GetHp, so both return the same value for any id.
    /// </summary>
    public static int GetSoldierHp(string strId)
    {
        var data = ArmyNatureData.GetValueByKey(strId, "hp");
        if (data == null) {
            return 0;
        }
        return Convert.ToInt32(data);
    }

    public static int GetGroundAttack(string strId)
    {
        var data = ArmyNatureData.GetValueByKey(strId, "ground_damage");
        if (data == null) {
            return 0;
        }
        return Convert.ToInt32(data);
    }

    public static int GetAirAttack(string strId)
    {
        var data = ArmyNatureData.GetValueByKey(strId, "air_damage");
        if (data == null) {
            return 0;
        }
        return Convert.ToInt32(data);
    }

    /// <summary>
    /// Like the other numeric readers, a missing range and a stored 0 both come back as 0f and
    /// cannot be told apart.
    /// </summary>
    public static float GetAttackRadius(string strId)
    {
        var data = ArmyNatureData.GetValueByKey(strId, "range");
        if (data == null) {
            return 0f;
        }
        return (float)Convert.ToDouble(data);
    }

    public static int GetAttackType(string strId)
    {
        var data = ArmyNatureData.GetValueByKey(strId, "attack_type");
        if (data == null) {
            return 0;
        }
        return Convert.ToInt32(data);
    }

    public static int GetDefense(string strId)
    {
        var data = ArmyNatureData.GetValueByKey(strId, "defense");
        if (data == null) {
            return 0;
        }
        return Convert.ToInt32(data);
    }

    public static int GetMoveWay(string strId)
    {
        var data = ArmyNatureData.GetValueByKey(strId, "move_type");
        if (data == null) {
            return 0;
        }
        return Convert.ToInt32(data);
    }

    public static string GetBuildType(string strId)
    {
        var data = ArmyNatureData.GetValueByKey(strId, "bldType");
        if (data == null) {
            return string.Empty;
        }
        // A direct cast rather than Convert.ToString: a stored non-string value, such as a number,
        // throws InvalidCastException instead of being converted.
        return (string)data;
    }

    public static int GetTrainCost(string strId)
    {
        var data = ArmyNatureData.GetValueByKey(strId, "cost");
        if (data == null) {
            return 0;
        }
        return Convert.ToInt32(data);
    }

    public static int GetTrainTime(string strId)
    {
        var data = ArmyNatureData.GetValueByKey(strId, "trainTime");
        if (data == null) {
            return 0;
        }
        return Convert.ToInt32(data);
    }

	public static string GetName(string strId)
	{
        var value = ArmyNatureData.GetValueByKey(strId, "name");
		if (value == null) {
			return string.Empty;
		}
        // Same cast rule as GetBuildType, which GetIcon, GetDes and GetGrams also follow; a
        // missing name gives string.Empty, unlike GetString, which gives null.
        return (string)value;
	}

    public static string GetIcon(string strId)
    {
        var value = ArmyNatureData.GetValueByKey(strId, "icon");
        if (value == null) {
            return string.Empty;
        }
        return (string)value;
    }

	public static int GetHp(string strId)
	{
        var value = ArmyNatureData.GetValueByKey(strId, "hp");
        if (value == null) {
            return 0;
        }
        return Convert.ToInt32(value);
	}

	public static int GetInt(string strId, string key)
	{
		var value = ArmyNatureData.GetValueByKey(strId, key);
		if (value == null) {
			return 0;
		}
        // Convert.ToInt32 throws FormatException on an empty string, so an empty field counts as 0
        // here; other strings are parsed, and a non-numeric one still throws.
        if (value is string && string.IsNullOrEmpty((string)value)) {
            return 0;
        }
        return Convert.ToInt32(value);
	}

	public static float GetSpeed(string strId)
	{
		var value = ArmyNatureData.GetValueByKey(strId, "speed");
		if (value == null) {
			return 0f;
		}
		return (float)Convert.ToDouble(value);
	}

	public static float GetAttackInterval(string strId)
	{
		var value = ArmyNatureData.GetValueByKey(strId, "attackInterval");
		if (value == null) {
			return 0f;
		}
		return (float)Convert.ToDouble (value);
	}

    public static string GetDes(string strId)
    {
        var value = ArmyNatureData.GetValueByKey(strId, "Des");
        if (value == null) {
            return string.Empty;
        }
        return (string)value;
    }

    public static string GetGrams(string strId)
    {
        var value = ArmyNatureData.GetValueByKey(strId, "Grams");
        if (value == null) {
            return string.Empty;
        }
        return (string)value;
    }

    public static int GetPopulation(string strId)
    {
        var value = ArmyNatureData.GetValueByKey(strId, "population");
        if (value == null) {
            return 0;
        }
        return Convert.ToInt32(value);
    }
}
