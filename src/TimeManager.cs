/*
 * Runs callbacks after a delay or repeatedly, counted either in frames or in real seconds, and
 * keeps an estimate of server time. Each request becomes a six-slot ArrayList stored under a new
 * id in frameSchedule or timeSchedule. Update, which needs a TimeManager component active in the
 * scene, walks both tables every frame, calls due callbacks and drops finished entries. Ids come
 * from one counter shared by both tables, so RemoveSchedule can cancel either kind, and 0 means
 * nothing was scheduled.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

//////////////////////////////////////////////////////////////
//时间管理
//////////////////////////////////////////////////////////////

public class TimeManager : MonoBehaviour
{
    private float lastCheckNewDayTime = 0;
    void Update()
    {
        DealWithFrameSchedule();
        DealWithTimeSchedule();
    }

    /// <summary>
    /// Slot layout of a schedule entry: start, interval, remaining run count, callback, args, last
    /// run; the frame and time tables share these indices.
    /// </summary>
    static int INDEX_START_FRAME = 0;
    static int INDEX_START_TIME = 0;
    static int INDEX_INTERVAL_FRAME = 1;
    static int INDEX_INTERVAL_TIME = 1;
    static int INDEX_RUN_CNT = 2;
    static int INDEX_CALLBACK = 3;
    static int INDEX_ARGS = 4;
    static int INDEX_LAST_DEAL_FRAME = 5;
    static int INDEX_LAST_DEAL_TIME = 5;

    //////////////////////////////////////////////////////////////

    public static float syncTime = 0;
    public static int serverTime = 0;

    /// <summary>
    /// Adds only whole seconds elapsed since the last SetServerTime, e.g. server time 1000 set at
    /// realtime 50.0 reads 1003 at realtime 53.7.
    /// </summary>
    public static int GetServerTime()
    {
        float delta = Time.realtimeSinceStartup - syncTime;
        return serverTime + (int)delta;
    }
    public static void SetServerTime(int tm)
    {
        serverTime = tm;
        syncTime = Time.realtimeSinceStartup;
    }


    static int scheduleId = 0;
    /// <summary>
    /// Ids start at 1 and only grow, so 0 is free to signal a rejected or already finished request,
    /// and RemoveSchedule refuses ids of 0 or less.
    /// </summary>
    static int GetNextScheduleId()
    {
        scheduleId++;
        return scheduleId;
    }

    //指定的帧数调用
    //回调函数是普通函数，不要使用IEnumerator
    static Dictionary<int,ArrayList> frameSchedule = new Dictionary<int, ArrayList>();
    static Dictionary<int, ArrayList> timeSchedule = new Dictionary<int, ArrayList>();

    static void DealWithFrameSchedule()
    {
        if (frameSchedule.Count <= 0)
        {
            return;
        }
        int frame = Time.frameCount;

        ArrayList info = null;
        int startFrame;
        int interval;
        int runCnt;
        ScheduleCallback callback;
        object callbackArgs;
        int lastDealFrame;
        ArrayList delIds = new ArrayList();

        // The keys are copied so that callbacks may add or remove schedules during this pass. An
        // entry removed by an earlier callback is skipped.
        int[] keys = new int[frameSchedule.Count];
        // Later removals are collected in delIds and applied after the loop for the same reason.
        frameSchedule.Keys.CopyTo(keys, 0);
        foreach(int id in keys)
        {
            if (!frameSchedule.TryGetValue(id, out info))
            {
                continue;
            }
            if (info == null)
            {
                delIds.Add(id);
                continue;
            }
            //消费信息
            startFrame = (int)info[INDEX_START_FRAME];
            interval = (int)info[INDEX_INTERVAL_FRAME];
            runCnt = (int)info[INDEX_RUN_CNT];
            callback = (ScheduleCallback)info[INDEX_CALLBACK];
            callbackArgs = info[INDEX_ARGS];
            lastDealFrame = (int)info[INDEX_LAST_DEAL_FRAME];

            // Entries whose start frame has not arrived are left untouched.
            if ( startFrame > frame )
            {
                continue;
            }
            // The last-run slot starts equal to the start frame, so the first call comes when the
            // frame reaches start plus interval; RunAfterFrame(3) at frame 100 fires at frame 103.
            int deltaFrame = frame - lastDealFrame;
            if (deltaFrame < 0)
            {
                delIds.Add(id);
                continue;
            }
            if ( deltaFrame >= interval)
            {
                //执行任务
                //允许负数null
                if ( runCnt > 0 )
                {
                    runCnt -- ;
                }
                if (runCnt == 0)
                {
                    // An entry on its last run keeps its old slots; it is removed after the loop.
                    delIds.Add(id);
                } else
                {
                    info[INDEX_RUN_CNT] = runCnt;
                    info[INDEX_LAST_DEAL_FRAME] = frame;
                }
                // Bookkeeping happens before the callback, so a callback may remove its own id or
                // add new schedules; new ids are not in keys and first run next frame.
                if (callback != null)
                {
                    callback(callbackArgs);
                }
            }
        }

        foreach (int id in delIds)
        {
            frameSchedule.Remove(id);
        }
    }
    /// <summary>
    /// Same pass as DealWithFrameSchedule but in seconds of Time.realtimeSinceStartup, reading the
    /// shared slot indices; an entry with a null callback is removed once due.
    /// </summary>
    static void DealWithTimeSchedule()
    {
        if (timeSchedule.Count <= 0)
        {
            return;
        }
        float now = Time.realtimeSinceStartup;

        ArrayList info = null;

        float startTime;
        float interval;
        int runCnt;
        ScheduleCallback callback;
        object callbackArgs;
        float lastDealTime;
        ArrayList delIds = new ArrayList();

        int[] keys = new int[timeSchedule.Count];
        timeSchedule.Keys.CopyTo(keys, 0);
        foreach (int id in keys)
        {
            if (!timeSchedule.TryGetValue(id, out info))
            {
                continue;
            }
            if (info == null)
            {
                delIds.Add(id);
                continue;
            }
            //消费信息
            startTime = (float)info[INDEX_START_FRAME];
            interval = (float)info[INDEX_INTERVAL_FRAME];
            runCnt = (int)info[INDEX_RUN_CNT];
            callback = (ScheduleCallback)info[INDEX_CALLBACK];
            callbackArgs = info[INDEX_ARGS];
            lastDealTime = (float)info[INDEX_LAST_DEAL_FRAME];

            if (startTime > now)
            {
                continue;
            }
            float deltaTime = now - lastDealTime;
            if ( deltaTime < 0)
            {
                delIds.Add(id);
                continue;
            }

            // With interval 0 an entry fires on the first pass at or after its start time, which
            // is how RunAfterTime works.
            if ( deltaTime >= interval)
            {
                //执行任务
                //允许负数null
                if ( runCnt > 0 )
                {
                    runCnt -- ;
                }
                if (runCnt == 0)
                {
                    delIds.Add(id);
                }
                else
                {
                    info[INDEX_RUN_CNT] = runCnt;
                    info[INDEX_LAST_DEAL_FRAME] = now;
                }
                if (callback != null)
                {
                    callback(callbackArgs);
                } else {
                    delIds.Add(id);
                }
            }
        }

        foreach ( int id in delIds)
        {
            timeSchedule.Remove(id);
        }
    }

    //----

    //对应的帧执行
    public static int ScheduleFrame( int startFrame //从哪一帧开始执行，防止产生的时候很远
                                   , int intervalFrame //每过多少帧执行一次
                                   , int runCnt // 执行多少次，负数表示一直执行
                                   , ScheduleCallback callback //执行回调
                                   , object args //回调时参数
        )
    {
        // A start frame earlier than the current one is rejected with 0; the current frame itself
        // is accepted.
        if ( startFrame < Time.frameCount )
        {
            UtilLog.LogWarning("schedule frame should big than Time.frameCount");
            return 0;
        }

        ArrayList info = new ArrayList();
        info.Add(startFrame);
        info.Add(intervalFrame);
        info.Add(runCnt);
        info.Add(callback);
        info.Add(args);
        // The last-run slot begins at the start frame, which delays the first call by one
        // interval.
        info.Add(startFrame);

        int id = GetNextScheduleId();
        frameSchedule[id] = info;

        return id;
    }
    //对应时间执行
    public static int ScheduleTime(float startTime //从哪一个时间开始执行
                                   , float intervalTime //每过多少时间执行一次
                                   , int runCnt // 执行多少次，负数表示一直执行
                                   , ScheduleCallback callback //执行回调
                                   , object args //回调时参数
                                   , bool fixTime //若指定时间在之前返回，是否立即执行一次
        )
    {
        // With fixTime, a past start calls the callback synchronously now, before the entry
        // exists, and then schedules from the current time. That immediate call counts as one of
        // the runCnt runs; when none remain, nothing is scheduled and 0 is returned.
        if ( startTime < Time.realtimeSinceStartup )
        {
            if (!fixTime)
            {
                UtilLog.LogWarning("schedule time should big than Time.realtimeSinceStartup");
                return 0;
            }
            else
            {
                callback(args);
                startTime = Time.realtimeSinceStartup;
                if (runCnt > 0)
                {
                    runCnt--;
                    if (runCnt == 0)
                    {
                        return 0;
                    }
                }
            }
        }

        ArrayList info = new ArrayList();
        info.Add(startTime);
        info.Add(intervalTime);
        info.Add(runCnt);
        info.Add(callback);
        info.Add(args);
        // The last-run slot begins at the start time, so a repeating entry first fires one
        // interval after it.
        info.Add(startTime);

        int id = GetNextScheduleId();
        timeSchedule[id] = info;

        return id;
    }
    //移除已知Id的值
    public static bool RemoveSchedule( int id)
    {
        if (id <= 0)
        {
            return false;
        }

        if (frameSchedule.ContainsKey(id))
        {
            frameSchedule.Remove(id);
            return true;
        }
        if (timeSchedule.ContainsKey(id))
        {
            timeSchedule.Remove(id);
            return true;
        }
        return false;
    }

    //----

    //对应时间执行一次
    public static int RunAfterTime( float afterTime
                               , ScheduleCallback callback
                                   , object args = null)
    {
        // A negative delay with fixTime set runs the callback immediately, and only that once.
        return ScheduleTime(Time.realtimeSinceStartup + afterTime, 0, 1, callback, args, true);
    }
    //对应帧执行一次
    public static int RunAfterFrame( int afterFrame
                                     , ScheduleCallback callback
                                   , object args )
    {
        // A negative afterFrame puts the start before the current frame, so ScheduleFrame rejects
        // it and returns 0.
        return ScheduleFrame(Time.frameCount + afterFrame, 0, 1, callback, args);
    }

    /// <summary>
    /// Turns a server timestamp into a delay using GetServerTime; serverTime 5000 with current
    /// server time 4990 gives a 10 second delay, and a past timestamp runs the callback at once
    /// through RunAfterTime.
    /// </summary>
    public static int RunAtServerTime( int serverTime
                                     , ScheduleCallback callback
                                   , object args)
    {
        float afterTime = serverTime - GetServerTime();
        return RunAfterTime(afterTime, callback, args);
    }

    /// <summary>
    /// A start of 0 lies in the past once the clock has advanced, so the fixTime path calls the
    /// callback immediately and then schedules it from now; at realtime 12.0 with interval 2 the
    /// next call comes at 14.0 or later.
    /// </summary>
    public static int RunTimeEvery(float intervalTime //每过多少时间执行一次
                                   , ScheduleCallback callback //执行回调
                                   , object args //回调时参数
                                   )
    {
        return ScheduleTime(0, intervalTime, -1, callback, args, true);
    }
    //每 interval 执行callback
    public static int RunFrameEvery(int interval
                                     , ScheduleCallback callback
                                   , object args )
    {
        // Starting at the current frame with the last-run slot equal to it makes the first call
        // interval frames from now.
        return ScheduleFrame(Time.frameCount, interval, -1, callback, args);
    }

    /// <summary>
    /// Waits the difference between UtilTime.GetTimeStamp and UtilTime.GetNextTimeStamp(0, 0, 0) in
    /// real seconds, then repeats every 86400 seconds of realtime; e.g. a difference of 3600 fires
    /// an hour from now.
    /// </summary>
    public static int RunAtNewDay(ScheduleCallback callback
                                   , object args )
    {
        int now = UtilTime.GetTimeStamp();
        int next = UtilTime.GetNextTimeStamp(0, 0, 0);
        int interval = next - now;

        return ScheduleTime(Time.realtimeSinceStartup + interval, 86400f, -1, callback, args, true);
    }
}

/// <summary>
/// The args object given when scheduling is passed to the callback unchanged on every run.
/// </summary>
public delegate void ScheduleCallback(object param);//回调类型
