/*
 * Maps each soldier type id to an "audio_list" of three audio ids, held in one static dictionary
 * shared by every caller. GetData hands out that same dictionary, and GetValueByKey reads one cell
 * of it. SoldierAudioInfo goes through GetValueByKey and treats a null result as no audio for that
 * soldier.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoldierAudioData : ScriptableObject
{
	// data format: "key":id,"key":name
	static Dictionary<object, object> data = new Dictionary<object, object>() {
		{ "s018", new Dictionary<object, object> () { 
			{ "audio_list" ,  new object [] {"m135", "m136", "m137"} },
		} },
		{ "s019", new Dictionary<object, object> () { 
			{ "audio_list" ,  new object [] {"m138", "m139", "m140"} },
		} },
		{ "s012", new Dictionary<object, object> () { 
			{ "audio_list" ,  new object [] {"m123", "m124", "m125"} },
		} },
		{ "s010", new Dictionary<object, object> () { 
			{ "audio_list" ,  new object [] {"m117", "m118", "m119"} },
		} },
		{ "s011", new Dictionary<object, object> () { 
			{ "audio_list" ,  new object [] {"m120", "m121", "m122"} },
		} },
		{ "s016", new Dictionary<object, object> () { 
			{ "audio_list" ,  new object [] {"m129", "m130", "m131"} },
		} },
		{ "s017", new Dictionary<object, object> () { 
			{ "audio_list" ,  new object [] {"m132", "m133", "m134"} },
		} },
		{ "s015", new Dictionary<object, object> () { 
			{ "audio_list" ,  new object [] {"m126", "m127", "m128"} },
		} },
		{ "s005", new Dictionary<object, object> () { 
			{ "audio_list" ,  new object [] {"m108", "m109", "m110"} },
		} },
		{ "s004", new Dictionary<object, object> () { 
			{ "audio_list" ,  new object [] {"m105", "m106", "m107"} },
		} },
		{ "s007", new Dictionary<object, object> () { 
			{ "audio_list" ,  new object [] {"m123", "m124", "m125"} },
		} },
		{ "s006", new Dictionary<object, object> () { 
			{ "audio_list" ,  new object [] {"m111", "m112", "m113"} },
		} },
		{ "s001", new Dictionary<object, object> () { 
			{ "audio_list" ,  new object [] {"m096", "m097", "m098"} },
		} },
		{ "s003", new Dictionary<object, object> () { 
			{ "audio_list" ,  new object [] {"m102", "m103", "m104"} },
		} },
		{ "s002", new Dictionary<object, object> () { 
			{ "audio_list" ,  new object [] {"m099", "m100", "m101"} },
		} }
	}
;
	public static Dictionary<object, object> GetData ()
	{
		// Returns the live table, so a change made by one caller is seen by every later lookup.
		return data;
	}

	public static object GetValueByKey (object id, object key)
	{
		// A missing soldier id raises KeyNotFoundException on the outer lookup, and a missing key
		// raises it on the inner one; both land in the catch and become null.
		try {
			Dictionary<object, object> item = (Dictionary<object, object>)data [id];
			// The value comes back as a boxed object[]; callers cast it to Array and read each
			// element with ToString.
			return item [key];
		} catch (Exception) {
			return null;
		}
	}

	
}
