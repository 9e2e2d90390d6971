/*
 * Builds a fixed table of six purchasable entries, keyed "a001" to "a006", in a static constructor
 * that runs once before either static method is first used. Each entry is an inner dictionary from
 * string field names to boxed ints or strings. GetData hands out the shared outer dictionary
 * itself, and GetValueByKey reads one field of one entry, turning any lookup failure into null.
 */
using UnityEngine;
using System.Collections.Generic;

public class AndroidGoodsData : ScriptableObject {
 
	/// <summary>
	/// Outer map from entry id string to its field dictionary; assigned only after every entry is
	/// added, and the same instance goes to every caller of GetData.
	/// </summary>
	private static Dictionary<object,object> data;

	static AndroidGoodsData(){

		Dictionary<object,object> object_1 = new Dictionary<object, object>();

		Dictionary<object,object> childObject_a006 = new Dictionary<object, object>();

		childObject_a006.Add("gold",10000);

		childObject_a006.Add("gift",5000);

		childObject_a006.Add("icon_width",140);

		// In all six entries "price" is ten times "gold" (a006: 10000 and 100000; a001: 100 and
		// 1000), and "waresid" equals the number in the entry's id.
		childObject_a006.Add("price",100000);

		childObject_a006.Add("good_icon","junfei6");

		childObject_a006.Add("icon_height",140);

		childObject_a006.Add("waresid",6);

		childObject_a006.Add("desc","充值10000军费");

		// Dictionary.Add throws on a duplicate key, which would fail the static constructor and
		// make every later use of this class throw TypeInitializationException.
		object_1.Add("a006",childObject_a006);

		Dictionary<object,object> childObject_a005 = new Dictionary<object, object>();

		childObject_a005.Add("gold",5000);

		childObject_a005.Add("gift",1500);

		childObject_a005.Add("icon_width",120);

		childObject_a005.Add("price",50000);

		childObject_a005.Add("good_icon","junfei5");

		childObject_a005.Add("icon_height",140);

		childObject_a005.Add("waresid",5);

		childObject_a005.Add("desc","充值5000军费");

		object_1.Add("a005",childObject_a005);

		Dictionary<object,object> childObject_a004 = new Dictionary<object, object>();

		childObject_a004.Add("gold",2000);

		childObject_a004.Add("gift",400);

		childObject_a004.Add("icon_width",120);

		childObject_a004.Add("price",20000);

		childObject_a004.Add("good_icon","junfei4");

		childObject_a004.Add("icon_height",160);

		childObject_a004.Add("waresid",4);

		childObject_a004.Add("desc","充值2000军费");

		object_1.Add("a004",childObject_a004);

		Dictionary<object,object> childObject_a003 = new Dictionary<object, object>();

		childObject_a003.Add("gold",1000);

		childObject_a003.Add("gift",100);

		childObject_a003.Add("icon_width",120);

		childObject_a003.Add("price",10000);

		childObject_a003.Add("good_icon","junfei3");

		childObject_a003.Add("icon_height",160);

		childObject_a003.Add("waresid",3);

		childObject_a003.Add("desc","充值1000军费");

		object_1.Add("a003",childObject_a003);

		Dictionary<object,object> childObject_a002 = new Dictionary<object, object>();

		childObject_a002.Add("gold",500);

		childObject_a002.Add("gift",0);

		childObject_a002.Add("icon_width",120);

		childObject_a002.Add("price",5000);

		childObject_a002.Add("good_icon","junfei2");

		childObject_a002.Add("icon_height",160);

		childObject_a002.Add("waresid",2);

		childObject_a002.Add("desc","充值500军费");

		object_1.Add("a002",childObject_a002);

		Dictionary<object,object> childObject_a001 = new Dictionary<object, object>();

		childObject_a001.Add("gold",100);

		childObject_a001.Add("gift",0);

		childObject_a001.Add("icon_width",120);

		childObject_a001.Add("price",1000);

		childObject_a001.Add("good_icon","junfei1");

		childObject_a001.Add("icon_height",160);

		childObject_a001.Add("waresid",1);

		childObject_a001.Add("desc","充值100军费");

		object_1.Add("a001",childObject_a001);

		data = object_1;

	}
	// 返回一个对象
	public static Dictionary<object,object> GetData(){
		return data;
	}
	
	// 根据 key 获取 value 
	public static object GetValueByKey(object id, object key){
		// Ids and fields match by Equals, so they must be the exact strings used above. No stored
		// value is null, so a null result only means the lookup failed: missing id, missing field
		// or null argument.
		try{
			Dictionary<object,object> temp = (Dictionary<object,object>)data[id];
			object a = temp[key];
			return a;
		}catch(System.Exception){
			return null;
		}
	}
}
