/*
 * Answers count-limit queries from BuildNumLimitData's table, fetching a reference to it on first
 * call while the local dictionary is empty; GetNextCastleLevel scans levels upward through
 * GetLimitNum.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildNumLimitInfo
{	
	public BuildNumLimitInfo () 
	{
	}
	
	private static int MAIN_CASTLE_MAX_LEVEL = 12;
	
	private static Dictionary<object, object> data = new Dictionary<object, object>();
	
	private static void InitData()
	{
		data = BuildNumLimitData.GetData();
	}
	
	public static int GetLimitNum(int level, string buildId)
	{
		if (data.Count <= 0)
			InitData();
		
		
		Dictionary<object, object> temp= (Dictionary<object, object>)data[buildId];
		if (temp.Count <= 0)
		{
			UtilLog.LogError("Wrong buildId!");
			return -1;
		}
		
		// Level 5 with "b1019" gives "count_limit_5", which holds 1; a level outside 1-12 names no
		// column, and the indexer below throws KeyNotFoundException.
		string key =  string.Format("count_limit_{0}", level);
		
		int num = (int)temp[key];
		
		return num;
	}
	
	
	public static int GetMaxLevelNum(string buildType)
	{
		return GetLimitNum(MAIN_CASTLE_MAX_LEVEL, buildType);
	}
	
	// 返回值确认该生成的下一级主堡等级
	public static int GetNextCastleLevel(string buildType, int curCastleLvl, int curNum)
	{
		if (data.Count <= 0)
			InitData();
		
		Dictionary<object, object> temp= (Dictionary<object, object>)data[buildType];
		
		// Returns -1 when curCastleLvl exceeds 12 or no level's limit tops curNum.
		for (int i = curCastleLvl; i <= MAIN_CASTLE_MAX_LEVEL; ++i)
		{
			if (GetLimitNum(i, buildType) > curNum)
			{
				return i;
			}
		}
		return -1;
	}
}
