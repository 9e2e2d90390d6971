/*
 * Static controllers for a login activity hub and its sub-panels: LoginActivity opens the hub
 * panel and turns the server's activity list into LoginActivityBean objects keyed by id string.
 * Each bean parses its own fields and then hands its "data" block to LoginReward, LoginDiscounts
 * or LoginSignedReward, chosen by key. Every parse ends by summing the badge counts into the hub
 * button's NewCount. LoginReward runs the daily lottery panel on the notice root and uses
 * loginLock so that Notice.Open runs at most once until ClearData. LoginCDKReward submits
 * redemption codes, and LoginDiscounts scales gold prices by server-sent percentages within a time
 * window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = System.Object;
public class LoginActivity : MonoBehaviour
{
	/** 获取登录数据数据 */
	public static Dictionary<string,LoginActivityBean> activityBeans = new Dictionary<string, LoginActivityBean>();

	public enum ActivityType
	{
		LoginReward = 1,
		LoginSign = 2,
        CDKReward = 3,
        SevenDaysEvent = 4,
		
	};

	/// <summary>
	/// Holds the first element of the most recent non-empty activity response, as the raw
	/// id-to-fields dictionary.
	/// </summary>
	public static Dictionary<string, object> activityBeanData = null;
	
	//活动面板
	public static Transform loginActivityTr = null;
    /// <summary>
    /// The tween on the panel root, cached the first time Active finds the panel. OnClose and the
    /// cached branch of Active call it directly, so Active must have run at least once before
    /// either is used.
    /// </summary>
    public static UIPlayTween playTW;
    public static UISprite Bg;
	public static Transform HighlightBg;
    public static Transform SevenDaysBtn;
    public static Transform VipBtn;

	
	/// <summary>
	/// Active runs first because it caches SevenDaysBtn the first time it creates the panel, and
	/// Set7DaysEvent reads that button.
	/// </summary>
	public static void Open()
	{
		Active(true);
        setNewCount();
        Set7DaysEvent();
	}

    /// <summary>
    /// The seven-day button is shown only when the instance exists and IsEnable is true. Its badge
    /// is set even when the button is hidden, as long as the instance exists.
    /// </summary>
    static void Set7DaysEvent()
    {
        if (SevenDaysEvent.Instance != null && SevenDaysEvent.Instance.IsEnable)
        {
            SevenDaysBtn.gameObject.SetActive(true);
        }
        else
        {
            SevenDaysBtn.gameObject.SetActive(false);
        }

        if (SevenDaysEvent.Instance == null)
        {
            return;
        }

        // An UnFinish of -1 shows as 0. Any other value passes through unclamped, so 8 shows 8
        // here while SetTotalNewCount caps it at 5.
        if (SevenDaysEvent.Instance.UnFinish == -1)
        {
            SetNewCountByParentPath(UtilUnity.GetFullPath(SevenDaysBtn), 0);
        }
        else
        {
            SetNewCountByParentPath(UtilUnity.GetFullPath(SevenDaysBtn), SevenDaysEvent.Instance.UnFinish);
        }
    }

	
	public static void Active(bool active)
	{
		// On the cached path the panel is only toggled and its tween replayed; child lookups and
		// click registration are skipped.
		if (loginActivityTr!=null)
		{
			loginActivityTr.gameObject.SetActive(active);
            playTW.Play(true);
		}
		else
		{
			loginActivityTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel");

			// Only when the panel has to be created here are Bg, HighlightBg, SevenDaysBtn and
			// VipBtn cached and the two click handlers registered.
			if (loginActivityTr==null)
			{
				// create login
				string panelName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel");
				loginActivityTr = UIManager.GetOrCreateUI(UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel"), panelName,LoginReward.GetLoginRewardPrefabPath(panelName));
                Bg = loginActivityTr.Find("Bg/Bg").GetComponent<UISprite>();
				HighlightBg = loginActivityTr.Find("Bg/guaoguang1");
                SevenDaysBtn = loginActivityTr.Find("Grid/SevenDaysBtn");
                VipBtn = loginActivityTr.Find("Grid/VipBtn");
                // The enum value is passed as the click argument, and OnOpenSevenDays casts it
                // back to ActivityType.
                UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(SevenDaysBtn), OnOpenSevenDays, LoginActivity.ActivityType.SevenDaysEvent);
                UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(VipBtn), OnVip);
			}
			
			if (loginActivityTr!=null)
			{

				// The scale is reset to 1 because a freshly created or reused panel could
				// otherwise keep a zero or leftover scale from its tween.
				loginActivityTr.localScale = new Vector3(1,1,1);
				loginActivityTr.gameObject.SetActive(active);
                playTW = loginActivityTr.GetComponent<UIPlayTween>();
	            playTW.Play(true);
                
			}
			else
			{
				UtilLog.LogError("can't find LoginReward panel!");
			}
		}
	}
    private static void OnVip(object args)
    {
        // Close hides the panel at once without the reverse tween before MainInfo is hidden and
        // the VIP panel opens.
        Close();
        MainInfo.JustUnActive();
        VipCtrl.Open();
    }
    
    static void OnOpenSevenDays(object args)
    {
        OpenActivityByType((ActivityType)args);
    }

	public static void GetLoginInfoData()
	{
		List<object> args = new List<object>();
		
		TcpRpc.Call(1045, args);
	}

	
	/// <summary>
	/// Expects a list whose first element maps each activity id to its field dictionary. Each value
	/// must cast to Dictionary&lt;string, object&gt;, or the cast throws.
	/// </summary>
	public static void S2CActivityData(object json)
	{
		UtilLog.LogNormal("S2CActivityData="+json);
		
		List<object> bigJson =(List<object>)json;
		
		// An empty response returns before the map is cleared, so the beans from the previous
		// response stay in use.
		if (bigJson.Count==0)
		{
			return;
		}
		activityBeans.Clear();
		activityBeanData =(Dictionary<string,object>)bigJson[0];

		foreach( string key in activityBeanData.Keys)
		{
			Dictionary<String ,Object> valueData = (Dictionary<String ,Object>)activityBeanData[key];
			AnalyzeActivityItemData(key,valueData);
		}

		setNewCount();
	}
	
	/// <summary>
	/// A fresh bean replaces any bean already under the key. It is registered before setData, so it
	/// is already in the map while its data is dispatched.
	/// </summary>
	public static void AnalyzeActivityItemData(string key,Dictionary<string,object> beanData)
	{
		LoginActivityBean bean = new LoginActivityBean();
		if (LoginActivity.activityBeans.ContainsKey(key))
		{
			LoginActivity.activityBeans.Remove(key);
		}

		LoginActivity.activityBeans.Add(key,bean);
		
		bean.setData(key,beanData);
	}
	
	public static void setNewCount()
	{
        // Each self-assignment exists only to run a setter. LoginReward's setter redraws its
        // button badge, LoginCDKReward's setter forces the count to 0, and SetTotalNewCount then
        // sums all the counts.
        LoginReward.NewCount = LoginReward.NewCount;
        LoginCDKReward.NewCount = LoginCDKReward.NewCount;
        LoginSignedReward.NewCount = LoginSignedReward.NewCount;
		
		SetTotalNewCount ();
	}
	
	public static void AnalyzeData(string key,Dictionary<string,object> beanData)
	{
		// Updates the data of an existing bean only; an id that no earlier S2CActivityData created
		// is ignored.
		if (!activityBeans.ContainsKey(key))
		{
			return;
		}
		
		LoginActivityBean bean = activityBeans[key];
		bean.AnalyzeData(key,beanData);
	}
	
	public static LoginActivityBean GetBeanByKey(string key)
	{
		if (!activityBeans.ContainsKey(key))
		{
			// Returns null for an unknown id, so callers must check before reading data.
			return null;
		}
		
		LoginActivityBean bean = activityBeans[key];
		
		return bean;
	}
	
	

	/// <summary>
	/// 关闭活动面板
	/// </summary>
	/// <param name="sender">Sender.</param>
	public static void OnCloseClick(UIEventSender sender)
	{
		OnClose();
	}


	/// <summary>
	/// 登录领奖
	/// </summary>
	/// <param name="sender">Sender.</param>
	public static void OnLoginRewardClick(UIEventSender sender)
	{
		OpenLoginActivity(LoginActivity.ActivityType.LoginReward);
	}
	
	/// <summary>
	/// 登录连签
	/// </summary>
	/// <param name="sender">Sender.</param>
	public static void OnLoginSignClick(UIEventSender sender)
	{
		OpenLoginActivity(LoginActivity.ActivityType.LoginSign);
	}
	
	/// <summary>
	/// CDK领奖
	/// </summary>
	/// <param name="sender">Sender.</param>
	public static void OnCdkRewardClick(UIEventSender sender)
	{
		OpenLoginActivity(LoginActivity.ActivityType.CDKReward);
	}

    public static void OnEvpBtnClick(UIEventSender sender)
    {
        OnClose();
        EvpCtrl.IntoEvpWnd();
    }
	
	
	/// <summary>
	/// 关闭界面
	/// </summary>
	public static void OnClose()
	{
        // Plays the tween in reverse and runs Close when it finishes. Close clears onFinished,
        // which stops the delegates added by repeated OnClose calls from piling up.
        playTW.Play(false);
        playTW.onFinished.Add(new EventDelegate(Close));
	}

    public static void Close()
    {
        Active(false);
        // playTW is tested as a Unity object because it stays unset until Active has found the
        // panel.
        if (playTW)
        {
            playTW.onFinished.Clear();
        }
        
    }
	/// <summary>
	/// 销毁活动面板并清理相关界面
	/// </summary>
	public static void Clear()
	{
		
		// After Destroy, Unity's overloaded null check makes the cached Transform compare equal to
		// null, so the next Active looks the panel up again or recreates it.
		if (loginActivityTr)
		{
			GameObject.Destroy(loginActivityTr.gameObject);
		}
		LoginReward.Clear();
		LoginCDKReward.Clear();
	}
	
	/// <summary>
	/// LoginReward opens over the existing UI. LoginSign and CDKReward hide MainInfo first.
	/// SevenDaysEvent also hides the hub at once through Close.
	/// </summary>
	public static void OpenActivityByType(ActivityType typeId)
	{
		if (typeId == ActivityType.LoginReward)
		{
            LoginReward.JustOpen();
		}
		
		if (typeId == ActivityType.LoginSign)
		{
			MainInfo.JustUnActive();
			LoginSignedReward.Open();
		}

		if (typeId == ActivityType.CDKReward)
		{
			MainInfo.JustUnActive();
			LoginCDKReward.Open();
		}
		if (typeId == ActivityType.SevenDaysEvent)
		{
            Close();
			MainInfo.JustUnActive();
			SevenDaysEvent.Open();
		}
	}

	
	public static void SetTotalNewCount()
	{
		// For example, login 1, CDK 0, signed 2 and seven-day UnFinish 8 give 1 + 0 + 2 + 5 = 8.
		// An UnFinish of -1, or a disabled event, adds 0.
		int totalCount =LoginReward.NewCount + LoginCDKReward.NewCount +  LoginSignedReward.NewCount
                        + (SevenDaysEvent.Instance != null && SevenDaysEvent.Instance.IsEnable ? Mathf.Clamp(SevenDaysEvent.Instance.UnFinish, 0, 5) : 0);
		
		LoginActivity.SetNewCountByParentPath("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/HuodongBtn",totalCount);
	}

	
	
	
	public static void SetNewCountByParentPath(string parentPath , int count)
	{
		// Does nothing if the parent path is not in the UI. Otherwise it expects a child named
		// "NewCount" that carries a NewCountItem.
		Transform parentTr = UIManager.GetUITransform(parentPath);
		if (parentTr==null) return;
		
		NewCountItem item = parentTr.FindChild("NewCount").GetComponent<NewCountItem>();
			
		item.Amount = count;
	}

	
	
	public static void OpenLoginActivity(LoginActivity.ActivityType rewardType)
	{
        
        // The hub's reverse tween starts first and finishes on its own while the chosen activity
        // opens.
        LoginActivity.OnClose();
        LoginActivity.OpenActivityByType(rewardType);
	}
}

