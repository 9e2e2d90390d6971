/*
 * Holds a fixed table that maps each building id to a list of button ids, with the same
 * whole-table and id-then-key lookups as the building data. Every entry has a single "Buttons" key
 * whose value is an object array of two to four button id strings. Lookups read the static
 * dictionary directly. It is filled once by its initializer, and nothing in this class changes it
 * afterwards.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Derives from ScriptableObject but keeps its data in a static field, so no asset instance is
/// needed to read it.
/// </summary>
public class BuildingMenuData : UnityEngine.ScriptableObject
{
	/// <summary>
	/// Keys are strings such as "b1012_05", but the dictionary is typed object, so a lookup matches
	/// only when given an equal string; an int or other boxed value finds nothing. The "_02" ids
	/// list only btn19 and btn20, and every other entry starts with btn01 and includes btn27. Every
	/// "_05" id holds btn01, btn27, btn03, btn04. Every "_09" id holds btn01, btn27, btn13, btn14
	/// in that order, except b1009_09, which puts btn27 last. Array order is kept exactly as
	/// written.
	/// </summary>
	private static Dictionary<object,object> data = new Dictionary<object,object>(){
		{"b1012_05", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn03", "btn04",}},
		}},
		{"b1012_02", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn19", "btn20",}},
		}},
		{"b1012_01", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn18", "btn22",}},
		}},
		{"b1019_09", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn13", "btn14",}},
		}},
		{"b1012_09", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn13", "btn14",}},
		}},
		{"b1007_01", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn18", "btn05",}},
		}},
		{"b1006_05", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn03", "btn04",}},
		}},
		{"b1007_05", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn03", "btn04",}},
		}},
		{"b1006_01", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27",}},
		}},
		{"b1007_09", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn13", "btn14",}},
		}},
		{"b1019_01", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27",}},
		}},
		{"b1019_05", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn03", "btn04",}},
		}},
		{"b1006_09", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn13", "btn14",}},
		}},
		{"b1014_05", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn03", "btn04",}},
		}},
		{"b1008_09", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn13", "btn14",}},
		}},
		{"b1016_09", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn13", "btn14",}},
		}},
		{"b1014_06", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn08",}},
		}},
		{"b1014_01", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn08",}},
		}},
		{"b1017_05", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn03", "btn04",}},
		}},
		{"b1008_01", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn23",}},
		}},
		{"b1016_01", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27",}},
		}},
		{"b1014_09", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn13", "btn14",}},
		}},
		{"b1008_05", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn03", "btn04",}},
		}},
		{"b1016_05", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn03", "btn04",}},
		}},
		{"b1018_09", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn13", "btn14",}},
		}},
		{"b1002_09", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn13", "btn14",}},
		}},
		{"b1004_09", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn13", "btn14",}},
		}},
		{"b1018_01", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27",}},
		}},
		{"b1004_05", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn03", "btn04",}},
		}},
		{"b1002_01", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn06",}},
		}},
		{"b1018_05", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn03", "btn04",}},
		}},
		{"b1004_01", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27",}},
		}},
		{"b1002_05", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn03", "btn04",}},
		}},
		{"b1005_05", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn03", "btn04",}},
		}},
		{"b1005_01", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27",}},
		}},
		{"b1017_01", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27",}},
		}},
		{"b1005_09", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn13", "btn14",}},
		}},
		{"b1010_01", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn26",}},
		}},
		{"b1009_01", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27",}},
		}},
		{"b1011_05", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn03", "btn04",}},
		}},
		{"b1010_05", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn03", "btn04",}},
		}},
		{"b1009_05", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn03", "btn04",}},
		}},
		{"b1011_01", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn24", "btn25",}},
		}},
		{"b1010_09", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn13", "btn14",}},
		}},
		{"b1009_09", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn13", "btn14", "btn27",}},
		}},
		{"b1011_09", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn13", "btn14",}},
		}},
		{"b1003_05", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn03", "btn04",}},
		}},
		{"b1020_03", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn11", "btn28",}},
		}},
		{"b1001_09", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn13", "btn14",}},
		}},
		{"b1003_01", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27",}},
		}},
		{"b1020_07", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn09", "btn10",}},
		}},
		{"b1020_05", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn03", "btn04",}},
		}},
		{"b1001_01", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn06",}},
		}},
		{"b1020_09", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn13", "btn14",}},
		}},
		{"b1003_09", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn13", "btn14",}},
		}},
		{"b1001_05", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn03", "btn04",}},
		}},
		{"b1007_02", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn19", "btn20",}},
		}},
		{"b1013_09", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn13", "btn14",}},
		}},
		{"b1017_09", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn13", "btn14",}},
		}},
		{"b1013_05", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn03", "btn04",}},
		}},
		{"b1013_01", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn01", "btn27", "btn18", "btn21",}},
		}},
		{"b1013_02", new Dictionary<object,object>(){
			{"Buttons", new object[] { "btn19", "btn20",}},
		}},
	};

	/// <summary>
	/// Empty constructor; all state is static, so instances carry nothing.
	/// </summary>
	public BuildingMenuData()
	{
	}

	public static Dictionary<object,object> GetData()
	{
	// Returns the live table itself, not a copy, so any change a caller makes to it or to its
	// nested arrays is seen by every later lookup.
	return data;
	}

	public static object GetValueByKey(object id,object key)
	{
		// The whole body sits inside the try so that both the outer id lookup and the cast of the
		// entry to a dictionary fall into the same catch.
		try {
			// A missing id throws KeyNotFoundException and a null id throws ArgumentNullException,
			// and both are caught below. For example, id "b1006_01" with key "Buttons" returns the
			// array { "btn01", "btn27" }.
			Dictionary<object,object> tempMap = (Dictionary<object,object>)(BuildingMenuData.data[id]);
			// Any key other than "Buttons" is absent from every entry and ends in the same catch.
			return tempMap[key];
		} catch (Exception ex) {
			// Every failure becomes null, so callers can't tell a missing id from a missing key
			// and must null-check before casting the result to object[].
			return null;
		}
	}

}
