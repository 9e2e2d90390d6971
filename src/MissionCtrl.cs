/*
 * Keeps a client-side cache of missions keyed by mission id and keeps it in step with TaskCtrl as
 * server messages arrive through the static S2C handlers. A single component publishes itself
 * through Instance in Awake. S2CInitMission, S2CUpdateMission, S2CDeleteMission and
 * S2CUpdateDailyMission return early while no instance is set. Mission lists are upserted into
 * TaskCtrl and the cache, while daily mission messages are parsed into DailyTaskEntity objects and
 * handed to DailyTask. Reward claims go out through TcpRpc, and Clear destroys the component and
 * drops the cache and the static reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissionCtrl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and nulled in Clear; Unity's overloaded bool makes the !_instance guards true
    /// both while it is null and once the component is destroyed.
    /// </summary>
    private static MissionCtrl _instance;
    /// <summary>
    /// Mirror of the missions reported to TaskCtrl, keyed by mission id; the upsert in the S2C
    /// handlers means an id is added to TaskCtrl once and later messages for it become updates.
    /// </summary>
    private Dictionary<string, TaskEntity> missionCache = new Dictionary<string, TaskEntity>();
    public static MissionCtrl Instance { get { return _instance; } }

    private NewCountItem newMissionAmount;

    void Awake()
    {
        // The last component to wake replaces any earlier one as Instance.
        _instance = this;
        Init();
    }

    /// <summary>
    /// Init
    /// </summary>
    private void Init()
    {
        // Asks the server for the active mission list, with no arguments.
        TcpRpc.Call(RpcDispatch.RPC_SERVER_GET_ACTIVE_MISSION, null);
    }

    void InitNewMissionAmountTr()
    {
    }

    /// <summary>
    /// S2C:init mission list
    /// </summary>
    /// <param name="json">
    /// [
    ///     [missionId,missionState],
    ///     [missionId,missionState],
    ///     ·····
    /// ]
    /// </param>
    public static void S2CInitMission(object json)
    {
        if (!_instance)
        {
            return;
        }

        List<object> list = (List<object>)json;

        // Each entry must be a List<object> shaped [missionId, missionState], or the cast throws
        // InvalidCastException; the numeric state is converted to the enum.
        foreach (List<object> data in list)
        {
            string missionId = data[0].ToString();
            TaskEntity.MissionState missionState = (TaskEntity.MissionState)Convert.ToInt32(data[1]);

            TaskEntity task = new TaskEntity(missionId, missionState);

            // Upsert: a known id is replaced in the cache and sent to TaskCtrl as an update, and
            // an unknown id is added to both, so receiving the same list twice gives updates
            // rather than a duplicate-key exception.
            if (_instance.missionCache.ContainsKey(missionId))
            {
                //update mission
                TaskCtrl.UpdateMission(task);
                _instance.missionCache[missionId] = task;
            }
            else
            {
                //add mission
                TaskCtrl.AddMission(task);
                _instance.missionCache.Add(missionId, task);
            }
        }
    }

    /// <summary>
    /// S2C:delete mission list
    /// </summary>
    /// <param name="json">
    /// missionId
    /// </param>
    public static void S2CDeleteMission(object json)
    {
        if (!_instance)
        {
            return;
        }

        // The payload is the bare mission id; Remove on an id not in the cache does nothing, but
        // TaskCtrl is still told to delete it.
        string missionId = json.ToString();

        TaskCtrl.DeleteMission(missionId);
        _instance.missionCache.Remove(missionId);
    }

    /// <summary>
    /// S2C:update mission list
    /// </summary>
    /// <param name="json">
    /// [
    ///     [missionId,missionState],
    ///     [missionId,missionState],
    ///     ·····
    /// ]
    /// </param>
    public static void S2CUpdateMission(object json)
    {
        if (!_instance)
        {
            return;
        }

        // Same parsing and upsert as S2CInitMission, so an update for an unseen id adds it.
        List<object> list = (List<object>)json;

        foreach (List<object> data in list)
        {
            string missionId = data[0].ToString();
            TaskEntity.MissionState missionState = (TaskEntity.MissionState)Convert.ToInt32(data[1]);

            TaskEntity task = new TaskEntity(missionId, missionState);

            if (_instance.missionCache.ContainsKey(missionId))
            {
                //update mission
                TaskCtrl.UpdateMission(task);
                _instance.missionCache[missionId] = task;
            }
            else
            {
                //add mission
                TaskCtrl.AddMission(task);
                _instance.missionCache.Add(missionId, task);
            }
        }
    }

    /// <summary>
    /// C2S:claim reward of specified mission item
    /// </summary>
    public void PickReward(string missionId)
    {
        // While a claim is pending, further claims are dropped until pickRewardThreshold seconds
        // (1 by default) after the request, so two taps 0.5 s apart send a single RPC.
        if (isPickRewardFreeze) return;

        isPickRewardFreeze = true;
        StartCoroutine(PickRewardDelay(missionId));
    }

    private bool isPickRewardFreeze;
    private float pickRewardThreshold = 1;
    IEnumerator PickRewardDelay(string missionId)
    {
        List<object> rpcContent = new List<object>()
        {
            missionId
        };
        TcpRpc.Call(RpcDispatch.RPC_SERVER_PICK_MISSION_REWARD, rpcContent);
        // WaitForSeconds counts scaled game time, so the cool-down stretches when Time.timeScale
        // is below 1.
        yield return new WaitForSeconds(pickRewardThreshold);
        isPickRewardFreeze = false;
    }

    /// <summary>
    /// reset mission guide
    /// </summary>
    public void StartGuide(string missionId)
    {
        StartCoroutine(StartGuideAtEndOfFrame(missionId));
    }

    private IEnumerator StartGuideAtEndOfFrame(string missionId)
    {
        // Starts the guide after the current frame has finished rendering, not inside the call
        // that asked for it.
        yield return new WaitForEndOfFrame();
        BaseMissionGuide.StartGuide(missionId);
    }

    //destroy MissionCtrl gameObject
    public void Clear(bool isDelete)
    {
        // Unity defers Destroy to the end of the frame, so the lines below still run on this
        // instance.
        Destroy(gameObject);

        _instance.missionCache.Clear();
        _instance = null;
    }

    void UpdateAmount()
    {
        if (newMissionAmount == null)
            InitNewMissionAmountTr();

        // Finished missions take priority: 2 Finished and 3 Unfinish shows 2 in green, while 0
        // Finished and 3 Unfinish shows 3 in red.
        int amount = 0;

        bool isFinish = false;
        foreach (TaskEntity entity in missionCache.Values)
        {
            if (entity.State == TaskEntity.MissionState.Finished)
            {
                amount++;
            }
        }

        isFinish = amount > 0;

        if (isFinish)
        {
            newMissionAmount.Amount = amount;
            newMissionAmount.TurnGreen();
            return;
        }

        // Only reached when no mission is Finished, so amount is still 0 here.
        foreach (TaskEntity entity in missionCache.Values)
        {
            if (entity.State == TaskEntity.MissionState.Unfinish)
            {
                amount++;
            }
        }
        newMissionAmount.Amount = amount;
        newMissionAmount.TurnRed();
    }

    public static void S2CUpdateDailyMission(object json)
    {
        if (!_instance)
        {
            return;
        }

        if (!DailyTask.Instance)
        {
            return;
        }

        DailyTaskEntity entity = new DailyTaskEntity();

        // The payload must hold finishCnt, refreshTime, refreshCnt and missions; a missing key
        // throws KeyNotFoundException.
        Dictionary<string, object> dic = (Dictionary<string, object>)json;

        int finishCnt = Convert.ToInt32(dic["finishCnt"]);
        int refreshTime = Convert.ToInt32(dic["refreshTime"]);
        int refreshCnt = Convert.ToInt32(dic["refreshCnt"]);

        List<DailyTaskEntityItem> taskList = new List<DailyTaskEntityItem>();
        List<object> list = (List<object>)dic["missions"];
        foreach (List<object> data in list)
        {
            string missionId = data[0].ToString();
            TaskEntity.MissionState missionState = (TaskEntity.MissionState)Convert.ToInt32(data[1]);

            DailyTaskEntityItem task = new DailyTaskEntityItem(missionId, missionState);
            taskList.Add(task);
        }

        // Orders by State descending, so states 0, 2, 1 come out as 2, 1, 0; List.Sort is not
        // stable, so items with equal states may swap.
        taskList.Sort(delegate (DailyTaskEntityItem i1, DailyTaskEntityItem i2)
        {
            return i2.State.CompareTo(i1.State);
        });

        entity.Finished = finishCnt;
        entity.RefreshTime = refreshTime;
        // Any nonzero refresh count, not only 1, marks the list as manually refreshed.
        entity.IsManuallyRefreshed = (refreshCnt == 0) ? false : true;
        entity.Tasks = taskList;

        DailyTask.Instance.OnTaskRefresh(entity);
    }

    public static void S2CDeleteDailyMission(object json)
    {
        if (!DailyTask.Instance)
        {
            return;
        }

        string missionId = json.ToString();

        DailyTask.Instance.OnTaskFinished();
    }

    public static void S2CUpdateOneDailyMission(object json)
    {
        if (!DailyTask.Instance)
        {
            return;
        }

        List<object> list = (List<object>)json;

        // Only the second element of the payload is read, and its first entry must be [missionId,
        // missionState]; for [x, [[id, 2]]] mission id is updated to state 2.
        List<object> item = (List<object>)list[1];
        List<object> data = (List<object>)item[0];

        string missionId = data[0].ToString();
        TaskEntity.MissionState missionState = (TaskEntity.MissionState)Convert.ToInt32(data[1]);

        DailyTaskEntityItem taskItem = new DailyTaskEntityItem(missionId, missionState);
        DailyTask.Instance.OnTaskItemUpdate(taskItem);
    }

}
