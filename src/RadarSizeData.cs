/*
 * Serves a fixed table of radar sizes keyed by ids 1 to 12.
 */
using UnityEngine;
using System.Collections.Generic;
public class RadarSizeData : ScriptableObject {
	/// <summary>
	/// Sizes grow by 3 from 45 at id 1 to 75 at id 11, then jump to 80 at id 12.
	/// </summary>
	static Dictionary<object,object> data = new Dictionary<object,object> ()
	{
		{1, new Dictionary<object,object>(){{"size", 45}}},
		{2, new Dictionary<object,object>(){{"size", 48}}},
		{3, new Dictionary<object,object>(){{"size", 51}}},
		{4, new Dictionary<object,object>(){{"size", 54}}},
		{5, new Dictionary<object,object>(){{"size", 57}}},
		{6, new Dictionary<object,object>(){{"size", 60}}},
		{7, new Dictionary<object,object>(){{"size", 63}}},
		{8, new Dictionary<object,object>(){{"size", 66}}},
		{9, new Dictionary<object,object>(){{"size", 69}}},
		{10, new Dictionary<object,object>(){{"size", 72}}},
		{11, new Dictionary<object,object>(){{"size", 75}}},
		{12, new Dictionary<object,object>(){{"size", 80}}},
	};
	public static Dictionary<object, object> GetData()
	{
		// Returns the shared table itself, not a copy.
		return data;
	}
	public static object GetValueByKey(object id,object key)
	{
		// Any missing id or key is caught and yields null.
		try
		{
			Dictionary<object, object> data2 = (Dictionary<object, object>)data[id];
			return data2[key];
		}
		catch (System.Exception)
		{
			return null;
		}
	}
}
