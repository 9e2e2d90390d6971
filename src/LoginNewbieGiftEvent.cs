/// <summary>
/// Holds one record, keyed by int 1, whose rewardIdList field is an object array of four ints;
/// GetValueByKey(1, "rewardIdList") returns that array, and any other id or key gives null.
/// </summary>
public class LoginNewbieGiftEvent : UnityEngine.ScriptableObject
{
    private static System.Collections.Generic.Dictionary<object, object> data;

    static LoginNewbieGiftEvent()
    {
        var tmpdata0 = new System.Collections.Generic.Dictionary<object, object>();
        var tmpdataInner0 = new System.Collections.Generic.Dictionary<object, object>();
        // The array is handed out by reference, so a caller that changes its elements changes them
        // for every later reader.
        tmpdataInner0.Add("rewardIdList", new object[]{7, 8, 30, 35});
        tmpdata0.Add(1, tmpdataInner0);
        data = tmpdata0;
    }
    
    public static System.Collections.Generic.Dictionary<object, object> GetData()
    {
        return data;
    }
    
    public static object GetValueByKey(object id, object key)
    {
        try
        {
            var props = (System.Collections.Generic.Dictionary<object, object>)data[id];
            return props[key];
        }
        catch(System.Exception)
        {
            return null;
        }    
    }

}
