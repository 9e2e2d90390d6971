/*
 * Holds a fixed, in-memory catalogue of six purchasable goods keyed by the strings "a001" to
 * "a006". Each entry is an inner dictionary of gold, gift, price, icon size, icon name and
 * description, with numbers stored as boxed ints and text as strings. Callers either take the
 * whole table from GetData or read one field of one entry with GetValueByKey, which turns every
 * failed lookup into null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every member is static, so no instance of this asset is needed to read the table.
/// </summary>
public class IOSGoodsData : ScriptableObject
{
	// ID map: orderId => {my->data info}
	private static Dictionary<object, object> data = new Dictionary<object, object>
	{
		{
			"a006",
			new Dictionary<object, object>
			{
				{"gold",99800},
				{"gift",4990},
				{"icon_width",140},
				{"price",9980},
				{"good_icon","junfei6"},
				{"icon_height",140},
				{"desc","充值9980军费"}
			}
		},
		{
			"a005",
			new Dictionary<object, object>
			{
				{"gold",48000},
				{"gift",1464},
				{"icon_width",120},
				{"price",4880},
				{"good_icon","junfei5"},
				{"icon_height",140},
				{"desc","充值4880军费"}
			}
		},
		{
			"a004",
			new Dictionary<object, object>
			{
				{"gold",19800},
				{"gift",396},
				{"icon_width",120},
				{"price",1980},
				{"good_icon","junfei4"},
				{"icon_height",160},
				{"desc","充值1980军费"}
			}
		},
		{
			"a003",
			new Dictionary<object, object>
			{
				{"gold",9800},
				{"gift",98},
				{"icon_width",120},
				{"price",980},
				{"good_icon","junfei3"},
				{"icon_height",160},
				{"desc","充值980军费"}
			}
		},
		{
			"a002",
			new Dictionary<object, object>
			{
				{"gold",5000},
				{"gift",0},
				{"icon_width",120},
				{"price",500},
				{"good_icon","junfei2"},
				{"icon_height",160},
				{"desc","充值500军费"}
			}
		},
		{
			"a001",
			new Dictionary<object, object>
			{
				{"gold",1200},
				{"gift",0},
				{"icon_width",120},
				{"price",120},
				{"good_icon","junfei1"},
				{"icon_height",160},
				{"desc","充值120军费"}
			}
		}
	};

	
	/// <summary>
	/// GetData this instance.
	/// </summary>
	public static Dictionary<object, object> GetData ()
	{
		// Returns the same dictionary that GetValueByKey reads, so a caller that adds, removes or
		// edits entries changes every later lookup.
		return data;
	}


	
	/// <summary>
	/// According to the  id, key gets corresponding value
	/// <param name="id">Index.</param>
	/// <param name="key">Key.</param>
	/// </summary>
	public static object GetValueByKey (object id, object key)
	{
		try {
			// The id must be a string equal to a catalogue key; an int or other type never
			// matches, and a missing or null id throws here and lands in the catch.
			Dictionary<object, object> mm_data = (Dictionary<object, object>)data [id];
			// Example: ("a003", "gold") yields the boxed int 9800, which must be unboxed with
			// (int), because unboxing it as long throws.
			return mm_data [key];

		} catch (Exception) {
			// An unknown id, an unknown key or a null argument all come back as null, so the
			// result cannot tell these cases apart.
			return null;

		}
	}

	
}
