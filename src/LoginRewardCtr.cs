/*
 * Drives a spinning highlight over eight reward slots. Awake collects each slot's Flag object and
 * disables the component, SetEnable turns Update on, and Update steps the highlight through SetPos
 * more slowly as nowTime grows. Once nowTime reaches totalTime, the spin stops on the slot whose
 * LoginRewardItem rewardId equals LoginReward.getLoginRewardId, opens the treasure panel for it
 * and destroys this component. GetRewardIndex skips the spin and opens the panel for the matching
 * slot directly.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;

public class LoginRewardCtr:MonoBehaviour
{
    public static LoginRewardCtr Instance;
	private int speed;
    private GameObject oldObj;
    private int index;
    public int lastSpeed=10;
    private List<GameObject> items = new List<GameObject>();
    private int totalTime = 4;//转圈持续时间
    private float nowTime=1;
    void Awake()
    {
        Instance = this;
        for (int i = 0; i < 8; i++)
        {
            // Slots must be children named "0" to "7", each with a child named Flag.
            GameObject item = transform.FindChild("" + i).FindChild("Flag").gameObject;
            items.Add(item);
        }
        // Random.Range with int arguments excludes the upper bound, so the spin starts on a slot
        // from 0 to 6.
        index = UnityEngine.Random.Range(0, 7);
        // Update does not run until SetEnable(true) is called.
        this.enabled = false;
    }

    /// <summary>
    /// 得到奖励点索引值
    /// </summary>
    public void GetRewardIndex()
    {
        StartCoroutine("OnGetRewardIndex");
        
    }
    public IEnumerator OnGetRewardIndex()
    {
        yield return new WaitForEndOfFrame();
        int len = items.Count;
        for (int i = 0; i < len; i++)
        {
            LoginRewardItem tempSp = items[i].transform.parent.GetComponent<LoginRewardItem>();
            // The loop does not stop at a match, so every slot with the matching reward id
            // triggers both calls.
            if (tempSp && tempSp.rewardId == LoginReward.getLoginRewardId())
            {
                LoginReward.SetRewardBtEnable(false);
                LoginReward.EnableBaoCangPanel(true, i);
            }
        }
    }
	void Update()
	{
        nowTime += Time.deltaTime;
        // speed is the whole-second part of nowTime, which starts at 1. For example, nowTime 2.5
        // gives speed 2, so SetPos runs on even frames. From nowTime 4 on, it runs every
        // lastSpeed-th frame.
        if (speed != (int)nowTime)
            speed = (int)nowTime;
        if (0 == speed)
        {
            if (Time.frameCount % 1 == 0)
            {
                SetPos();
            }
        }
        else if (speed > 0 && speed < 4)
        {
            if (Time.frameCount % speed == 0)
            {
                SetPos();
            }
        }
        else
        {
            if (Time.frameCount % lastSpeed == 0)
            {
                SetPos();
            }
        }
	}
    private void SetPos()
    {
        if (oldObj)
        {
            oldObj.SetActive(false);
        }
        // index is read and then incremented, and it wraps to 0 after slot 7.
        oldObj = items[index++];
        oldObj.SetActive(true);
        LoginRewardItem rwItem = oldObj.transform.parent.GetComponent<LoginRewardItem>();
        
        if (index > 7)
        {
            index = 0;
        }
        // The stop needs both enough elapsed time and the current slot holding the reward, so the
        // spin can run past totalTime until it reaches that slot.
        if ((int)nowTime >= totalTime && LoginReward.getLoginRewardId() == rwItem.rewardId)
        {
            LoginReward.EnableBaoCangPanel(true, rwItem);
            this.enabled = false;
            Clear();
        }
    }
    public void SetEnable(bool isEnable)
    {
        this.enabled = isEnable;
    }
    public static void Clear()
    {
        Destroy(Instance);
    }
}
