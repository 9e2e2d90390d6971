/*
 * Shows the end-of-battle result panel from a BattleResultBean and tears it down again. Callers
 * fill a bean and pass it to ShowResult, which first has Active find, create or show the panel and
 * cache it in battleResultTr, and then has SetBalueBean write the outcome, resource amounts and
 * nine soldier slots into it. That order matters because SetBalueBean does nothing while
 * battleResultTr is null. The back button runs ClickReturnCallBack when one is set, and OnClear
 * destroys the panel and resets all static state so the next Active builds it afresh.
 */
using System.Collections;
using UnityEngine;

public class BattleResult : MonoBehaviour {

    /// <summary>
    /// Cached panel root; null until Active finds or creates it, and reset to null by OnClear.
    /// </summary>
    public static Transform battleResultTr = null;

	private static BattleResultBean _bean;

	public delegate void OnClickReturnCallBack();

	/// <summary>
	/// Run by OnClickBackBt instead of Clear when not null; cleared by OnClear.
	/// </summary>
	private static OnClickReturnCallBack _callBack;

    public static OnClickReturnCallBack ClickReturnCallBack
	{
		get {
			return _callBack;
		}
		set {
			_callBack = value;
		}
	}

	// demo method
	public static void testShow()
	{
		BattleResultBean bean = new BattleResultBean();
		bean.Crystal = 21344;
		bean.DarkMatter = 99888;
		bean.DestryPercent = 55;
		bean.Gas = 898080;
		bean.IsWin = true;
		bean.JunGong = -78;
		ArrayList list = new ArrayList();
		for(int i=0;i < 2;i++){
			Hashtable ht = new Hashtable();
			ht.Add ("icon","s00" + (i+ 1));
			ht.Add ("level", 55 - i);
			ht.Add ("count", 235 + i);
			list.Add(ht);
		}
		bean.UsedSoldiers = list;
		ClickReturnCallBack = new OnClickReturnCallBack(Clear);
		BattleResult.ShowResult(bean);
	}

	public static  BattleResultBean getInstanceBean()
	{
		return new BattleResultBean();
	}

