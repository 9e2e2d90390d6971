/*
 * Holds a fixed table of four sign-reward levels keyed by boxed ints 1 to 4, each mapping "amount"
 * and "yuanbao" to ints, and serves it either whole or one cell at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SignRewardData : ScriptableObject
{
	// data format: "key":id,"key":name
	static Dictionary<object, object> data = new Dictionary<object, object>() {
		{ 1, new Dictionary<object, object> () { 
			{ "amount" ,  5 },
			{ "yuanbao" ,  1 },
		} },
		{ 2, new Dictionary<object, object> () { 
			{ "amount" ,  15 },
			{ "yuanbao" ,  5 },
		} },
		{ 3, new Dictionary<object, object> () { 
			{ "amount" ,  30 },
			{ "yuanbao" ,  15 },
		} },
		{ 4, new Dictionary<object, object> () { 
			{ "amount" ,  50 },
			{ "yuanbao" ,  35 },
		} }
	}
;
	public static Dictionary<object, object> GetData ()
	{
		return data;
	}

	/// <summary>
	/// Returns null instead of throwing when the id or the key is absent.
	/// </summary>
	public static object GetValueByKey (object id, object key)
	{
		try {
			Dictionary<object, object> item = (Dictionary<object, object>)data [id];
			return item [key];
		} catch (Exception) {
			return null;
		}
	}
}
