/*
 * Keeps a second fixed table keyed by the same ids 1 to 27 as EvpBaseData, where each entry holds
 * a single "strategy" array of one or two groups. GetData returns the static dictionary for
 * EvpStrategyInfo to read. GetValueByKey offers the same null-on-failure two-level lookup as
 * EvpBaseData's. The two tables are separate objects with no link in code; they agree only in
 * their contents, so changing an id's soldiers in one table and not the other leaves them out of
 * step.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Each group is a five-element object[]: a boxed int 0, a float 0.5f, a string such as "s001_06",
/// an int count, and a four-int object[]. Elements 0 and 1 hold those same two values in every
/// group, so only the last three vary between groups.
/// </summary>
public class EvpStrategyData : ScriptableObject {

	/// <summary>
	/// In each id, every group's string is a soldierMap key from EvpBaseData's same id plus an
	/// underscore and the first number of that key's pair, padded to two digits, and the count
	/// equals the pair's second number. For example, id 1 has s001 → {6, 5} there and "s001_06"
	/// with 5 here. Id 3 differs on count: its s011 → {2, 5} appears as two "s011_02" groups of 3
	/// and 2, which add up to 5. Group order need not follow soldierMap order; id 6 lists s015
	/// before s004.
	/// </summary>
	static Dictionary<object, object> data = new Dictionary<object, object>() {
		{
			1,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s001_06",
							5,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						}
					}
				}
			}
		},
		{
			2,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s003_05",
							5,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						}
					}
				}
			}
		},
		{
			3,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s011_02",
							3,
							new object[] {
								-27,
								-16,
								-17,
								66
							}
						},
						new object[] {
							0,
							0.5f,
							"s011_02",
							2,
							new object[] {
								56,
								62,
								56,
								-13
							}
						}
					}
				}
			}
		},
		{
			4,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s001_06",
							5,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						},
						new object[] {
							0,
							0.5f,
							"s003_05",
							5,
							new object[] {
								-18,
								73,
								53,
								73
							}
						}
					}
				}
			}
		},
		{
			5,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s015_03",
							8,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						}
					}
				}
			}
		},
		{
			6,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s015_04",
							5,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						},
						new object[] {
							0,
							0.5f,
							"s004_05",
							5,
							new object[] {
								-18,
								73,
								53,
								73
							}
						}
					}
				}
			}
		},
		{
			7,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s005_03",
							15,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						}
					}
				}
			}
		},
		{
			8,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s011_04",
							15,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						}
					}
				}
			}
		},
		{
			9,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s005_03",
							15,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						},
						new object[] {
							0,
							0.5f,
							"s004_05",
							15,
							new object[] {
								-18,
								73,
								53,
								73
							}
						}
					}
				}
			}
		},
		{
			10,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s012_04",
							15,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						}
					}
				}
			}
		},
		{
			11,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s016_06",
							15,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						}
					}
				}
			}
		},
		{
			12,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s016_06",
							8,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						},
						new object[] {
							0,
							0.5f,
							"s018_05",
							8,
							new object[] {
								-18,
								73,
								53,
								73
							}
						}
					}
				}
			}
		},
		{
			13,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s007_04",
							8,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						}
					}
				}
			}
		},
		{
			14,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s007_05",
							5,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						},
						new object[] {
							0,
							0.5f,
							"s016_06",
							8,
							new object[] {
								-18,
								73,
								53,
								73
							}
						}
					}
				}
			}
		},
		{
			15,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s011_05",
							8,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						},
						new object[] {
							0,
							0.5f,
							"s016_06",
							8,
							new object[] {
								-18,
								73,
								53,
								73
							}
						}
					}
				}
			}
		},
		{
			16,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s007_05",
							5,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						},
						new object[] {
							0,
							0.5f,
							"s015_05",
							8,
							new object[] {
								-18,
								73,
								53,
								73
							}
						}
					}
				}
			}
		},
		{
			17,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s007_05",
							8,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						},
						new object[] {
							0,
							0.5f,
							"s015_05",
							15,
							new object[] {
								-18,
								73,
								53,
								73
							}
						}
					}
				}
			}
		},
		{
			18,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s019_01",
							8,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						}
					}
				}
			}
		},
		{
			19,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s019_02",
							8,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						}
					}
				}
			}
		},
		{
			20,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s019_03",
							8,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						}
					}
				}
			}
		},
		{
			21,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s019_04",
							5,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						},
						new object[] {
							0,
							0.5f,
							"s005_06",
							8,
							new object[] {
								-18,
								73,
								53,
								73
							}
						}
					}
				}
			}
		},
		{
			22,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s019_04",
							5,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						},
						new object[] {
							0,
							0.5f,
							"s011_06",
							8,
							new object[] {
								-18,
								73,
								53,
								73
							}
						}
					}
				}
			}
		},
		{
			23,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s016_08",
							15,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						}
					}
				}
			}
		},
		{
			24,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s019_06",
							6,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						},
						new object[] {
							0,
							0.5f,
							"s016_08",
							15,
							new object[] {
								-18,
								73,
								53,
								73
							}
						}
					}
				}
			}
		},
		{
			25,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s019_07",
							8,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						}
					}
				}
			}
		},
		{
			26,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s007_07",
							8,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						},
						new object[] {
							0,
							0.5f,
							"s015_09",
							8,
							new object[] {
								-18,
								73,
								53,
								73
							}
						}
					}
				}
			}
		},
		{
			27,
			new Dictionary<object, object> {
				{
					"strategy",
					new object[] {
						new object[] {
							0,
							0.5f,
							"s007_07",
							8,
							new object[] {
								62,
								-26,
								-21,
								-26
							}
						},
						new object[] {
							0,
							0.5f,
							"s019_07",
							8,
							new object[] {
								-18,
								73,
								53,
								73
							}
						}
					}
				}
			}
		}
	};
	
	/// <summary>
	/// Returns the live static dictionary, not a copy; EvpStrategyInfo.GetStrategy indexes it
	/// directly, so whatever a caller changes or removes here is what it reads next.
	/// </summary>
	public static Dictionary<object, object> GetData() {
		return data;
	}
	
	// Get specific data
	public static object GetValueByKey (object id, object key) {
		// Any failure in the two lookups below ends in the catch: a null argument, an id outside 1
		// to 27, a key other than "strategy", or an id passed as a boxed long or string.
		try {
			// Every top-level value is a Dictionary<object, object> with exactly one key, so for a
			// present id this cast holds and only the second lookup can miss.
			Dictionary <object,object> sdata = (Dictionary<object,object>) data [id];
			// For key "strategy" this returns the group array typed as object, which the caller
			// has to cast to object[]; GetValueByKey(3, "strategy") yields two groups.
			return sdata [key];
		} catch (System.Exception) {
			// Null is returned for every failure without saying which step failed; no stored value
			// is null, so a non-null result always means a hit.
			return null;
		}

	}
}
