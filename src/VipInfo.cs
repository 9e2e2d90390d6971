using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Typed getters over VipData, where id is the level key from 1 to 10.
/// </summary>
public class VipInfo {
	public static object GetCellValue(int id, string key)
	{
		return VipData.GetValueByKey(id,key);
	}
    
	/// <summary>
	/// 资源产量增加百分比(Double)
	/// </summary>
    /// <param name="id">VIPLv</param>
	public static float GetFreePopulationPercent(int id)
	{
		return (float)System.Convert.ToDouble(GetCellValue(id,"freePopulationPercent"));
	}
	/// <summary>
	/// 免费立即建造时间
	/// </summary>
    /// <param name="id">VIPLv</param>
	public static int GetFreeBuildTime(int id)
	{
		// The same null-to-0 rule applies: GetFreeBuildTime(11) returns 0.
		return System.Convert.ToInt32(GetCellValue(id,"freeBuildTime"));
	}
	/// <summary>
	/// 免费竞技场战斗次数
	/// </summary>
    /// <param name="id">VIPLv</param>
	public static int GetFreeArenaFightCnt(int id)
	{
		return System.Convert.ToInt32(GetCellValue(id,"freeArenaFightCnt"));
	}
	/// <summary>
	/// 免费立即完成训练时间
	/// </summary>
    /// <param name="id">VIPLv</param>
	public static int GetFreeTrainTime(int id)
	{
		return System.Convert.ToInt32(GetCellValue(id,"freeTrainTime"));
	}
	/// <summary>
	/// 每日首次充值达到后可提升Viplevel
	/// </summary>
    /// <param name="id">VIPLv</param>
	public static int GetRechargeAmount(int id)
	{
		return System.Convert.ToInt32(GetCellValue(id,"rechargeAmount"));
	}
	/// <summary>
	/// 每日免费指挥官抽奖次数
	/// </summary>
    /// <param name="id">VIPLv</param>
	public static int GetFreeLotteryCnt(int id)
	{
		return System.Convert.ToInt32(GetCellValue(id,"freeLotteryCnt"));
	}
	/// <summary>
	/// 每日额外的筑造工
	/// </summary>
    /// <param name="id">VIPLv</param>
	public static int GetFreeBuilderAmount(int id)
	{
		return System.Convert.ToInt32(GetCellValue(id,"freeBuilderAmount"));
	}
    public static List<int> GetVipIds()
    {
        List<int> ids = new List<int>();
        // The foreach unboxes each key to int, so a non-int key in the table would throw
        // InvalidCastException here.
        foreach (int item in VipData.GetData().Keys)
        {
            ids.Add(item);
        }
        return ids;
    }
}
