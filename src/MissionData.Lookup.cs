/*
 * Exposes the shared static record table and reads one field of one record by id and key.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class MissionData : ScriptableObject {
	public static Dictionary<object, object> GetData()
	{
		return data;
	}

	public static object GetValueByKey(object id, object key)
    {
        try
        {
            Dictionary<object, object> itemDic = (data[id] as Dictionary<object, object>);
            return itemDic[key];
        }
        catch(Exception)
        {
            // A missing id or key, or a record that is not a dictionary, ends here as null.
            return null;
        }
    }
}
