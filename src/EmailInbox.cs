/*
 * Builds the system-mail tab and handles the mail-count RPCs. InitInbox goes through the instance
 * registered in Awake to start a coroutine that clears the list and refills it one mail per frame,
 * with EmailItemValue filling each row. S2CNewNum stores the unread counts for the inbox and the
 * battle tab, and the total mail count.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


public class EmailInbox : MonoBehaviour
{
    public static EmailInbox Instance = null;
    void Awake()
    {
        Instance = this;
    }
    public static void InitInbox()
    {
        if (Instance)
        {
            Instance.StartInit();
        }
    }
    public void StartInit()
    {
        StartCoroutine("OnInitInbox");
    }
    public IEnumerator OnInitInbox()
    {
        // Checked before the placeholder is touched, so nothing changes when the UI cannot update;
        // there is no tab check here, but AddInboxItem adds nothing unless the Email tab is
        // showing.
        if (!Email.IsCanUpdateEmailUI())
        {
            yield break;
        }
        Email.SetNoItemInfo("没有邮件", false);
        Email.SetShowLoading(true);
        Email.ClearList();
        List<Dictionary<string, object>> lists = Email.GetSortMailList(Email.EmailsSystem);
        int len = lists.Count;
        // Unlike the battle-report list, the inbox has no cap on the number of rows.
        for (int i = 0; i < len; i++)
        {
            Dictionary<string, object> message = lists[i];
            AddInboxItem(message);
            yield return new WaitForEndOfFrame();
        }
        Email.SetShowLoading(false);
        if (len == 0)
        {
            Email.SetNoItemInfo("没有邮件", true);
        }
        else
        {
            Email.SetNoItemInfo("没有邮件", false);
        }
    }

    public static void AddInboxItem(Dictionary<string, object> message)
    {
        if (Email.emailType != Email.EmailType.Email)
        {
            return;
        }
        GridHelper grid = Email.getScrollParent().GetComponent<GridHelper>();
        string panelName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/ContentLists/ScrollParent/EmailItem");
        Transform trans = UIManager.InstantiateGirdItem("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/ContentLists/ScrollParent/EmailItem",
            Email.GetEmailPrefabPath(panelName));
        EmailItemValue eiv = trans.GetComponent<EmailItemValue>();
        // The row is added to the grid before its data is set, and setValue runs only if the
        // prefab carries an EmailItemValue.
        grid.AddItem(trans.gameObject);
        if (eiv != null)
        {
            eiv.setValue(message);
        }

    }

    #region 通讯协议
    public static void CallServerInfo()
    {
        // Requesting mail info also refreshes the revenge list.
        EmailBattleReport.CallServerRevangeList();
        List<System.Object> param = new List<object>();
        TcpRpc.Call(1019, param);
    }

    /// <summary>
    /// 获得邮件未读数量
    /// </summary>
    public static void CallEmailUnreadInfo()
    {
        List<System.Object> param = new List<object>();
        TcpRpc.Call(1023, param);
    }

    /// <summary>
    /// 服务器返回邮件未读数量
    /// </summary>
    public static void S2CNewNum(System.Object json)
    {
        // The expected order is unread mail, unread battle reports, then total; only an empty list
        // is rejected, so a list shorter than three throws ArgumentOutOfRangeException.
        List<System.Object> list = (List<System.Object>)json;
        if (list.Count <= 0) return;
        int numMessage = Convert.ToInt32(list[0]);
        int numBattleMessage = Convert.ToInt32(list[1]);
        Email.totalEmailCount = Convert.ToInt32(list[2]);
        NewMessageCount.SetCount(numMessage, NewMessageCount.NewsCountType.Email);
        NewMessageCount.SetCount(numBattleMessage, NewMessageCount.NewsCountType.Junqing);
    }
    #endregion
}
