/*
 * Turns touch input from the FingerGestures library into prioritised callbacks. The gesture
 * handlers pack finger indices, positions and deltas into an object list and pass it to DealEvent.
 * DealEvent walks the callbacks that RegisterEvent stored for that gesture type, in ascending
 * order key, until one of them consumes the event. The static fields are shared by all instances:
 * the callback table, a finger whose taps are suppressed after a long press, and a cached first
 * finger-up used to build a two-finger release. Losing or gaining application focus clears the
 * suppressed finger and the cached finger-up.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

public class FingerManager : MonoBehaviour {
	/// <summary>
    /// 手势函数
    /// </summary>
    public delegate bool GestureFunc(System.Object param);

    /// <summary>
    /// Order values become keys in a SortedDictionary, so a lower value is offered the event first:
    /// the newbie guide (1) runs before the camera (7000). Registering twice with the same gesture
    /// and order replaces the earlier callback.
    /// </summary>
    public const int ORDER_NEWBIE_GUIDE = 1;//新手引导
    public const int ORDER_GUIDE = 500;
    public const int ORDER_SEVEN_DAY_GUIDE = 501;
	public const int ORDER_SELECT_ARMY = 1000;
	public const int ORDER_MOVE_ARMY = 2000;
	public const int ORDER_FIGHT = 3000;
    public const int ORDER_MASS_POINT = 4000;
    public const int ORDER_BUILDING = 5000;
    public const int ORDER_BUILD_AREA = 6000;
    public const int ORDER_CAMERA = 7000;

    // 事件表
    static Dictionary<GestureType, SortedDictionary<int, GestureFunc>> eventTable;

    /// <summary>
    /// -1 means no finger is shielded. OnLongPress sets it, and OnFingerDown and ClearCacheEvent
    /// reset it.
    /// </summary>
    static int shieldTapFingerIndex = -1;//长按后，屏蔽这个索引的Finger;如果你要屏蔽多个索引，你可以把这里修改成Index是Key的字典表；

    /// <summary>
    /// 手势类型
    /// </summary>
    public enum GestureType
    {
        Tap = 1,            // 单击
        DoubleTap = 2,      // 双击
        DragBegin = 3,     // 拖拽开始
        DragMove = 4,      // 拖拽中
        DragEnd = 5,	   // 拖拽结束
        PinchBegin = 6,    // 缩放开始
        PinchMove = 7,     // 缩放中
        PinchEnd = 8,      // 缩放结束
        LongPress = 9,     // 长按
        TwoFingersDown = 10,// 两滴手指同时按下屏幕
        TwoFingersUp = 11,  // 两滴手指同时离开屏幕 
        FingerDown = 12,    // 一滴手指按下屏幕
        FingerUp = 13,      // 一滴手指离开屏幕
    }
    /// <summary>
    /// 缓存的手指事件
    /// </summary>
    public class CacheFingerEvent
    {
        public int fingerIndex;
        public float startTime;
        public Vector2 position = Vector2.zero;

        public CacheFingerEvent(int fingerIndex, float startTime, Vector2 position)
        {
            this.fingerIndex = fingerIndex;
            this.startTime = startTime;
            this.position = position;
        }
    }
    /// <summary>
    /// Holds the first lifted finger of a possible two-finger release, stamped with
    /// realtimeSinceStartup. It is reset to null once the pair completes or when nothing is
    /// waiting.
    /// </summary>
    private static CacheFingerEvent cacheFingerUp = null;
    private void ClearCacheEvent()
    {
        shieldTapFingerIndex = -1;
        cacheFingerUp = null;
    }
    /// <summary>
    /// 分发手势事件
    /// 回调返回 true 表示事件不再继续下发，此时本函数返回 false
    /// 回调返回 false 表示事件继续下发，给下一个模块使用
    /// </summary>
    private bool DealEvent(GestureType gt, System.Object args)
    {
        // The heartbeat call runs before any lookup, so it happens for every dispatched gesture,
        // even one with no listeners.
        TcpRpc.CallHeartBeat();
        if (eventTable == null)
        {
            return false;
        }

        if (!eventTable.ContainsKey(gt))
        {
            return false;
        }

        SortedDictionary<int, GestureFunc> list = eventTable[gt];
        if (list == null)
        {
            return false;
        }
        // Iterates over a snapshot of the keys, so callbacks can register or unregister during
        // dispatch. TryGetValue skips orders removed in the meantime. For example, with orders 500
        // and 7000 registered, if 500 returns true then 7000 is never called.
        foreach (int order in list.Keys.ToList())
        {
            GestureFunc func;
            if (!list.TryGetValue(order, out func))
            {
                continue;
            }
            // A null callback is logged and skipped, so it does not block later orders.
            if (func == null)
            {
                UtilLog.LogError("bad cb when call gesture:" + gt + "," + order);
                continue;
            }

            if (func(args))
            {
                return false;
            }
        }
        return true;
    }

    #region 自带手势事件

    private void OnTap(TapGesture gesture)
    {
        int fingerIndex = gesture.Fingers[0].Index;
        // A finger that just produced a long press has its following tap dropped.
        if (fingerIndex == shieldTapFingerIndex)
        {
            return;
        }
        Vector2 pos = gesture.Position;
        // Payload layout for Tap and DoubleTap is [int fingerIndex, Vector2 position].
        List<System.Object> param = new List<System.Object>();
        param.Add(fingerIndex);
        param.Add(pos);
        DealEvent(GestureType.Tap, param);
        
    }

    private void OnDoubleTap(TapGesture gesture)
    {
        int fingerIndex = gesture.Fingers[0].Index;
        if (fingerIndex == shieldTapFingerIndex)
        {
            return;
        }
        Vector2 pos = gesture.Position;
        List<System.Object> param = new List<System.Object>();
        param.Add(fingerIndex);
        param.Add(pos);
        DealEvent(GestureType.DoubleTap, param);
    }
    private void OnDrag(DragGesture gesture)
    {
        FingerGestures.Finger finger = gesture.Fingers[0];
        int fingerIndex = finger.Index;
        Vector2 fingerPos = finger.Position;
        List<System.Object> param = new List<System.Object>();

        // DragBegin sends [index, position]. DragMove and DragEnd append DeltaMove as a third
        // element.
        if (gesture.Phase == ContinuousGesturePhase.Started)
        {
            param.Add(fingerIndex);
            param.Add(fingerPos);
            DealEvent(GestureType.DragBegin, param);
        }
        else if (gesture.Phase == ContinuousGesturePhase.Updated)
        {
            param.Add(fingerIndex);
            param.Add(fingerPos);
            param.Add(gesture.DeltaMove);
            DealEvent(GestureType.DragMove, param);
        }
        else if (gesture.Phase == ContinuousGesturePhase.Ended)
        {
            param.Add(fingerIndex);
            param.Add(fingerPos);
            param.Add(gesture.DeltaMove);
            DealEvent(GestureType.DragEnd, param);
        }
    }
    private void OnPinch(PinchGesture gesture)
    {
        FingerGestures.Finger finger1 = gesture.Fingers[0];
        FingerGestures.Finger finger2 = gesture.Fingers[1];
        int fingerIndex1 = finger1.Index;
        int fingerIndex2 = finger2.Index;
        Vector2 finger1Pos = finger1.Position;
        Vector2 finger2Pos = finger2.Position;
        List<System.Object> param = new List<System.Object>();
        // Pinch payloads are [index1, pos1, index2, pos2]. PinchMove and PinchEnd append Delta as
        // a fifth element.
        if (gesture.Phase == ContinuousGesturePhase.Started)
        {
            param.Add(fingerIndex1);
            param.Add(finger1Pos);
            param.Add(fingerIndex2);
            param.Add(finger2Pos);
            DealEvent(GestureType.PinchBegin, param);
        }
        else if (gesture.Phase == ContinuousGesturePhase.Updated)
        {
            param.Add(fingerIndex1);
            param.Add(finger1Pos);
            param.Add(fingerIndex2);
            param.Add(finger2Pos);
            param.Add(gesture.Delta);
            DealEvent(GestureType.PinchMove, param);
        }
        else if (gesture.Phase == ContinuousGesturePhase.Ended)
        {
            param.Add(fingerIndex1);
            param.Add(finger1Pos);
            param.Add(fingerIndex2);
            param.Add(finger2Pos);
            param.Add(gesture.Delta);
            DealEvent(GestureType.PinchEnd, param);
        }
    }
    /// <summary>
    /// 当手指进行持续触摸一定时间后产生该事件
    /// </summary>
    /// <param name="gesture"></param>
    private void OnLongPress(LongPressGesture gesture)
    {
        int fingerIndex = gesture.Fingers[0].Index;
        Vector2 pos = gesture.Position;
        List<System.Object> param = new List<System.Object>();
        param.Add(fingerIndex);
        param.Add(pos);
        DealEvent(GestureType.LongPress, param);

        // The shield is set after dispatch, so the long-press listeners still run. Only later Tap
        // and DoubleTap events from this finger are suppressed.
        shieldTapFingerIndex = fingerIndex;//长按后，屏蔽长按这个索引的Finger的Tap;
        //如果你要屏蔽多个索引，你可以把这里修改成Index是Key的字典表；
        
    }

    #endregion

    /// <summary>
    /// 获取当前屏幕上手指数目(FingerDown增加手指，FingerUp减少手指,暂不确定给的事件顺序是先增加还是先减少)
    /// </summary>
    /// <returns></returns>
    private int GetFingerCountOnScreen()
    {
        // A null touch list counts as zero fingers.
        if (FingerGestures.Touches == null)
        {
            return 0;
        }
        return FingerGestures.Touches.Count;
    }

    /// <summary>
    /// 获取屏幕上当前触碰点数
    /// </summary>
    /// <returns></returns>
    private int GetTouchCount()
    {
        return Input.touchCount;
    }
    /// <summary>
    /// 检查是否有两个手指落下，并触发两个手指落下的回调
    /// </summary>
    /// <returns></returns>
    private bool CheckTwoFingersDown(FingerDownEvent e)
    {
        int currFingerCount = GetFingerCountOnScreen();
        // Only exactly two fingers qualify. If a third finger goes down, the count is 3 and a
        // plain FingerDown is sent instead.
        if (2 != currFingerCount)
        {
            return false;
        }
        FingerGestures.Finger fingerDown1 = FingerGestures.Touches[0];
        FingerGestures.Finger fingerDown2 = FingerGestures.Touches[1];
        // The absolute difference of the two fingers' TimeStationary values is passed on as
        // deltaTime.
        float timeOffset = Math.Abs(fingerDown1.TimeStationary - fingerDown2.TimeStationary);
        // Returns true whatever the listeners answered, so the second finger never also produces a
        // plain FingerDown.
        OnTwoFingersDown(fingerDown1.Index, fingerDown1.Position, fingerDown2.Index, fingerDown2.Position, timeOffset);
        return true;
    }

    
    private bool OnTwoFingersDown(int fingerIndex1, Vector2 pos1, int fingerIndex2, Vector2 pos2, float deltaTime)
    {
        List<System.Object> param = new List<System.Object>();
        param.Add(fingerIndex1);
        param.Add(pos1);
        param.Add(fingerIndex2);
        param.Add(pos2);
        param.Add(deltaTime);
        return DealEvent(GestureType.TwoFingersDown, param);
    }

    private void OnFingerDown(FingerDownEvent e)
    {
        // Any new finger down lifts the tap shield.
        shieldTapFingerIndex = -1;
        if (CheckTwoFingersDown(e))
        {
            return;
        }
        List<System.Object> param = new List<System.Object>();
        var finger = e.Finger;
        param.Add(finger.Index);
        param.Add(finger.Position);
        DealEvent(GestureType.FingerDown, param);
    }
    /// <summary>
    /// 检查是否有两个手指离开屏幕，并触发两个手指离开的回调
    /// (当只有一只手指离开屏幕，这种复合事件会暂时缓存，要么等第二只手指离开，要么超时了)
    /// </summary>
    /// <returns></returns>
    private bool CheckTwoFingersUp(FingerUpEvent e)
    {
        int currFingerCount = GetFingerCountOnScreen();
        // With two or more fingers still down, no two-finger release can be forming.
        if (currFingerCount >= 2)
        {
            return false;
        }
        // Example: finger 0 lifts at 10.0 s while finger 1 stays down, so finger 0 is cached and
        // its own FingerUp is still sent. Finger 1 lifts at 10.3 s, the count is 0, and
        // TwoFingersUp fires with a deltaTime of 0.3 instead of a FingerUp.
        if (currFingerCount == 1)
        {//如果只有一指松开，先缓存这个事件
            cacheFingerUp = new CacheFingerEvent(e.Finger.Index,UnityEngine.Time.realtimeSinceStartup,e.Position);
            return false;
        }
        else if (currFingerCount == 0)
        {//如果缓存中有事件，则激励Up，否则，需要考虑两个手指同时Up的情况
            if (cacheFingerUp != null)
            {
                float timeOffset = Math.Abs(UnityEngine.Time.realtimeSinceStartup - cacheFingerUp.startTime);
                OnTwoFingersUp(cacheFingerUp.fingerIndex, cacheFingerUp.position, e.Finger.Index, e.Position, timeOffset);
                cacheFingerUp = null;
                return true;//cacheFingerUp != null的时候，到达这里。
            }else{
                //检查一下Touch是否还在，如果在,缓存这个事件，如果不在,清除缓存
                if(GetTouchCount() == 2)
                {
                    cacheFingerUp = new CacheFingerEvent(e.Finger.Index,UnityEngine.Time.realtimeSinceStartup,e.Position);
                    return false;//等另一个finger Up的时候清除；
                }
                else{
                    // Clears any stale cache so a later single lift cannot pair with an old one.
                    cacheFingerUp = null;
                }
                return false;//cacheFingerUp == null和两个Touch都没有影响的时候，到达这里。

            }
        }
        return false;
    }

    private bool OnTwoFingersUp(int fingerIndex1, Vector2 pos1, int fingerIndex2, Vector2 pos2, float deltaTime)
    {
        List<System.Object> param = new List<System.Object>();
        param.Add(fingerIndex1);
        param.Add(pos1);
        param.Add(fingerIndex2);
        param.Add(pos2);
        param.Add(deltaTime);
        return DealEvent(GestureType.TwoFingersUp, param);
    }

    private void OnFingerUp(FingerUpEvent e)
    {
        // A plain FingerUp is sent unless this up completed a two-finger release.
        if (CheckTwoFingersUp(e))
        {
            return;
        }
        List<System.Object> param = new List<System.Object>();
        var finger = e.Finger;
        param.Add(finger.Index);
        param.Add(finger.Position);
        DealEvent(GestureType.FingerUp, param);
    }

    void OnApplicationFocus(bool focus)
    {
        // Runs on both focus gain and focus loss, dropping a half-built release and the tap
        // shield.
        ClearCacheEvent();
    }


	/// <summary>
    /// 注册事件
    /// 所有系统被激活的时候可以注册事件
    /// </summary>
    public static void RegisterEvent(GestureType gt, int order, GestureFunc callback)
    {
        if (eventTable == null)
        {
            eventTable = new Dictionary<GestureType, SortedDictionary<int, GestureFunc>>();
        }

        SortedDictionary<int, GestureFunc> list;
        if (!eventTable.ContainsKey(gt))
        {
            list = new SortedDictionary<int, GestureFunc>();
            eventTable[gt] = list;
        }
        else
        {
            list = eventTable[gt];
        }

        list[order] = callback;
    }

    /// <summary>
    /// 反注册事件
    /// 系统不需要有效的时候，请注销对应的事件
    /// </summary>
    public static void UnregisterEvent(GestureType gt, int order)
    {
        if (eventTable == null)
        {
            return;
        }

        if (!eventTable.ContainsKey(gt))
        {
            return;
        }

        SortedDictionary<int, GestureFunc> list = eventTable[gt];
        if (list == null)
        {
            return;
        }

        list.Remove(order);
    }

}
