/*
 * Persists player settings and account data through Unity's PlayerPrefs, one fixed string key per
 * value. Private typed helpers do the reads and writes. Int, string and float reads fall back to
 * 0, empty or 0.0 if PlayerPrefs throws, and booleans are stored as 1 or 0 ints. A static run
 * counter decides whether the two audio volumes come from storage or from first-run defaults.
 * SavePlayerPrefs bumps that counter and then asks AudioManager to save its volumes.
 */
using UnityEngine;

public class ClientStore : MonoBehaviour {
    /// <summary>
    /// Cached run count. Only the two audio-volume getters load it from storage, and SetRunTimes
    /// increments this cached value rather than re-reading the stored one.
    /// </summary>
    private static int runTimes;

    // The defination of store keys for storing game setting info locally
    private static string KEY_USER_ID = "uid";
    private static string KEY_USER_NAME = "username";
    private static string KEY_PASSWORD = "passwd";
    private static string KEY_QUALITY = "quality";
    private static string KEY_BG_AUDIO_VOLUME = "bg_audio_volume";
    private static string KEY_EFFECT_AUDIO_VOLUME = "effect_audio_volume";
    private static string KEY_RUN_TIMES = "run_times";
    private static string KEY_SHOPINFO = "shopinfo";
    private static string KEY_EXPJUNGONG = "expjungonginfo";

    //读取Int
    private static int GetIntByKey(string k)
    {
        int intVal;
        try
        {
            // A key that was never written reads as PlayerPrefs' default of 0. The catch only
            // handles an exception thrown by the call itself.
            intVal = PlayerPrefs.GetInt(k);
        }
        catch (System.Exception )
        {
            intVal = 0;
        }

        return intVal;
    }

    //设置Int
    private static void SetIntByKey(string k, int v)
    {
        PlayerPrefs.SetInt(k, v);
    }

    //读取String
    private static string GetStringByKey(string k)
    {
        string strVal;
        try
        {
            strVal = PlayerPrefs.GetString(k);
        }
        catch (System.Exception )
        {
            strVal = string.Empty;
        }

        return strVal;
    }

    //设置String
    private static void SetStringByKey(string k, string v)
    {
        PlayerPrefs.SetString(k, v);
    }

    //读取Bool
    private static bool GetBooleanByKey(string k)
    {
        int intVal = GetIntByKey(k);

        // Any nonzero stored int reads as true, so a key holding 5 counts the same as one holding
        // 1.
        return (intVal == 0) ? false : true;
    }

    //设置Bool
    private static void SetBooleanByKey(string k, bool b)
    {
        int intVal = b ? 1 : 0;
        SetIntByKey(k, intVal);
    }

    //读取Float
    private static float GetFloatByKey(string k)
    {
        float val;
        try
        {
            val = PlayerPrefs.GetFloat(k);
        }
        catch (System.Exception )
        {
            val = 0.0f;
        }

        return val;
    }

    //设置Float
    private static void SetFloatByKey(string k, float v)
    {
        PlayerPrefs.SetFloat(k, v);
    }

    //获取用户ID
    public static string GetUserId()
    {
        return GetStringByKey(KEY_USER_ID);
    }

    public static void SetUserId(string uid)
    {
        SetStringByKey(KEY_USER_ID, uid);
    }

    //获取用户名称
    public static string GetUserName()
    {
        return GetStringByKey(KEY_USER_NAME);
    }

    //设置用户名称
    public static void SetUserName(string uname)
    {
        SetStringByKey(KEY_USER_NAME, uname);
    }

    //获取登录密码
    public static string GetPassword()
    {
        return GetStringByKey(KEY_PASSWORD);
    }

    //设置登录密码
    public static void SetPassword(string passwd)
    {
        SetStringByKey(KEY_PASSWORD, passwd);
    }

    //获取游戏画质
    public static int GetQuality()
    {
        return GetIntByKey(KEY_QUALITY);
    }

    //设置游戏画质
    public static void SetQuality(int level)
    {
        SetIntByKey(KEY_QUALITY, level);
    }

    public static float GetBgAudioVolume()
    {
        // This also refreshes the cached runTimes. A stored count of 0, which includes a key never
        // written, means no save has happened yet, so the 0.5 default is returned instead of the
        // stored float.
        runTimes = GetRunTimes();
        if (runTimes == 0)
        {
            return 0.5f;
        }
        else
        {
            return GetFloatByKey(KEY_BG_AUDIO_VOLUME);
        }
    }

    public static void SetBgAudioVolume(float val)
    {
        SetFloatByKey(KEY_BG_AUDIO_VOLUME, val);
    }

    public static float GetEffectAudioVolume()
    {
        // Same first-run rule as the background volume, with a default of 0.3.
        runTimes = GetRunTimes();
        if (runTimes == 0)
        {
            return 0.3f;
        }
        else
        {
            return GetFloatByKey(KEY_EFFECT_AUDIO_VOLUME);
        }
    }

    public static void SetEffectAudioVolume(float val)
    {
        SetFloatByKey(KEY_EFFECT_AUDIO_VOLUME, val);
    }

    public static int GetRunTimes()
    {
        return GetIntByKey(KEY_RUN_TIMES);
    }

    public static void SetRunTimes()
    {
        // Pre-increment writes the cached count plus one. If GetBgAudioVolume last read 3, this
        // stores 4. If neither volume getter ran in this session, the cached value is 0 and 1 is
        // stored.
        SetIntByKey(KEY_RUN_TIMES, ++runTimes);
    }

    public static void SavePlayerPrefs()
    {
        // After this call the stored count is at least 1, so later volume getters return stored
        // volumes instead of the defaults.
        SetRunTimes();
        AudioManager.SaveAudioVolume();
    }

    public static string GetShopInfo()
    {
        return GetStringByKey(KEY_SHOPINFO);
    }

    public static void SetShopInfo(string info)
    {
        SetStringByKey(KEY_SHOPINFO, info);
    }

    public static string GetExpJunGong()
    {
        return GetStringByKey(KEY_EXPJUNGONG);
    }

    public static void SetExpJunGong(string info)
    {
        SetStringByKey(KEY_EXPJUNGONG, info);
    }
};