/// <summary>
/// One server activity record. Its time fields are compared with UtilMath.UnixTimeStempNow in
/// isCanOpen, and its data dictionary is the per-activity payload that AnalyzeData routes and later
/// replaces.
/// </summary>
public class LoginActivityBean
{ 
	public LoginActivityBean()
	{
		
	}
	
	public string id = null;

	public int sort = 0;
	
	public int status = 0;
	
	public string name = null;
	
	public long destroy_time = 0;
	
	public long start_time = 0;
	
	public List<object> channel_type;
	
	public List<object> member = null;
	
	public long create_time = 0;
	
	public long end_time = 0;
	
	public Dictionary<String, Object> data = null;
	
	public int top=0;
	
	public String desc = null;

	/// <summary>
	/// Every listed key must be present, since the dictionary indexer throws on a missing key. The
	/// numeric fields go through Convert, while name, desc, the lists and data are cast directly.
	/// </summary>
	public void setData(string id,Dictionary<string,object> data)
	{
		this.id = id;
		this.sort = Convert.ToInt32(data["sort"]);
		this.status = Convert.ToInt32(data["status"]);
		this.destroy_time = Convert.ToInt64(data["destroy_time"]);
		this.start_time = Convert.ToInt64(data["start_time"]);
		this.create_time = Convert.ToInt64(data["create_time"]);
		this.end_time = Convert.ToInt64(data["end_time"]);
		this.top = Convert.ToInt32(data["top"]);
		
		this.name = (string)data["name"];
		this.desc = (string)data["desc"];
		
		this.channel_type = (List<object> )data["channel_type"];
		this.member = (List<object> )data["member"]; 
		
		this.data = (Dictionary<String,Object>)data["data"];

		AnalyzeData(id,this.data);
	}
	
