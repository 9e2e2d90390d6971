/*
 * Exposes the static building table and a two-level lookup, by id then by key, that returns null
 * whenever either step throws.
 */
using System;
using System.Collections.Generic;

public partial class BuildingData: UnityEngine.ScriptableObject 
{
	public static Dictionary<object,object> GetData()
	{
	return data;
	}

	public static object GetValueByKey(object id,object key)
	{
		try {
			Dictionary<object,object> tempMap = (Dictionary<object,object>)(BuildingData.data[id]);
			return tempMap[key];
		} catch (Exception ex) {
			return null;
		}
	}

}
