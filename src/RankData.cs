/*
 * Holds a fixed table of 97 ranks keyed by level 1 to 97, where each row is a small dictionary
 * with a "name" string and a "jungong" integer threshold. A static constructor builds the table
 * once, before the type is first used. GetData hands out the table itself, and GetValueByKey reads
 * one field of one row, returning null instead of throwing when the lookup fails. Rows hold boxed
 * values under object keys, so callers must cast what they read back to int or string.
 */
using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// Derives from ScriptableObject but keeps all its state in static members, so no instance is
/// needed to read the table.
/// </summary>
public class RankData : ScriptableObject 
{
	/// <summary>
	/// The single shared table. The field initializer sets it to null, and the static constructor
	/// then replaces it, so it is already filled when any static member returns it.
	/// </summary>
	private static Dictionary<object, object> data = null;
	/// <summary>
	/// The runtime runs this once, before the first access to GetData or GetValueByKey, so a lookup
	/// cannot reach the table before it is built.
	/// </summary>
	static RankData()
	{
        // Keys are boxed ints, so lookups must pass an int: a long 5 or a string "5" is not equal
        // to a boxed int 5 and finds nothing. Thresholds rise with level, and from level 2 up they
        // equal 12 × level² (level 2 → 48, level 10 → 1200, level 97 → 112908). Level 1 starts at
        // 0, so every non-negative score is at or above the first threshold.
        // RankInfo.GetLevelByJungong binary-searches these values and relies on this ascending
        // order.
        data = new Dictionary<object, object> {
            { 1, new Dictionary<object, object>{ { "name", "见习士兵" }, { "jungong", 0 } } }, 
            { 2, new Dictionary<object, object>{ { "name", "新兵" }, { "jungong", 48 } } }, 
            { 3, new Dictionary<object, object>{ { "name", "列兵1级" }, { "jungong", 108 } } }, 
            { 4, new Dictionary<object, object>{ { "name", "列兵2级" }, { "jungong", 192 } } }, 
            { 5, new Dictionary<object, object>{ { "name", "列兵3级" }, { "jungong", 300 } } }, 
            { 6, new Dictionary<object, object>{ { "name", "三等兵1级" }, { "jungong", 432 } } }, 
            { 7, new Dictionary<object, object>{ { "name", "三等兵2级" }, { "jungong", 588 } } }, 
            { 8, new Dictionary<object, object>{ { "name", "三等兵3级" }, { "jungong", 768 } } }, 
            { 9, new Dictionary<object, object>{ { "name", "二等兵1级" }, { "jungong", 972 } } }, 
            { 10, new Dictionary<object, object>{ { "name", "二等兵2级" }, { "jungong", 1200 } } }, 
            { 11, new Dictionary<object, object>{ { "name", "二等兵3级" }, { "jungong", 1452 } } }, 
            { 12, new Dictionary<object, object>{ { "name", "一等兵1级" }, { "jungong", 1728 } } }, 
            { 13, new Dictionary<object, object>{ { "name", "一等兵2级" }, { "jungong", 2028 } } }, 
            { 14, new Dictionary<object, object>{ { "name", "一等兵3级" }, { "jungong", 2352 } } }, 
            { 15, new Dictionary<object, object>{ { "name", "上等兵1级" }, { "jungong", 2700 } } }, 
            { 16, new Dictionary<object, object>{ { "name", "上等兵2级" }, { "jungong", 3072 } } }, 
            { 17, new Dictionary<object, object>{ { "name", "上等兵3级" }, { "jungong", 3468 } } }, 
            { 18, new Dictionary<object, object>{ { "name", "下士1级" }, { "jungong", 3888 } } }, 
            { 19, new Dictionary<object, object>{ { "name", "下士2级" }, { "jungong", 4332 } } }, 
            { 20, new Dictionary<object, object>{ { "name", "下士3级" }, { "jungong", 4800 } } }, 
            { 21, new Dictionary<object, object>{ { "name", "中士1级" }, { "jungong", 5292 } } }, 
            { 22, new Dictionary<object, object>{ { "name", "中士2级" }, { "jungong", 5808 } } }, 
            { 23, new Dictionary<object, object>{ { "name", "中士3级" }, { "jungong", 6348 } } }, 
            { 24, new Dictionary<object, object>{ { "name", "上士1级" }, { "jungong", 6912 } } }, 
            { 25, new Dictionary<object, object>{ { "name", "上士2级" }, { "jungong", 7500 } } }, 
            { 26, new Dictionary<object, object>{ { "name", "上士3级" }, { "jungong", 8112 } } }, 
            { 27, new Dictionary<object, object>{ { "name", "军士长" }, { "jungong", 8748 } } }, 
            { 28, new Dictionary<object, object>{ { "name", "士官长" }, { "jungong", 9408 } } }, 
            { 29, new Dictionary<object, object>{ { "name", "少尉1级" }, { "jungong", 10092 } } }, 
            { 30, new Dictionary<object, object>{ { "name", "少尉2级" }, { "jungong", 10800 } } }, 
            { 31, new Dictionary<object, object>{ { "name", "少尉3级" }, { "jungong", 11532 } } }, 
            { 32, new Dictionary<object, object>{ { "name", "中尉1级" }, { "jungong", 12288 } } }, 
            { 33, new Dictionary<object, object>{ { "name", "中尉2级" }, { "jungong", 13068 } } }, 
            { 34, new Dictionary<object, object>{ { "name", "中尉3级" }, { "jungong", 13872 } } }, 
            { 35, new Dictionary<object, object>{ { "name", "上尉1级" }, { "jungong", 14700 } } }, 
            { 36, new Dictionary<object, object>{ { "name", "上尉2级" }, { "jungong", 15552 } } }, 
            { 37, new Dictionary<object, object>{ { "name", "上尉3级" }, { "jungong", 16428 } } }, 
            { 38, new Dictionary<object, object>{ { "name", "少校1级" }, { "jungong", 17328 } } }, 
            { 39, new Dictionary<object, object>{ { "name", "少校2级" }, { "jungong", 18252 } } }, 
            { 40, new Dictionary<object, object>{ { "name", "少校3级" }, { "jungong", 19200 } } }, 
            { 41, new Dictionary<object, object>{ { "name", "少校4级" }, { "jungong", 20172 } } }, 
            { 42, new Dictionary<object, object>{ { "name", "中校1级" }, { "jungong", 21168 } } }, 
            { 43, new Dictionary<object, object>{ { "name", "中校2级" }, { "jungong", 22188 } } }, 
            { 44, new Dictionary<object, object>{ { "name", "中校3级" }, { "jungong", 23232 } } }, 
            { 45, new Dictionary<object, object>{ { "name", "中校4级" }, { "jungong", 24300 } } }, 
            { 46, new Dictionary<object, object>{ { "name", "上校1级" }, { "jungong", 25392 } } }, 
            { 47, new Dictionary<object, object>{ { "name", "上校2级" }, { "jungong", 26508 } } }, 
            { 48, new Dictionary<object, object>{ { "name", "上校3级" }, { "jungong", 27648 } } }, 
            { 49, new Dictionary<object, object>{ { "name", "上校4级" }, { "jungong", 28812 } } }, 
            { 50, new Dictionary<object, object>{ { "name", "大校1级" }, { "jungong", 30000 } } }, 
            { 51, new Dictionary<object, object>{ { "name", "大校2级" }, { "jungong", 31212 } } }, 
            { 52, new Dictionary<object, object>{ { "name", "大校3级" }, { "jungong", 32448 } } }, 
            { 53, new Dictionary<object, object>{ { "name", "大校4级" }, { "jungong", 33708 } } }, 
            { 54, new Dictionary<object, object>{ { "name", "准将1级" }, { "jungong", 34992 } } }, 
            { 55, new Dictionary<object, object>{ { "name", "准将2级" }, { "jungong", 36300 } } }, 
            { 56, new Dictionary<object, object>{ { "name", "准将3级" }, { "jungong", 37632 } } }, 
            { 57, new Dictionary<object, object>{ { "name", "准将4级" }, { "jungong", 38988 } } }, 
            { 58, new Dictionary<object, object>{ { "name", "少将1级" }, { "jungong", 40368 } } }, 
            { 59, new Dictionary<object, object>{ { "name", "少将2级" }, { "jungong", 41772 } } }, 
            { 60, new Dictionary<object, object>{ { "name", "少将3级" }, { "jungong", 43200 } } }, 
            { 61, new Dictionary<object, object>{ { "name", "少将4级" }, { "jungong", 44652 } } }, 
            { 62, new Dictionary<object, object>{ { "name", "中将1级" }, { "jungong", 46128 } } }, 
            { 63, new Dictionary<object, object>{ { "name", "中将2级" }, { "jungong", 47628 } } }, 
            { 64, new Dictionary<object, object>{ { "name", "中将3级" }, { "jungong", 49152 } } }, 
            { 65, new Dictionary<object, object>{ { "name", "中将4级" }, { "jungong", 50700 } } }, 
            { 66, new Dictionary<object, object>{ { "name", "一星上将1级" }, { "jungong", 52272 } } }, 
            { 67, new Dictionary<object, object>{ { "name", "一星上将2级" }, { "jungong", 53868 } } }, 
            { 68, new Dictionary<object, object>{ { "name", "一星上将3级" }, { "jungong", 55488 } } }, 
            { 69, new Dictionary<object, object>{ { "name", "一星上将4级" }, { "jungong", 57132 } } }, 
            { 70, new Dictionary<object, object>{ { "name", "二星上将1级" }, { "jungong", 58800 } } }, 
            { 71, new Dictionary<object, object>{ { "name", "二星上将2级" }, { "jungong", 60492 } } }, 
            { 72, new Dictionary<object, object>{ { "name", "二星上将3级" }, { "jungong", 62208 } } }, 
            { 73, new Dictionary<object, object>{ { "name", "二星上将4级" }, { "jungong", 63948 } } }, 
            { 74, new Dictionary<object, object>{ { "name", "三星上将1级" }, { "jungong", 65712 } } }, 
            { 75, new Dictionary<object, object>{ { "name", "三星上将2级" }, { "jungong", 67500 } } }, 
            { 76, new Dictionary<object, object>{ { "name", "三星上将3级" }, { "jungong", 69312 } } }, 
            { 77, new Dictionary<object, object>{ { "name", "三星上将4级" }, { "jungong", 71148 } } }, 
            { 78, new Dictionary<object, object>{ { "name", "四星上将1级" }, { "jungong", 73008 } } }, 
            { 79, new Dictionary<object, object>{ { "name", "四星上将2级" }, { "jungong", 74892 } } }, 
            { 80, new Dictionary<object, object>{ { "name", "四星上将3级" }, { "jungong", 76800 } } }, 
            { 81, new Dictionary<object, object>{ { "name", "四星上将4级" }, { "jungong", 78732 } } }, 
            { 82, new Dictionary<object, object>{ { "name", "五星上将1级" }, { "jungong", 80688 } } }, 
            { 83, new Dictionary<object, object>{ { "name", "五星上将2级" }, { "jungong", 82668 } } }, 
            { 84, new Dictionary<object, object>{ { "name", "五星上将3级" }, { "jungong", 84672 } } }, 
            { 85, new Dictionary<object, object>{ { "name", "五星上将4级" }, { "jungong", 86700 } } }, 
            { 86, new Dictionary<object, object>{ { "name", "元帅1级" }, { "jungong", 88752 } } }, 
            { 87, new Dictionary<object, object>{ { "name", "元帅2级" }, { "jungong", 90828 } } }, 
            { 88, new Dictionary<object, object>{ { "name", "元帅3级" }, { "jungong", 92928 } } }, 
            { 89, new Dictionary<object, object>{ { "name", "元帅4级" }, { "jungong", 95052 } } }, 
            { 90, new Dictionary<object, object>{ { "name", "大元帅1级" }, { "jungong", 97200 } } }, 
            { 91, new Dictionary<object, object>{ { "name", "大元帅2级" }, { "jungong", 99372 } } }, 
            { 92, new Dictionary<object, object>{ { "name", "大元帅3级" }, { "jungong", 101568 } } }, 
            { 93, new Dictionary<object, object>{ { "name", "大元帅4级" }, { "jungong", 103788 } } }, 
            { 94, new Dictionary<object, object>{ { "name", "联邦大元帅1级" }, { "jungong", 106032 } } }, 
            { 95, new Dictionary<object, object>{ { "name", "联邦大元帅2级" }, { "jungong", 108300 } } }, 
            { 96, new Dictionary<object, object>{ { "name", "联邦大元帅3级" }, { "jungong", 110592 } } }, 
            { 97, new Dictionary<object, object>{ { "name", "联邦大元帅4级" }, { "jungong", 112908 } } }, 
        }; 
	}
	
	/// <summary>
	/// Returns the live table, not a copy. Any Add, Remove or row change made by a caller is seen
	/// by every other reader, including RankInfo.data, which holds this same reference.
	/// </summary>
	public static Dictionary<object, object> GetData()
	{
		return data;
	}
	
	/// <summary>
	/// Reads one field of one row. For example, GetValueByKey(10, "jungong") returns a boxed 1200,
	/// and GetValueByKey(3, "name") returns that row's name string.
	/// </summary>
	public static object GetValueByKey(object id,object key)
	{
		// Every failure maps to null: an unknown id or key gives KeyNotFoundException, a null id
		// or key gives ArgumentNullException, and a row of another type gives
		// InvalidCastException.
		try {
			// The cast is needed because the outer table stores each row as object.
			Dictionary<object, object> _value = (Dictionary<object, object>)data[id];
			return _value[key];
		} catch (System.Exception) {
			// No row in the built table stores null, so a null result means the lookup failed
			// rather than finding a stored null.
			return null;
		}

	}
}
