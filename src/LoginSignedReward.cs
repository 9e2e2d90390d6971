/*
 * Static controller for the monthly sign-in panel. Active finds or creates the panel and sets its
 * title, and Open does this only when activity bean key 2 exists and allows opening. The
 * server-data handler updates the badge count and refreshes the grid through LoginSignedRewardCtr.
 * The click handlers close the panel or toggle its Detail child.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoginSignedReward : MonoBehaviour
{
	

	public static Transform signedRewardTr = null;

    /// <summary>
    /// 显示新增数
    /// </summary>
    private static int _newCount = 0;
    public static int NewCount
    {
        get { return _newCount; }
        // Every assignment also pushes the value to the badge on the sign-in button in the
        // activity panel.
        set { _newCount = value; LoginActivity.SetNewCountByParentPath("/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/Grid/LoginSignedBt", _newCount); }
    }
	
    /// <summary>
    /// 打开界面
    /// </summary>
    public static void Open()
    {
        if (IsCanOpen())
        {
            Active(true); 
        }
    }

    /// <summary>
    /// 激活状态
    /// </summary>
    public static void Active(bool active)
    {
        // UnityEngine.Object overloads equality, so a panel destroyed by Clear compares equal to
        // null here, and the next call rebuilds it.
        if (signedRewardTr != null)
        {
            signedRewardTr.gameObject.SetActive(active); 
            SetSignedPanelTitle();
        }
        else
        {
            // An existing panel is reused, and the prefab is instantiated only when none is found
            // under the path.
            signedRewardTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward");
            if (signedRewardTr == null)
            {
                string name = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward");
                string parentPath = UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward");
                signedRewardTr = UIManager.GetOrCreateUI(parentPath, name, LoginReward.GetLoginRewardPrefabPath(name));
            }
            if (signedRewardTr != null)
            {
                // Scale is reset to 1 so the panel shows at its normal size after creation.
                signedRewardTr.localScale = new Vector3(1, 1, 1);
                signedRewardTr.gameObject.SetActive(active);
                SetSignedPanelTitle();
            }
            else
            {
                UtilLog.LogError("can't find LoginReward panel!");
            }
        }
    }

    /// <summary>
    ///  当每日首次登录时，服务器调用
    /// </summary>
    public static void AnalyzeSignedRewardS2CData(Dictionary<string, object> rwData)
    {
        if (rwData != null)
        {
            int day = UtilMath.GetNowDateTime().Day;
            bool isSgined = LoginSignedRewardCtr.GetOneDayStatus(day);
            // The badge shows 1 while today is still unsigned and 0 once it is signed.
            if (isSgined)
            {
                NewCount = 0;
            }
            else
            {
                NewCount = 1;
            }
            
            // The confirmation dialog and grid reload happen only when the panel exists.
            // LoginSignedRewardCtr.Instance must be set by then, since its Start assigns it.
            if (signedRewardTr && isSgined)
            {
                AlertDialog.ShowDialog(null, null, "提示", "恭喜你，今天签到成功！", new string[] { "确定" }, AlertDialog.Style.Welcome);
                LoginSignedRewardCtr.Instance.InitUIData();
            }
        }

    }

    /// <summary>
    /// 设置标题月份为当前月份
    /// </summary>
    public static void SetSignedPanelTitle()
    {
        if (signedRewardTr)
        {
            signedRewardTr.FindChild("Title").GetComponent<UILabel>().text = UtilMath.GetNowDateTime().Month + "月签到奖励";
        }
    }

    /// <summary>
    /// 设置当前月份中本月已累计签到多少次
    /// </summary>
    public static void SetSignedCount(int count)
    {
        if (signedRewardTr)
        {
            // The text uses NGUI color tags, where [ff0000] starts red, [00ff00] green and [-]
            // ends a color.
            signedRewardTr.FindChild("CountLabel").GetComponent<UILabel>().text = "[ff0000]本月已累计签到[-][00ff00]" + count + "[-][ff0000]次[-]";
        }
    }

    /// <summary>
    /// 是否可打开
    /// </summary>
    public static bool IsCanOpen()
    {
        // Returns false when no bean is registered under the sign-in key, so Open does nothing.
        if (GetSignedRewardBean() == null)
            return false;
        return GetSignedRewardBean().isCanOpen();
    }

    /// <summary>
    /// 获得签到活动Bean
    /// </summary>
    private static LoginActivityBean GetSignedRewardBean()
    {
        // activityBeans uses string keys, so the int key is converted with "" +.
        if (LoginActivity.activityBeans.ContainsKey("" + getSignedRewardKey()))
        {
            return LoginActivity.activityBeans["" + getSignedRewardKey()];
        }
        return null;
    }

    /// <summary>
    /// 获得签到活动KEY
    /// </summary>
    public static int getSignedRewardKey()
    {
        return 2;
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public static void OnCloseClick(UIEventSender sender)
    {
        Clear();
        MainInfo.JustActive();
    }
    public static void OnDetailCloseClick(UIEventSender sender)
    {
        ShowInfo(false);
    }
    /// <summary>
    /// 显示详情信息
    /// </summary>
    public static void OnShowInfoClick(UIEventSender sender)
    {
        ShowInfo(true);
    }
    public static void ShowInfo(bool isShow)
    {
        if (signedRewardTr)
        {
            // The lookup runs only while the panel transform is alive.
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/Detail").gameObject.SetActive(isShow);
        }
    }
    public static void Clear()
    {
        if (signedRewardTr)
        {
            // signedRewardTr keeps the destroyed reference, and later bool checks treat it as
            // false.
            GameObject.Destroy(signedRewardTr.gameObject);
        }
    }


    /// <summary>
    /// 获得ListCamera
    /// </summary>
    public static UIDraggableCamera GetListCamera()
    {
        // Items assign this camera to their UIDragCamera so dragging an item scrolls the list.
        return UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ListCamera").GetComponent<UIDraggableCamera>();
    }

}