	public void AnalyzeData(string id,Dictionary<string,object> data)
	{
		this.data = data;
		
		// Ids are compared as strings built from the int keys, so key 1 matches the id "1". Id "3"
		// goes to LoginDiscounts, and LoginCDKReward reads its bean under the same key.
		if (id==""+LoginReward.getLoginRewardKey())
		{
			LoginReward.AnalyzeLoginRewardS2CData(data);
		}
		else if (id==""+LoginDiscounts.getLoginRewardKey())
		{
			LoginDiscounts.AnalyzeLoginDiscountsS2CData(data);
		}else if (id==""+LoginSignedReward.getSignedRewardKey())
		{
			LoginSignedReward.AnalyzeSignedRewardS2CData(data);
		}
		
		// The total badge is recomputed after every bean parse and every later data refresh.
		LoginActivity.SetTotalNewCount();
	}

	public bool isCanOpen()
	{ 
		return isCanOpen(false);
	}
	/// <summary>
	/// Checks run in order: status 1, a start_time in the future, a create_time in the future, then
	/// an end_time in the past. The first failing check logs a warning and returns false, showing a
	/// dialog only when isShowMsg is true.
	/// </summary>
	public bool isCanOpen(bool isShowMsg)
	{
		string str = string.Empty;
		
		if (status == 1)
		{
			str = "被临时关闭";
			UtilLog.LogWarning(this.name+"被临时关闭");
            if (isShowMsg)
            {
				AlertDialog.ShowDialog(null,null,"提示",str,new string[]{"确定"},AlertDialog.Style.BeAttack);
            }
			return false;
		}
		
		if (this.start_time > UtilMath.UnixTimeStempNow())
		{
			str = "还未开始";
			
			if (isShowMsg)
			{
				AlertDialog.ShowDialog(null,null,"提示",str,new string[]{"确定"},AlertDialog.Style.BeAttack);
			}
			UtilLog.LogWarning(this.name+"还未开始"); 
			return false;
		}
		
		if (this.create_time > UtilMath.UnixTimeStempNow())
		{
			str = "活动暂时未开发";
			if (isShowMsg)
			{
				AlertDialog.ShowDialog(null,null,"提示",str,new string[]{"确定"},AlertDialog.Style.BeAttack);
			}
			UtilLog.LogWarning(this.name+str); 
			return false;
		}
		
		
		
		if (this.end_time < UtilMath.UnixTimeStempNow())
		{
			str = "已经结束";
			if (isShowMsg)
			{
				AlertDialog.ShowDialog(null,null,"提示",str,new string[]{"确定"},AlertDialog.Style.BeAttack);
			}
			UtilLog.LogWarning(this.name+"已经结束");
			return false; 
		}
		
		return true;
		
	}
	
}
/// <summary>
/// Lets a hub button open one activity type set per instance through the public rewardType field.
/// </summary>
public class LoginActivityItem : MonoBehaviour
{
	public LoginActivity.ActivityType rewardType = LoginActivity.ActivityType.LoginReward;
	
/// <summary>
/// NGUI sends OnClick to the clicked object. It starts the hub's closing tween and then opens the
/// activity.
/// </summary>
void OnClick()
{
    LoginActivity.OnClose();
 
		LoginActivity.OpenActivityByType(rewardType);
}
}



