/*
 * Answers rank queries against RankData's shared table: the name or threshold for a level, and the
 * level reached by a given score. GetLevelByJungong binary-searches the ascending thresholds, and
 * GetNameByJungong feeds its result to GetNameByLevel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RankInfo
{
	/// <summary>
	/// Same instance as RankData's table, captured when RankInfo is first used.
	/// </summary>
	public static Dictionary<object, object> data = RankData.GetData();

	/// <summary>
	/// This equals the highest level, 97, because the keys run from 1 to 97 with no gaps.
	/// </summary>
	public static int GetMax()
	{
		return data.Count;
	}


	public static string GetName(int id)
	{
		Dictionary<object, object> temp = (Dictionary<object, object>)data[id];
		return (string)temp["name"];
	}

	public static int GetJunGong(int id)
	{
		Dictionary<object, object> temp = (Dictionary<object, object>)data[id];
		return (int)temp["jungong"];
	}

	// 获取军衔名称
	public static string GetNameByJungong(int jungong)
	{
		int level = GetLevelByJungong(jungong);
		return GetNameByLevel(level);
	}

	// 获取军衔名称
	public static string GetNameByLevel(int level)
	{
		// An unknown level throws KeyNotFoundException here, before the empty-row check runs.
		Dictionary<object, object> temp = (Dictionary<object, object>)data[level];
		if (temp.Count <= 0) {
			UtilLog.LogError ("Wrong goodId!");
			return string.Empty;
		}
		
		return (string)temp["name"];
	}

	// 获取军功
	public static int GetJungongByLevel(int level)
	{
		Dictionary<object, object> temp = (Dictionary<object, object>)data[level];
		if (temp.Count <= 0) {
			UtilLog.LogError ("Wrong goodId!");
			return -1;
		}
		
		return (int)temp["jungong"];
	}

	/// <summary>
	/// Returns the highest level whose threshold is at most jungong. For example, 100 gives 2 (48 ≤
	/// 100 &lt; 108), 1200 gives 10 by exact match, and a negative input gives 0.
	/// </summary>
	public static int GetLevelByJungong(int jungong)
	{
		int startIndex = 1;
		// Capping the search at Count - 1 keeps the later lookup of rankIndex + 1 at or below 97.
		int endIndex = RankInfo.data.Count - 1;

		int rankIndex1 = 0;
		int rankIndex2 = 0;
		while (startIndex < endIndex) {
			rankIndex1 = (startIndex + endIndex) / 2;
			rankIndex2 = GetJungongByLevel (rankIndex1);
			if (jungong == rankIndex2) {
				return rankIndex1;
			} else if (jungong < rankIndex2) {
				endIndex = rankIndex1 - 1;
			} else {
				startIndex = rankIndex1 + 1;
			}
		}
		
		// The loop can stop one level off, so the result is checked against the next threshold up.
		// For example, 200000 stops at 96 and is raised to 97.
		int rankIndex = startIndex;//break的startIndex
		if (jungong >= RankInfo.GetJungongByLevel (rankIndex + 1)) {
			rankIndex++;
		}
		if (jungong < RankInfo.GetJungongByLevel (rankIndex)) {
			rankIndex--;
		}
		rankIndex = rankIndex < RankInfo.data.Count ? rankIndex : RankInfo.data.Count;
		return rankIndex;
	}

}
