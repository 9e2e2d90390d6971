using System.Collections.Generic;
using UnityEngine;

public class BuildGoodInfo  
{
	public BuildGoodInfo ()
	{
	}
	
	public static object GetCellValue(string id, string key)
	{
		return BuildGoodData.GetValueByKey(id, key);
	}
		
	/// <summary>
	/// Shop item id for a building, or null when the building has no row here.
	/// </summary>
	public static string GetBuildGoodId(string id)
	{
		return (string)GetCellValue(id, "shopId");
	}

	/// <summary>
	/// Building type sold as the given shop item, or null when no row names it.
	/// </summary>
	public static string GetBuildType(string goodId)
	{
		foreach (KeyValuePair<object, object> item in BuildGoodData.GetData())
		{
			if (goodId == GetBuildGoodId((string)item.Key))
			{
				return (string)item.Key;
			}
		}
		return null;
	}

	/// <summary>
	/// Shop tab of the item, the digit after the "s" of its id: 1 resource, 2 army, 3 defence
	/// ("s2005" gives 2).
	/// </summary>
	public static int GetGoodTypeKey(string goodId)
	{
		return goodId[1] - '0';
	}
}
