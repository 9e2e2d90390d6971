/*
 * Holds a fixed table, built once in the static constructor, that maps each building id such as
 * "b1014" to a row whose only column, "shopId", names a shop item ("s2007"). GetData hands out the
 * shared dictionary itself, and GetValueByKey reads one cell, turning any failed lookup into null.
 * BuildGoodInfo reads it forward through GetValueByKey and in reverse by scanning GetData for a
 * matching shopId.
 */
using System.Collections.Generic; 
using UnityEngine; 
 
public class BuildGoodData  : ScriptableObject
{
	/// <summary>
	/// Building-id strings map to row dictionaries; the field is assigned only at the end of the
	/// static constructor.
	/// </summary>
	private static Dictionary<object, object> data;
	
	public BuildGoodData ()
	{
	}
	
 	/// <summary>
 	/// Runs once before first use of the class; Add throws on a repeated building id, which would
 	/// escape as a TypeInitializationException and leave the class unusable.
 	/// </summary>
 	static BuildGoodData() 
	{ 
		Dictionary<object, object> temp = new Dictionary<object, object>();

		Dictionary<object, object> row1 = new Dictionary<object, object>();
		row1.Add("shopId" , "s2007"); 
		temp.Add("b1014", row1);

		Dictionary<object, object> row2 = new Dictionary<object, object>();
		row2.Add("shopId" , "s3004"); 
		temp.Add("b1019", row2);

		Dictionary<object, object> row3 = new Dictionary<object, object>();
		row3.Add("shopId" , "s2005"); 
		temp.Add("b1013", row3);

		Dictionary<object, object> row4 = new Dictionary<object, object>();
		row4.Add("shopId" , "s2006"); 
		temp.Add("b1012", row4);

		Dictionary<object, object> row5 = new Dictionary<object, object>();
		row5.Add("shopId" , "s2002"); 
		temp.Add("b1008", row5);

		Dictionary<object, object> row6 = new Dictionary<object, object>();
		row6.Add("shopId" , "s3005"); 
		temp.Add("b1009", row6);

		Dictionary<object, object> row7 = new Dictionary<object, object>();
		row7.Add("shopId" , "s2008"); 
		temp.Add("b1020", row7);

		Dictionary<object, object> row8 = new Dictionary<object, object>();
		row8.Add("shopId" , "s2004"); 
		temp.Add("b1011", row8);

		Dictionary<object, object> row9 = new Dictionary<object, object>();
		row9.Add("shopId" , "s2003"); 
		temp.Add("b1010", row9);

		Dictionary<object, object> row10 = new Dictionary<object, object>();
		row10.Add("shopId" , "s3003"); 
		temp.Add("b1018", row10);

		Dictionary<object, object> row11 = new Dictionary<object, object>();
		row11.Add("shopId" , "s3002"); 
		temp.Add("b1017", row11);

		Dictionary<object, object> row12 = new Dictionary<object, object>();
		row12.Add("shopId" , "s3001"); 
		temp.Add("b1016", row12);

		Dictionary<object, object> row13 = new Dictionary<object, object>();
		row13.Add("shopId" , "s1001"); 
		temp.Add("b1002", row13);

		Dictionary<object, object> row14 = new Dictionary<object, object>();
		row14.Add("shopId" , "s1002"); 
		temp.Add("b1003", row14);

		Dictionary<object, object> row15 = new Dictionary<object, object>();
		row15.Add("shopId" , "s1003"); 
		temp.Add("b1004", row15);

		Dictionary<object, object> row16 = new Dictionary<object, object>();
		row16.Add("shopId" , "s1004"); 
		temp.Add("b1005", row16);

		Dictionary<object, object> row17 = new Dictionary<object, object>();
		row17.Add("shopId" , "s1005"); 
		temp.Add("b1006", row17);

		Dictionary<object, object> row18 = new Dictionary<object, object>();
		row18.Add("shopId" , "s2001"); 
		temp.Add("b1007", row18);

		data = temp;
	} 
		 
	public static Dictionary<object, object> GetData()
	{
		return data;		
	}

	/// <summary>
	/// Both lookups sit in one try, so an unknown id, a missing column or a null argument all give
	/// null; ("b1013", "shopId") gives "s2005", while ("b1001", "shopId") gives null because b1001
	/// has no row here.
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
