/// <summary>
/// Holds a fixed table of three event records, keyed by the integers 1 to 3, each a dictionary of
/// string fields for name, description and start, end and destroy timestamps. The static
/// constructor builds the table once, and lookups return either the whole table or one field of one
/// record.
/// </summary>
public class LoginEvent : UnityEngine.ScriptableObject
{
    private static System.Collections.Generic.Dictionary<object, object> data;

    static LoginEvent()
    {
        var tmpdata0 = new System.Collections.Generic.Dictionary<object, object>();
        var tmpdataInner0 = new System.Collections.Generic.Dictionary<object, object>();
        tmpdataInner0.Add("destroyTime", "2099-06-10_00:00:00");
        tmpdataInner0.Add("endTime", "2099-05-10_00:00:00");
        tmpdataInner0.Add("name", "登陆抽奖");
        tmpdataInner0.Add("startTime", "2014-03-10_00:00:00");
        tmpdataInner0.Add("desc", "免费抽，免费撸，只为指挥官您的厚爱！");
        // Keys are boxed ints, so lookups must pass an int: a long or a string id such as "1"
        // misses, and GetValueByKey returns null.
        tmpdata0.Add(1, tmpdataInner0);
        var tmpdataInner1 = new System.Collections.Generic.Dictionary<object, object>();
        tmpdataInner1.Add("destroyTime", "2099-06-10_00:00:00");
        tmpdataInner1.Add("endTime", "2099-05-10_00:00:00");
        tmpdataInner1.Add("name", "每日签到");
        tmpdataInner1.Add("startTime", "2014-03-10_00:00:00");
        tmpdataInner1.Add("desc", "轻轻点一点，就是对我们最大的支持！");
        tmpdata0.Add(2, tmpdataInner1);
        var tmpdataInner2 = new System.Collections.Generic.Dictionary<object, object>();
        tmpdataInner2.Add("destroyTime", "2099-06-10_00:00:00");
        tmpdataInner2.Add("endTime", "2099-05-10_00:00:00");
        tmpdataInner2.Add("name", "限制打折");
        tmpdataInner2.Add("startTime", "2014-03-10_00:00:00");
        tmpdataInner2.Add("desc", "限制秒建筑、练兵、研究打折！");
        tmpdata0.Add(3, tmpdataInner2);
        data = tmpdata0;
    }
    
    public static System.Collections.Generic.Dictionary<object, object> GetData()
    {
        // Returns the shared dictionary itself, so a caller that adds or removes entries changes
        // what every later lookup sees.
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
            // A missing id or key throws, and so does a null id or key; all of these become null
            // here, so null cannot tell a missing entry from a stored null.
            return null;
        }    
    }

}
