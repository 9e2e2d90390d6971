/*
 * Stores a fixed table of 31 daily sign-in entries keyed by the ints 1 to 31. Each entry repeats
 * its own key under "signCnt", gives a one-element object[] under "rewardIdList", and carries a
 * "vipRewardIdList" dictionary from int keys within 1 to 10 to one-element object[] arrays.
 * GetData exposes the whole table, and GetValueByKey fetches one field of one entry; any lookup
 * inside vipRewardIdList is the caller's job. Throughout the table the reward id equals the entry
 * key plus 9, so entry 1 gives 10 and entry 31 gives 40.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All data and members are static; nothing is stored per instance.
/// </summary>
public class LoginDailySignEvent : ScriptableObject
{
	// ID map: signCnt => {my->data info}
	private static Dictionary<object, object> data = new Dictionary<object, object>
	{
		{
			1,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
						{1,new object[] {10}},
						{2,new object[] {10}},
						{3,new object[] {10}},
						{4,new object[] {10}},
						{5,new object[] {10}},
						{6,new object[] {10}},
						{7,new object[] {10}},
						{8,new object[] {10}},
						{9,new object[] {10}},
						{10,new object[] {10}}
					}
				},
				{"signCnt",1},
				{"rewardIdList",new object[] {10}}
			}
		},
		{
			2,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>{
					}
				},
				{"signCnt",2},
				{"rewardIdList",new object[] {11}}
			}
		},
		{
			3,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
						{1,new object[] {12}},
						{2,new object[] {12}},
						{3,new object[] {12}},
						{4,new object[] {12}},
						{5,new object[] {12}},
						{6,new object[] {12}},
						{7,new object[] {12}},
						{8,new object[] {12}},
						{9,new object[] {12}},
						{10,new object[] {12}}
					}
				},
				{"signCnt",3},
				{"rewardIdList",new object[] {12}}
			}
		},
		{
			4,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
					}
				},
				{"signCnt",4},
				{"rewardIdList",new object[] {13}}
			}
		},
		{
			5,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
						{2,new object[] {14}},
						{3,new object[] {14}},
						{4,new object[] {14}},
						{5,new object[] {14}},
						{6,new object[] {14}},
						{7,new object[] {14}},
						{8,new object[] {14}},
						{9,new object[] {14}},
						{10,new object[] {14}}
					}
				},
				{"signCnt",5},
				{"rewardIdList",new object[] {14}}
			}
		},
		{
			6,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
						{2,new object[] {15}},
						{3,new object[] {15}},
						{4,new object[] {15}},
						{5,new object[] {15}},
						{6,new object[] {15}},
						{7,new object[] {15}},
						{8,new object[] {15}},
						{9,new object[] {15}},
						{10,new object[] {15}}
					}
				},
				{"signCnt",6},
				{"rewardIdList",new object[] {15}}
			}
		},
		{
			7,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
					}
				},
				{"signCnt",7},
				{"rewardIdList",new object[] {16}}
			}
		},
		{
			8,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList", 
					new Dictionary<object, object>
					{
						{3,new object[] {17}},
						{4,new object[] {17}},
						{5,new object[] {17}},
						{6,new object[] {17}},
						{7,new object[] {17}},
						{8,new object[] {17}},
						{9,new object[] {17}},
						{10,new object[] {17}}
					}
				},
				{"signCnt",8},
				{"rewardIdList",new object[] {17}}
			}
		},
		{
			9,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
					}
				},
				{"signCnt",9},
				{"rewardIdList",new object[] {18}}
			}
		},
		{
			10,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
						{3,new object[] {19}},
						{4,new object[] {19}},
						{5,new object[] {19}},
						{6,new object[] {19}},
						{7,new object[] {19}},
						{8,new object[] {19}},
						{9,new object[] {19}},
						{10,new object[] {19}}
					}
				},
				{"signCnt",10},
				{"rewardIdList",new object[] {19}}
			}
		},
		{
			11,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
						{4,new object[] {20}},
						{5,new object[] {20}},
						{6,new object[] {20}},
						{7,new object[] {20}},
						{8,new object[] {20}},
						{9,new object[] {20}},
						{10,new object[] {20}}
					}
				},
				{"signCnt",11},
				{"rewardIdList",new object[] {20}}
			}
		},
		{
			12,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
					}
				},
				{"signCnt",12},
				{"rewardIdList",new object[] {21}}
			}
		},
		{
			13,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
						{4,new object[] {22}},
						{5,new object[] {22}},
						{6,new object[] {22}},
						{7,new object[] {22}},
						{8,new object[] {22}},
						{9,new object[] {22}},
						{10,new object[] {22}}
					}
				},
				{"signCnt",13},
				{"rewardIdList",new object[] {22}}
			}
		},
		{
			14,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
					}
				},
				{"signCnt",14},
				{"rewardIdList",new object[] {23}}
			}
		},
		{
			15,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
						{5,new object[] {24}},
						{6,new object[] {24}},
						{7,new object[] {24}},
						{8,new object[] {24}},
						{9,new object[] {24}},
						{10,new object[] {24}}
					}
				},
				{"signCnt",15},
				{"rewardIdList",new object[] {24}}
			}
		},
		{
			16,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
						{8,new object[] {25}},
						{9,new object[] {25}},
						{10,new object[] {25}},
						{6,new object[] {25}},
						{7,new object[] {25}}
					}
				},
				{"signCnt",16},
				{"rewardIdList",new object[] {25}}
			}
		},
		{
			17,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList", 
					new Dictionary<object, object>()
				},
				{"signCnt",17},
				{"rewardIdList",new object[] {26}}
			}
		},
		{
			18,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
						{8,new object[] {27}},
						{9,new object[] {27}},
						{10,new object[] {27}},
						{7,new object[] {27}}
					}
				},
				{"signCnt",18},
				{"rewardIdList",new object[] {27}}
			}
		},
		{
			19,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
					}
				},
				{"signCnt",19},
				{"rewardIdList",new object[] {28}}
			}
		},
		{
			20,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
						{8,new object[] {29}},
						{9,new object[] {29}},
						{10,new object[] {29}}
					}
				},
				{"signCnt",20},
				{"rewardIdList",new object[] {29}}
			}
		},
		{
			21,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
						{9,new object[] {30}},
						{10,new object[] {30}}
					}
				},
				{"signCnt",21},
				{"rewardIdList",new object[] {30}}
			}
		},
		{
			22,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>()
				},
				{"signCnt",22},
				{"rewardIdList",new object[] {31}}
			}
		},
		{
			23,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
						{10,new object[] {32}}
					}
				},
				{"signCnt",23},
				{"rewardIdList",new object[] {32}}
			}
		},
		{
			24,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>()
				},
				{"signCnt",24},
				{"rewardIdList",new object[] {33}}
			}
		},
		{
			25,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
						{10,new object[] {34}}
					}
				},
				{"signCnt",25},
				{"rewardIdList",new object[] {34}}
			}
		},
		{
			26,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
						{10,new object[] {35}}
					}
				},
				{"signCnt",26},
				{"rewardIdList",new object[] {35}}
			}
		},
		{
			27,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>()
				},
				{"signCnt",27},
				{"rewardIdList",new object[] {36}}
			}
		},
		{
			28,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
						{10,new object[] {37}}
					}
				},
				{"signCnt",28},
				{"rewardIdList",new object[] {37}}
			}
		},
		{
			29,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>()
				},
				{"signCnt",29},
				{"rewardIdList",new object[] {38}}
			}
		},
		{
			30,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
						{10,new object[] {39}}
					}
				},
				{"signCnt",30},
				{"rewardIdList",new object[] {39}}
			}
		},
		{
			31,
			new Dictionary<object, object>
			{
				{
					"vipRewardIdList",
					new Dictionary<object, object>
					{
						{10,new object[] {40}}
					}
				},
				{"signCnt",31},
				{"rewardIdList",new object[] {40}}
			}
		}
	};

	
	/// <summary>
	/// GetData this instance.
	/// </summary>
	public static Dictionary<object, object> GetData ()
	{
		// Returns the shared table itself, so a caller that mutates an inner dictionary or array
		// alters every later read through either method.
		return data;
	}


	/// <summary>
	/// According to the  id, key gets corresponding value
	/// <param name="id">Index.</param>
	/// <param name="key">Key.</param>
	/// </summary>
	public static object GetValueByKey (object id, object key)
	{
		// Both lookups below use the dictionary indexer, which throws on a missing key, so the try
		// block is what turns a miss into a null result.
		try {
			// Only boxed int ids from 1 to 31 match; an id of 0 or 32, a long, or a string throws
			// and is turned into null by the catch.
			Dictionary<object, object> mm_data = (Dictionary<object, object>)data [id];
			// Example: (5, "vipRewardIdList") returns a dictionary with keys 2 to 10, each mapped
			// to {14}, the same id as entry 5's rewardIdList. Every non-empty vip map repeats its
			// entry's reward id, and its keys form a run ending at 10 whose lowest key climbs
			// through the month: 1 on entries 1 and 3, 2 on entries 5 and 6, up to 10 alone on
			// entries 23, 25, 26, 28, 30 and 31. Entries 2, 4, 7, 9, 12, 14, 17, 19, 22, 24, 27
			// and 29 hold an empty map, and entry 16 lists its keys out of order.
			return mm_data [key];

		} catch (Exception) {
			// Null comes back for a missing entry, a missing field or a null argument. A caller
			// reading "signCnt" must check for null before unboxing, because unboxing null to int
			// throws NullReferenceException. A caller indexing a returned vip map with an absent
			// key, such as key 1 in entry 5, gets KeyNotFoundException, so TryGetValue or
			// ContainsKey fits there. Example of a plain read: casting GetValueByKey(3,
			// "rewardIdList") to object[] and unboxing its first element with (int) gives 12.
			return null;

		}
	}

}
