/*
 * Typed getters over mission records: each asks MissionData for one named field of the record with
 * the given id and converts the returned object to a string, int, enum or string list. The lookup
 * yields null on any miss. String getters therefore return null, Convert.ToInt32 turns null into
 * 0, and GetGold checks for null itself with the same 0 result.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 指导任务
/// </summary>
public class MissionInfo
{
    public static object GetCellValue(string id,string key)
    {
        // The string id and key go in as object keys, so they match only entries whose keys are
        // equal strings, not numbers with the same digits.
        return MissionData.GetValueByKey(id, key);
    }

    /// <summary>
    /// 目标建筑类型
    /// </summary>
    public static string GetBuildingType(string id)
    {
        object value=GetCellValue(id, "buildType");
        // The (string) cast passes null through for a missing field but throws if the stored value
        // is another type.
        return (string)value;
    }

    /// <summary>
    /// 任务名称
    /// </summary>
    public static string GetName(string id)
    {
        object value = GetCellValue(id, "name");
        return (string)value;
    }

    /// <summary>
    /// 任务花费粮食
    /// </summary>
    public static int GetGas(string id)
    {
        object value = GetCellValue(id, "food");
        // Convert.ToInt32 accepts boxed numbers or numeric strings, e.g. a long 12 or "12" both
        // give 12, and a missing food field reads as 0.
        return Convert.ToInt32(value);
    }

    /// <summary>
    /// 需要建筑升级次数
    /// </summary>
    public static int GetBuildAmount(string id)
    {
        object value = GetCellValue(id, "buildAmount");
        return Convert.ToInt32(value);
    }
    /// <summary>
    /// 需要士兵类型
    /// </summary>
    public static string GetSoldierType(string id)
    {
        object value = GetCellValue(id, "soldierType");

        return (string)value;
    }

    /// <summary>
    /// 需要矿石
    /// </summary>
    public static int GetMineral(string id)
    {
        object value = GetCellValue(id, "cash");
        return Convert.ToInt32(value);
    }

    /// <summary>
    /// 任务奖励经验
    /// </summary>
    public static int GetExp(string id)
    {

        object value = GetCellValue(id, "exp");
        return Convert.ToInt32(value);
    }
    /// <summary>
    /// 任务类型
    /// </summary>
    public static BaseMissionGuide.MissionType GetMissionType(string id)
    {
        object value = GetCellValue(id, "type");
        // Going through a byte means the stored number must lie in 0 to 255 or Convert throws. A
        // null becomes enum value 0, and numbers with no named member still cast without error.
        return (BaseMissionGuide.MissionType)(Convert.ToByte(value));

    }

    /// <summary>
    /// 任务描述
    /// </summary>
    public static string GetDesc(string id)
    {
        object value = GetCellValue(id, "desc");

        return (string)value;
    }

    /// <summary>
    /// 升级到x级
    /// </summary>
    public static int GetBuildRequireLevel(string id)
    {
        object value = GetCellValue(id, "buildLevel");
        return Convert.ToInt32(value);
    }

    /// <summary>
    /// 界面完成引导路径
    /// </summary>
    public static List<string> GetUiList(string id)
    {
        object value = GetCellValue(id, "uiList");
        // Direct cast: null passes through to the check below, but a List or other non-array value
        // throws.
        object[] arraylist=(object[])value;
        if (arraylist == null)
            return null;
        List<string> list = new List<string>();
        for (int i = 0; i < arraylist.Length; i++)
        {
            // Each element is cast to string, so a null element stays null and a non-string
            // element throws.
            list.Add((string)arraylist[i]);
        }
        return list;

    }


    public static int GetFubenId(string id)
    {
        object value = GetCellValue(id, "fbId");
        return Convert.ToInt32(value);
    }
    /// <summary>
    /// 需要兵的数量
    /// </summary>
    public static int GetSoldierRequireAmount(string id)
    {

        object value = GetCellValue(id, "soldierAmount");
        return Convert.ToInt32(value);
    }

    public static string GetChapter(string id)
    {
        object value = GetCellValue(id, "UIPath");
        return (string)value;
    }

    /// <summary>
    /// 额外奖励 晶石
    /// </summary>
    public static int GetGold(string id)
    {
        object value = GetCellValue(id,"gold");
        // A record without a gold field gives 0 extra reward instead of failing.
        return value == null ? 0 : Convert.ToInt32(value);
    }

    /// <summary>
    /// 资源矿当采多少资源
    /// </summary>
    public static int GetCurTaskNum(string id)
    {
        object value = GetCellValue(id,"curNum");
        return Convert.ToInt32(value);        
    }

    public static string GetForecastId(string id)
    {
        return (string)GetCellValue(id,"forecastid");
    }

    //需要哪个等级的兵
    public static int GetResearchRequireLevel(string id)
    {
        object value = GetCellValue(id, "soldierLevel");
        return Convert.ToInt32(value);        
    }

    public static string GetRewardsSoldierType(string id)
    {
        // The lookup matches this key string exactly as written.
        object soldierType= GetCellValue(id, "reward_soldierTpye");
        return (string)soldierType;
    }
    public static int GetRewardsSoldierAmount(string id)
    {
        object soldierType = GetCellValue(id, "reward_soldierAmount");
        // Despite its name, this variable holds the reward amount, and a missing field gives 0.
        return Convert.ToInt32(soldierType);
    }
    public static int GetRewardsSoldierLevel(string id)
    {
        object value = GetCellValue(id, "reward_soldierLevel");
        return Convert.ToInt32(value);
    }
    /// <summary>
    /// 额外奖励 声望
    /// </summary>
    public static int GetVipExp(string id)
    {
        object value = GetCellValue(id,"vip");
        // The "vip" field gives the reputation reward; a missing value reads as 0.
        return Convert.ToInt32(value);
    }

}
