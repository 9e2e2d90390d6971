/*
 * Holds a fixed table of 50 entries, keyed by the boxed ints 1 to 50. Each entry gives a
 * "Farmer_Target" pair of numbers and a one-element "Farmer_Direction" array. GetData hands out
 * the live dictionary, and GetValueByKey fetches one field of one entry, returning null on any
 * failure. The table is built once by the static initializer and nothing in the class changes it
 * afterwards; callers convert the array elements themselves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from ScriptableObject but keeps its table in a static field, so every instance and the
/// class itself see the same data; the class declares no instance members.
/// </summary>
public class CrystalFarmerTargets : ScriptableObject
{
    /// <summary>
    /// Numbers written without a decimal point, such as 72 in entry 3 or 128 in entry 9, are boxed
    /// ints, while the rest are boxed floats. Elements must therefore be read with a converting
    /// call such as Convert.ToSingle, because an unboxing cast to float throws InvalidCastException
    /// on the int entries. Every Farmer_Target array has two elements and every Farmer_Direction
    /// array has one, with directions ranging from 8.6 in entry 8 to 344.1 in entry 38. Adjacent
    /// entries may repeat a direction, as entries 19 and 20 do with 39.4.
    /// </summary>
    private static Dictionary<object, object> data = new Dictionary<object, object>
    {
        { 
          1,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 55.5f, 75.5f } }, { "Farmer_Direction", new object[] { 55.6f } } }
        },
        { 
          2,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 56.3f, 73.8f } }, { "Farmer_Direction", new object[] { 66.5f } } }
        },
        { 
          3,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 56.7f, 72 } }, { "Farmer_Direction", new object[] { 102.3f } } }
        },
        { 
          4,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 58.2f, 70.8f } }, { "Farmer_Direction", new object[] { 342.3f } } }
        },
        { 
          5,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 59.5f, 71.6f } }, { "Farmer_Direction", new object[] { 39.6f } } }
        },
        { 
          6,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 62, 71.5f } }, { "Farmer_Direction", new object[] { 319.2f } } }
        },
        { 
          7,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 63.6f, 72 } }, { "Farmer_Direction", new object[] { 41.8f } } }
        },
        { 
          8,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 66.4f, 69.4f } }, { "Farmer_Direction", new object[] { 8.6f } } }
        },
        { 
          9,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 69.7f, 69.6f } }, { "Farmer_Direction", new object[] { 128 } } }
        },
        { 
          10,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 70, 67.9f } }, { "Farmer_Direction", new object[] { 22 } } }
        },
        { 
          11,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 69.9f, 64.9f } }, { "Farmer_Direction", new object[] { 55.3f } } }
        },
        { 
          12,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 74.3f, 65.4f } }, { "Farmer_Direction", new object[] { 341.9f } } }
        },
        { 
          13,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 73.6f, 63.8f } }, { "Farmer_Direction", new object[] { 72.2f } } }
        },
        { 
          14,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 75.3f, 63 } }, { "Farmer_Direction", new object[] { 70.2f } } }
        },
        { 
          15,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 75.3f, 65.6f } }, { "Farmer_Direction", new object[] { 63.7f } } }
        },
        { 
          16,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 73.7f, -2.4f } }, { "Farmer_Direction", new object[] { 132.5f } } }
        },
        { 
          17,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 70, -6.6f } }, { "Farmer_Direction", new object[] { 58 } } }
        },
        { 
          18,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 70.4f, -8 } }, { "Farmer_Direction", new object[] { 107.6f } } }
        },
        { 
          19,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 70.7f, -9.3f } }, { "Farmer_Direction", new object[] { 39.4f } } }
        },
        { 
          20,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 71.9f, -10.6f } }, { "Farmer_Direction", new object[] { 39.4f } } }
        },
        { 
          21,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 72.3f, -11.5f } }, { "Farmer_Direction", new object[] { 122.7f } } }
        },
        { 
          22,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 72.6f, -14.5f } }, { "Farmer_Direction", new object[] { 53.2f } } }
        },
        { 
          23,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 69.6f, -21.2f } }, { "Farmer_Direction", new object[] { 132.6f } } }
        },
        { 
          24,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 69, -23.3f } }, { "Farmer_Direction", new object[] { 132.6f } } }
        },
        { 
          25,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 65.8f, -23.5f } }, { "Farmer_Direction", new object[] { 153.9f } } }
        },
        { 
          26,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 61.7f, -22.3f } }, { "Farmer_Direction", new object[] { 153.9f } } }
        },
        { 
          27,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 63.1f, -22.1f } }, { "Farmer_Direction", new object[] { 202.2f } } }
        },
        { 
          28,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { 59.1f, -23.9f } }, { "Farmer_Direction", new object[] { 164.2f } } }
        },
        { 
          29,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -6.3f, -23.1f } }, { "Farmer_Direction", new object[] { 212.2f } } }
        },
        { 
          30,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -8.5f, -21.6f } }, { "Farmer_Direction", new object[] { 237.8f } } }
        },
        { 
          31,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -5.4f, -25.7f } }, { "Farmer_Direction", new object[] { 228.2f } } }
        },
        { 
          32,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -13.7f, -24 } }, { "Farmer_Direction", new object[] { 160.5f } } }
        },
        { 
          33,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -17.4f, -22.5f } }, { "Farmer_Direction", new object[] { 160.5f } } }
        },
        { 
          34,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -15.7f, -22.7f } }, { "Farmer_Direction", new object[] { 216.3f } } }
        },
        { 
          35,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -21.2f, -23.4f } }, { "Farmer_Direction", new object[] { 175.9f } } }
        },
        { 
          36,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -21, -14 } }, { "Farmer_Direction", new object[] { 291.6f } } }
        },
        { 
          37,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -24.4f, -16.6f } }, { "Farmer_Direction", new object[] { 306.8f } } }
        },
        { 
          38,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -26, 66.4f } }, { "Farmer_Direction", new object[] { 344.1f } } }
        },
        { 
          39,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -24.2f, 68.4f } }, { "Farmer_Direction", new object[] { 271.5f } } }
        },
        { 
          40,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -23.8f, 69.6f } }, { "Farmer_Direction", new object[] { 301.2f } } }
        },
        { 
          41,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -20.5f, 69.7f } }, { "Farmer_Direction", new object[] { 312.3f } } }
        },
        { 
          42,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -19.1f, 74.2f } }, { "Farmer_Direction", new object[] { 339.9f } } }
        },
        { 
          43,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -16.3f, 71.3f } }, { "Farmer_Direction", new object[] { 339.9f } } }
        },
        { 
          44,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -12.4f, 70.6f } }, { "Farmer_Direction", new object[] { 339.9f } } }
        },
        { 
          45,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -13.8f, 71 } }, { "Farmer_Direction", new object[] { 37.3f } } }
        },
        { 
          46,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -13.8f, 73.6f } }, { "Farmer_Direction", new object[] { 37.3f } } }
        },
        { 
          47,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -11.7f, 71 } }, { "Farmer_Direction", new object[] { 319.4f } } }
        },
        { 
          48,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -11.1f, 73.3f } }, { "Farmer_Direction", new object[] { 319.4f } } }
        },
        { 
          49,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -6.8f, 75.6f } }, { "Farmer_Direction", new object[] { 319.4f } } }
        },
        { 
          50,
            new Dictionary<object, object> { { "Farmer_Target", new object[] { -8.7f, 75.5f } }, { "Farmer_Direction", new object[] { 32.7f } } }
        }
    };

    /// <summary>
    /// Returns the static table itself rather than a copy, so a caller that adds, removes or edits
    /// entries changes what GetValueByKey returns for the rest of the run.
    /// </summary>
    public static Dictionary<object, object> GetData()
    {
        return data;
    }

    /// <summary>
    /// The id must be a boxed int: "1" as a string, or 1L as a long, is not equal to the int key 1
    /// and finds no entry. For example, GetValueByKey(3, "Farmer_Direction") returns the array
    /// holding 102.3f, while GetValueByKey(51, "Farmer_Direction") returns null.
    /// </summary>
    public static object GetValueByKey(object id, object key)
    {
        try
        {
            // Both lookups use the indexer rather than TryGetValue, so an unknown id or field name
            // throws KeyNotFoundException and control moves to the catch below.
            return ((Dictionary<object, object>) data[id])[key];
        }
        catch (Exception)
        {
            // Null covers every failure: an id outside 1 to 50, a misspelled field name, or a null
            // id or key. The table as built holds no null values, so a null result from it means
            // the lookup failed.
            return null;
        }
    }
}
