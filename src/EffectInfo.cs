/*
 * Reads an effect's prefab path and play time from EffectData; unknown ids give null and 0
 * respectively.
 */
using System;

public class EffectInfo
{
    public static string GetPath(string effectId)
    {
        return (string)EffectData.GetValueByKey(effectId, "path");
    }

    public static float GetPlayTime(string effectId)
    {
        object value = EffectData.GetValueByKey(effectId, "PlayTime");
        return (float)Convert.ToDouble(value);
    }
}
