/*
 * Answers level questions from ExpData's table: the threshold for a level, the level for an
 * experience total, and the fraction of the way to the next level. Each of these loads the table
 * lazily first.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExpInfo
{
	private static Dictionary<object, object> data = new Dictionary<object, object>();

	private static void InitData(){
		if (data.Count <= 0) {
			data = ExpData.GetData();
		}
	}
	
	public static int GetExpByLevel(int level)
	{
		InitData ();
		// A level outside 1 to 60 makes the indexer throw instead of reaching the empty check.
		Dictionary<object, object> levelInfo = (Dictionary<object, object>) data [level];
		if (levelInfo.Count <= 0) {
			UtilLog.LogError("Wrong goodId!");
			return -1;
		}
		return (int) levelInfo ["exp"];
	}

	// return: level 
	public static int GetLevelByExp(int exp)
	{
		InitData ();
		//二分法
		int l = 1;
		int r = data.Count - 1;
		int m = 0;
		int key = 0;
		while (l < r) {
			m = (l + r) / 2;
			key = GetExpByLevel(m);
			if (exp == key) {
				return m;
			} else if (exp < key) {
				r = m - 1;
			} else {
				l = m + 1;
			}
		}
		// l is the right level's index
		int level = l;
		// These checks nudge the search result by one level either way. For 100 the search ends at
		// 2, level 3's 150 is not reached and level 2's 50 is, so 2 stands.
		if (exp >= GetExpByLevel (level + 1)) {
			level ++;
		}
		if (exp < GetExpByLevel (level)) {
			level --;
		}
		level = (level < data.Count) ? level : data.Count;
		return level;
	}

	public static float GetLevelUpProgress(int exp)
	{
		int level = GetLevelByExp (exp);
		// At level 60 there is no next level, so the span is 0 and progress is reported as 1.
		int nextLevel = (level < data.Count) ? (level + 1) : level;
		// Experience 100 gives level 2 and a next level of 3, so progress runs from level 2's
		// threshold to level 3's: (100 - 50) / (150 - 50) = 0.5.
		int levelExp = GetExpByLevel (level);
		int span = GetExpByLevel (nextLevel) - levelExp;
		if (span <= 0) {
			return 1f;
		}
		float levelUpProgress = (exp - levelExp) / (1f * span);
		return levelUpProgress;
	}
}
