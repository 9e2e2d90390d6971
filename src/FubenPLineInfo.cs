/*
 * Fetches the row for one numbered line from FubenPLineData by a key built from its number.
 */
using UnityEngine;
using System.Collections.Generic;

public class FubenPLineInfo : MonoBehaviour {

	public static object GetFubenObj(int fubenId){
		// D2 pads the number to two digits, so 7 gives p_line_07; if the key is missing,
		// TryGetValue leaves null.
		string key = string.Format("p_line_{0:D2}",fubenId);
		Dictionary<object,object> data = FubenPLineData.GetData();
		//Get fubenobj
		object fubenObj = null;
		data.TryGetValue(key,out fubenObj);

		return fubenObj;
	}
}