public class LoginCDKReward : MonoBehaviour
{
    public static Transform ckdRewardTr = null;
    /// <summary>
    /// Always 0, because the NewCount setter discards the value it is given.
    /// </summary>
    private static int _newCount = 0;
    public static int NewCount
    {
        get { return LoginCDKReward._newCount; }
        set { LoginCDKReward._newCount = 0;}
    } 

    public static void Open()
    {
        Active(true);
    }

    public static void Active(bool active)
    {
        if (ckdRewardTr != null)
        {
            ckdRewardTr.gameObject.SetActive(active);
        }
        else
        {
            ckdRewardTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginCDKReward");

            if (ckdRewardTr == null)
            {
                string panelName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/LoginCDKReward");
                ckdRewardTr = UIManager.GetOrCreateUI(UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/LoginCDKReward"), panelName, LoginReward.GetLoginRewardPrefabPath(panelName));
            }

            if (ckdRewardTr != null)
            {
                ckdRewardTr.localScale = new Vector3(1, 1, 1);
                ckdRewardTr.gameObject.SetActive(active);
            }
            else
            {
                UtilLog.LogError("can't find LoginReward panel!");
            }
        }
    }

  
    /// <summary>
    /// An empty input, or a null one when the panel is not cached, shows an error dialog and sends
    /// nothing. Otherwise it sends the code as the only argument of RPC 1048.
    /// </summary>
    public static void GetCDKReward()
    {
        string str = GetInputCDKValue();
        if (String.IsNullOrEmpty(str))
        {
            AlertDialog.ShowDialog(null, null, "提示", "[ff0000]激活码不能为空[-]", new string[] { "确定" }, AlertDialog.Style.Error);
            return;
        }
        List<object> args = new List<object>(){str};
        
        TcpRpc.Call(1048, args);
    }

    public static void AnalyzeServerCtrCDKData(object json)
    {
        // Reads the "msg" field of the first response element and shows it only when it is
        // non-empty.
        List<object> bigJson = (List<object>)json;
        Dictionary<String, Object> rw = (Dictionary<String, Object>)bigJson[0];
        string serverMsg = (String)rw["msg"];

        if (!String.IsNullOrEmpty(serverMsg))
        {
            AlertDialog.ShowDialog(null, null, "提示", serverMsg, new string[] { "确定" }, AlertDialog.Style.Welcome);
        }
    }

    public static void AnalyzeCdkRewardS2CData(Dictionary<String, Object> rwData)
    {
    }

    public static void OnCdkSuccessSure(bool isOk, object obj)
    {
        Clear();
    }


    public static bool IsCanOpen()
    {
        // True only when the bean exists, the bean's isCanOpen passes, and its data "status" is 0.
        // The ternary yields 1 in that case and 0 otherwise.
        if (GetCdkRewardBean() == null) { return false; }
        int status = System.Convert.ToInt32(GetCdkRewardBean().data["status"]);
        int b = ((!(GetCdkRewardBean().isCanOpen())) ? 0 : ((status == 0) ? 1 : 0));
        return (b != 0);
    }
    static LoginActivityBean GetCdkRewardBean()
    {
        if (LoginActivity.activityBeans.ContainsKey("" + getCdkRewardKey()))
        {
            return LoginActivity.activityBeans[("" + getCdkRewardKey())];
        }
        return null;
    }
    public static int getCdkRewardKey()
    {
        return 3;
    }


    public static void OnRewardClick(UIEventSender sender)
    {
        UtilLog.LogNormal("OnRewardClick");
        GetCDKReward();
    }
    public static void OnCloseClick(UIEventSender sender)
    {
        UtilLog.LogNormal("OnCloseClick");
        Clear();
        MainInfo.JustActive();
    }
    
    public static string GetInputCDKValue()
    {
        // Returns null when the panel was never cached. The input is then found by full path under
        // the panel.
        if (ckdRewardTr == null) { return null; }
        UIInput cdkInput = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginCDKReward/CdkInput").GetComponent<UIInput>();
        return cdkInput.value;
    }
    
    /// <summary>
    /// Destroys the panel. The cached reference then compares equal to null, so Active looks it up
    /// or recreates it.
    /// </summary>
    public static void Clear()
    {
        if (ckdRewardTr)
        {
            GameObject.Destroy(ckdRewardTr.gameObject);
        }
    }
}

public class LoginDiscounts
{
	public enum DiscountsType
	{ 
		finishUpgrade=0,
		finishResearch = 1,
		finishTrain = 2,
	};

