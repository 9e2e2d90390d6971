/*
 * Builds a static table of four tiers keyed by boxed ints 1 to 4. Each tier holds "highlevel" and
 * "lowlevel" ints plus a four-number array for each key "mainlevel3" to "mainlevel12". The static
 * constructor fills it once before first use. ArenaInfo.GetInfo reads the arrays through GetData,
 * and GetValueByKey returns any single field or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaData : ScriptableObject {

	/// <summary>
	/// Tier keys are boxed ints, so lookups need an int: a long 1L or the string "1" never matches.
	/// </summary>
	private static Dictionary<object,object> data;

	static ArenaData(){

		Dictionary<object,object> valueObject_1 = new Dictionary<object, object>();

		Dictionary<object,object> valueObject_2 = new Dictionary<object, object>();

		// The inner dictionary mixes object[] and int values, so a caller must know which key it
		// asked for before casting. Within a tier the numbers grow with mainlevel, and the fourth
		// element is 0 in every array.
		valueObject_2.Add("mainlevel9",new object[]{800000,120000,130,0});
		valueObject_2.Add("mainlevel8",new object[]{600000,100000,125,0});
		valueObject_2.Add("mainlevel7",new object[]{400000,60000,120,0});
		valueObject_2.Add("mainlevel6",new object[]{200000,30000,115,0});
		valueObject_2.Add("mainlevel5",new object[]{100000,20000,110,0});
		valueObject_2.Add("mainlevel4",new object[]{50000,10000,105,0});
		valueObject_2.Add("mainlevel3",new object[]{30000,5000,100,0});
		valueObject_2.Add("mainlevel12",new object[]{1400000,250000,145,0});
		valueObject_2.Add("mainlevel11",new object[]{1200000,200000,140,0});
		valueObject_2.Add("mainlevel10",new object[]{1000000,150000,135,0});
		// The highlevel/lowlevel pairs run end to end across tiers: 1 to 10, 11 to 50, 51 to 200,
		// then 201 up to 888888888.
		valueObject_2.Add("lowlevel",10);
		valueObject_2.Add("highlevel",1);

		valueObject_1.Add(1,valueObject_2);

		Dictionary<object,object> valueObject_3 = new Dictionary<object, object>();

		// Tiers 2, 3 and 4 hold tier 1's numbers divided by 3, 6 and 9. The first two are rounded
		// up to the next hundred and the third up to a whole number. For mainlevel9, 800000/3
		// gives 266700, 120000/3 gives 40000 and 130/3 gives 44.
		valueObject_3.Add("mainlevel9",new object[]{266700,40000,44,0});
		valueObject_3.Add("mainlevel8",new object[]{200000,33400,42,0});
		valueObject_3.Add("mainlevel7",new object[]{133400,20000,40,0});
		valueObject_3.Add("mainlevel6",new object[]{66700,10000,39,0});
		valueObject_3.Add("mainlevel5",new object[]{33400,6700,37,0});
		valueObject_3.Add("mainlevel4",new object[]{16700,3400,35,0});
		valueObject_3.Add("mainlevel3",new object[]{10000,1700,34,0});
		valueObject_3.Add("mainlevel12",new object[]{466700,83400,49,0});
		valueObject_3.Add("mainlevel11",new object[]{400000,66700,47,0});
		valueObject_3.Add("mainlevel10",new object[]{333400,50000,45,0});
		valueObject_3.Add("lowlevel",50);
		valueObject_3.Add("highlevel",11);

		valueObject_1.Add(2,valueObject_3);

		Dictionary<object,object> valueObject_4 = new Dictionary<object, object>();

		valueObject_4.Add("mainlevel9",new object[]{133400,20000,22,0});
		valueObject_4.Add("mainlevel8",new object[]{100000,16700,21,0});
		valueObject_4.Add("mainlevel7",new object[]{66700,10000,20,0});
		valueObject_4.Add("mainlevel6",new object[]{33400,5000,20,0});
		valueObject_4.Add("mainlevel5",new object[]{16700,3400,19,0});
		valueObject_4.Add("mainlevel4",new object[]{8400,1700,18,0});
		valueObject_4.Add("mainlevel3",new object[]{5000,900,17,0});
		valueObject_4.Add("mainlevel12",new object[]{233400,41700,25,0});
		valueObject_4.Add("mainlevel11",new object[]{200000,33400,24,0});
		valueObject_4.Add("mainlevel10",new object[]{166700,25000,23,0});
		valueObject_4.Add("lowlevel",200);
		valueObject_4.Add("highlevel",51);

		valueObject_1.Add(3,valueObject_4);

		Dictionary<object,object> valueObject_5 = new Dictionary<object, object>();

		valueObject_5.Add("mainlevel9",new object[]{88900,13400,15,0});
		valueObject_5.Add("mainlevel8",new object[]{66700,11200,14,0});
		valueObject_5.Add("mainlevel7",new object[]{44500,6700,14,0});
		valueObject_5.Add("mainlevel6",new object[]{22300,3400,13,0});
		valueObject_5.Add("mainlevel5",new object[]{11200,2300,13,0});
		valueObject_5.Add("mainlevel4",new object[]{5600,1200,12,0});
		valueObject_5.Add("mainlevel3",new object[]{3400,600,12,0});
		valueObject_5.Add("mainlevel12",new object[]{155600,27800,17,0});
		valueObject_5.Add("mainlevel11",new object[]{133400,22300,16,0});
		valueObject_5.Add("mainlevel10",new object[]{111200,16700,15,0});
		valueObject_5.Add("lowlevel",888888888);
		valueObject_5.Add("highlevel",201);

		valueObject_1.Add(4,valueObject_5);

		data = valueObject_1;

	}
	// 返回一个对象
	public static Dictionary<object,object> GetData(){
		return data;
	}
	
	// 根据 key 获取 value 
	public static object GetValueByKey(object id, object key){
		// A missing tier, a missing key, a null argument or an id of the wrong type is caught and
		// returned as null.
		try{
			Dictionary<object,object> temp = (Dictionary<object,object>)data[id];
			object a = temp[key];
			return a;
		}catch(System.Exception){
			return null;
		}
	}
}
