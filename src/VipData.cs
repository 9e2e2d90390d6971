/*
 * Holds a fixed table of ten entries keyed 1 to 10, each mapping the same seven field names to a
 * number. GetValueByKey hands out single cells and GetData the whole table. Everything is static,
 * so the table is shared regardless of any ScriptableObject instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class VipData : ScriptableObject {
	#region 配置数据
    /// <summary>
    /// Keys are boxed ints; freePopulationPercent is stored as float and every other field as int,
    /// so readers convert, as VipInfo does with System.Convert. No field falls as the key grows,
    /// e.g. rechargeAmount goes from 10 at key 1 to 50000 at key 10. freeBuilderAmount is 0 at
    /// every level, and freeArenaFightCnt equals the key. The region labels count 0 to 9 while the
    /// keys run 1 to 10.
    /// </summary>
    private static Dictionary<object, object> data = new Dictionary<object, object> {
        #region 0
		{1, new Dictionary<object, object> {
			{ "freePopulationPercent", (float)0},
			{ "freeBuildTime", (int)300},
			{ "freeArenaFightCnt", (int)1},
			{ "freeTrainTime", (int)180},
			{ "rechargeAmount", (int)10},
			{ "freeLotteryCnt", (int)0},
			{ "freeBuilderAmount", (int)0},}
		},
		#endregion 0
        #region 1
		{2, new Dictionary<object, object> {
			{ "freePopulationPercent", (float)0.03},
			{ "freeBuildTime", (int)360},
			{ "freeArenaFightCnt", (int)2},
			{ "freeTrainTime", (int)240},
			{ "rechargeAmount", (int)30},
			{ "freeLotteryCnt", (int)1},
			{ "freeBuilderAmount", (int)0},}
		},
		#endregion 1
        #region 2
		{3, new Dictionary<object, object> {
			{ "freePopulationPercent", (float)0.03},
			{ "freeBuildTime", (int)450},
			{ "freeArenaFightCnt", (int)3},
			{ "freeTrainTime", (int)300},
			{ "rechargeAmount", (int)100},
			{ "freeLotteryCnt", (int)1},
			{ "freeBuilderAmount", (int)0},}
		},
		#endregion 2
        #region 3
		{4, new Dictionary<object, object> {
			{ "freePopulationPercent", (float)0.05},
			{ "freeBuildTime", (int)600},
			{ "freeArenaFightCnt", (int)4},
			{ "freeTrainTime", (int)360},
			{ "rechargeAmount", (int)300},
			{ "freeLotteryCnt", (int)1},
			{ "freeBuilderAmount", (int)0},}
		},
		#endregion 3
        #region 4
		{5, new Dictionary<object, object> {
			{ "freePopulationPercent", (float)0.05},
			{ "freeBuildTime", (int)750},
			{ "freeArenaFightCnt", (int)5},
			{ "freeTrainTime", (int)420},
			{ "rechargeAmount", (int)500},
			{ "freeLotteryCnt", (int)2},
			{ "freeBuilderAmount", (int)0},}
		},
		#endregion 4
        #region 5
		{6, new Dictionary<object, object> {
			{ "freePopulationPercent", (float)0.08},
			{ "freeBuildTime", (int)900},
			{ "freeArenaFightCnt", (int)6},
			{ "freeTrainTime", (int)480},
			{ "rechargeAmount", (int)1000},
			{ "freeLotteryCnt", (int)2},
			{ "freeBuilderAmount", (int)0},}
		},
		#endregion 5
        #region 6
		{7, new Dictionary<object, object> {
			{ "freePopulationPercent", (float)0.08},
			{ "freeBuildTime", (int)1200},
			{ "freeArenaFightCnt", (int)7},
			{ "freeTrainTime", (int)540},
			{ "rechargeAmount", (int)5000},
			{ "freeLotteryCnt", (int)2},
			{ "freeBuilderAmount", (int)0},}
		},
		#endregion 6
        #region 7
		{8, new Dictionary<object, object> {
			{ "freePopulationPercent", (float)0.1},
			{ "freeBuildTime", (int)1500},
			{ "freeArenaFightCnt", (int)8},
			{ "freeTrainTime", (int)600},
			{ "rechargeAmount", (int)10000},
			{ "freeLotteryCnt", (int)3},
			{ "freeBuilderAmount", (int)0},}
		},
		#endregion 7
        #region 8
		{9, new Dictionary<object, object> {
			{ "freePopulationPercent", (float)0.1},
			{ "freeBuildTime", (int)1800},
			{ "freeArenaFightCnt", (int)9},
			{ "freeTrainTime", (int)660},
			{ "rechargeAmount", (int)20000},
			{ "freeLotteryCnt", (int)3},
			{ "freeBuilderAmount", (int)0},}
		},
		#endregion 8
        #region 9
		{10, new Dictionary<object, object> {
			{ "freePopulationPercent", (float)0.12},
			{ "freeBuildTime", (int)2100},
			{ "freeArenaFightCnt", (int)10},
			{ "freeTrainTime", (int)720},
			{ "rechargeAmount", (int)50000},
			{ "freeLotteryCnt", (int)4},
			{ "freeBuilderAmount", (int)0},}
		}
		#endregion 9
    };
	#endregion 配置数据
	#region 统一读取接口
	/// <summary>
	/// 获取所有数据
	/// </summary>
	/// <returns></returns>
	public static Dictionary<object, object> GetData(){
		// Returns the live table, so a caller that edits it changes what every later lookup sees.
		return data;
	}

	/// <summary>
	/// 根据主键和字段key特定数值
	/// </summary>
	/// <param name="id">主键</param>
	/// <param name="key">字段key</param>
	/// <returns></returns>
	public static object GetValueByKey(object id, object key){
		// A missing id or key throws inside the lookup, and the exception is turned into null: (3,
		// "freeBuildTime") gives 450, but (11, "freeBuildTime") gives null. Since keys are boxed
		// ints, an id passed as a long or a string never matches.
		try{
			Dictionary<object, object> dict = (Dictionary<object,object>)data[id];
			return dict[key];
		}catch(System.Exception){
			return null;
		}
	}
	#endregion 统一读取接口
}
