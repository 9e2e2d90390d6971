using UnityEngine;
using System;

public class MilitaryRankPrizeInfo
{
	/// <summary>
	/// Get cell value
	/// </summary>
    /// <param name="id">string:index</param>
	/// <param name="key">string:column name</param>
	/// <returns>
	/// Cell Value
	/// </returns>
	public static object GetCellValue(string id, string key){
		return MilitaryRankPrizeData.GetValueByKey(id , key);
	}
    
	public static int GetGoldPrize(int idx)
    {

        // Slot 2 of rewardMap is gold, so level 2 gives 350; an unknown level throws here.
        object[] rewardMap = (object[])MilitaryRankPrizeData.GetValueByKey(idx, "rewardMap");
        return Convert.ToInt32(rewardMap[2]);
    }
}
