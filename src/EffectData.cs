/*
 * Holds a fixed, in-memory table of visual effects keyed by id strings such as "e001", where each
 * row gives a prefab path and a PlayTime float. The static constructor fills the table once,
 * before any static member is first used, so callers need no setup call. Lookups go through
 * GetValueByKey, which resolves a row by id and then a column by name, and turns every failure
 * into null. GetData hands out the whole table instead. EffectInfo wraps these lookups into typed
 * path and play-time getters.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Derives from UnityEngine.ScriptableObject, but all its state and methods are static, so no
/// instance is needed to read the table.
/// </summary>
public class EffectData : UnityEngine.ScriptableObject
{
    /// <summary>
    /// Maps each effect id to a row dictionary, and both levels use object keys. Lookups use the
    /// default equality comparer, so a string key matches any equal string by value, while a
    /// non-string id such as the int 1 never matches "e001". Rows use the exact column names "path"
    /// and "PlayTime", and case matters.
    /// </summary>
    private static Dictionary<System.Object, System.Object> data;

    /// <summary>
    /// Runs once, before the first access to GetData or GetValueByKey, so the table is always
    /// populated when read. If it threw, the type would become unusable and every later access
    /// would raise TypeInitializationException.
    /// </summary>
    static EffectData()
    {
        // The collection initializer calls Add for each entry, so a repeated id would throw
        // ArgumentException during type initialization; each id therefore appears once, and entry
        // order has no effect on lookup. Distinct ids may share a prefab. For example, e054 and
        // e016 both name FX_s001 with 0.5, while e014, e018 and e019 all use openfire_02 with play
        // times 0.3, 0.7 and 1. PlayTime values are stored as boxed floats.
        data = new Dictionary<System.Object, System.Object>()
        {

            {
                "e054", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/FX_s001.prefab"},
                    {"PlayTime", 0.5f},
                }
            },


            {
                "e050", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/UI_yuanbing_02.prefab"},
                    {"PlayTime", 2f},
                }
            },


            {
                "e051", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/hit_leishen.prefab"},
                    {"PlayTime", 2f},
                }
            },


            {
                "e052", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/BuildingHit4.prefab"},
                    {"PlayTime", 1.6f},
                }
            },


            {
                "e053", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/FX_s015_AirBoom.prefab"},
                    {"PlayTime", 2f},
                }
            },


            {
                "e003", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/BuildingBoom1.prefab"},
                    {"PlayTime", 6f},
                }
            },


            {
                "e002", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/struck_04.prefab"},
                    {"PlayTime", 1.5f},
                }
            },


            {
                "e001", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/openfire_01.prefab"},
                    {"PlayTime", 1f},
                }
            },


            {
                "e007", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/BuildingHit2.prefab"},
                    {"PlayTime", 1f},
                }
            },


            {
                "e006", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/BuildingHit1.prefab"},
                    {"PlayTime", 0.8f},
                }
            },


            {
                "e005", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/BuildingBoom3.prefab"},
                    {"PlayTime", 2f},
                }
            },


            {
                "e004", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/BuildingBoom2.prefab"},
                    {"PlayTime", 2f},
                }
            },


            {
                "e021", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/LongFire.prefab"},
                    {"PlayTime", 1f},
                }
            },


            {
                "e020", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/FX_s003.prefab"},
                    {"PlayTime", 2f},
                }
            },


            {
                "e009", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/FX_004.prefab"},
                    {"PlayTime", 1.3f},
                }
            },


            {
                "e022", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/FX_s007.prefab"},
                    {"PlayTime", 1.5f},
                }
            },


            {
                "e024", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/soliderblood.prefab"},
                    {"PlayTime", 0.5f},
                }
            },


            {
                "e044", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/openfire_b1019.prefab"},
                    {"PlayTime", 0.8f},
                }
            },


            {
                "e038", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/FX_s005.prefab"},
                    {"PlayTime", 0.5f},
                }
            },


            {
                "e049", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/openfire_b1017.prefab"},
                    {"PlayTime", 0.5f},
                }
            },


            {
                "e048", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/hit_jiguang.prefab"},
                    {"PlayTime", 0.45f},
                }
            },


            {
                "e047", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/openfire_dibao_(ring_031).prefab"},
                    {"PlayTime", 0.5f},
                }
            },


            {
                "e046", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/AirBoom_01.prefab"},
                    {"PlayTime", 2f},
                }
            },


            {
                "e045", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/openfire_b1018.prefab"},
                    {"PlayTime", 0.8f},
                }
            },


            {
                "e039", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/FX_s002.prefab"},
                    {"PlayTime", 0.5f},
                }
            },


            {
                "e043", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/FX_s015_01.prefab"},
                    {"PlayTime", 1.5f},
                }
            },


            {
                "e042", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/FX_s015.prefab"},
                    {"PlayTime", 0.3f},
                }
            },


            {
                "e041", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/FX_b1016.prefab"},
                    {"PlayTime", 0.3f},
                }
            },


            {
                "e040", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/FX_s004.prefab"},
                    {"PlayTime", 1f},
                }
            },


            {
                "e036", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/openfire_s102.prefab"},
                    {"PlayTime", 1f},
                }
            },


            {
                "e037", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/FX_s006.prefab"},
                    {"PlayTime", 0.5f},
                }
            },


            {
                "e023", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/FX_s011.prefab"},
                    {"PlayTime", 1.5f},
                }
            },


            {
                "e008", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/BuildingHit3.prefab"},
                    {"PlayTime", 1.5f},
                }
            },


            {
                "e010", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/FX_007.prefab"},
                    {"PlayTime", 1.3f},
                }
            },


            {
                "e011", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/FX_008.prefab"},
                    {"PlayTime", 1.1f},
                }
            },


            {
                "e012", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/struck_02.prefab"},
                    {"PlayTime", 1f},
                }
            },


            {
                "e013", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/AirBoom.prefab"},
                    {"PlayTime", 2f},
                }
            },


            {
                "e014", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/openfire_02.prefab"},
                    {"PlayTime", 0.3f},
                }
            },


            {
                "e015", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/openfire_03.prefab"},
                    {"PlayTime", 1f},
                }
            },


            {
                "e016", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/Combat/FX_s001.prefab"},
                    {"PlayTime", 0.5f},
                }
            },


            {
                "e017", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/openfire_05.prefab"},
                    {"PlayTime", 2f},
                }
            },


            {
                "e018", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/openfire_02.prefab"},
                    {"PlayTime", 0.7f},
                }
            },


            {
                "e019", new Dictionary<System.Object, System.Object>()
                {
                    {"path", "effect/openfire_02.prefab"},
                    {"PlayTime", 1f},
                }
            },
        };

    }

    /// <summary>
    /// Returns the live table itself rather than a copy. Anything a caller adds, removes or changes
    /// in it, including inside a row, is seen by every later GetValueByKey call.
    /// </summary>
    public static Dictionary<System.Object, System.Object> GetData()
    {
        return data;
    }

    /// <summary>
    /// Looks up a single cell in two steps: first the row by effect id, then the value by column
    /// name. For example, ("e052", "PlayTime") yields the boxed float 1.6f, and ("e001", "path")
    /// yields "effect/openfire_01.prefab". The result is a plain object that callers must cast or
    /// convert themselves.
    /// </summary>
    public static System.Object GetValueByKey(System.Object id, System.Object key)
    {
        // Every failure along the way is reported the same way, as null, so a caller cannot tell
        // an unknown id from an unknown column or a malformed row.
        try
        {
            // Indexing throws KeyNotFoundException for an id not in the table, such as "e025", and
            // ArgumentNullException for a null id. The cast throws InvalidCastException if a row
            // was replaced through GetData with something that is not a dictionary.
            Dictionary<System.Object, System.Object> rowData = (Dictionary<System.Object, System.Object>)data[id];
            // The same indexer rules apply to the column: a misspelled name such as "playtime"
            // throws here and ends up as null.
            return rowData[key];
        }
        catch (System.Exception)
        {
            // Catches every exception type, not only lookup misses. EffectInfo.GetPath passes this
            // null on unchanged, and GetPlayTime turns it into 0.
            return null;
        }
    }
}
