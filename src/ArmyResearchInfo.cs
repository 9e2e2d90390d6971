/*
 * Looks up army research table cells through ArmyResearchData by id and column key, and converts
 * the CostTime, LevelLimit and Cost values to integers.
 */
using UnityEngine;
using System.Collections.Generic;

//军队科技属性
public class ArmyResearchInfo
{



    public ArmyResearchInfo () {}

    public static object GetCellValue(string id, string key)
    {
        return ArmyResearchData.GetValueByKey(id, key);
    }

    public static int GetCostTime(string id)
    {
        return System.Convert.ToInt32(GetCellValue(id,"CostTime"));
    }

    public static int GetLevelLimit(string id)
    {
        return System.Convert.ToInt32(GetCellValue(id,"LevelLimit"));
    }

    public static List<int> GetCost(string id)
    {
        // The Cost cell is cast to an object array, and each element is converted to int in its
        // original order.
        object[] oo = (object[])GetCellValue(id,"Cost");
        List<int> l = new List<int>();
        foreach(object o in oo)
        {
            l.Add(System.Convert.ToInt32(o));
        }

        return l;
    }

}
