/*
 * Reads the soldierList array of the table entry keyed by id and returns it copied into a new
 * list.
 */
using System.Collections.Generic;
public class FubenFightInfo {
	
	
	public static List<object> GetSoldierList(int id)
	{
		Dictionary<object,object> table = FubenFightData.GetData();
		// A missing id throws KeyNotFoundException.
		Dictionary<object,object> dic = (Dictionary<object,object>)table[id];

        object[] array = (object[])dic["soldierList"];

        List<object> tempIdList = new List<object>(array);

        return tempIdList;
	}
}
