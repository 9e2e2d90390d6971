using UnityEngine;
using System.Collections.Generic;

// 軍階獎勵設定表
public class MilitaryRankPrizeData : ScriptableObject {
	
	/// <summary>
	/// Row keys are boxed ints; a string id such as "1" matches no row.
	/// </summary>
	static Dictionary<object, object> data = new Dictionary<object, object> (){
		
		{ 1, new Dictionary<object,object>() {
			{ "rewardMap", new object[]{ 0, 0, 500, 0 } }
		}},
		
		{ 2, new Dictionary<object,object>() {
			{ "rewardMap", new object[]{ 0, 0, 350, 0 } }
		}},
		
		{ 3, new Dictionary<object,object>() {
			{ "rewardMap", new object[]{ 0, 0, 200, 0 } }
		}},
		
	};

	/// <summary>
	/// Get Data
	/// </summary>
	/// <returns>
	/// Dictionary<object, object>
	/// Inner Dictionay<object,object> ex: data[1]["rewardMap"]
	/// </returns>
	public static Dictionary<object, object> GetData(){
		return data;
	}

	/// <summary>
	/// Get value by key
	/// </summary>
	public static object GetValueByKey(object id , object key){
		// A missing row or column or failed cast yields null, not an exception.
		try{
	        Dictionary<object, object> d = (Dictionary<object, object>)data[id];
			return (object)d[key];
		}
		catch(System.Exception)
		{
			return null;
		}
	}

}
