/*
 * Holds a static table of 18 tip strings keyed "t001" through "t018", with one "tips" field per
 * entry. TipsInfo.RandomTip reads it through GetData: it takes the entry count as the upper bound
 * of a random number and formats that number into a key. GetValueByKey offers a single-cell lookup
 * that returns null on failure.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keys must run without gaps from t001 up to the entry count, padded to three digits. A gap, or a
/// key like "t19", would make RandomTip index a missing key and throw. Declaration order does not
/// matter because access is by key.
/// </summary>
public class TipsData : ScriptableObject
{
	// data format: "key":id,"key":name
	static Dictionary<object, object> data = new Dictionary<object, object>() {
		{ "t008", new Dictionary<object, object> () { 
			{ "tips" ,  "双击士兵可以选中它。" },
		} },
		{ "t009", new Dictionary<object, object> () { 
			{ "tips" ,  "在“聚变研究所”中升级兵种，获得更强的作战单位。" },
		} },
		{ "t010", new Dictionary<object, object> () { 
			{ "tips" ,  "强大的军队，还需要一位睿智的指挥官，您的操作决定最终的战场结果。" },
		} },
		{ "t018", new Dictionary<object, object> () { 
			{ "tips" ,  "军费可以通过充值获得，也可以通过日常活动以及联盟签到获得。" },
		} },
		{ "t013", new Dictionary<object, object> () { 
			{ "tips" ,  "在世界频道经常发言，可以让更多人认识你！" },
		} },
		{ "t001", new Dictionary<object, object> () { 
			{ "tips" ,  "切勿将你的帐号与他人共享！" },
		} },
		{ "t002", new Dictionary<object, object> () { 
			{ "tips" ,  "双手同时在屏幕按下，所画出区域可以多选兵种！" },
		} },
		{ "t003", new Dictionary<object, object> () { 
			{ "tips" ,  "资源生产建筑的等级，决定生产效率！" },
		} },
		{ "t004", new Dictionary<object, object> () { 
			{ "tips" ,  "建筑等级越高，血量越多。" },
		} },
		{ "t005", new Dictionary<object, object> () { 
			{ "tips" ,  "炮塔外的红色圈，表示它的攻击范围。" },
		} },
		{ "t006", new Dictionary<object, object> () { 
			{ "tips" ,  "机枪兵可以对空攻击。" },
		} },
		{ "t007", new Dictionary<object, object> () { 
			{ "tips" ,  "自曝机器人实施攻击后会消耗。" },
		} },
		{ "t016", new Dictionary<object, object> () { 
			{ "tips" ,  "竞技场第一名的名字，将会显示在每个玩家的主基地中，供大家瞻仰、膜拜。" },
		} },
		{ "t017", new Dictionary<object, object> () { 
			{ "tips" ,  "水晶矿、天然气是常见的资源，暗物质是稀有资源。" },
		} },
		{ "t015", new Dictionary<object, object> () { 
			{ "tips" ,  "自动攻击可以使指挥官操作更省力。" },
		} },
		{ "t012", new Dictionary<object, object> () { 
			{ "tips" ,  "在“攻略”中可以查看游戏各种问题与解答，方便快捷。" },
		} },
		{ "t014", new Dictionary<object, object> () { 
			{ "tips" ,  "每次战斗，每一波攻击，只能投下占人口总数一半的兵力哦！" },
		} },
		{ "t011", new Dictionary<object, object> () { 
			{ "tips" ,  "在“聚变研究所”中，可以解锁兵种。" },
		} }
	}
;
	public static Dictionary<object, object> GetData ()
	{
		return data;
	}
	
	public static object GetValueByKey (object id, object key)
	{
		// An unknown tip id or field is caught and returned as null.
		try {
			Dictionary<object, object> item = (Dictionary<object, object>)data [id];
			return item [key];
		} catch (Exception) {
			return null;
		}
	}
}
