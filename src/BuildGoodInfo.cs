using UnityEngine;

public class BuildGoodInfo  
{
	public BuildGoodInfo ()
	{
	}
	
	public static object GetCellValue(string id, string key)
	{
		return BuildGoodData.GetValueByKey(id, key);
	}
		
	/// <summary>
	/// Shop item id for a building, or null when the building has no row here.
	/// </summary>
	public static string GetBuildGoodId(string id)
	{
		return (string)GetCellValue(id, "shopId");
	}
}
