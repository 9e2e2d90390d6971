using System;
using System.Collections.Generic;
using UnityEngine;

public partial class ChallengeTaskData : ScriptableObject
{
    private static Dictionary<object, object> data;

    public static Dictionary<object, object> GetData()
    {
        return data;
    }

    /// <summary>
    /// Any failed lookup gives null: an unknown id or key, a row that is not a dictionary, or data
    /// being null.
    /// </summary>
    public static object GetValueByKey(object id, object key)
    {
        try
        {
            return ((Dictionary<object, object>) data[id])[key];
        }
        catch (Exception)
        {
            return null;
        }
    }
}
