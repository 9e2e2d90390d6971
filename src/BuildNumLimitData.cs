/*
 * Defines a fixed table of per-building count limits, built once in the static constructor: each
 * building id maps to a row holding a "name" string and twelve int columns, "count_limit_1" to
 * "count_limit_12". BuildNumLimitInfo formats a level into such a column name and unboxes the cell
 * with an (int) cast, so every count value must stay a boxed int or that cast throws. GetData
 * returns the shared dictionary itself rather than a copy, and GetValueByKey reads one cell,
 * yielding null on any failed lookup. The ids match those in BuildGoodData except b1001, which has
 * a limit row but no shopId row.
 */
using System.Collections.Generic; 
using UnityEngine; 
 
public class BuildNumLimitData  : ScriptableObject
{
	/// <summary>
	/// Building id to row dictionary; BuildNumLimitInfo holds a reference to it obtained through
	/// GetData.
	/// </summary>
	private static Dictionary<object, object> data;
	
	public BuildNumLimitData ()
	{
	}
	
 	/// <summary>
 	/// Column insertion order inside a row has no effect on lookups; Add throws on a repeated
 	/// building id or column, which would surface as a TypeInitializationException on first use of
 	/// the class.
 	/// </summary>
 	static BuildNumLimitData() 
	{ 
		Dictionary<object, object> temp = new Dictionary<object, object>();

		// b1014: limit 1 at every level from 1 to 12, so GetNextCastleLevel with a current count
		// of 1 returns -1.
		Dictionary<object, object> row1 = new Dictionary<object, object>();
		row1.Add("count_limit_9" , 1); 
		row1.Add("count_limit_8" , 1); 
		row1.Add("name" , "聚变研究所"); 
		row1.Add("count_limit_1" , 1); 
		row1.Add("count_limit_3" , 1); 
		row1.Add("count_limit_2" , 1); 
		row1.Add("count_limit_5" , 1); 
		row1.Add("count_limit_4" , 1); 
		row1.Add("count_limit_7" , 1); 
		row1.Add("count_limit_6" , 1); 
		row1.Add("count_limit_11" , 1); 
		row1.Add("count_limit_10" , 1); 
		row1.Add("count_limit_12" , 1); 
		temp.Add("b1014", row1);

		// b1019: limit 0 at levels 1 to 4, then 1 from level 5; GetNextCastleLevel("b1019", 1, 0)
		// passes over levels 1 to 4 and returns 5.
		Dictionary<object, object> row2 = new Dictionary<object, object>();
		row2.Add("count_limit_9" , 1); 
		row2.Add("count_limit_8" , 1); 
		row2.Add("name" , "中子炮"); 
		row2.Add("count_limit_1" , 0); 
		row2.Add("count_limit_3" , 0); 
		row2.Add("count_limit_2" , 0); 
		row2.Add("count_limit_5" , 1); 
		row2.Add("count_limit_4" , 0); 
		row2.Add("count_limit_7" , 1); 
		row2.Add("count_limit_6" , 1); 
		row2.Add("count_limit_11" , 1); 
		row2.Add("count_limit_10" , 1); 
		row2.Add("count_limit_12" , 1); 
		temp.Add("b1019", row2);

		// b1013: 0 at level 1 and 1 from level 2 on, so the first level allowing one is 2.
		Dictionary<object, object> row3 = new Dictionary<object, object>();
		row3.Add("count_limit_9" , 1); 
		row3.Add("count_limit_8" , 1); 
		row3.Add("name" , "战车工厂"); 
		row3.Add("count_limit_1" , 0); 
		row3.Add("count_limit_3" , 1); 
		row3.Add("count_limit_2" , 1); 
		row3.Add("count_limit_5" , 1); 
		row3.Add("count_limit_4" , 1); 
		row3.Add("count_limit_7" , 1); 
		row3.Add("count_limit_6" , 1); 
		row3.Add("count_limit_11" , 1); 
		row3.Add("count_limit_10" , 1); 
		row3.Add("count_limit_12" , 1); 
		temp.Add("b1013", row3);

		// b1018: 0 through level 3, 1 from level 4; GetLimitNum(3, "b1018") returns 0.
		Dictionary<object, object> row4 = new Dictionary<object, object>();
		row4.Add("count_limit_9" , 1); 
		row4.Add("count_limit_8" , 1); 
		row4.Add("name" , "等离子炮"); 
		row4.Add("count_limit_1" , 0); 
		row4.Add("count_limit_3" , 0); 
		row4.Add("count_limit_2" , 0); 
		row4.Add("count_limit_5" , 1); 
		row4.Add("count_limit_4" , 1); 
		row4.Add("count_limit_7" , 1); 
		row4.Add("count_limit_6" , 1); 
		row4.Add("count_limit_11" , 1); 
		row4.Add("count_limit_10" , 1); 
		row4.Add("count_limit_12" , 1); 
		temp.Add("b1018", row4);

		// b1012: 0 through level 2, 1 from level 3.
		Dictionary<object, object> row5 = new Dictionary<object, object>();
		row5.Add("count_limit_9" , 1); 
		row5.Add("count_limit_8" , 1); 
		row5.Add("name" , "空军基地"); 
		row5.Add("count_limit_1" , 0); 
		row5.Add("count_limit_3" , 1); 
		row5.Add("count_limit_2" , 0); 
		row5.Add("count_limit_5" , 1); 
		row5.Add("count_limit_4" , 1); 
		row5.Add("count_limit_7" , 1); 
		row5.Add("count_limit_6" , 1); 
		row5.Add("count_limit_11" , 1); 
		row5.Add("count_limit_10" , 1); 
		row5.Add("count_limit_12" , 1); 
		temp.Add("b1012", row5);

		// b1008: 1 at every level.
		Dictionary<object, object> row6 = new Dictionary<object, object>();
		row6.Add("count_limit_9" , 1); 
		row6.Add("count_limit_8" , 1); 
		row6.Add("name" , "防御实验室"); 
		row6.Add("count_limit_1" , 1); 
		row6.Add("count_limit_3" , 1); 
		row6.Add("count_limit_2" , 1); 
		row6.Add("count_limit_5" , 1); 
		row6.Add("count_limit_4" , 1); 
		row6.Add("count_limit_7" , 1); 
		row6.Add("count_limit_6" , 1); 
		row6.Add("count_limit_11" , 1); 
		row6.Add("count_limit_10" , 1); 
		row6.Add("count_limit_12" , 1); 
		temp.Add("b1008", row6);

		// b1009: like b1013, 0 at level 1 and 1 from level 2.
		Dictionary<object, object> row7 = new Dictionary<object, object>();
		row7.Add("count_limit_9" , 1); 
		row7.Add("count_limit_8" , 1); 
		row7.Add("name" , "机枪地堡"); 
		row7.Add("count_limit_1" , 0); 
		row7.Add("count_limit_3" , 1); 
		row7.Add("count_limit_2" , 1); 
		row7.Add("count_limit_5" , 1); 
		row7.Add("count_limit_4" , 1); 
		row7.Add("count_limit_7" , 1); 
		row7.Add("count_limit_6" , 1); 
		row7.Add("count_limit_11" , 1); 
		row7.Add("count_limit_10" , 1); 
		row7.Add("count_limit_12" , 1); 
		temp.Add("b1009", row7);

		// b1020: 1 at every level.
		Dictionary<object, object> row8 = new Dictionary<object, object>();
		row8.Add("count_limit_9" , 1); 
		row8.Add("count_limit_8" , 1); 
		row8.Add("name" , "联盟太空站"); 
		row8.Add("count_limit_1" , 1); 
		row8.Add("count_limit_3" , 1); 
		row8.Add("count_limit_2" , 1); 
		row8.Add("count_limit_5" , 1); 
		row8.Add("count_limit_4" , 1); 
		row8.Add("count_limit_7" , 1); 
		row8.Add("count_limit_6" , 1); 
		row8.Add("count_limit_11" , 1); 
		row8.Add("count_limit_10" , 1); 
		row8.Add("count_limit_12" , 1); 
		temp.Add("b1020", row8);

		// b1011: 1 at every level.
		Dictionary<object, object> row9 = new Dictionary<object, object>();
		row9.Add("count_limit_9" , 1); 
		row9.Add("count_limit_8" , 1); 
		row9.Add("name" , "星际卫星站"); 
		row9.Add("count_limit_1" , 1); 
		row9.Add("count_limit_3" , 1); 
		row9.Add("count_limit_2" , 1); 
		row9.Add("count_limit_5" , 1); 
		row9.Add("count_limit_4" , 1); 
		row9.Add("count_limit_7" , 1); 
		row9.Add("count_limit_6" , 1); 
		row9.Add("count_limit_11" , 1); 
		row9.Add("count_limit_10" , 1); 
		row9.Add("count_limit_12" , 1); 
		temp.Add("b1011", row9);

		// b1010: 0 at level 1, 1 from level 2.
		Dictionary<object, object> row10 = new Dictionary<object, object>();
		row10.Add("count_limit_9" , 1); 
		row10.Add("count_limit_8" , 1); 
		row10.Add("name" , "军械库"); 
		row10.Add("count_limit_1" , 0); 
		row10.Add("count_limit_3" , 1); 
		row10.Add("count_limit_2" , 1); 
		row10.Add("count_limit_5" , 1); 
		row10.Add("count_limit_4" , 1); 
		row10.Add("count_limit_7" , 1); 
		row10.Add("count_limit_6" , 1); 
		row10.Add("count_limit_11" , 1); 
		row10.Add("count_limit_10" , 1); 
		row10.Add("count_limit_12" , 1); 
		temp.Add("b1010", row10);

		// b1016 rises in steps: 1 at levels 1-2, 2 at 3-6, 3 at 7-9, 4 at 10-12; with curCastleLvl
		// 1 and curNum 1, GetNextCastleLevel returns 3, the first level whose limit 2 exceeds 1.
		Dictionary<object, object> row11 = new Dictionary<object, object>();
		row11.Add("count_limit_9" , 3); 
		row11.Add("count_limit_8" , 3); 
		row11.Add("name" , "轻型激光炮"); 
		row11.Add("count_limit_1" , 1); 
		row11.Add("count_limit_3" , 2); 
		row11.Add("count_limit_2" , 1); 
		row11.Add("count_limit_5" , 2); 
		row11.Add("count_limit_4" , 2); 
		row11.Add("count_limit_7" , 3); 
		row11.Add("count_limit_6" , 2); 
		row11.Add("count_limit_11" , 4); 
		row11.Add("count_limit_10" , 4); 
		row11.Add("count_limit_12" , 4); 
		temp.Add("b1016", row11);

		// b1017: 0 at level 1, 1 at 2-3, 2 at 4-6, 3 at 7-9, 4 at 10-12; GetMaxLevelNum reads its
		// level-12 value, 4.
		Dictionary<object, object> row12 = new Dictionary<object, object>();
		row12.Add("count_limit_9" , 3); 
		row12.Add("count_limit_8" , 3); 
		row12.Add("name" , "防空导弹"); 
		row12.Add("count_limit_1" , 0); 
		row12.Add("count_limit_3" , 1); 
		row12.Add("count_limit_2" , 1); 
		row12.Add("count_limit_5" , 2); 
		row12.Add("count_limit_4" , 2); 
		row12.Add("count_limit_7" , 3); 
		row12.Add("count_limit_6" , 2); 
		row12.Add("count_limit_11" , 4); 
		row12.Add("count_limit_10" , 4); 
		row12.Add("count_limit_12" , 4); 
		temp.Add("b1017", row12);

		// b1001: 1 at every level; this id is not a key in BuildGoodData, so GetBuildType never
		// returns it.
		Dictionary<object, object> row13 = new Dictionary<object, object>();
		row13.Add("count_limit_9" , 1); 
		row13.Add("count_limit_8" , 1); 
		row13.Add("name" , "主基地"); 
		row13.Add("count_limit_1" , 1); 
		row13.Add("count_limit_3" , 1); 
		row13.Add("count_limit_2" , 1); 
		row13.Add("count_limit_5" , 1); 
		row13.Add("count_limit_4" , 1); 
		row13.Add("count_limit_7" , 1); 
		row13.Add("count_limit_6" , 1); 
		row13.Add("count_limit_11" , 1); 
		row13.Add("count_limit_10" , 1); 
		row13.Add("count_limit_12" , 1); 
		temp.Add("b1001", row13);

		// b1002: 1 at level 1, 2 at 2-3, 3 at 4-6, then 4 from level 7, reaching the table's
		// largest value earlier than any other row.
		Dictionary<object, object> row14 = new Dictionary<object, object>();
		row14.Add("count_limit_9" , 4); 
		row14.Add("count_limit_8" , 4); 
		row14.Add("name" , "气体采集厂"); 
		row14.Add("count_limit_1" , 1); 
		row14.Add("count_limit_3" , 2); 
		row14.Add("count_limit_2" , 2); 
		row14.Add("count_limit_5" , 3); 
		row14.Add("count_limit_4" , 3); 
		row14.Add("count_limit_7" , 4); 
		row14.Add("count_limit_6" , 3); 
		row14.Add("count_limit_11" , 4); 
		row14.Add("count_limit_10" , 4); 
		row14.Add("count_limit_12" , 4); 
		temp.Add("b1002", row14);

		// b1003 is the only row starting above 1: 2 at levels 1-4, 3 at 5-9, 4 at 10-12.
		Dictionary<object, object> row15 = new Dictionary<object, object>();
		row15.Add("count_limit_9" , 3); 
		row15.Add("count_limit_8" , 3); 
		row15.Add("name" , "补给站"); 
		row15.Add("count_limit_1" , 2); 
		row15.Add("count_limit_3" , 2); 
		row15.Add("count_limit_2" , 2); 
		row15.Add("count_limit_5" , 3); 
		row15.Add("count_limit_4" , 2); 
		row15.Add("count_limit_7" , 3); 
		row15.Add("count_limit_6" , 3); 
		row15.Add("count_limit_11" , 4); 
		row15.Add("count_limit_10" , 4); 
		row15.Add("count_limit_12" , 4); 
		temp.Add("b1003", row15);

		// b1004: 1 at levels 1-3, 2 at 4-6, 3 at 7-11, and 4 at level 12 only.
		Dictionary<object, object> row16 = new Dictionary<object, object>();
		row16.Add("count_limit_9" , 3); 
		row16.Add("count_limit_8" , 3); 
		row16.Add("name" , "晶体仓库"); 
		row16.Add("count_limit_1" , 1); 
		row16.Add("count_limit_3" , 1); 
		row16.Add("count_limit_2" , 1); 
		row16.Add("count_limit_5" , 2); 
		row16.Add("count_limit_4" , 2); 
		row16.Add("count_limit_7" , 3); 
		row16.Add("count_limit_6" , 2); 
		row16.Add("count_limit_11" , 3); 
		row16.Add("count_limit_10" , 3); 
		row16.Add("count_limit_12" , 4); 
		temp.Add("b1004", row16);

		// b1005 carries the same twelve limits as b1004.
		Dictionary<object, object> row17 = new Dictionary<object, object>();
		row17.Add("count_limit_9" , 3); 
		row17.Add("count_limit_8" , 3); 
		row17.Add("name" , "气体储藏库"); 
		row17.Add("count_limit_1" , 1); 
		row17.Add("count_limit_3" , 1); 
		row17.Add("count_limit_2" , 1); 
		row17.Add("count_limit_5" , 2); 
		row17.Add("count_limit_4" , 2); 
		row17.Add("count_limit_7" , 3); 
		row17.Add("count_limit_6" , 2); 
		row17.Add("count_limit_11" , 3); 
		row17.Add("count_limit_10" , 3); 
		row17.Add("count_limit_12" , 4); 
		temp.Add("b1005", row17);

		// b1006: 0 through level 2, 1 from level 3, matching b1012.
		Dictionary<object, object> row18 = new Dictionary<object, object>();
		row18.Add("count_limit_9" , 1); 
		row18.Add("count_limit_8" , 1); 
		row18.Add("name" , "暗物质仓库"); 
		row18.Add("count_limit_1" , 0); 
		row18.Add("count_limit_3" , 1); 
		row18.Add("count_limit_2" , 0); 
		row18.Add("count_limit_5" , 1); 
		row18.Add("count_limit_4" , 1); 
		row18.Add("count_limit_7" , 1); 
		row18.Add("count_limit_6" , 1); 
		row18.Add("count_limit_11" , 1); 
		row18.Add("count_limit_10" , 1); 
		row18.Add("count_limit_12" , 1); 
		temp.Add("b1006", row18);

		// b1007: 1 at every level.
		Dictionary<object, object> row19 = new Dictionary<object, object>();
		row19.Add("count_limit_9" , 1); 
		row19.Add("count_limit_8" , 1); 
		row19.Add("name" , "兵营"); 
		row19.Add("count_limit_1" , 1); 
		row19.Add("count_limit_3" , 1); 
		row19.Add("count_limit_2" , 1); 
		row19.Add("count_limit_5" , 1); 
		row19.Add("count_limit_4" , 1); 
		row19.Add("count_limit_7" , 1); 
		row19.Add("count_limit_6" , 1); 
		row19.Add("count_limit_11" , 1); 
		row19.Add("count_limit_10" , 1); 
		row19.Add("count_limit_12" , 1); 
		temp.Add("b1007", row19);

		data = temp;
	} 
		 
	/// <summary>
	/// Returns the live table, so a change made through the result is seen by every later
	/// GetValueByKey call and by BuildNumLimitInfo, which keeps the same reference.
	/// </summary>
	public static Dictionary<object, object> GetData()
	{
		return data;		
	}

	/// <summary>
	/// Any exception from either lookup, such as an unknown id or column, is swallowed and becomes
	/// null; ("b1019", "count_limit_5") returns a boxed 1, ("b1019", "count_limit_13") returns
	/// null.
	/// </summary>
	public static object GetValueByKey( object id, object key ) 
	{ 
		try
		{
			Dictionary<object, object> tmp = (Dictionary<object, object>)data[id];
			
			return tmp[key];	
		}
		catch(System.Exception)
		{
			return null;
		}
		
	}	
}
