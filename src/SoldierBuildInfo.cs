/*
 * Gives typed access to SoldierBuildData. It lists the soldier ids trained by one building type,
 * reads string and int fields, scales stats by MaxVal into fractions, and turns the model triplets
 * into Unity position, scale and rotation values. Every getter goes through GetCellValue, so an
 * unknown id gives null, 0 or an exception, depending on the getter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoldierBuildInfo
{
	public SoldierBuildInfo ()
	{
	}

	/// <summary>
	/// Stats in the table run from 0.1 to 10, so dividing by this gives 0.01 to 1; for example,
	/// s012's life of 3.5 becomes 0.35.
	/// </summary>
	static float MaxVal = 10f;

	public static List<string> GetSoldierIds (string buildType)
	{
		List<string> result = new List<string> ();
		foreach (var item in SoldierBuildData.GetData()) {
			Dictionary<object, object> info = (Dictionary<object, object>)item.Value;
			if ((string)info ["bldType"] == buildType) {
				result.Add ((string)item.Key);
			}
		}
		// The ids are zero-padded to three digits, so the string sort matches numeric order.
		result.Sort ();

		// make "雷神" is always at end
		if (result.Contains ("s007")) {
			// For b1013 the sort gives s007, s010, s011, s012, and moving s007 turns that into
			// s010, s011, s012, s007.
			result.Remove ("s007");
			result.Add ("s007");
		}

		return result;
	}

	public static object GetCellValue (string id, string key)
	{
		return SoldierBuildData.GetValueByKey (id, key);
	}
	
	public static string GetBuildType (string id)
	{
		return (string)GetCellValue (id, "bldType");
	}

	public static string GetFinishTrainAudio (string id)
	{
		return (string)GetCellValue (id, "audio");
	}

	public static int GetMaxLevel (string id)
	{
		return Convert.ToInt32(GetCellValue (id, "maxlevel"));
	}

	public static float GetLifeRange (string id)
	{
		return (float)Convert.ToDouble(GetCellValue (id, "life"))/MaxVal;
	}

	public static float GetSpeedRange (string id)
	{
		return (float)Convert.ToDouble(GetCellValue (id, "speed"))/MaxVal;
	}

	public static float GetAttackRange (string id)
	{
		return (float)Convert.ToDouble(GetCellValue (id, "attack"))/MaxVal;
	}

	public static float GetAssistRange (string id)
	{
		return (float)Convert.ToDouble(GetCellValue (id, "assist"))/MaxVal;
	}

	public static float GetDefenseRange (string id)
	{
		return (float)Convert.ToDouble(GetCellValue (id, "defense"))/MaxVal;
	}

	public static Vector3 GetModelPos (string id)
	{
		Array npos = (Array)GetCellValue (id, "model_pos");
		Vector3 result = new Vector3( (float)Convert.ToInt32(npos.GetValue(0)),
		                   (float)Convert.ToInt32(npos.GetValue(1)),
		                   (float)Convert.ToInt32(npos.GetValue(2)) );
		return result;
	}
	
	public static Vector3 GetModelScale (string id)
	{
		Array ns = (Array)GetCellValue (id, "model_scale");
		Vector3 result = new Vector3( (float)Convert.ToInt32(ns.GetValue(0)),
		                   (float)Convert.ToInt32(ns.GetValue(1)),
		                   (float)Convert.ToInt32(ns.GetValue(2)) );
		return result;
	}

	public static Quaternion GetModelRot (string id)
	{
		Array nrot = (Array)GetCellValue (id, "model_rot");
		// Convert.ToInt32 rounds each angle to a whole degree, so s018's 133.7 and -42.6 become
		// 134 and -43. Setting eulerAngles replaces the whole rotation, so the starting value of
		// the new Quaternion does not matter.
		Vector3 newrot = new Vector3( (float)Convert.ToInt32(nrot.GetValue(0)),
		                             (float)Convert.ToInt32(nrot.GetValue(1)),
		                             (float)Convert.ToInt32(nrot.GetValue(2)) );
		Quaternion result = new Quaternion();
		result.eulerAngles = newrot;
		return result;
	}
}
