/*
 * Spawns effect prefabs looked up by id and destroys each spawned instance after a duration. Play
 * takes the duration from EffectInfo and hands off to PlayWithTime. PlayWithTime resolves the
 * prefab through EffectInfo and AssetManager, instantiates and parents it, then registers a
 * one-shot TimeManager timer whose callback, OnDelEffect, destroys the instance.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour {
    private static EffectManager mInstance = null;

    void Awake() {
        mInstance = this;
    }

    public static EffectManager GetInstance() {
        return mInstance;
    }

    public static GameObject GetEffectPrefab(string effectId) {
        string path = EffectInfo.GetPath(effectId);
        if (string.IsNullOrEmpty(path)) {
            UtilLog.LogWarning("no effect path:" + effectId);
            return null;
        }
        return (GameObject)AssetManager.GetAsset(path);
    }

    /// <summary>
    /// Timer callback registered by PlayWithTime; param is the spawned instance, and the null check
    /// also covers an instance already destroyed, for example together with its parent.
    /// </summary>
    static void OnDelEffect( object param) {
        GameObject obj = (GameObject)param;
        if (obj == null) {
            return;
        }

        Object.DestroyImmediate(obj);
    }

    public static GameObject PlayWithTime(string effectId, Transform parent, Vector3 pos, Quaternion rot, Vector3 scale, float playTime, bool dontDestroyWithParent = false) {

        GameObject obj = GetEffectPrefab(effectId);
        if (obj == null) {
            UtilLog.LogException("no effect:" + effectId);
            return null;
        }
        // With a parent, the instance starts at the parent's position and pos is ignored; rot is
        // applied again below as a local rotation once the parent is set.
        GameObject rslt = GameObject.Instantiate(obj, parent == null ? pos : parent.position, rot) as GameObject;
        Transform trans = rslt.transform;

        trans.parent = parent;

        trans.localRotation = rot;
        trans.localScale = scale;

        // A negative duration is caught only after instantiation, so the new instance is destroyed
        // and null returned.
        if (playTime < 0) {
            UtilLog.LogError("bad play time of effect:" + effectId);
            GameObject.Destroy(rslt);
            return null;
        }
        // Detaching after scale and rotation were set keeps the effect where it spawned but lets
        // it outlive the parent.
        if (dontDestroyWithParent) {
            trans.parent = null;
        }
        TimeManager.RunAfterTime(playTime, OnDelEffect, rslt);

        return rslt;
    }

    /// <summary>
    /// 产生特效
    /// </summary>
    public static GameObject Play(string effectId, Transform parent, Vector3 pos, Quaternion rot, Vector3 scale, bool dontDistroyWithParent = false) {
        float playTime = EffectInfo.GetPlayTime(effectId);
        return PlayWithTime(effectId, parent, pos, rot, scale, playTime, dontDistroyWithParent);
    }
}
