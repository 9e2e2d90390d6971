/*
 * Holds a static table of 14 soldier types keyed like "s001", each with a display name, combat
 * stats, model placement, a training audio id, a maximum level and the building type that trains
 * it. The stats (life, speed, attack, defense, assist) are floats from 0.1 to 10, which
 * SoldierBuildInfo divides by 10 to get fractions. The model_pos, model_rot and model_scale
 * triplets mix boxed ints and floats, so readers convert each element instead of casting it.
 * GetData hands out the whole table for scanning by building type, and GetValueByKey reads one
 * cell, returning null on any failure.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every entry has the same twelve keys. bldType splits the soldiers into three groups: b1007 has
/// six and b1012 and b1013 have four each. model_pos always has x 0 and z -200, with only y
/// varying, and model_scale uses one value on all three axes. Fractional triplet values are rounded
/// by the readers' Convert.ToInt32, so s010's y of -88.3 becomes -88.
/// </summary>
public class SoldierBuildData : ScriptableObject
{
	// data format: "key":id,"key":name
	static Dictionary<object, object> data = new Dictionary<object, object>() {
		{ "s018", new Dictionary<object, object> () { 
			{ "life" ,  7f },
			{ "model_rot" ,  new object [] {45, 133.7f, (float)-42.6} },
			{ "name" ,  "护卫舰" },
			{ "speed" ,  8f },
			{ "assist" ,  0.1f },
			{ "model_pos" ,  new object [] {0, -69, -200} },
			{ "attack" ,  7f },
			{ "defense" ,  4f },
			{ "model_scale" ,  new object [] {40, 40, 40} },
			{ "audio" ,  "m076" },
			{ "maxlevel" ,  10 },
			{ "bldType" ,  "b1012" },
		} },
		{ "s019", new Dictionary<object, object> () { 
			{ "life" ,  10f },
			{ "model_rot" ,  new object [] {(float)27.1, (float)130.4, (float)-35.2} },
			{ "name" ,  "战列舰" },
			{ "speed" ,  7f },
			{ "assist" ,  0.1f },
			{ "model_pos" ,  new object [] {0, -68, -200} },
			{ "attack" ,  8f },
			{ "defense" ,  8f },
			{ "model_scale" ,  new object [] {30, 30, 30} },
			{ "audio" ,  "m077" },
			{ "maxlevel" ,  10 },
			{ "bldType" ,  "b1012" },
		} },
		{ "s012", new Dictionary<object, object> () { 
			{ "life" ,  (float)3.5 },
			{ "model_rot" ,  new object [] {32, 165, (float)-6.5} },
			{ "name" ,  "防空机器人" },
			{ "speed" ,  5f },
			{ "assist" ,  0.1f },
			{ "model_pos" ,  new object [] {0, -97, -200} },
			{ "attack" ,  (float)4.5 },
			{ "defense" ,  2f },
			{ "model_scale" ,  new object [] {55, 55, 55} },
			{ "audio" ,  "m072" },
			{ "maxlevel" ,  10 },
			{ "bldType" ,  "b1013" },
		} },
		{ "s010", new Dictionary<object, object> () { 
			{ "life" ,  5f },
			{ "model_rot" ,  new object [] {(float)11.8, 110, -41} },
			{ "name" ,  "秃鹰战车" },
			{ "speed" ,  10f },
			{ "assist" ,  0.1f },
			{ "model_pos" ,  new object [] {0, (float)-88.3, -200} },
			{ "attack" ,  1f },
			{ "defense" ,  4f },
			{ "model_scale" ,  new object [] {50, 50, 50} },
			{ "audio" ,  "m070" },
			{ "maxlevel" ,  10 },
			{ "bldType" ,  "b1013" },
		} },
		{ "s011", new Dictionary<object, object> () { 
			{ "life" ,  4f },
			{ "model_rot" ,  new object [] {(float)27.5, 131, (float)-27.5} },
			{ "name" ,  "围攻坦克" },
			{ "speed" ,  6f },
			{ "assist" ,  0.1f },
			{ "model_pos" ,  new object [] {0, -75, -200} },
			{ "attack" ,  8f },
			{ "defense" ,  4f },
			{ "model_scale" ,  new object [] {40, 40, 40} },
			{ "audio" ,  "m071" },
			{ "maxlevel" ,  10 },
			{ "bldType" ,  "b1013" },
		} },
		{ "s016", new Dictionary<object, object> () { 
			{ "life" ,  4f },
			{ "model_rot" ,  new object [] {(float)27.4, (float)142.5, (float)-23.8} },
			{ "name" ,  "飓风战机" },
			{ "speed" ,  7f },
			{ "assist" ,  0.1f },
			{ "model_pos" ,  new object [] {0, -68, -200} },
			{ "attack" ,  6f },
			{ "defense" ,  2f },
			{ "model_scale" ,  new object [] {40, 40, 40} },
			{ "audio" ,  "m074" },
			{ "maxlevel" ,  10 },
			{ "bldType" ,  "b1012" },
		} },
		{ "s015", new Dictionary<object, object> () { 
			{ "life" ,  6f },
			{ "model_rot" ,  new object [] {35, (float)124.5, (float)-50.5} },
			{ "name" ,  "幽灵战机" },
			{ "speed" ,  10f },
			{ "assist" ,  0.1f },
			{ "model_pos" ,  new object [] {0, (float)-68.4, -200} },
			{ "attack" ,  1f },
			{ "defense" ,  4f },
			{ "model_scale" ,  new object [] {40, 40, 40} },
			{ "audio" ,  "m073" },
			{ "maxlevel" ,  10 },
			{ "bldType" ,  "b1012" },
		} },
		{ "s005", new Dictionary<object, object> () { 
			{ "life" ,  1f },
			{ "model_rot" ,  new object [] {18, 131, -20} },
			{ "name" ,  "狙击手" },
			{ "speed" ,  5f },
			{ "assist" ,  0.1f },
			{ "model_pos" ,  new object [] {0, -105, -200} },
			{ "attack" ,  (float)6.5 },
			{ "defense" ,  1f },
			{ "model_scale" ,  new object [] {70, 70, 70} },
			{ "audio" ,  "m067" },
			{ "maxlevel" ,  10 },
			{ "bldType" ,  "b1007" },
		} },
		{ "s004", new Dictionary<object, object> () { 
			{ "life" ,  3f },
			{ "model_rot" ,  new object [] {-35, 0, 0} },
			{ "name" ,  "自爆机器人" },
			{ "speed" ,  10f },
			{ "assist" ,  0.1f },
			{ "model_pos" ,  new object [] {0, -75, -200} },
			{ "attack" ,  5f },
			{ "defense" ,  4f },
			{ "model_scale" ,  new object [] {60, 60, 60} },
			{ "audio" ,  "m066" },
			{ "maxlevel" ,  10 },
			{ "bldType" ,  "b1007" },
		} },
		{ "s007", new Dictionary<object, object> () { 
			{ "life" ,  10f },
			{ "model_rot" ,  new object [] {(float)21.4, (float)170.8, (float)-7.4} },
			{ "name" ,  "雷神" },
			{ "speed" ,  4f },
			{ "assist" ,  0.1f },
			{ "model_pos" ,  new object [] {0, -111, -200} },
			{ "attack" ,  7f },
			{ "defense" ,  9f },
			{ "model_scale" ,  new object [] {30, 30, 30} },
			{ "audio" ,  "m072" },
			{ "maxlevel" ,  10 },
			{ "bldType" ,  "b1013" },
		} },
		{ "s006", new Dictionary<object, object> () { 
			{ "life" ,  5f },
			{ "model_rot" ,  new object [] {25, 153, -7} },
			{ "name" ,  "机械师" },
			{ "speed" ,  4f },
			{ "assist" ,  0.1f },
			{ "model_pos" ,  new object [] {0, -98, -200} },
			{ "attack" ,  2f },
			{ "defense" ,  4f },
			{ "model_scale" ,  new object [] {50, 50, 50} },
			{ "audio" ,  "m068" },
			{ "maxlevel" ,  10 },
			{ "bldType" ,  "b1007" },
		} },
		{ "s001", new Dictionary<object, object> () { 
			{ "life" ,  1f },
			{ "model_rot" ,  new object [] {10, 133, -10} },
			{ "name" ,  "机枪兵" },
			{ "speed" ,  6f },
			{ "assist" ,  0.1f },
			{ "model_pos" ,  new object [] {0, -98, -200} },
			{ "attack" ,  2f },
			{ "defense" ,  2f },
			{ "model_scale" ,  new object [] {70, 70, 70} },
			{ "audio" ,  "m063" },
			{ "maxlevel" ,  10 },
			{ "bldType" ,  "b1007" },
		} },
		{ "s003", new Dictionary<object, object> () { 
			{ "life" ,  (float)1.2 },
			{ "model_rot" ,  new object [] {11, 130, -9} },
			{ "name" ,  "喷火兵" },
			{ "speed" ,  4f },
			{ "assist" ,  0.1f },
			{ "model_pos" ,  new object [] {0, -108, -200} },
			{ "attack" ,  (float)2.5 },
			{ "defense" ,  2f },
			{ "model_scale" ,  new object [] {60, 60, 60} },
			{ "audio" ,  "m065" },
			{ "maxlevel" ,  10 },
			{ "bldType" ,  "b1007" },
		} },
		{ "s002", new Dictionary<object, object> () { 
			{ "life" ,  (float)1.5 },
			{ "model_rot" ,  new object [] {15, 134, -15} },
			{ "name" ,  "医务兵" },
			{ "speed" ,  5f },
			{ "assist" ,  7f },
			{ "model_pos" ,  new object [] {0, -98, -200} },
			{ "attack" ,  (float)0.1 },
			{ "defense" ,  2f },
			{ "model_scale" ,  new object [] {70, 70, 70} },
			{ "audio" ,  "m064" },
			{ "maxlevel" ,  10 },
			{ "bldType" ,  "b1007" },
		} }
	}
;
	/// <summary>
	/// Returns the shared dictionary itself. GetSoldierIds enumerates it and casts each value to
	/// Dictionary&lt;object, object&gt; and each key to string, so new entries must keep those
	/// types or the enumeration throws.
	/// </summary>
	public static Dictionary<object, object> GetData ()
	{
		return data;
	}

	/// <summary>
	/// Looks up the soldier's row, then the field within it. Any exception, such as
	/// KeyNotFoundException for an unknown id or field, is caught and turned into null.
	/// </summary>
	public static object GetValueByKey (object id, object key)
	{
		try {
			// The cast expects every row to be a Dictionary<object, object>; a row of another type
			// throws InvalidCastException, which the catch also turns into null.
			Dictionary<object, object> item = (Dictionary<object, object>)data [id];
			// Values come back boxed in their stored type: float for stats, int for maxlevel,
			// string for name, audio and bldType, and object[] for the model triplets.
			return item [key];
		} catch (Exception) {
			// Given null, SoldierBuildInfo's Convert-based getters yield 0 and its string getters
			// yield null.
			return null;
		}
	}
}