	public static int getLoginRewardKey()
	{
		return 3;
	}


    /// <summary>
    /// Server entries are merged key by key and never cleared, so a key missing from a later
    /// payload keeps its old value.
    /// </summary>
    private static Dictionary<string, System.Object> Data = new Dictionary<string, System.Object>();


    private static Dictionary<DiscountsType, string> Table = new Dictionary<DiscountsType, string>()
    {
        { DiscountsType.finishUpgrade, "finishUpgrade" },
        { DiscountsType.finishResearch, "finishResearch" },
        { DiscountsType.finishTrain, "finishTrain" },
    };
    
	

	public static void AnalyzeLoginDiscountsS2CData(Dictionary<string,System.Object> rwData)
	{
        if (rwData != null)
        {
            foreach(string key in rwData.Keys)
            {
                Data[key] = rwData[key];
            }
        }
	}




    /// <summary>
    /// Each entry is a list of [start, end, percent]. Elements must be boxed longs, because
    /// unboxing with (long) throws for any other boxed type.
    /// </summary>
    public static int getDiscountsStartTime(DiscountsType type)
    {
        string key = Table[type];
        if (!Data.ContainsKey(key))
        {
            return 0; 
        }
        List<System.Object> list = (List<System.Object>)Data[key];
        return (int)(long)list[0];
    }

    public static int getDiscountsEndTime(DiscountsType type)
    {
        string key = Table[type];
        if (!Data.ContainsKey(key))
        {
            return 0; 
        }
        List<System.Object> list = (List<System.Object>)Data[key];
        return (int)(long)list[1];
    }

    public static int getDiscountsPercent(DiscountsType type)
    {
        string key = Table[type];
        if (!Data.ContainsKey(key))
        {
            // A missing entry yields 100, which getDiscountsGold treats as no discount.
            return 100; 
        }
        List<System.Object> list = (List<System.Object>)Data[key];
        return (int)(long)list[2];
    }

	public static int getDiscountsGold(DiscountsType type , int gold)
	{
		int startTime =getDiscountsStartTime(type);
		int endTime = getDiscountsEndTime(type);
		int percent = getDiscountsPercent(type);
		int serverTime = TimeManager.GetServerTime();



        // A percent of 100 returns the gold unchanged before any time check.
        if (percent == 100)
        {
            return gold;
        }


		if (serverTime>=startTime && serverTime<=endTime)
		{
			// Rounds up within the inclusive window: gold 101 at 80 percent gives 8080 / 100 =
			// 80.8, which becomes 81. Outside the window the full gold is returned.
			return (int)Mathf.Ceil(((float)(gold*(double)percent))/100);
		}
		return gold;
	}
}




public class LoginReward : MonoBehaviour
{

