/*
 * Typed readers over EvpBaseData's table: each method fetches one entry by int id and casts or
 * converts a single field, with no guard. An id outside 1 to 27 therefore throws
 * KeyNotFoundException, whereas EvpBaseData.GetValueByKey returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class EvpBaseInfo : ScriptableObject {

	/// <summary>
	/// Convert.ToInt32 unboxes the stored int; id 1 gives 1340.
	/// </summary>
	public static int GetMineral(int id) {		
		Dictionary<object, object> data = EvpBaseData.GetData ();
		Dictionary<object, object> subData = (Dictionary<object, object>)data [id];
		object[] testValue = (object[])subData ["resourceMap"];
		return System.Convert.ToInt32 (testValue [0]);		
	}

	public static int GetGas(int id) {		
		Dictionary<object, object> data = EvpBaseData.GetData ();
		Dictionary<object, object> subData = (Dictionary<object, object>)data [id];
		object[] testValue = (object[])subData ["resourceMap"];
		return System.Convert.ToInt32 (testValue [1]);		
	}

	/// <summary>
	/// The "resourceMap" order read here is 0 mineral, 1 gas, 2 gold, 3 dark, so this reads index 3
	/// while GetGold reads index 2; for id 7 it returns 250.
	/// </summary>
	public static int GetDark(int id) {		
		Dictionary<object, object> data = EvpBaseData.GetData ();
		Dictionary<object, object> subData = (Dictionary<object, object>)data [id];
		object[] testValue = (object[])subData ["resourceMap"];
		return System.Convert.ToInt32 (testValue [3]);		
	}

	public static int GetGold(int id) {		
		Dictionary<object, object> data = EvpBaseData.GetData ();
		Dictionary<object, object> subData = (Dictionary<object, object>)data [id];
		object[] testValue = (object[])subData ["resourceMap"];
		return System.Convert.ToInt32 (testValue [2]);		
	}

	/// <summary>
	/// Returns the entry's own soldierMap, not a copy, mapping keys like "s001" to a two-int
	/// object[].
	/// </summary>
	public static Dictionary<object, object> GetSoldierMap(int id) {		
		Dictionary<object, object> data = EvpBaseData.GetData ();
		Dictionary<object, object> subData = (Dictionary<object, object>)data [id];
		return (Dictionary<object, object>)subData ["soldierMap"];		
	}

	/// <summary>
	/// Ids run 1 to 27 without gaps, so the result, 27, can bound a loop from 1 to GetCount()
	/// inclusive.
	/// </summary>
	public static int GetCount() {
		Dictionary<object, object> data = EvpBaseData.GetData ();		
		return data.Count;		
	}
}
