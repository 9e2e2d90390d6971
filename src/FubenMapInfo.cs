/*
 * Serves per-entry fields from a static lookup table keyed by integer id. The table is fetched
 * once from FubenMapData.GetData() when the class is first used. Every getter indexes it by id,
 * casts the entry to a nested dictionary, and reads one named field, cast to its expected type.
 */
using System.Collections.Generic;

public class FubenMapInfo
{
    /// <summary>
    /// Keys must be boxed int values, because an id passed as int only equals an int key; keys
    /// stored as long or string would not be found.
    /// </summary>
    public static Dictionary<object, object> data = FubenMapData.GetData();

    public static string GetFubenName(int id)
    {
        // An id absent from data makes the indexer throw KeyNotFoundException. Every getter below
        // shares this precondition and also needs its named field to be present.
        Dictionary<object, object> dictionary = (Dictionary<object, object>) data[id];
        return (string) dictionary["name"];
    }

    public static string GetFubenFightIconAtlas(int id)
    {
        Dictionary<object, object> dictionary = (Dictionary<object, object>) data[id];
        return (string) dictionary["txiconatlas"];
    }

    public static string GetFubenFightIcon(int id)
    {
        Dictionary<object, object> dictionary = (Dictionary<object, object>) data[id];
        return (string) dictionary["txicon"];
    }

    public static int GetFubenType(int id)
    {
        Dictionary<object, object> dictionary = (Dictionary<object, object>) data[id];
        // Unboxing with (int) needs the stored value to be exactly a boxed int; a boxed long or
        // short throws InvalidCastException.
        return (int) dictionary["type"];
    }

    public static string GetFubenFileName(int id)
    {
        Dictionary<object, object> dictionary = (Dictionary<object, object>) data[id];
        return (string) dictionary["fb_file"];
    }

    public static string GetFubenBtnIcon(int id)
    {
        Dictionary<object, object> dictionary = (Dictionary<object, object>) data[id];
        return (string) dictionary["btn_icon"];
    }

    public static int GetFubenBtnPosX(int id)
    {
        Dictionary<object, object> dictionary = (Dictionary<object, object>) data[id];
        return (int) dictionary["btn_pos_x"];
    }

    public static int GetFubenBtnPosY(int id)
    {
        Dictionary<object, object> dictionary = (Dictionary<object, object>) data[id];
        return (int) dictionary["btn_pos_y"];
    }

    public static int[] GetPrevFubens(int id)
    {
        Dictionary<object, object> dictionary = (Dictionary<object, object>) data[id];
        // The cast returns the stored array itself, so a caller changing its elements changes what
        // later calls see.
        return (int[]) dictionary["prev_fb"];
    }


    public static int[] GetNextFubens(int id)
    {
        Dictionary<object, object> dictionary = (Dictionary<object, object>) data[id];
        return (int[]) dictionary["next_fb"];
    }

    public static string GetFubenDesc(int id)
    {
        Dictionary<object, object> dictionary = (Dictionary<object, object>) data[id];
        return (string) dictionary["fb_desc"];
    }

    public static string GetCitySprite(int id)
    {
        Dictionary<object, object> dictionary = (Dictionary<object, object>) data[id];
        return (string) dictionary["city_sprite"];
    }
}