	/// <summary>
	/// Set once Notice has been opened or JustOpen has shown the panel, after which
	/// OnCloseOpenNotice and FirstLoginOpenNotice do nothing. ClearData resets it.
	/// </summary>
	public static bool loginLock = false;
	
    public static int cntCount;
	private static int _newCount = 0;

    public static int NewCount
    {
			 
		
        // Setting the value also writes it to the badge under the hub's LoginRewardBt button.
        set { _newCount = value;
            LoginActivity.SetNewCountByParentPath("/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/Grid/LoginRewardBt",_newCount);
        }
        get { return _newCount; }
    }


    public static Transform loginRewardTr = null;

    public static void Open()
    {
		
        // Does nothing while a newbie guide runs. If the panel cannot open, the notice opens
        // instead, subject to loginLock.
        if (NewbieGuide.NewbieGuideCtrl.IsRunningGuide())
        {
            return;
        }
		if ( IsCanOpen())
        {
			Active(true);
        }
        else
        {
            OnCloseOpenNotice();
        }
		
    }

    public static void JustOpen()
    {
        // Passes true so that a refusal explains itself in a dialog. A successful open also sets
        // loginLock, which stops the notice from opening later.
        if (IsCanOpen(true))
        {
            Active(true);
            loginLock = true;
        }
    }
    /// <summary>
    ///  Active the specified active.
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    public static void Active(bool active)
    {
        // This panel lives under NoticeUIRoot and not the hub's UIRoot. Both branches refresh the
        // remaining-count label from cntCount.
        if (loginRewardTr != null)
        {
            loginRewardTr.gameObject.SetActive(active);
            SetCNT(cntCount);
        }
        else
        {
            loginRewardTr = UIManager.GetUITransformForAnyRoot("/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward");

            if (loginRewardTr == null)
            {
                // create login
                string panelName = "LoginReward";
                string panelPath = "UI/Panels/LoginReward/LoginReward";

                loginRewardTr = UIManager.InstantiateToAnyParent(panelPath, "/NoticeUIRoot/Camera/Stretch/StretchPanel", panelName);
            }

            if (loginRewardTr != null)
            {
                loginRewardTr.localScale = new Vector3(1, 1, 1);
                loginRewardTr.gameObject.SetActive(active);
                SetCNT(cntCount);
            }
            else
            {
                UtilLog.LogError("can't find LoginReward panel!");
            }
        }
    }

    /// <summary>
    /// 获取登录数据数据
    /// </summary>
    public static void GetLoginRewardInfoData()
    {
        List<object> args = new List<object>();

        TcpRpc.Call(1042, args);
    }

    /// <summary>
    /// 获取领取登录数据
    /// </summary>
    public static void GetLoginReward()
    {
        List<object> args = new List<object>();

        TcpRpc.Call(1043, args);
    }

    public static void S2CLoginReward(object json)
    {

        // Element 0 is the activity id and element 1 its data. The update goes through
        // LoginActivity.AnalyzeData, so it only applies once the bean exists.
        List<object> bigJson = (List<object>)json;
        Dictionary<String, Object> rwData = (Dictionary<String, Object>)bigJson[1];
        LoginActivity.AnalyzeData("" + System.Convert.ToInt32(bigJson[0]), rwData);
    }

    public static void AnalyzeLoginRewardS2CData(Dictionary<String, Object> rwData)
    {
        if (rwData != null && rwData.ContainsKey("status"))
        {
            int status = System.Convert.ToInt32(rwData["status"]);
            int cnt = System.Convert.ToInt32(rwData["cnt"]);
            cntCount = cnt;
            // Status 2 clears the badge. Otherwise a non-zero cnt wins, then status 1 shows 1. For
            // example, status 0 with cnt 3 sets 3, and status 1 with cnt 0 sets 1.
            if (status == 2)
            {
                NewCount = 0;
            }else if (cnt != 0)
            {
                NewCount = cnt;
            }else if (status == 1)
            {
                NewCount = 1;
            }
            else
            {
                NewCount = 0;
            }
            // Status 2 also destroys an open panel.
            if (loginRewardTr && status == 2)
            {
                ClearUI();
            }
        }
        // Runs even when rwData is null or lacks "status", so the first reward payload can open
        // the notice.
        FirstLoginOpenNotice();
    }

    public static void FirstLoginOpenNotice()
    {
        if (NewbieGuide.NewbieGuideCtrl.IsRunningGuide())
        {
            return;
        }
        if (!loginLock)
        {
            OnCloseOpenNotice();
        }
    }


