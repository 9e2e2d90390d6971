/*
 * Reads per-id dialog fields from the nested dictionary returned by FBDialogData.GetData, where
 * each id maps to an inner dictionary keyed by field name. Every getter repeats the same two-step
 * lookup and returns a fixed fallback for a missing id or field instead of throwing. A value of
 * the wrong type still makes its cast throw.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FBDialogInfo
{
	public static string GetContent(string id)
	{
		Dictionary<object, object> data = FBDialogData.GetData();
		if (!data.ContainsKey(id))
			return string.Empty;
		Dictionary<object, object> info = (Dictionary<object, object>)data[id];
		if (!info.ContainsKey("content"))
			return string.Empty;
		return (string)info["content"];
	}

	public static int GetPosition(string id)
	{
		Dictionary<object, object> data = FBDialogData.GetData();
		if (!data.ContainsKey(id))
			return 0;
		Dictionary<object, object> info = (Dictionary<object, object>)data[id];
		if (!info.ContainsKey("position"))
			return 0;
		// Convert.ToInt32 accepts any convertible number or numeric string, so the stored position
		// need not be a boxed int.
		return Convert.ToInt32(info["position"]);
	}

	public static string GetIconFirst(string id)
	{
		Dictionary<object, object> data = FBDialogData.GetData();
		if (!data.ContainsKey(id))
			return string.Empty;
		Dictionary<object, object> info = (Dictionary<object, object>)data[id];
		if (!info.ContainsKey("icon"))
			return string.Empty;
		// The icon entry is an array laid out as first icon, second icon, width, height, and each
		// getter checks the length before indexing its slot.
		object[] icon = (object[])info["icon"];
		if (icon.Length == 0)
			return string.Empty;
		return (string)icon[0];
	}

	public static string GetIconSecond(string id)
	{
		Dictionary<object, object> data = FBDialogData.GetData();
		if (!data.ContainsKey(id))
			return string.Empty;
		Dictionary<object, object> info = (Dictionary<object, object>)data[id];
		if (!info.ContainsKey("icon"))
			return string.Empty;
		object[] icon = (object[])info["icon"];
		if (icon.Length <= 1)
			return string.Empty;
		return (string)icon[1];
	}

	public static int GetIconWidth(string id)
	{
		Dictionary<object, object> data = FBDialogData.GetData();
		// 150 is the width fallback for a missing id, a missing icon entry, or an icon array with
		// three or fewer items.
		if (!data.ContainsKey(id))
			return 150;
		Dictionary<object, object> info = (Dictionary<object, object>)data[id];
		if (!info.ContainsKey("icon"))
			return 150;
		object[] icon = (object[])info["icon"];
		if (icon.Length <= 2)
			return 150;
		return Convert.ToInt32(icon[2]);
	}

	public static int GetIconHeight(string id)
	{
		Dictionary<object, object> data = FBDialogData.GetData();
		if (!data.ContainsKey(id))
			return 150;
		Dictionary<object, object> info = (Dictionary<object, object>)data[id];
		if (!info.ContainsKey("icon"))
			return 150;
		object[] icon = (object[])info["icon"];
		// For example, an icon array of {"a", "b", 200} gives width 200 but height 150, since its
		// length of 3 fails this check.
		if (icon.Length <= 3)
			return 150;
		return Convert.ToInt32(icon[3]);
	}

	public static string GetWho(string id)
	{
		Dictionary<object, object> data = FBDialogData.GetData();
		if (!data.ContainsKey(id))
			return string.Empty;
		Dictionary<object, object> info = (Dictionary<object, object>)data[id];
		if (!info.ContainsKey("who"))
			return string.Empty;
		return (string)info["who"];
	}
}
