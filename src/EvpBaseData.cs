/*
 * Holds a fixed, in-memory table of 27 numbered entries and hands it out either whole or one field
 * at a time. Each entry is a nested Dictionary<object, object> with a four-number "resourceMap", a
 * "soldierMap" from string keys to two-number arrays, and a "next" id that links the entries into
 * a chain 1 → 2 → … → 27 → 0. GetData exposes the shared static dictionary itself, which
 * EvpBaseInfo reads through typed accessors. GetValueByKey does a guarded two-level lookup that
 * turns any failure into null.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Only static members are declared, so callers use the class name and never need an instance of
/// this ScriptableObject.
/// </summary>
public class EvpBaseData : ScriptableObject {    
	/// <summary>
	/// Keys are boxed ints 1 to 27 with no gaps, so a lookup must pass an int; a boxed long or a
	/// string such as "1" is a different key and finds nothing. In "resourceMap", index 2 is 0 in
	/// every entry, and index 3 stays 0 through id 6, then grows from 250 at id 7 to 1750 at id 27.
	/// Indices 0 and 1 rise at every step, for example from 1340 and 1000 at id 1 to 6660 and 2500
	/// at id 27. The "next" of id 27 is 0, a key the table lacks.
	/// </summary>
	static Dictionary<object, object> data = new Dictionary<object, object> () {
		{
			1, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 1340, 1000, 0, 0}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s001" , new object[]{6, 5}},

				}},
				{"next", 2},

			}

		},
		{
			2, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 1540, 1060, 0, 0}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s003" , new object[]{5, 5}},

				}},
				{"next", 3},

			}

		},
		{
			3, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 1750, 1120, 0, 0}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s011" , new object[]{2, 5}},

				}},
				{"next", 4},

			}

		},
		{
			4, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 1950, 1180, 0, 0}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s001" , new object[]{6, 5}},
						{ "s003" , new object[]{5, 5}},

				}},
				{"next", 5},

			}

		},
		{
			5, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 2160, 1240, 0, 0}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s015" , new object[]{3, 8}},

				}},
				{"next", 6},

			}

		},
		{
			6, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 2360, 1290, 0, 0}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s004" , new object[]{5, 5}},
						{ "s015" , new object[]{4, 5}},

				}},
				{"next", 7},

			}

		},
		{
			7, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 2570, 1350, 0, 250}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s005" , new object[]{3, 15}},

				}},
				{"next", 8},

			}

		},
		{
			8, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 2770, 1410, 0, 330}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s011" , new object[]{4, 15}},

				}},
				{"next", 9},

			}

		},
		{
			9, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 2980, 1470, 0, 400}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s005" , new object[]{3, 15}},
						{ "s004" , new object[]{5, 15}},

				}},
				{"next", 10},

			}

		},
		{
			10, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 3180, 1520, 0, 480}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s012" , new object[]{4, 15}},

				}},
				{"next", 11},

			}

		},
		{
			11, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 3390, 1580, 0, 550}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s016" , new object[]{6, 15}},

				}},
				{"next", 12},

			}

		},
		{
			12, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 3590, 1640, 0, 630}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s018" , new object[]{5, 8}},
						{ "s016" , new object[]{6, 8}},

				}},
				{"next", 13},

			}

		},
		{
			13, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 3800, 1700, 0, 700}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s007" , new object[]{4, 8}},

				}},
				{"next", 14},

			}

		},
		{
			14, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 4000, 1750, 0, 780}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s007" , new object[]{5, 5}},
						{ "s016" , new object[]{6, 8}},

				}},
				{"next", 15},

			}

		},
		{
			15, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 4210, 1810, 0, 850}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s011" , new object[]{5, 8}},
						{ "s016" , new object[]{6, 8}},

				}},
				{"next", 16},

			}

		},
		{
			16, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 4410, 1870, 0, 930}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s007" , new object[]{5, 5}},
						{ "s015" , new object[]{5, 8}},

				}},
				{"next", 17},

			}

		},
		{
			17, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 4620, 1930, 0, 1000}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s007" , new object[]{5, 8}},
						{ "s015" , new object[]{5, 15}},

				}},
				{"next", 18},

			}

		},
		{
			18, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 4820, 1990, 0, 1080}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s019" , new object[]{1, 8}},

				}},
				{"next", 19},

			}

		},
		{
			19, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 5030, 2040, 0, 1150}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s019" , new object[]{2, 8}},

				}},
				{"next", 20},

			}

		},
		{
			20, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 5230, 2100, 0, 1230}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s019" , new object[]{3, 8}},

				}},
				{"next", 21},

			}

		},
		{
			21, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 5440, 2160, 0, 1300}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s005" , new object[]{6, 8}},
						{ "s019" , new object[]{4, 5}},

				}},
				{"next", 22},

			}

		},
		{
			22, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 5640, 2220, 0, 1380}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s019" , new object[]{4, 5}},
						{ "s011" , new object[]{6, 8}},

				}},
				{"next", 23},

			}

		},
		{
			23, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 5850, 2270, 0, 1450}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s016" , new object[]{8, 15}},

				}},
				{"next", 24},

			}

		},
		{
			24, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 6050, 2330, 0, 1530}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s019" , new object[]{6, 6}},
						{ "s016" , new object[]{8, 15}},

				}},
				{"next", 25},

			}

		},
		{
			25, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 6260, 2390, 0, 1600}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s019" , new object[]{7, 8}},

				}},
				{"next", 26},

			}

		},
		{
			26, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 6460, 2450, 0, 1680}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s007" , new object[]{7, 8}},
						{ "s015" , new object[]{9, 8}},

				}},
				{"next", 27},

			}

		},
		{
			27, new Dictionary<object, object> {

				{"resourceMap", new object[]{ 6660, 2500, 0, 1750}},
				{"soldierMap", new Dictionary<object, object> {

						{ "s007" , new object[]{7, 8}},
						{ "s019" , new object[]{7, 8}},

				}},
				{"next", 0},

			}

		},

	};

	/// <summary>
	/// Returns the static dictionary itself rather than a copy, so any change a caller makes to it
	/// or to a nested entry is seen by every later reader, including GetValueByKey and EvpBaseInfo.
	/// </summary>
	public static Dictionary<object, object> GetData() {
		return data;
	}

	// Get specific data
	public static object GetValueByKey (object id, object key) {
		// Every failure along the lookup path lands in the catch below: a null id or key, an id
		// that is not present (for example 0, the "next" of id 27), or a key the entry lacks.
		try {
			// The cast assumes each top-level value is a Dictionary<object, object>, which holds
			// for all 27 entries; GetValueByKey(1, "next") reaches entry 1 here and then returns
			// the boxed int 2.
			Dictionary <object,object> sdata = (Dictionary<object,object>) data [id];
			// The stored object is returned as is, so a caller must cast it, e.g. to object[] for
			// "resourceMap" or to Dictionary<object, object> for "soldierMap".
			return sdata [key];
		} catch (System.Exception) {
			// No stored value is null, so null means only that the lookup failed, though the
			// exception type and reason are discarded.
			return null;
		}
	}
}
