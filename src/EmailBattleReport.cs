/*
 * Builds the battle-report tab of the email panel and tracks which reports allow revenge. A reply
 * to CallServerRevangeList fills RevangeList and calls InitList. InitList uses the instance
 * registered in Awake to start a coroutine that rebuilds the list one item per frame.
 * FirstLoginOpenReport opens the report tab automatically only while firstOpenLock is false, and
 * it sets the lock on its first call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
public class EmailBattleReport : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the static entry points do nothing while no instance exists.
    /// </summary>
    public static EmailBattleReport Instance = null;
    private static int _UnreadCount = 0;
    /// <summary>
    /// Keyed by report id; the value is always true, so only the presence of a key matters.
    /// </summary>
    public static Dictionary<string, bool> RevangeList = new Dictionary<string, bool>();
    public static bool firstOpenLock = false;
    public static int UnreadCount
    {
        get { return _UnreadCount; }
        set { _UnreadCount = value; }
    }
    void Awake()
    {
        Instance = this;
    }

    public static void FirstLoginOpenReport()
    {
        if (IsCanOpen()) //军情所有的消息未读
        {
            Email.ShowEmail(Email.EmailType.Report);
        }
        // The lock is set even when nothing was opened, so no later call opens the tab
        // automatically.
        firstOpenLock = true;
    }
    
    public static bool IsCanOpen()
    {
        // Players whose home level is below two never get the report tab opened automatically.
        if (BaseMissionGuide.IsHomeLevelLessThanTwo() ) return false;
        return NewMessageCount.GetAmountType(NewMessageCount.NewsCountType.Junqing)!=0 && firstOpenLock == false;
    }

    public static void InitList()
    {
        if (Instance)
        {
            Instance.StartInitList();
        }
    }
    public void StartInitList()
    {
        // Skips the rebuild when the email UI cannot update or another tab is showing, so a
        // revenge reply that arrives while the inbox is open leaves the inbox untouched.
        if (!Email.IsCanUpdateEmailUI()||Email.emailType != Email.EmailType.Report)
        {
            return;
        }
        // The coroutine is started by its name, so renaming OnInitList breaks this call without a
        // compile error.
        StartCoroutine("OnInitList");
    }
    public IEnumerator OnInitList()
    {
        // The empty-list text stays hidden while loading and is shown at the end only if no item
        // was added.
        Email.SetNoItemInfo("暂无战斗信息",false);
        Email.SetShowLoading(true);
        Email.ClearList();
        List<Dictionary<string, object>> lists = Email.GetSortMailList(Email.EmailsBattle);
        int len = lists.Count;
        // Only the first 20 sorted reports are shown; with 35 reports, len becomes 20.
        if (len >= 20)    //防止BUG
        {
            len = 20;
        }
        for (int i = 0; i < len; i++)
        {
            Dictionary<string, object> message = lists[i];
            AddReportItem(message);
            // Adding one item per frame spreads the instantiation cost; AddReportItem checks the
            // tab again each time, so a tab switch during loading stops adding rows.
            yield return new WaitForEndOfFrame();
        }
        Email.SetShowLoading(false);
        if (len == 0)
        {
            Email.SetNoItemInfo("暂无战斗信息", true);
        }
        else
        {
            Email.SetNoItemInfo("暂无战斗信息", false);
        }
    }

    public static void ReloadReportCount()
    {
        NewMessageCount.SetCount(UnreadCount, NewMessageCount.NewsCountType.Junqing);
    }

    public void AddReportItem(Dictionary<string,object> message)
    {
        if (Email.emailType != Email.EmailType.Report)
        {
            return;
        }
        GridHelper grid = Email.getScrollParent().GetComponent<GridHelper>();
        string panelName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/ContentLists/ScrollParent/BattleReportItem");
        Transform trans = UIManager.InstantiateGirdItem("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/ContentLists/ScrollParent/BattleReportItem",
            Email.GetEmailPrefabPath(panelName));
        BattleReportItem eiv = trans.GetComponent<BattleReportItem>();
        // AddItem places the row and renames it from the grid's counter, so the row names are
        // sequence numbers, not report ids.
        grid.AddItem(trans.gameObject);
        if (eiv != null)
        {
            eiv.SetData(message);
        }
    }

    //手机端使用
    public static void LoadBattleInfo()
    {
        GridHelper grid = Email.getScrollParent().GetComponent<GridHelper>();
        // Creates ten rows from the prefab without setting any report data on them.
        for (int i = 0; i < 10; i++)
        {
            string panelName =UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/ContentLists/ScrollParent/BattleReportItem");
            Transform trans = UIManager.InstantiateToParent(GetReportPrefabPath(panelName), UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/ContentLists/ScrollParent/BattleReportItem"), panelName);
            grid.AddItem(trans.gameObject);
        }
    }

    //手机版回复列表
    public static void S2CRevangeList(System.Object json)
    {
        RevangeList.Clear();
        List<System.Object> replyList = (List<System.Object>)json;
        // Each element is cast to string, and a non-string element throws InvalidCastException;
        // removing before adding keeps duplicate ids from throwing.
        foreach (string revangeId in replyList)
        {
            if (RevangeList.ContainsKey(revangeId))
            {
                RevangeList.Remove(revangeId);
            }
            RevangeList.Add(revangeId, true);
        }

        // Rebuilds the list so the rows can reflect the new revenge set.
        InitList();
    }

    public static bool IsCanRevange(string uid)
    {
        return RevangeList.ContainsKey(uid);
    }

    #region 通讯部分
    public static void CallServerRevangeList()
    {
        List<System.Object> param = new List<object>();
        TcpRpc.Call(1050, param);
    }
    #endregion

    private static string GetReportPrefabPath(string panelName)
    {
        return string.Format("UI/Panels/Email/{0}", panelName);
    }

    public static void ClearList()
    {
        Email.ClearList();
    }
}
