/*
 * Exposes the shared static table and reads one field of one entry, turning any failed lookup or
 * cast into null instead of throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class ArmyNatureData : ScriptableObject {

    public static Dictionary<object, object> GetData() {
        return data;
    }

    public static object GetValueByKey(object id, object key) {
        try {
            var item = (Dictionary<object, object>)data[id];
            return item[key];
        }
        catch (Exception) {
        }
        return null;
    }
}