    /// <summary>
    /// IS can openWnd.
    /// </summary>
    /// <returns><c>true</c>, if can open was ised, <c>false</c> otherwise.</returns>
    public static bool IsCanOpen()
    {
        return IsCanOpen(false);
    }
    /// <summary>
    /// IS can openWnd.
    /// </summary>
    /// <returns><c>true</c>, if can open was ised, <c>false</c> otherwise.</returns>
    public static bool IsCanOpen(bool isShowMsg)
    {
        // Status 2 refuses. Status 1 returns true only after opening the panel, disabling its
        // reward button and asking LoginRewardCtr for the reward index.
        if (GetLoginRewardBean() == null) { return false; }
        int status = System.Convert.ToInt32(GetLoginRewardBean().data["status"]);
        int cnt = System.Convert.ToInt32(GetLoginRewardBean().data["cnt"]);
        if (status == 2)
        {
            if (isShowMsg)
            {
                AlertDialog.ShowDialog(null, null, "提示", "您已经领取过了！", new string[] { "确定" }, AlertDialog.Style.Error);
            }
            return false;
        }else if (status == 1)
        {
            Active(true);
            SetRewardBtEnable(false);
			if(LoginRewardCtr.Instance)
	            LoginRewardCtr.Instance.GetRewardIndex();
            return true;
        }
        
        
        // Any other status opens only when the bean's own checks pass, status is 0 and cnt is
        // non-zero.
        if (GetLoginRewardBean().isCanOpen(isShowMsg) && status == 0 && cnt != 0)
        {
            return true;
        }

        // Whenever that test fails this dialog is shown, whatever isShowMsg is.
        AlertDialog.ShowDialog(null, null, "提示", "您今日领奖次数已经用完了！", new string[] { "确定" }, AlertDialog.Style.Error);
        return false;
    }
    static LoginActivityBean GetLoginRewardBean()
    {
        if (LoginActivity.activityBeans.ContainsKey("" + getLoginRewardKey()))
        {
            return LoginActivity.activityBeans[("" + getLoginRewardKey())];
        }
        return null;
    }
    public static int getLoginRewardKey()
    {
        return 1;
    }

    public static int getLoginRewardId()
    {
        // Reads "reward_id" from the bean's data, so the bean must already exist.
        int reward_id = System.Convert.ToInt32(GetLoginRewardBean().data["reward_id"]);
        return reward_id;
    }
    
    
    public static string GetLoginRewardPrefabPath(string panelName)
    {
        // For example, "LoginCDKReward" becomes "UI/Panels/LoginReward/LoginCDKReward". The hub
        // and CDK panels are created from this folder.
        return string.Format("UI/Panels/LoginReward/{0}", panelName);
    }

    public static void EnableBaoCangPanel(bool active, LoginRewardItem checkedItem)
    {
        EnableBaoCangPanel(active, checkedItem.index);
    }

    public static void EnableBaoCangPanel(bool active, int index)
    {
        // The BaoCang child is found by full path, and its "Item" child is given the index and
        // refreshed.
        Transform bcTr = UIManager.GetUITransformForAnyRoot("/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward/BaoCang");
        bcTr.gameObject.SetActive(active);
        LoginRewardItem item = bcTr.FindChild("Item").GetComponent<LoginRewardItem>();
        item.index = index;
        item.setUiInfo();
    }



    public static void OnBaoCangClick(UIEventSender sender)
    {
        UtilLog.LogNormal("OnBaoCangClick");
        // Requests the reward with RPC 1043, destroys the panel, and opens the notice unless
        // loginLock is set.
        GetLoginReward();
        ClearUI();
        OnCloseOpenNotice();
    }

    public static void OnCloseOpenNotice()
    {
        if (!loginLock)
        {
            Notice.Open();
            loginLock = true;
        }
    }

    public static void OnRewardOnClick(UIEventSender sender)
    {
        ((UnityEngine.Transform)sender.transform).GetComponent<UIButton>().isEnabled = false;
        OnRewardClick();
    }

