/*
 * Gives read access to the class's static table, either whole or one cell per row id and key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class FubenPLineData : ScriptableObject {

	public static Dictionary<object,object> GetData(){
		return data;
	}
	public static object GetValueByKey (object id, object key) {
		try{
			Dictionary<object,object> _tmp = (Dictionary<object,object>)data[id];
			return _tmp[key];
		}catch(Exception){
			// Any failure, such as an unknown id or key, ends here as null.
			return null;
		}
	}
}
