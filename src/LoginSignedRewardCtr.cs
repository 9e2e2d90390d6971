/*
 * Builds the grid of day items for the current month. Init counts the signed days, destroys the
 * previous items, and waits a frame. It then creates one item per day from the daily sign
 * configuration and the bean's sign_day map, marks the signed days, flags the next day to sign,
 * and labels VIP double rewards. The static GetOneDayStatus reads a single day from the same map.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;

public class LoginSignedRewardCtr : MonoBehaviour
{
    public static LoginSignedRewardCtr Instance;

    //已签到天数：Non-persistent
    public int signedCount=0;
    
    /// <summary>
    /// 子元素相关
    /// </summary>
    public List<GameObject> childList = new List<GameObject>();

    void Start()
    {
        // Instance is set before the first build, and LoginSignedReward uses it to reload the grid
        // later.
        Instance = this;
        InitUIData();
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    public void InitUIData()
    {
        StartCoroutine(Init());
    }
    public IEnumerator Init()
    {     
        GetSignedCount();
        DelAllChild();
        // Unity destroys objects at the end of the frame, so waiting here removes the old items
        // before the new ones are laid out.
        yield return new WaitForEndOfFrame();   
        Dictionary<object, object> data = LoginDailySignEvent.GetData();
        int nowMonthDays = UtilMath.GetDaysInMonth();
        GridHelper helper = getGridHelperTr();
        LoginActivityBean bean = LoginActivity.GetBeanByKey(LoginSignedReward.getSignedRewardKey() + "");
        Dictionary<string, object> beanData = bean.data;
        Dictionary<string, object> sign_day = (Dictionary<string, object>)beanData["sign_day"];
        int nowDay = UtilMath.GetNowDateTime().Day;
        bool lockDoor = false;
        for (int i = 0; i < nowMonthDays; i++)
        {
            int day = i + 1;
            // The config is keyed by int day, and sign_day by string day. A day missing from
            // either throws KeyNotFoundException.
            Dictionary<object, object> tempDayData = (Dictionary<object, object>)data[day];
            int signCnt = Convert.ToInt32(tempDayData["signCnt"]);
            object[] rewardIdList = (object[])tempDayData["rewardIdList"];
            Dictionary<object, object> vipRewardIdList = (Dictionary<object, object>)tempDayData["vipRewardIdList"];
            // Only the first reward id in the day's list is shown.
            int rewardId = Convert.ToInt32(rewardIdList[0]);
            //配置表取得奖励内容
            List<object> iconInfo = LoginReward.GetRewardValue(rewardId);
            Transform childTr = AddInboxItem();
            LoginSignedRewardItem itemValue = childTr.GetComponent<LoginSignedRewardItem>();
            
            childList.Add(childTr.gameObject);
            // Signed marks follow the count, not the actual dates. With signedCount 3, days 1 to 3
            // are checked even if the signed days were 5, 9 and 12.
            bool isSigned = signedCount >= day ? true : false;
            bool isNowDaySigned = Convert.ToInt32(sign_day[nowDay + ""]) > 0 ? true : false;
            itemValue.setValue(signCnt, rewardId, isSigned, iconInfo, day);
            
            // With signedCount 3 and today unsigned, day 4 gets the flag. lockDoor keeps the flag
            // to at most one item.
            if (day == (signedCount+1)&&!isNowDaySigned&&!lockDoor)
            {
                itemValue.ShowFlag(); 
                lockDoor = true;
            }

            if (vipRewardIdList.Count==0)
            {
                itemValue.HideDouble();
            }
            else
            {
                // The smallest VIP level in the day's VIP rewards is shown, for example "v2" when
                // the keys are 2 and 5.
                int minVip=GetDicKeyMin(vipRewardIdList);
                itemValue.ShowDouble(minVip);
            }
             // Items are named by day number.
             childTr.name = (i+1)+""; 
        }
        helper.Reposition();
        LoginSignedReward.SetSignedCount(signedCount);

        
    }
    public int GetDicKeyMin(Dictionary<object, object> vipRewardIdList)
    {
        List<int> all = new List<int>();
        // Keys must be boxed ints, or the foreach cast throws InvalidCastException. The method is
        // only called when the dictionary is not empty.
        foreach (int key in vipRewardIdList.Keys)
        {
            all.Add(key);
        }
        return Mathf.Min(all.ToArray());
        
    }

    public bool DelAllChild()
    {
        foreach (GameObject tempGo in childList)
        {
            GameObject.Destroy(tempGo);
        }
        childList.Clear();
        // Always returns true, and childList is empty afterward.
        return true;
    }

    /// <summary>
    /// 得到玩家本月签到天数
    /// </summary>
    public void GetSignedCount()
    {
        int days = UtilMath.GetDaysInMonth();
        LoginActivityBean bean = LoginActivity.GetBeanByKey(LoginSignedReward.getSignedRewardKey() + "");
        Dictionary<string, object> beanData = bean.data;
        Dictionary<string, object> sign_day = (Dictionary<string, object>)beanData["sign_day"];
        // The count is reset first so repeated rebuilds do not add up. Only days up to the month's
        // length are checked, and any value above 0 counts as signed.
        signedCount=0;
        for (int i = 0; i < days; i++)
        {
            int day = i + 1;
            bool isSigned = Convert.ToInt32(sign_day[day + ""]) > 0 ? true : false;
            if (isSigned)
            {
                signedCount += 1;
            }
        }
    }

    public static bool GetOneDayStatus(int day)
    {
        LoginActivityBean bean = LoginActivity.GetBeanByKey(LoginSignedReward.getSignedRewardKey() + "");
        Dictionary<string, object> beanData = bean.data;
        Dictionary<string, object> sign_day = (Dictionary<string, object>)beanData["sign_day"];
        bool status = Convert.ToInt32(sign_day[day + ""]) > 0 ? true : false;
        return status;
    }
    
    
    /// <summary>
    /// 增加一个子item
    /// </summary>
    public Transform AddInboxItem()
    {
        GridHelper helper = getGridHelperTr();
        string name = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/Grid/LoginSignedRwardItem");
        Transform gridItem = UIManager.InstantiateGirdItem("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/Grid/LoginSignedRwardItem", LoginReward.GetLoginRewardPrefabPath(name));
        // The new item is parented to the GridHelper's transform so that Reposition lays it out.
        gridItem.parent = helper.transform;
        return gridItem;
    }

    //界面工具方法
    public GridHelper getGridHelperTr()
    {
        return transform.GetComponent<GridHelper>();
    }
}
