/*
 * Holds a fixed table that maps each building-menu button id to its label text and icon sprite
 * name, and hands the table out through one static getter. The type derives from ScriptableObject,
 * but the table is a static field, so every caller shares the same dictionary without creating an
 * instance. Rows are added only by editing this initializer.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 建筑菜单按钮: one row per button id, with the "Text" label and the "Icon" sprite name.
/// BuildingMenu.Init creates one button per row, and every id must have a callback in
/// BuildingMenu.BuildingButtonCallbacks; BuildingMenuData lists which of them each building state
/// shows.
/// </summary>
public class BuildingButtonData : ScriptableObject
{
	/// <summary>
	/// Twenty-eight rows are keyed "btn01" to "btn28", and several rows share the same text and
	/// icon (btn03 and btn20, and btn05, btn21 and btn22), so a row can be told apart only by its
	/// id. The keys are typed object, so a lookup must pass the string id: an int such as 1 matches
	/// no row, and the dictionary indexer throws KeyNotFoundException for any id that is absent.
	/// Each row is itself a dictionary whose values are read back as object and must be cast by the
	/// reader.
	/// </summary>
	static Dictionary<object, object> data = new Dictionary<object, object>() {
		{ "btn01", new Dictionary<object, object> () { { "Text" , "信息" }, { "Icon" , "xinxi" }, } },
		{ "btn02", new Dictionary<object, object> () { { "Text" , "升级" }, { "Icon" , "shengji" }, } },
		{ "btn03", new Dictionary<object, object> () { { "Text" , "取消" }, { "Icon" , "quxiao" }, } },
		{ "btn04", new Dictionary<object, object> () { { "Text" , "立即完成" }, { "Icon" , "lijiwancheng" }, } },
		{ "btn05", new Dictionary<object, object> () { { "Text" , "训练" }, { "Icon" , "xunlian" }, } },
		{ "btn06", new Dictionary<object, object> () { { "Text" , "收集" }, { "Icon" , "shouji" }, } },
		{ "btn07", new Dictionary<object, object> () { { "Text" , "解锁" }, { "Icon" , "jiesuo" }, } },
		{ "btn08", new Dictionary<object, object> () { { "Text" , "研究" }, { "Icon" , "yanjiu" }, } },
		{ "btn09", new Dictionary<object, object> () { { "Text" , "创建联盟" }, { "Icon" , "chuangjianlianmeng" }, } },
		{ "btn10", new Dictionary<object, object> () { { "Text" , "联盟列表" }, { "Icon" , "lianmengliebiao" }, } },
		{ "btn11", new Dictionary<object, object> () { { "Text" , "联盟" }, { "Icon" , "lianmeng" }, } },
		{ "btn12", new Dictionary<object, object> () { { "Text" , "求援" }, { "Icon" , "qiuyuan" }, } },
		{ "btn13", new Dictionary<object, object> () { { "Text" , "普通回复" }, { "Icon" , "putonghuifu" }, } },
		{ "btn14", new Dictionary<object, object> () { { "Text" , "快速回复" }, { "Icon" , "kuaisuhuifu" }, } },
		{ "btn15", new Dictionary<object, object> () { { "Text" , "驻兵" }, { "Icon" , "zhubing" }, } },
		{ "btn16", new Dictionary<object, object> () { { "Text" , "解散" }, { "Icon" , "jiesan" }, } },
		{ "btn17", new Dictionary<object, object> () { { "Text" , "停止研究" }, { "Icon" , "tingzhiyanjiu" }, } },
		{ "btn18", new Dictionary<object, object> () { { "Text" , "集结点" }, { "Icon" , "jijiedian" }, } },
		{ "btn19", new Dictionary<object, object> () { { "Text" , "确定" }, { "Icon" , "queding" }, } },
		{ "btn20", new Dictionary<object, object> () { { "Text" , "取消" }, { "Icon" , "quxiao" }, } },
		{ "btn21", new Dictionary<object, object> () { { "Text" , "训练" }, { "Icon" , "xunlian" }, } },
		{ "btn22", new Dictionary<object, object> () { { "Text" , "训练" }, { "Icon" , "xunlian" }, } },
		{ "btn23", new Dictionary<object, object> () { { "Text" , "演习" }, { "Icon" , "yanxi" }, } },
		{ "btn24", new Dictionary<object, object> () { { "Text" , "搜索对手" }, { "Icon" , "sousuo" }, } },
		{ "btn25", new Dictionary<object, object> () { { "Text" , "聊天" }, { "Icon" , "liaotian" }, } },
		{ "btn26", new Dictionary<object, object> () { { "Text" , "军械生产" }, { "Icon" , "shengchan" }, } },
		{ "btn27", new Dictionary<object, object> () { { "Text" , "移动" }, { "Icon" , "yidong" }, } },
		{ "btn28", new Dictionary<object, object> () { { "Text" , "联盟活动" }, { "Icon" , "lianmenghuodong" }, } },
	};

	/// <summary>
	/// Returns the live table.
	/// </summary>
	public static Dictionary<object, object> GetData ()
	{
		// The caller gets the one shared instance, not a copy, so any row it adds, removes or
		// edits is seen by every later caller of GetData.
		return data;
	}
}
