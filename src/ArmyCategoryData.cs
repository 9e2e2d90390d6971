/*
 * Builds a static table of fourteen category ids, "s001" to "s019" with gaps, once in the static
 * constructor. Each id maps to an empty inner dictionary. ArmyCategoryInfo reads only the ids
 * through GetData. Because every inner dictionary is empty, GetValueByKey returns null for any id
 * and key.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArmyCategoryData : ScriptableObject {

	private static Dictionary<object,object> data;

	static ArmyCategoryData(){

		Dictionary<object,object> object_1 = new Dictionary<object, object>();

		Dictionary<object,object> childObject_s018 = new Dictionary<object, object>();

		// The ids present are s001 to s007, s010 to s012, s015, s016, s018 and s019. They are
		// added out of order, and Dictionary does not promise insertion-order enumeration, so
		// callers should not rely on key order.
		object_1.Add("s018",childObject_s018);

		Dictionary<object,object> childObject_s019 = new Dictionary<object, object>();

		object_1.Add("s019",childObject_s019);

		Dictionary<object,object> childObject_s012 = new Dictionary<object, object>();

		object_1.Add("s012",childObject_s012);

		Dictionary<object,object> childObject_s010 = new Dictionary<object, object>();

		object_1.Add("s010",childObject_s010);

		Dictionary<object,object> childObject_s011 = new Dictionary<object, object>();

		object_1.Add("s011",childObject_s011);

		Dictionary<object,object> childObject_s016 = new Dictionary<object, object>();

		object_1.Add("s016",childObject_s016);

		Dictionary<object,object> childObject_s015 = new Dictionary<object, object>();

		object_1.Add("s015",childObject_s015);

		Dictionary<object,object> childObject_s005 = new Dictionary<object, object>();

		object_1.Add("s005",childObject_s005);

		Dictionary<object,object> childObject_s004 = new Dictionary<object, object>();

		object_1.Add("s004",childObject_s004);

		Dictionary<object,object> childObject_s007 = new Dictionary<object, object>();

		object_1.Add("s007",childObject_s007);

		Dictionary<object,object> childObject_s006 = new Dictionary<object, object>();

		object_1.Add("s006",childObject_s006);

		Dictionary<object,object> childObject_s001 = new Dictionary<object, object>();

		object_1.Add("s001",childObject_s001);

		Dictionary<object,object> childObject_s003 = new Dictionary<object, object>();

		object_1.Add("s003",childObject_s003);

		Dictionary<object,object> childObject_s002 = new Dictionary<object, object>();

		object_1.Add("s002",childObject_s002);

		data = object_1;

	}
	// 返回一个对象
	public static Dictionary<object,object> GetData(){
		return data;
	}
	
	// 根据 key 获取 value 
	public static object GetValueByKey(object id, object key){
		// Even a known id fails at temp[key] on its empty dictionary; the KeyNotFoundException is
		// caught and null returned.
		try{
			Dictionary<object,object> temp = (Dictionary<object,object>)data[id];
			object a = temp[key];
			return a;
		}catch(System.Exception){
			return null;
		}
	}
}
