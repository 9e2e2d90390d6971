/*
 * Returns the "dialog" key array for an int id from FBDialogTableData, or null when the id or
 * field is absent.
 */
using UnityEngine;
using System.Collections.Generic;

public class FBDialogTableInfo
{
	public static object[] GetDialog(int id)
	{
		Dictionary<object, object> data = FBDialogTableData.GetData();
		if (!data.ContainsKey(id))
			return null;
		Dictionary<object, object> info = (Dictionary<object, object>)data[id];
		if (!info.ContainsKey("dialog"))
			return null;
		return (object[])info["dialog"];
	}
}