    public static void SetRewardBtEnable(bool isEnable)
    {
        Transform bt = UIManager.GetUITransformForAnyRoot("/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward/RewardBt");
        if (bt)
        {
            bt.GetComponent<UIButton>().isEnabled = isEnable;
        }
    }
    public static void SetCNT(int cnt)
    {
        if(loginRewardTr == null)
        {
            return;
        }
        Transform tr = loginRewardTr.FindChild("CNT");
        if(tr)
        {
            // Writes the remaining draw count. A missing CNT child only logs the count as an
            // error.
            tr.GetComponent<UILabel>().text = "今日剩余可抽奖次数:" + cnt;
        }
        else
        {
            Debug.LogError("cnt=" + cnt);
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    /// <param name="sender">Sender.</param>
    public static void OnCloseClick(UIEventSender sender)
    {
        ClearUI();
        OnCloseOpenNotice();
    }



    public static void OnRewardClick()
    {
        // Sends RPC 1042 and enables the lottery controller if one exists.
        GetLoginRewardInfoData();
		if(LoginRewardCtr.Instance)
	        LoginRewardCtr.Instance.SetEnable(true);
    }
    
    
    
    public static void ClearUI()
    {
        if (loginRewardTr)
        {
            GameObject.Destroy(loginRewardTr.gameObject);
        }
    }

    public static void Clear()
    {
        ClearUI();
        ClearData();
    }

    public static void ClearData()
    {
        loginLock = false;
    }


    public static int getWeekDay()
    {
        // Maps Monday to 1 through Sunday to 7. These values index the LoginDailyLotteryEvent
        // table.
        DateTime now = UtilMath.GetNowDateTime();
        DayOfWeek week = now.DayOfWeek;
        switch (week)
        {
            case DayOfWeek.Monday:
                return 1;
            case DayOfWeek.Tuesday:
                return 2;
            case DayOfWeek.Wednesday:
                return 3;
            case DayOfWeek.Thursday:
                return 4;
            case DayOfWeek.Friday:
                return 5;
            case DayOfWeek.Saturday:
                return 6;
            case DayOfWeek.Sunday:
                return 7;
            default:
                return 0;
        }
    }
    public static List<List<object>> GetRewardIconValue()
    {
        Dictionary<object, object> dayRewardData = (Dictionary<object, object>)LoginDailyLotteryEvent.GetData()[getWeekDay()];
        Dictionary<object, object> rwIDList = (Dictionary<object, object>)dayRewardData["rewardIdList"];
        List<List<object>> icons = new List<List<object>>();
        int count = rwIDList.Keys.Count;
        // Each key must be a boxed int for the foreach cast. Each reward id adds one entry from
        // GetRewardValue, which can be null.
        foreach (int index in rwIDList.Keys)
        {
            icons.Add(GetRewardValue(index));
        }
        
        return icons;
    }
    public static List<object> GetRewardValue(int rewardId)
    {

        Dictionary<object, object> rewardDetailData = (Dictionary<object, object>)LoginRewardData.GetData()[rewardId];
        
        object[] rwList = (object[])rewardDetailData["resource"];
        object[] rwList2 = (object[])rewardDetailData["percentResource"];
        object[] soLiList = (object[])rewardDetailData["soldierList"];
        object cdTimeValue = rewardDetailData["cdTime"];
        List<object> normalReWardListValue = GetListIndexValue(rwList, rewardId);
        List<object> normalReWardListValue2 = GetListIndexValue(rwList2, rewardId);
        List<object> normalReWardListValue3 = GetListIndexValue(soLiList,rewardId);
        // Sources are tried in order: resource, percentResource, soldierList, then cdTime. The
        // first non-null result wins, and ["CdTime", value, id] is the fallback.
        if (normalReWardListValue != null)
        {
            return normalReWardListValue;
        }
        if (normalReWardListValue2 != null)
        {
            return normalReWardListValue2;
        }
        if (normalReWardListValue3 != null)
        {
            return normalReWardListValue3;
        }
        if (cdTimeValue != null )
        {
            List<object> returnValue = new List<object>();
            returnValue.Add("CdTime");
            returnValue.Add(cdTimeValue);
            returnValue.Add(rewardId);
            return returnValue;
        }

        return null;
    }
    public static List<object> GetListIndexValue(object[] rwList,int rewardId)
    {
        List<object> returnList = new List<object>();
        // Returns [icon name, value, reward id] for the first non-zero element. For example, [0,
        // 500, 0, 0] gives ["qikuang", 500.0, id]. An empty array or all zeros gives null.
        if (rwList.Length == 0)
        {
            return null;
        }
        int count = rwList.Length;
        for (int i = 0; i < count; i++)
        {
            double value = System.Convert.ToDouble(rwList[i]);
            if(value != 0)
            {
                returnList.Add(getIconName(i));
                returnList.Add(value);
                returnList.Add(rewardId);
                return returnList;
            }
        }
        return null;
    }

    public static string getIconName(int index)
    {
        string str = string.Empty;
        if (index == 0)
        {
            str = "jingkuang";
        }else if (index == 1)
        {
            str = "qikuang";
        }else if (index == 2)
        {
            str = "junfei";
        }else if (index == 3)
        {
            str = "anwuzhi";
        }
        // Indexes outside 0 to 3 return an empty string.
        return str;
    }
    public static string getRewardValue(double value)
    {
        // Values up to 1 are treated as fractions: 0.25 gives "25%" and 1 gives "100%". Larger
        // values are truncated, so 3.7 gives "3".
        if (value <= 1)
        {
            return (int)(value*100) + "%";
        }
        return string.Empty + (int)value;
    }
}
