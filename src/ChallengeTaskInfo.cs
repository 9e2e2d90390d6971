/*
 * Gives typed access to single fields of the challenge task table. Every getter passes an id and a
 * field name to ChallengeTaskData.GetValueByKey and converts the boxed result, so a missing id or
 * field arrives as null and becomes 0 for numbers or null for strings.
 */
using System;
using System.Collections.Generic;

public class ChallengeTaskInfo
{
    public static object GetCellValue(string id, string key)
    {
        return ChallengeTaskData.GetValueByKey(id, key);
    }

    public static string GetBuildingType(string id)
    {
        return (string) ChallengeTaskInfo.GetCellValue(id, "buildType");
    }

    public static string GetName(string id)
    {
        return (string) ChallengeTaskInfo.GetCellValue(id, "name");
    }

    /// <summary>
    /// Reads the "food" field, so "3001" gives 500.
    /// </summary>
    public static int GetGas(string id)
    {
        return Convert.ToInt32(ChallengeTaskInfo.GetCellValue(id, "food"));
    }

    /// <summary>
    /// No row in the table has "buildAmount", so this returns 0 for every id;
    /// GetBuildRequireLevel's "buildLevel" behaves the same.
    /// </summary>
    public static int GetBuildAmount(string id)
    {
        return Convert.ToInt32(ChallengeTaskInfo.GetCellValue(id, "buildAmount"));
    }

    public static string GetSoldierType(string id)
    {
        return (string) ChallengeTaskInfo.GetCellValue(id, "soldierType");
    }

    /// <summary>
    /// Reads the "cash" field, so "3002" gives 500 and "3001" gives 0.
    /// </summary>
    public static int GetMineral(string id)
    {
        return Convert.ToInt32(ChallengeTaskInfo.GetCellValue(id, "cash"));
    }

    public static int GetExp(string id)
    {
        return Convert.ToInt32(ChallengeTaskInfo.GetCellValue(id, "exp"));
    }

    public static BaseMissionGuide.MissionType GetMissionType(string id)
    {
        // Convert.ToByte maps a missing value to 0 before the enum cast and throws
        // OverflowException above 255; "3010" gives type 16.
        return (BaseMissionGuide.MissionType) Convert.ToByte(ChallengeTaskInfo.GetCellValue(id, "type"));
    }

    public static string GetDesc(string id)
    {
        return (string) ChallengeTaskInfo.GetCellValue(id, "desc");
    }

    public static int GetBuildRequireLevel(string id)
    {
        return Convert.ToInt32(ChallengeTaskInfo.GetCellValue(id, "buildLevel"));
    }

    public static List<string> GetUiList(string id)
    {
        object[] objArray = (object[]) ChallengeTaskInfo.GetCellValue(id, "uiList");
        // Rows without "uiList" return null rather than an empty list.
        if (objArray == null)
        {
            return null;
        }
        List<string> list = new List<string>();
        // The string loop variable casts each element, so a non-string entry throws
        // InvalidCastException.
        foreach (string str in objArray)
        {
            list.Add(str);
        }
        return list;
    }

    public static int GetFubenId(string id)
    {
        return Convert.ToInt32(ChallengeTaskInfo.GetCellValue(id, "fbId"));
    }

    public static int GetSoldierRequireAmount(string id)
    {
        return Convert.ToInt32(ChallengeTaskInfo.GetCellValue(id, "soldierAmount"));
    }

    public static string GetChapter(string id)
    {
        return (string) ChallengeTaskInfo.GetCellValue(id, "UIPath");
    }

    public static int GetGold(string id)
    {
        object obj2 = ChallengeTaskInfo.GetCellValue(id, "gold");
        return ((obj2 != null) ? Convert.ToInt32(obj2) : 0);
    }

    public static int GetStar(string id)
    {
        object obj2 = ChallengeTaskInfo.GetCellValue(id, "star");
        // An unknown id gives 0 rather than a star value from 1 to 3.
        return Convert.ToInt32(obj2);
    }
}
