/*
 * Fetches the ArenaData array for a tier and mainlevel; for example, GetInfo(2, 5) returns {33400,
 * 6700, 37, 0}.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaInfo {

	public static object[] GetInfo(int index,int mainlevel){
		if (mainlevel <= 2) {
			return null;		
		}
		Dictionary<object,object> data = ArenaData.GetData();
		Dictionary<object,object> temp = (Dictionary<object, object>)data[index];
		string level = "mainlevel" + mainlevel.ToString();
        // Unlike GetValueByKey, an unknown tier or a mainlevel above 12 throws
        // KeyNotFoundException here.
        object[] a = (object[])temp[level];
		return a;
	}
}
