/*
 * Holds a fixed table of 122 reward entries, keyed by the boxed ints 1 through 122, and answers
 * lookups into it. Each entry is an inner dictionary with the same seven string keys: "resource",
 * "arenaTimes", "soldierList", "percentResource", "cdTime", "yuanbingTimes" and "tips". Callers
 * either take the whole table through GetData or read one field through GetValueByKey, which turns
 * any failed lookup into null. The table lives in a static field, so every caller reads the same
 * dictionary, and the class's instances carry no state of their own.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from Unity's ScriptableObject but keeps all of its data in a static field, so a created
/// asset or instance adds nothing beyond what the static methods already return. Lookups work
/// through the type alone and need no instance.
/// </summary>
public class LoginRewardData : ScriptableObject {
	private static Dictionary<object, object> data = new Dictionary<object, object>
	{
		{
			1,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[]
					{
						0.1f,
						0,
						0,
						0
					}
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			2,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[]
					{
						0.5f,
						0,
						0,
						0
					}
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			3,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[]
					{
						1,
						0,
						0,
						0
					}
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			4,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[]
					{
						0,
						0.1f,
						0,
						0
					}
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			5,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[]
					{
						0,
						0.5f,
						0,
						0
					}
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			6,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[]
					{
						0,
						1,
						0,
						0
					}
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			7,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					86400
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			8,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					172800
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			9,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					604800
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			10,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						19980,
						0,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			11,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						30,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			12,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						3000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			13,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					1800
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			14,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						9990,
						1500,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			15,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						4000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			16,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						50,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			17,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						26640,
						0,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			18,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					3600
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			19,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						13320,
						2000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			20,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						33300,
						0,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			21,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						80,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			22,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						5000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			23,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					5400
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			24,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						16650,
						2500,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			25,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						6000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			26,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						100,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			27,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						39960,
						0,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			28,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					7200
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			29,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						19980,
						3000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			30,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						46620,
						0,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			31,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						120,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			32,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						7000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			33,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					9000
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			34,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						23310,
						3500,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			35,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						8000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			36,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						150,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			37,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						53280,
						0,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			38,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					10800
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			39,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						26640,
						4000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			40,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						300,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			41,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						30000,
						10000,
						100,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					1200
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			42,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						80000,
						8000,
						200,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			43,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						100000,
						10000,
						300,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			44,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						150000,
						30000,
						500,
						10000
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			45,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						80000,
						8000,
						200,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			46,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						50000,
						5000,
						100,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			47,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						300,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			48,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						13320,
						2000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[]
					{
						new object[]
						{
							"s001",
							1,
							12
						}
					}
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			49,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						19980,
						3000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[]
					{
						new object[]
						{
							"s001",
							1,
							8
						},
						new object[]
						{
							"s003",
							1,
							3
						},
						new object[]
						{
							"s005",
							1,
							1
						}
					}
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			50,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						26640,
						4000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[]
					{
						new object[]
						{
							"s001",
							1,
							8
						},
						new object[]
						{
							"s003",
							1,
							3
						},
						new object[]
						{
							"s005",
							1,
							2
						},
						new object[]
						{
							"s011",
							1,
							1
						}
					}
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			51,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						33300,
						5000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[]
					{
						new object[]
						{
							"s001",
							1,
							8
						},
						new object[]
						{
							"s003",
							1,
							3
						},
						new object[]
						{
							"s005",
							1,
							2
						},
						new object[]
						{
							"s011",
							1,
							3
						},
						new object[]
						{
							"s007",
							1,
							1
						}
					}
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			52,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[]
					{
						new object[]
						{
							"s019",
							1,
							3
						}
					}
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			53,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[]
					{
						0.05f,
						0,
						0,
						0
					}
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			54,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[]
					{
						0,
						0.05f,
						0,
						0
					}
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			55,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						50000,
						0,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			56,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						5000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			57,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						20,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			58,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						40,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			59,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					1800
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			60,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					3600
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			61,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[]
					{
						0.02f,
						0,
						0,
						0
					}
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			62,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[]
					{
						0,
						0.02f,
						0,
						0
					}
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			63,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						100000,
						0,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			64,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						20000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			65,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						30,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			66,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						60,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			67,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					1800
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			68,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					3600
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			69,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[]
					{
						0.03f,
						0,
						0,
						0
					}
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			70,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[]
					{
						0,
						0.03f,
						0,
						0
					}
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			71,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						30000,
						0,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			72,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						3000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			73,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						40,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			74,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						80,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			75,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					1800
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			76,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					3600
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			77,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[]
					{
						0.03f,
						0,
						0,
						0
					}
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			78,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[]
					{
						0,
						0.03f,
						0,
						0
					}
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			79,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						10000,
						0,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			80,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						1000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			81,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						100,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			82,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						200,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			83,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					1800
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			84,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					3600
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			85,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[]
					{
						0.02f,
						0,
						0,
						0
					}
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			86,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[]
					{
						0,
						0.02f,
						0,
						0
					}
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			87,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						20000,
						0,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			88,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						2000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			89,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						20,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			90,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						40,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			91,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					7200
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			92,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					14400
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			93,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[]
					{
						0.03f,
						0,
						0,
						0
					}
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			94,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[]
					{
						0,
						0.03f,
						0,
						0
					}
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			95,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						30000,
						0,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			96,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						3000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			97,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						40,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			98,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						80,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			99,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					1800
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			100,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					3600
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			101,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[]
					{
						0.02f,
						0,
						0,
						0
					}
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			102,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[]
					{
						0,
						0.02f,
						0,
						0
					}
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			103,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						20000,
						0,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			104,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						2000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			105,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						100,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			106,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						0,
						0,
						200,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			107,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					1800
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			108,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					3600
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			109,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						60000,
						20000,
						200,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			110,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						100000,
						30000,
						300,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			111,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						150000,
						40000,
						500,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			112,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						100000,
						30000,
						200,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			113,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						250000,
						60000,
						500,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			114,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						100000,
						100000,
						200,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			115,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						100000,
						100000,
						200,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			116,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						100000,
						0,
						200,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			117,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[0]
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[0]
				},
				{
					"percentResource",
					new object[]
					{
						0,
						0.3f,
						0,
						0
					}
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			118,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						50000,
						2500,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[]
					{
						new object[]
						{
							"s005",
							1,
							2
						}
					}
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			119,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						100000,
						10000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[]
					{
						new object[]
						{
							"s011",
							1,
							2
						}
					}
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			120,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						300000,
						25000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[]
					{
						new object[]
						{
							"s016",
							1,
							2
						}
					}
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			121,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						700000,
						55000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[]
					{
						new object[]
						{
							"s007",
							1,
							1
						}
					}
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		},
		{
			122,
			new Dictionary<object, object>
			{
				{
					"resource",
					new object[]
					{
						1000000,
						80000,
						0,
						0
					}
				},
				{
					"arenaTimes",
					0
				},
				{
					"soldierList",
					new object[]
					{
						new object[]
						{
							"s019",
							1,
							1
						}
					}
				},
				{
					"percentResource",
					new object[0]
				},
				{
					"cdTime",
					0
				},
				{
					"yuanbingTimes",
					0
				},
				{
					"tips",
					string.Empty
				}
			}
		}
	};

	/// <summary>
	/// Sets up nothing, because the table is static and already built by the time any instance
	/// exists. Unity code normally gets a ScriptableObject through ScriptableObject.CreateInstance
	/// rather than with new, and neither path touches the data.
	/// </summary>
	public LoginRewardData()
	{
	}

	/// <summary>
	/// Hands back the full two-level table for callers that need to walk every id, for example to
	/// list all entries or to find ids whose inner dictionary meets some condition. Each value in
	/// the outer dictionary can be cast to Dictionary&lt;object, object&gt; and then read with the
	/// seven keys described on the field.
	/// </summary>
	public static Dictionary<object, object> GetData()
	{
		// Returns the shared static instance itself, not a copy. Any Add, Remove or value change a
		// caller makes through this reference is seen by GetValueByKey and by every other reader
		// for the rest of the program's run.
		return data;
	}

	/// <summary>
	/// Reads one field of one entry in two steps: it looks up id in the outer table, then looks up
	/// key in that entry's inner dictionary. As a worked case, (10, "resource") returns the object
	/// array {19980, 0, 0, 0}, and (7, "cdTime") returns a boxed int 86400. On the failure side,
	/// (123, "resource") returns null because no entry 123 exists, and (1, "missing") returns null
	/// because entry 1 has no such key. The call (10L, "resource") also returns null, because a
	/// boxed long does not match the boxed int key. The result is object, so callers must cast or
	/// convert it to the type the field holds.
	/// </summary>
	public static object GetValueByKey(object id, object key)
	{
		// Uses exceptions as the "not found" signal rather than TryGetValue, so a missing id, a
		// missing key, a null id or null key, and a wrong value type all end in the same catch.
		// Because no stored value is null, a null result always means the lookup failed and never
		// means the field itself is empty.
		try
		{
			// The outer indexer throws KeyNotFoundException when id is absent and
			// ArgumentNullException when id is null. The cast succeeds for every id present,
			// because each value in the table is a Dictionary<object, object>.
			Dictionary<object, object> dictionary = (Dictionary<object, object>)data[id];
			// Returns the stored boxed value or array as it is. For array fields such as
			// "resource" or "soldierList", this is the same array object held in the table, so
			// writing to its elements changes it for later readers.
			return dictionary[key];
		}
		catch (Exception)
		{
			// Catches every Exception type, so callers never see a KeyNotFoundException,
			// ArgumentNullException or InvalidCastException from this method; each of them comes
			// back as null. Callers therefore need to check for null before casting or converting
			// the result.
			return null;
		}
	}
}
