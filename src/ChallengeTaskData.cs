/*
 * Holds a fixed in-memory table of challenge tasks, keyed by the strings "3001" to "3010". Each
 * row is a dictionary from field name to a boxed value. The table is exposed through a raw
 * accessor and through a lookup that turns any failure into null. Rows differ in which fields they
 * carry: only some have "uiList", "soldierType" or "fbId", so a missing field is a normal outcome
 * of a lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class ChallengeTaskData : ScriptableObject
{
    /// <summary>
    /// One row per daily mission id, with the same keys as MissionData plus "star" (difficulty, 1
    /// to 3).
    /// </summary>
    private static Dictionary<object, object> data = new Dictionary<object, object>
    {
        { "3001", new Dictionary<object, object> { { "type", 8 }, { "name", "收集水晶" }, { "desc", "在主基地收集一次水晶。" }, { "buildType", "b1001" }, { "cash", 0 }, { "food", 500 }, { "gold", 5 }, { "exp", 10 }, { "star", 1 } } },
        { "3002", new Dictionary<object, object> { { "type", 5 }, { "name", "收集天然气" }, { "desc", "在气体采集厂收集一次天然气。" }, { "buildType", "b1002" }, { "cash", 500 }, { "food", 0 }, { "gold", 5 }, { "exp", 10 }, { "star", 1 } } },
        { "3003", new Dictionary<object, object> { { "type", 6 }, { "name", "训练士兵" }, { "desc", "在兵营中训练10个机枪兵。" }, { "buildType", "" }, { "soldierType", "s001" }, { "soldierAmount", 10 }, { "cash", 500 }, { "food", 500 }, { "gold", 5 }, { "exp", 10 }, { "star", 1 } } },
        { "3004", new Dictionary<object, object> { { "type", 4 }, { "name", "副本作战" }, { "desc", "完成一次副本“荒地”。" }, { "buildType", "" }, { "fbId", 1 }, { "cash", 1000 }, { "food", 1000 }, { "gold", 10 }, { "exp", 20 }, { "star", 2 } } },
        { "3005", new Dictionary<object, object> { { "type", 11 }, { "name", "玩家对战" }, { "desc", "进攻一次其他玩家的基地。" }, { "buildType", "" }, { "uiList", new object[] { "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/HidePart/FightBtn" } }, { "cash", 1000 }, { "food", 1000 }, { "gold", 10 }, { "exp", 20 }, { "star", 2 } } },
        { "3006", new Dictionary<object, object> { { "type", 12 }, { "name", "竞技场" }, { "desc", "参加一场竞技场战斗。" }, { "buildType", "" }, { "uiList", new object[] { "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/HidePart/FightBtn" } }, { "cash", 1000 }, { "food", 1000 }, { "gold", 10 }, { "exp", 20 }, { "star", 2 } } },
        { "3007", new Dictionary<object, object> { { "type", 13 }, { "name", "掠夺资源" }, { "desc", "掠夺一位玩家的资源。" }, { "buildType", "b1011" }, { "uiList", new object[] { "/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn24" } }, { "cash", 2000 }, { "food", 2000 }, { "gold", 20 }, { "exp", 30 }, { "star", 3 } } },
        { "3008", new Dictionary<object, object> { { "type", 14 }, { "name", "训练步兵" }, { "desc", "在兵营中训练步兵。" }, { "buildType", "b1007" }, { "uiList", new object[] { "/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn05" } }, { "cash", 500 }, { "food", 500 }, { "gold", 5 }, { "exp", 10 }, { "star", 1 } } },
        { "3009", new Dictionary<object, object> { { "type", 15 }, { "name", "训练战车" }, { "desc", "在战车工厂中训练战车。" }, { "buildType", "b1013" }, { "uiList", new object[] { "/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn21" } }, { "cash", 1000 }, { "food", 1000 }, { "gold", 10 }, { "exp", 20 }, { "star", 2 } } },
        { "3010", new Dictionary<object, object> { { "type", 16 }, { "name", "训练战机" }, { "desc", "在空军基地中训练战机。" }, { "buildType", "b1012" }, { "uiList", new object[] { "/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn22" } }, { "cash", 1000 }, { "food", 1000 }, { "gold", 10 }, { "exp", 20 }, { "star", 2 } } },
    };

    /// <summary>
    /// Returns the static dictionary that the lookups read, not a copy, so any change a caller
    /// makes to it or to its rows is seen by every later GetValueByKey call.
    /// </summary>
    public static Dictionary<object, object> GetData()
    {
        return data;
    }

    public static object GetValueByKey(object id, object key)
    {
        // The catch turns each failure into the same null result: a missing id or key
        // (KeyNotFoundException), a null id or key (ArgumentNullException), and a row that is not
        // a dictionary (InvalidCastException). Callers cannot tell these cases apart.
        try
        {
            // Keys compare by object equality, so the id must be the string "3001"; a boxed int
            // 3001 finds no row and yields null.
            return ((Dictionary<object, object>) data[id])[key];
        }
        catch (Exception)
        {
            return null;
        }
    }
}