	/// <summary>
	/// Writes the bean into the cached panel and builds the soldier grid with exactly nine slots; a
	/// new item is instantiated and added to the grid for each slot, used or not.
	/// </summary>
	private static void SetBalueBean(BattleResultBean bean)
	{
		if(battleResultTr == null)
			return;
		_bean = bean;
		if(_bean==null)
			return;
		UILabel winL = battleResultTr.FindChild("IsWin").GetComponent<UILabel>();
		UILabel failL = battleResultTr.FindChild("IsFail").GetComponent<UILabel>();
		UILabel destoryL = battleResultTr.FindChild("Destroy").GetComponent<UILabel>();
        NumScrollingIconShaking crystalNum = battleResultTr.FindChild("Crystal").GetComponent<NumScrollingIconShaking>();
        NumScrollingIconShaking darkmatterNum = battleResultTr.FindChild("DarkMatter").GetComponent<NumScrollingIconShaking>();
        NumScrollingIconShaking gasNum = battleResultTr.FindChild("Gas").GetComponent<NumScrollingIconShaking>();
        NumScrollingIconShaking junGongNum = battleResultTr.FindChild("Jungong").GetComponent<NumScrollingIconShaking>();
		// Exactly one of the win and fail labels is left active.
		if(_bean.IsWin)
		{
			winL.gameObject.SetActive(true);
			failL.gameObject.SetActive(false);
		}	
		else
		{
			failL.gameObject.SetActive(true);
			winL.gameObject.SetActive(false);
		}
		
		destoryL.text  = _bean.DestryPercent + "%";
        crystalNum.Amount = _bean.Crystal;
        darkmatterNum.Amount = _bean.DarkMatter;
		gasNum.Amount = _bean.Gas;
		junGongNum.Amount = _bean.JunGong;
		
		// Each UsedSoldiers entry must be a Hashtable with a string "icon" and boxed int "count"
		// and "level"; the (int) unboxing casts throw for any other value type.
		int num =  _bean.UsedSoldiers.Count;
		// Example: with two entries, slots 1 and 2 show icon, "level★" and count, while slots 3 to
		// 9 hide those and show their own number, "3" to "9", on bg2.
		for(int i=0; i<9; i++)
		{
			System.Collections.Hashtable obj = null;
			string icon=null;
			int count=0;
			int level=0;
			if(i < num)
			{
				obj = _bean.UsedSoldiers[i] as System.Collections.Hashtable;
				icon = obj["icon"] as string;
				count = (int)obj["count"];
				level = (int)obj["level"];
			}
			GridHelper gh = battleResultTr.FindChild("SoldierList").GetComponent<GridHelper>();
			string itemName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/BattleResult/SoldierList/BattleUsedSoldierItem");
			Transform item = UIManager.InstantiateToParent(GetBattlePrefabPath(itemName), UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/BattleResult/SoldierList/BattleUsedSoldierItem"), itemName);
			if(item != null)
			{
				UILabel bg2 = item.FindChild("bg2").GetComponent<UILabel>();
				UILabel countL = item.FindChild("Count").GetComponent<UILabel>();
				UISprite iconL = item.FindChild("Icon").GetComponent<UISprite>();
				UILabel levelL  = item.FindChild("Level").GetComponent<UILabel>();
				
				if(i<num)
				{
					countL.gameObject.SetActive(true);
					levelL.gameObject.SetActive(true);
					iconL.gameObject.SetActive(true);
					countL.text = count+"";
					levelL.text = level +"★";
					iconL.spriteName = icon;
					bg2.gameObject.SetActive(false);
				}
				else
				{
					countL.gameObject.SetActive(false);
					levelL.gameObject.SetActive(false);
					iconL.gameObject.SetActive(false);
					bg2.gameObject.SetActive(true);
					bg2.text = (i+1) +"";
				}
				gh.AddItem(item.gameObject);
			}
		}
	}
	
	/// <summary>
	/// A null bean is logged and ignored, leaving the panel as it was.
	/// </summary>
	public static void ShowResult(BattleResultBean bean)
	{
		if(bean == null)
		{
			UtilLog.LogError("没有赋值");
			return;
		}
		Active(true);
		SetBalueBean(bean);
	}

	/// <summary>
	/// When the panel is already cached it is only toggled; otherwise an existing panel is looked
	/// up and, failing that, created from the prefab path built by GetBattlePrefabPath, so even
	/// Active(false) can create the panel before hiding it.
	/// </summary>
	public static void Active(bool active)
	{
        if (battleResultTr != null)
		{ 
            battleResultTr.gameObject.SetActive(active);
            return;
        }

        battleResultTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BattleResult");
        if (battleResultTr == null)
        {
            string itemName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/BattleResult");
            battleResultTr = UIManager.GetOrCreateUI(UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/BattleResult"), itemName, GetBattlePrefabPath(itemName));
        }

		if(battleResultTr != null)
        { 
            // Resets the scale to 1 each time the panel is newly found or created.
            battleResultTr.localScale = new Vector3(1,1,1);
            battleResultTr.gameObject.SetActive(active);
        }
        else
        {
            UtilLog.LogError("can't find BattleResultPanel");
        }
	}
	
	/// <summary>
	/// Example: "BattleResult" gives "UI/Panels/BattleResultPanel/BattleResult".
	/// </summary>
	private static string GetBattlePrefabPath(string panelName)
	{
		return string.Format("UI/Panels/BattleResultPanel/{0}",panelName);
	}
	
	public static void OnBackBt(UIEventSender sender)
	{
		OnClose();
	}
	
	/// <summary>
	/// With no callback set, Clear is used as the default return action.
	/// </summary>
	public static void OnClickBackBt(UIEventSender sender)
	{
		if(ClickReturnCallBack != null)
			ClickReturnCallBack();
		else
			Clear();
	}
	
	private static void OnClose()
	{
		OnClear();
	}

	/// <summary>
	/// Sends "OnClick" to the BackBt button's GameObject; DontRequireReceiver keeps this silent
	/// when no component handles it.
	/// </summary>
	public static void Clear()
	{
        if (battleResultTr != null)
        {
            UIButton backBt = battleResultTr.FindChild("BackBt").GetComponent<UIButton>();
            if (backBt != null)
                backBt.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
	}

    /// <summary>
    /// Destroys the panel and resets the cached transform, bean and callback, so a later Active has
    /// to find or create the panel again.
    /// </summary>
    public static void OnClear()
    {
        if (battleResultTr != null)
		{
            MonoBehaviour.Destroy(battleResultTr.gameObject);
        }

        battleResultTr = null;
        _bean = null;
        battleResultTr = null;
        ClickReturnCallBack = null;
    }

	/// <summary>
	/// Mutable holder for one battle result; the default constructor leaves every number 0, IsWin
	/// false and UsedSoldiers an empty list, which shows all nine soldier slots as numbered
	/// placeholders.
	/// </summary>
	public class BattleResultBean
	{
		public BattleResultBean()
		{}
		
		public BattleResultBean(bool isWin,int destryPercent,int crystal,int darkMatter,int gas,int junGong,ArrayList usedSoldiers)
		{
			this.isWin = isWin;
			this.destryPercent = destryPercent;
			this.crystal = crystal;
			this.darkMatter = darkMatter;
			this.gas = gas;
			this.junGong = junGong;
			this.usedSoldiers = usedSoldiers;
		}
		bool isWin=false;
		int destryPercent=0;
		int crystal=0;
		int darkMatter=0;
		int gas=0;
		int junGong=0;
		ArrayList usedSoldiers = new ArrayList();
		public bool IsWin
		{
			get
			{
				return isWin;
			}
			set
			{
				isWin = value;
			}
			
		}
		
		public int DestryPercent
		{
			get
			{
				return destryPercent;
			}
			set
			{
				destryPercent = value;
			}
		}
		
		public int Crystal
		{
			get
			{
				return crystal;
			}
			set
			{
				crystal = value;
			}
		}

		public int DarkMatter
		{
			get
			{
				return darkMatter;
			}
			set
			{
				darkMatter = value;
			}
		}
		
		public int Gas
		{
			get
			{
				return gas;
			}
			set
			{
				gas = value;
			}
		}
		
		public int JunGong
		{
			get
			{
				return junGong;
			}
			set
			{
				junGong = value;
			}
		}
		
		public ArrayList UsedSoldiers
		{
			get
			{
				return usedSoldiers;
			}
			set
			{
				usedSoldiers = value;
			}
		}
	}
}
