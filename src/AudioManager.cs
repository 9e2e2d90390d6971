/*
 * Plays sounds as child GameObjects of the single AudioManager instance, each child named after
 * its audio id so it can later be found, re-volumed or stopped by that id. Clips are looked up
 * through AudioInfo and loaded by AssetManager.GetAsset under "Audio/". One-shot and timed sounds
 * get a TimeManager callback that destroys their child once the given time has passed, while
 * PlayForever loops stay until StopAudioById or Clear. The static methods that create or scan
 * children need Awake to have set mInstance first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// a client level audio manager
/// </summary>
public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Volumes given to new sources: bgVolume for PlayForever, effectVolume for the rest; Start
    /// overwrites both with the stored values.
    /// </summary>
    public static float bgVolume = 1.0f;
    public static float effectVolume = 1.0f;

    private static AudioManager mInstance = null;
    /// <summary>
    /// Id last started by PlaySingleBuilding; empty means there is nothing for StopSingleBuilding
    /// to stop.
    /// </summary>
    private static string singleBuildingAudioId = string.Empty;

    /// <summary>
    /// Ids currently sounding through QueueOnce; an id is removed when its scheduled delete runs,
    /// or by Clear.
    /// </summary>
    private static List<string> queueAudioList = new List<string>();

    /// <summary>
    /// Last SelectArmy.SelectVersion seen by PlayArmyOrderAudio; starting at -1 makes the first
    /// call count as a new selection unless SelectVersion is itself -1.
    /// </summary>
    private static int previousArmySelectVertion = -1;
    /// <summary>
    /// Source of the last army order sound; once PlayOnce's scheduled delete destroys its
    /// GameObject, Unity's overloaded == reports it as null, which lets the next order in the same
    /// selection play.
    /// </summary>
    private static AudioSource currentPlayingArmyAudio = null;
    /// <summary>
    /// Last source started by QueueOnce, stopped when a different queued id starts so queued sounds
    /// cut each other off instead of overlapping.
    /// </summary>
    private static AudioSource currentPlayingAudio;

    private void Awake()
    {
        mInstance = this;
    }

    void Start()
    {
        // Sources created before Start keep their old volume until a setter calls
        // RefreshAudioVolume.
        bgVolume = ClientStore.GetBgAudioVolume();
        effectVolume = ClientStore.GetEffectAudioVolume();
    }

    public static void SetBgAudioVolume(float val)
    {
        bgVolume = val;
        RefreshAudioVolume();
    }

    public static void SetEffectAudioVolume(float val)
    {
        effectVolume = val;
        RefreshAudioVolume();
    }

    static void RefreshAudioVolume()
    {
        if (mInstance == null)
        {
            return;
        }

        // Each child was made by CreateAudio2D, so it carries an AudioSource and is named after
        // its audio id.
        foreach (Transform child in mInstance.transform)
        {
            AudioSource soundEffect = child.GetComponent<AudioSource>();
			// For example, a child named "m143" gets bgVolume, as does any id once registered by
			// PlayForever; every other child gets effectVolume.
			soundEffect.volume = IsBgAudio(child.name) ? bgVolume : effectVolume;
        }
    }

    /// <summary>
    /// Ids ever passed to PlayForever; nothing here removes them, so later one-shots of such an id
    /// also take bgVolume on refresh.
    /// </summary>
    static List<string> foreverAudioIds = new List<string>();

    static string[] bgAudioIds = new string[]
    {
        "m143",//主场景背景音乐
        "m144",//登陆背景音乐
        "m145",//战场背景音乐
    };

    static bool IsBgAudio(string audioId)
    {
        if (foreverAudioIds.Contains(audioId))
        {
            return true;
        }
        foreach (string str in bgAudioIds)
        {
            if (audioId == str)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 保存背景音乐和特效音量
    /// </summary>
    public static void SaveAudioVolume()
    {
        // The setters only change the statics; this writes both back through ClientStore.
        ClientStore.SetBgAudioVolume(bgVolume);
        ClientStore.SetEffectAudioVolume(effectVolume);
    }

    public static AudioManager GetInstance() { return mInstance; }

    /// get audio clip of id : audioId
    public static AudioClip GetAudioClip(string audioId)
    {
        string audioFilePath = AudioInfo.GetAudioPath(audioId);
        // The "as" cast yields null when nothing loads or the asset is not an AudioClip; GetAsset
        // first checks its cache and then loads from Resources with the extension removed.
        return AssetManager.GetAsset("Audio/" + audioFilePath) as AudioClip;
    }

    static AudioSource CreateAudio2D(AudioClip clip, string audioId)
    {
        // The child's name is the id itself; StopAudioById, IsBgAudio and OnDelQueueAudio all
        // depend on that.
        string childName = audioId;
        GameObject child = new GameObject(childName);
        // Parenting under the manager is what lets Clear, StopAudioById and RefreshAudioVolume
        // find the source.
        child.transform.parent = mInstance.transform;
        return child.AddComponent<AudioSource>();
    }

    /// on audio clip play end
    /// the param must be a game object which was created by me
    static void OnDelAudio(object param)
    {
        // If Clear or StopAudioById already destroyed the object, Unity's == treats it as null and
        // this scheduled call does nothing.
        GameObject a = (GameObject)param;
        if (a != null)
        {
            DestroyImmediate(a);
        }
    }

    /// <summary>
    /// we should start the destroy en time.
    /// </summary>
    /// <param name="audioId"></param>
    /// <param name="a"></param>
    private static void AddToPlayingTable(string audioId, AudioSource a)
    {
    }

    /// <summary>
    /// when play end
    /// </summary>
    /// <param name="audioId"></param>
    /// <param name="a"></param>
    private static void DelFromPlayingTable(string audioId, AudioSource a)
    {
    }

    /// <summary>
    /// play a clip once
    /// </summary>
    /// <param name="audioId"></param>
    /// <returns></returns>
    public static AudioSource PlayOnce(string audioId)
    {
        // A missing clip logs and returns null; PlayArmyOrderAudio stores that null as its current
        // source.
        AudioClip clip = GetAudioClip(audioId);
        if (clip == null)
        {
            UtilLog.LogError("no audioclip of id:" + audioId);
            return null;
        }

        AudioSource child = CreateAudio2D(clip, audioId);
        child.clip = clip;
        child.loop = false;
        child.volume = effectVolume;
        child.Play();
        // The GameObject is deleted after one clip length, so the source lives for exactly one
        // scheduled playthrough.
        float playtime = clip.length;
        TimeManager.RunAfterTime(playtime, new ScheduleCallback(OnDelAudio), child.gameObject);
        return child;
    }

    public static void QueueOnce(string audioId)
    {
        // An id already sounding is dropped, not restarted.
        if (queueAudioList.Contains(audioId))
        {
            return;
        }
        queueAudioList.Add(audioId);

        // Stopping does not destroy the previous source; its scheduled delete still runs later and
        // only then frees its id in queueAudioList.
        if (currentPlayingAudio)
        {
            currentPlayingAudio.Stop();
        }
        AudioClip clip = GetAudioClip(audioId);
        if (clip == null)
        {
            UtilLog.LogError("no audioclip of id:" + audioId);
            return;
        }

        AudioSource child = CreateAudio2D(clip, audioId);
        child.clip = clip;
        child.loop = false;
        child.volume = effectVolume;
        child.Play();

        float playtime = clip.length;
        // OnDelQueueAudio is used instead of OnDelAudio so the id leaves queueAudioList when the
        // clip's time is up.
        TimeManager.RunAfterTime(playtime, new ScheduleCallback(OnDelQueueAudio), child.gameObject);

        currentPlayingAudio = child;
    }

    static void OnDelQueueAudio(object param)
    {
        GameObject a = (GameObject)param;
        if (a != null)
        {
            // The object's name is its audio id, so this frees the id for the next QueueOnce.
            queueAudioList.Remove(a.name);
            DestroyImmediate(a);
        }
    }

    /// <summary>
    /// Minimum gap in seconds between any two PlayOnceLimited sounds, whatever their ids.
    /// </summary>
    static float MIN_ANY_ONE_SHOT_INTERVAL = 0.04f;
    static float anyOneShotLastPlayTime = 0;
    /// <summary>
    /// Per-id time of the last PlayOnceLimited play, in realtimeSinceStartup seconds.
    /// </summary>
    static Dictionary<string, float> onceAudioLastPlayMap = new Dictionary<string, float>();

    static float GetOnceAudioLastPlayTime(string audioId)
    {
        // An id never played reads as 0, so within 0.3 s of startup it is still blocked: now 0.2
        // gives 0 + 0.3 >= 0.2.
        float lastTime = 0;
        onceAudioLastPlayMap.TryGetValue(audioId, out lastTime);
        return lastTime;
    }

    static float GetMinOnceAudioInterval()
    {
        return 0.3f;
    }

    /// <summary>
    /// 播放短的音效
    /// </summary>
    /// <param name="audioId"></param>
    public static void PlayOnceLimited(string audioId)
    {
        // realtimeSinceStartup keeps running when Time.timeScale is changed, so the limits hold in
        // real seconds.
        float now = Time.realtimeSinceStartup;
        float lastTime = GetOnceAudioLastPlayTime(audioId);
        // Same-id limit: last play 10.0, now 10.25 gives 10.3 >= 10.25 and is skipped; at 10.31 it
        // plays.
        if (lastTime + GetMinOnceAudioInterval() >= now)
        {
            //播放过于频繁，不播放
            return;
        }
        if (anyOneShotLastPlayTime + MIN_ANY_ONE_SHOT_INTERVAL >= now)
        {
            //频率避免冲突，防止有的三个声音重叠
            return;
        }

        // Times are recorded only when a play goes ahead, so skipped calls do not extend the
        // window; they are set before PlayOnce, so a missing clip still counts.
        onceAudioLastPlayMap[audioId] = now;
        anyOneShotLastPlayTime = now;
        PlayOnce(audioId);
    }

    /// <summary>
    /// start a loop that last "playTime"
    /// </summary>
    /// <param name="audioId"></param>
    /// <param name="playTime"></param>
    /// <returns></returns>
    public static AudioSource PlayWithTime(string audioId, float playTime)
    {
        AudioClip clip = GetAudioClip(audioId);
        AudioSource child = CreateAudio2D(clip, audioId);
        child.clip = clip;
        // The clip loops until the delete after playTime, so playTime may be shorter or longer
        // than the clip.
        child.loop = true;
        child.volume = effectVolume;
        child.Play();
        TimeManager.RunAfterTime(playTime, new ScheduleCallback(OnDelAudio), child.gameObject);
        return child;
    }

    /// <summary>
    /// never end until stop manuelly
    /// </summary>
    /// <param name="audioId"></param>
    /// <returns></returns>
    public static AudioSource PlayForever(string audioId)
    {
        AudioClip clip = GetAudioClip(audioId);
        AudioSource child = CreateAudio2D(clip, audioId);
        child.clip = clip;
        child.loop = true;
        child.volume = bgVolume;
        // Registering the id makes RefreshAudioVolume keep giving it bgVolume.
        if (!foreverAudioIds.Contains(audioId))
        {
            foreverAudioIds.Add(audioId);
        }
        child.Play();
        // No delete is scheduled here; the loop lasts until StopAudioById or Clear removes it.
        return child;
    }

    /// stop a playing (looping) audio clip
    public static void StopAudioById(string audioId)
    {
        // stop looping sound, mainly used by
        // 1. scene audio
        // 2. global sound effect
        if (mInstance == null)
        {
            return;
        }
        // Matches are gathered first, then destroyed, so every child with this name goes,
        // one-shots of the same id included.
        List<Transform> delList = new List<Transform>();
        foreach (Transform child in mInstance.transform)
        {
            if (audioId == child.name)
            {
                delList.Add(child);
            }
        }
        foreach (Transform child in delList)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// clear all
    /// </summary>
    public static void Clear()
    {
        if (mInstance == null)
        {
            return;
        }
        foreach (Transform child in mInstance.transform)
        {
            // Destroy takes effect at the end of the frame, so the children still sit under the
            // transform until then.
            Destroy(child.gameObject);
        }
        // Queued ids are freed at once; their pending delete callbacks later find destroyed
        // objects and do nothing.
        queueAudioList.Clear();
    }

    /// @实现接口， 必须先实例化， 再初始化
    public static void Init()
    {
        Clear();
    }

    /// <summary>
    /// 播放一级按钮点击音效
    /// </summary>
    public static void PlayFirstLevelBtnAudio()
    {
        PlayOnce("m151");
    }

    /// <summary>
    /// 播放二级按钮点击音效
    /// </summary>
    public static void PlaySecondLevelBtnAudio()
    {
        PlayOnce("m152");
    }

    /// <summary>
    /// 播放指定id特效
    /// </summary>
    /// <param name="audioId"></param>
    public static void PlaySingleBuilding(string audioId)
    {
        PlayOnce(audioId);
        // The id is remembered even when PlayOnce found no clip.
        singleBuildingAudioId = audioId;
    }

    /// <summary>
    ///  先停止上一个建筑物音效的播放，然后再播放指定id音效
    /// </summary>
    /// <param name="audioId"></param>
    public static void PlaySingleAndStopForwardBuilding(string audioId)
    {
        StopSingleBuilding();

        PlaySingleBuilding(audioId);
    }

    /// <summary>
    /// 停止播放当前建筑物的音效
    /// </summary>
    public static void StopSingleBuilding()
    {
        if (!string.IsNullOrEmpty(singleBuildingAudioId))
        {
            // Every child with this id stops, including ones started by other calls.
            StopAudioById(singleBuildingAudioId);
            singleBuildingAudioId = string.Empty;
        }
    }

    /// <summary>
    /// 播放建筑物的音效
    /// </summary>
    /// <param name="buildingId"></param>
    public static void PlaySelectBuilding(string buildingId)
    {
        StopSingleBuilding();

        string audioId = BuildingInfo.GetClickAudioId(buildingId);

        PlaySingleBuilding(audioId);

    }

    /// <summary>
    /// 播放建筑物移动的音效
    /// </summary>
    /// <param name="buildingId"></param>
    public static void PlayMoveBuilding(string buildingId)
    {
        StopSingleBuilding();

        PlaySingleBuilding("m148");
    }

    /// <summary>
    /// 播放登陆背景音效
    /// </summary>
    public static void PlayLoginBg()
    {
        // Clearing first leaves only this background loop playing, and also cuts any one-shots.
        Clear();
        PlayForever("m144");
    }

    /// <summary>
    /// 播放主场景背景音效
    /// </summary>
    public static void PlayMainSceneBg()
    {
        Clear();
        PlayForever("m143");
    }

    /// <summary>
    /// 播放战场景背景音效(如果不指定音效，默认为标准版背景音效)
    /// </summary>
    public static void PlayFightSceneBg(string audioId = "")
    {
        Clear();
        // An empty id falls back to the default battle background.
        if (audioId.Length > 0)
        {
            PlayForever(audioId);
        }
        else
        {
            PlayForever("m145");
        }
    }

    /// <summary>
    /// 播放内政背景音效
    /// </summary>
    public static void PlayVisitSceneBg()
    {
        Clear();
        PlayForever("m185");
    }

    /// <summary>
    /// 播放空降音效
    /// </summary>
    public static void PlayRollInAudio()
    {
        QueueOnce("m165");
    }

    /// <summary>
    /// 播放空降结束音效
    /// </summary>
    public static void PlayRollInEndAudio()
    {
        QueueOnce("m166");
    }

    /// <summary>
    /// 播放登出音效
    /// </summary>
    public static void PlayRollOutAudio()
    {
        QueueOnce("m167");
    }

    /// <summary>
    /// 播放家园被攻击的音效
    /// </summary>
    public static void PlayWarningAudio()
    {
        QueueOnce("m155");
    }

    /// <summary>
    /// 播放矿物少音效
    /// </summary>
    public static void PlayLessMineralAudio()
    {
        QueueOnce("m158");
    }

    /// <summary>
    /// 播放气少音效
    /// </summary>
    public static void PlayLessGasAudio()
    {
        QueueOnce("m159");
    }

    /// <summary>
    /// 播放暗物质少音效
    /// </summary>
    public static void PalyLessDarkMatterAudio()
    {
        QueueOnce("m157");
    }

    /// <summary>
    /// 播放人口不足音效
    /// </summary>
    public static void PlayLessPopulationAudio()
    {
        QueueOnce("m161");
    }

    /// <summary>
    /// 播放距离太远不能前往音效
    /// </summary>
    public static void PlayCannotReachAudio()
    {
        QueueOnce("m154");
    }

    /// <summary>
    /// 播放取消建造建筑物音效
    /// </summary>
    public static void PlayCancelCreateAudio()
    {
        QueueOnce("m160");
    }

    /// <summary>
    /// 播放科技升级完成/建筑物解锁完成音效
    /// </summary>
    public static void PlayRearchOrUnlockFinishAudio()
    {
        QueueOnce("m168");
    }

    /// <summary>
    /// 播放获取新战报音效
    /// </summary>
    public static void PlayNewFightEmailAudio()
    {
        PlayOnce("m153");
    }

    /// <summary>
    /// 播放指定派兵建筑物训练完成音效
    /// </summary>
    /// <param name="soldierType"></param>
    public static void PlaySoldierTrainFinishAudio(string soldierType)
    {
        string audioId = SoldierBuildInfo.GetFinishTrainAudio(soldierType);

        // Queued, so a training-finished sound cannot overlap another queued sound.
        QueueOnce(audioId);
    }

    public static void PlayTypeWriter()
    {
        PlayOnce("m186");
    }

    public static void PlayArmyOrderAudio(Soldier soldier)
    {
        if (soldier == null || soldier.OrderAudios.Count == 0)
        {
            return;
        }


        // Random.Range with ints excludes the upper bound, giving an index from 0 to Count - 1.
        int rr = Random.Range(0,soldier.OrderAudios.Count);
        string AudioId = soldier.OrderAudios[rr];


        // A new selection cuts the current order sound and plays at once; within the same
        // selection a new one plays only after the previous object has been destroyed or PlayOnce
        // returned null.
        if (previousArmySelectVertion != SelectArmy.SelectVersion)
        {
            previousArmySelectVertion = SelectArmy.SelectVersion;
            if (currentPlayingArmyAudio != null)
            {
                currentPlayingArmyAudio.Stop();
            }
            currentPlayingArmyAudio = PlayOnce(AudioId);
        }
        else
        {
            if (currentPlayingArmyAudio != null)
            {
                return;
            }
            currentPlayingArmyAudio = PlayOnce(AudioId);
        }
    }
}
