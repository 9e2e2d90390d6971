/*
 * Reads one sign-reward level's values as ints; a level outside 1 to 4 gets null from the lookup,
 * which Convert.ToInt32 turns into 0.
 */
using System;
using UnityEngine;

public class SignRewardInfo
{
	public SignRewardInfo ()
	{
	}

	public static object GetCellValue (int id, string key)
	{
		return SignRewardData.GetValueByKey (id, key);
	}

	public static int GetAmount (int level)
	{
		return Convert.ToInt32(GetCellValue (level, "amount"));
	}

	public static int GetYuanbao (int level)
	{
		return Convert.ToInt32(GetCellValue (level, "yuanbao"));
	}
}
