/*
 * Keeps a fixed table of seven entries keyed by the ints 1 to 7, each holding one "rewardIdList"
 * that maps a reward id to a two-element object[] pair {low, high}. In every entry the pairs tile
 * the whole numbers 1 to 100 with no gap or overlap, so any number in that span falls inside
 * exactly one pair. GetData exposes the whole table, and GetValueByKey returns one entry's field,
 * leaving the range match to the caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static-only like the other tables; no instance state is used.
/// </summary>
public class LoginDailyLotteryEvent : ScriptableObject
{
	// ID map: signCnt => {my->data info}
	private static Dictionary<object, object> data = new Dictionary<object, object>
	{
		{
			1,
			new Dictionary<object, object>
			{
				{
					"rewardIdList",
					new Dictionary<object, object>
					{
						{53,new object[] {1,17}},
						{54,new object[] {18,34}},
						{55,new object[] {35,46}},
						{56,new object[] {47,58}},
						{57,new object[] {59,67}},
						{58,new object[] {68,72}},
						{59,new object[] {73,86}},
						{60,new object[] {87,100}}
					}
				}
			}
		},
		{
			2,
			new Dictionary<object, object>
			{
				{
					"rewardIdList",
					new Dictionary<object, object>
					{
						{64,new object[] {44,48}},
						{65,new object[] {49,60}},
						{66,new object[] {61,72}},
						{67,new object[] {73,86}},
						{68,new object[] {87,100}},
						{61,new object[] {1,17}},
						{62,new object[] {18,34}},
						{63,new object[] {35,43}}
					}
				}
			}
		},
		{
			3,
			new Dictionary<object, object>
			{
				{
					"rewardIdList",
					new Dictionary<object, object>
					{
						{68,new object[] {87,100}},
						{69,new object[] {1,17}},
						{70,new object[] {18,34}},
						{71,new object[] {35,46}},
						{72,new object[] {47,58}},
						{73,new object[] {59,67}},
						{74,new object[] {68,72}},
						{75,new object[] {73,86}}
					}
				}
			}
		},
		{
			4,
			new Dictionary<object, object>
			{
				{
					"rewardIdList",
					new Dictionary<object, object>
					{
						{80,new object[] {53,64}},
						{81,new object[] {65,69}},
						{82,new object[] {70,72}},
						{83,new object[] {73,86}},
						{84,new object[] {87,100}},
						{77,new object[] {1,20}},
						{78,new object[] {21,40}},
						{79,new object[] {41,52}}
					}
				}
			}
		},
		{
			5,
			new Dictionary<object, object>
			{
				{
					"rewardIdList",
					new Dictionary<object, object>
					{
						{85,new object[] {1,17}},
						{86,new object[] {18,34}},
						{87,new object[] {35,46}},
						{88,new object[] {47,58}},
						{89,new object[] {59,72}},
						{90,new object[] {73,86}},
						{91,new object[] {87,95}},
						{92,new object[] {96,100}}
					}
				}
			}
		},
		{
			6,
			new Dictionary<object, object>
			{
				{
					"rewardIdList",
					new Dictionary<object, object>
					{
						{96,new object[] {47,58}},
						{97,new object[] {59,67}},
						{98,new object[] {68,72}},
						{99,new object[] {73,86}},
						{100,new object[] {87,100}},
						{93,new object[] {1,17}},
						{94,new object[] {18,34}},
						{95,new object[] {35,46}}
					}
				}
			}
		},
		{
			7,
			new Dictionary<object, object>
			{
				{
					"rewardIdList",
					new Dictionary<object, object>
					{
						{101,new object[] {1,20}},
						{102,new object[] {21,40}},
						{103,new object[] {41,52}},
						{104,new object[] {53,64}},
						{105,new object[] {65,69}},
						{106,new object[] {70,72}},
						{107,new object[] {73,86}},
						{108,new object[] {87,100}}
					}
				}
			}
		}
	};

	
	/// <summary>
	/// GetData this instance.
	/// </summary>
	public static Dictionary<object, object> GetData ()
	{
		// Hands out the live table rather than a copy, so edits by a caller persist for all later
		// reads.
		return data;
	}


	/// <summary>
	/// According to the index, key gets corresponding value
	/// <param name="id">Index.</param>
	/// <param name="key">Key.</param>
	/// </summary>
	public static object GetValueByKey (object id, object key)
	{
		try {
			// Ids are boxed ints, so only an int id matches; a long 1 or the string "1" misses,
			// and the resulting throw is caught below.
			Dictionary<object, object> mm_data = (Dictionary<object, object>)data [id];
			// Example: (1, "rewardIdList") returns the inner dictionary, where a number of 50
			// falls in the pair {47,58} and so gives reward id 56. Some entries list their pairs
			// out of id order, and Dictionary enumeration order is not guaranteed, so match by
			// range, not by position. Reward id 68 appears in both entry 2 and entry 3.
			return mm_data [key];

		} catch (Exception) {
			// An unknown entry, an unknown key or a null argument all yield null.
			return null;

		}
	}

}
