/*
 * Shows a battle result panel from a BattleResultBean: ShowResult first makes sure the panel
 * exists and is active through Active, then SetBalueBean fills the win/lost state and nine soldier
 * slots and hides four sections. Timed callbacks then reveal those sections one by one. The panel
 * transform, the bean and the return callback are static, so the delayed effects and the
 * back-button handlers all read the same shared state. OnClear destroys the panel and resets that
 * state, so the next ShowResult builds the panel again.
 */
using System.Collections;
using UnityEngine;

public class BattleResult2 : MonoBehaviour
{
	public static Transform battleResultTr = null;

	#region Bean

	/// <summary>
	/// Plain data holder for one result. UsedSoldiers holds Hashtables with an "icon" string and
	/// int "level" and "count" entries, which SetBalueBean reads.
	/// </summary>
	public class BattleResultBean
	{
		bool isWin;
		int destryPercent;
		int crystal;
		int darkMatter;
		int gas;
		int junGong;
		ArrayList usedSoldiers = new ArrayList();

		public BattleResultBean()
		{
		}
		public BattleResultBean(bool isWin, int destryPercent, int crystal, int darkMatter, int gas, int junGong, ArrayList usedSoldiers)
		{
			this.isWin = isWin;
			this.destryPercent = destryPercent;
			this.crystal = crystal;
			this.darkMatter = darkMatter;
			this.gas = gas;
			this.junGong = junGong;
			this.usedSoldiers = usedSoldiers;
		}
		public bool IsWin
		{
			get { return isWin; }
			set { isWin = value; }
		}
		public int DestryPercent
		{
			get { return destryPercent; }
			set { destryPercent = value; }
		}
		public int Crystal
		{
			get { return crystal; }
			set { crystal = value; }
		}
		public int DarkMatter
		{
			get { return darkMatter; }
			set { darkMatter = value; }
		}
		public int Gas
		{
			get { return gas; }
			set { gas = value; }
		}
		public int JunGong
		{
			get { return junGong; }
			set { junGong = value; }
		}
		public ArrayList UsedSoldiers
		{
			get { return usedSoldiers; }
			set { usedSoldiers = value; }
		}
	}

	#endregion

	/// <summary>
	/// Set by SetBalueBean and read later by the delayed effect methods, so it must stay set until
	/// those timers have fired.
	/// </summary>
	private static BattleResultBean _bean;
	private static OnClickReturnCallBack _callBack;
	public delegate void OnClickReturnCallBack();
	public static OnClickReturnCallBack ClickReturnCallBack
	{
		get
		{
			return _callBack;
		}
		set
		{
			_callBack = value;
		}
	}


	/// <summary>
	/// Builds a sample bean with two soldier entries ("s001" and "s002", levels 55 and 54, counts
	/// 235 and 236). It sets BattleResult's return callback to Clear and then shows the bean.
	/// </summary>
	public static void testShow()
	{
		BattleResultBean bean = new BattleResultBean();
		bean.Crystal = 21344;
		bean.DarkMatter = 99888;
		bean.DestryPercent = 55;
		bean.Gas = 898080;
		bean.IsWin = true;
		bean.JunGong = -78;

		ArrayList arr = new ArrayList();
		for (int i = 0; i < 2; i++)
		{
			Hashtable table = new Hashtable();
			table.Add("icon", "s00" + (i + 1));
			table.Add("level", 55 - i);
			table.Add("count", 235 + i);

			arr.Add(table);
		}
		bean.UsedSoldiers = arr;
		BattleResult.ClickReturnCallBack = Clear;
		ShowResult(bean);
	}



	public static BattleResultBean getInstanceBean()
	{
		return new BattleResultBean();
	}
	/// <summary>
	/// Does nothing unless Active has already resolved battleResultTr, which is why ShowResult
	/// calls Active first. The casts below throw if an entry is not a Hashtable or if its level or
	/// count is not a boxed int.
	/// </summary>
	private static void SetBalueBean(BattleResultBean bean)
	{
		if (battleResultTr == null) return;

		_bean = bean;
		if (_bean == null) return;

		GameObject winObj = battleResultTr.FindChild("Win").gameObject;
		GameObject losObj = battleResultTr.FindChild("Lost").gameObject;
		UILabel isFailLabel = battleResultTr.FindChild("IsFail").GetComponent<UILabel>();
		if (_bean.IsWin)
		{
			winObj.gameObject.SetActive(true);
			losObj.gameObject.SetActive(false);
		}
		else
		{
			winObj.gameObject.SetActive(false);
			losObj.gameObject.SetActive(true);
		}
		int count = _bean.UsedSoldiers.Count;
		// Always builds nine slots. With two soldiers, slots 0 and 1 show icon, count and level,
		// and slots 2 to 8 show only their numbers 3 to 9. Entries past the ninth are not shown.
		for (int i = 0; i < 9; i++)
		{
			Hashtable table = null;

			string icon = null;
			int soldierCount = 0;
			int level = 0;
			if (i < count)
			{
				table = _bean.UsedSoldiers[i] as Hashtable;
				icon = table["icon"] as string;
				soldierCount = (int)table["count"];
				level = (int)table["level"];
			}

			// Each pass instantiates a fresh BattleUsedSoldierItem from the prefab folder and adds
			// it to the SoldierList grid.
			GridHelper xiaohoaGrid = battleResultTr.FindChild("xiaohao/SoldierList").GetComponent<GridHelper>();
			string objPath = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/BattleResult2/xiaohao/SoldierList/BattleUsedSoldierItem");
			
			Transform armyTrans = UIManager.InstantiateToParent(GetBattlePrefabPath(objPath),UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/BattleResult2/xiaohao/SoldierList/BattleUsedSoldierItem"), objPath);
			if (armyTrans != null)
			{
				UILabel emptyUILabel = armyTrans.FindChild("bg2").GetComponent<UILabel>();
				UILabel count1UILabel = armyTrans.FindChild("Count").GetComponent<UILabel>();
				UISprite icon1UISprite = armyTrans.FindChild("Icon").GetComponent<UISprite>();
				UILabel level1UILabel = armyTrans.FindChild("Level").GetComponent<UILabel>();
				if (i < count)
				{
					count1UILabel.gameObject.SetActive(true);
					level1UILabel.gameObject.SetActive(true);
					icon1UISprite.gameObject.SetActive(true);
					count1UILabel.text = soldierCount + "";
					level1UILabel.text = level + "★";
					icon1UISprite.spriteName = icon;
					emptyUILabel.gameObject.SetActive(false);
				}
				else
				{
					count1UILabel.gameObject.SetActive(false);
					level1UILabel.gameObject.SetActive(false);
					icon1UISprite.gameObject.SetActive(false);
					emptyUILabel.gameObject.SetActive(true);
					emptyUILabel.text = (i + 1) + "";
				}
				xiaohoaGrid.AddItem(armyTrans.gameObject);
			}

		}
		// These four sections start hidden. The timed callbacks below show them in the order
		// Destroy, Detail, xiaohao, BackBtTrigger, at 1.5, 2, 2.5 and 3 seconds.
		battleResultTr.FindChild("Detail").gameObject.SetActive(false);
		battleResultTr.FindChild("Destroy").gameObject.SetActive(false);
		battleResultTr.FindChild("xiaohao").gameObject.SetActive(false);
		battleResultTr.FindChild("BackBtTrigger").gameObject.SetActive(false);

		TimeManager.RunAfterTime(1.5f, BattleResultEffect1, null);
		TimeManager.RunAfterTime(2f, BattleResultEffect2, null);
		TimeManager.RunAfterTime(2.5f, BattleResultEffect3, null);
		TimeManager.RunAfterTime(3f, BattleResultEffect4, null);
	}


	/// <summary>
	/// Uses Unity's object truth test, so it does nothing if the panel was destroyed before the
	/// timer fired. Alpha is zeroed before activation so the section does not appear at full
	/// opacity.
	/// </summary>
	public static void BattleResultEffect1(object args)
	{
		if (battleResultTr)
		{
			Transform destryTransform = battleResultTr.Find("Destroy");
			destryTransform.gameObject.GetComponent<UIPanel>().alpha = 0;
			destryTransform.gameObject.SetActive(true);
			NumScrollingIconShaking jungongsc = battleResultTr.FindChild("Destroy/Jungong").GetComponent<NumScrollingIconShaking>();
			jungongsc.Amount = _bean.JunGong;
			// Positive values turn green, while zero or negative turn red. The sample -78 shows
			// red.
			if (_bean.JunGong > 0) battleResultTr.FindChild("Destroy/Jungong").gameObject.GetComponent<UILabel>().color = Color.green;
			else battleResultTr.FindChild("Destroy/Jungong").gameObject.GetComponent<UILabel>().color = Color.red;
			UILabel destrySC = battleResultTr.FindChild("Destroy/Destroy").GetComponent<UILabel>();
			destrySC.text = _bean.DestryPercent + "%";
		}
	}
	/// <summary>
	/// Same guard and zero-alpha activation as effect 1, then hands the three resource amounts to
	/// their scrolling counters.
	/// </summary>
	public static void BattleResultEffect2(object args)
	{
		if (battleResultTr)
		{
			Transform detailTransform = battleResultTr.Find("Detail");
			detailTransform.gameObject.GetComponent<UIPanel>().alpha = 0;
			detailTransform.gameObject.SetActive(true);
			NumScrollingIconShaking crystalSC = battleResultTr.FindChild("Detail/Crystal").GetComponent<NumScrollingIconShaking>();
			NumScrollingIconShaking darkMatterSC = battleResultTr.FindChild("Detail/DarkMatter").GetComponent<NumScrollingIconShaking>();
			NumScrollingIconShaking gasSC = battleResultTr.FindChild("Detail/Gas").GetComponent<NumScrollingIconShaking>();
			crystalSC.Amount = _bean.Crystal;
			darkMatterSC.Amount = _bean.DarkMatter;
			gasSC.Amount = _bean.Gas;
		}
	}
	/// <summary>
	/// Plays a sound together with revealing the soldier list section.
	/// </summary>
	public static void BattleResultEffect3(object args)
	{
		if (battleResultTr)
		{
			AudioManager.PlayOnce("m162");
			Transform xiaohaoTransform = battleResultTr.Find("xiaohao");
			xiaohaoTransform.gameObject.GetComponent<UIPanel>().alpha = 0;
			xiaohaoTransform.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Revealed last, so the back trigger only appears after all result sections are shown.
	/// </summary>
	public static void BattleResultEffect4(object args)
	{
		if (battleResultTr)
		{
			Transform backBtTriggerTransform = battleResultTr.Find("BackBtTrigger");
			backBtTriggerTransform.gameObject.GetComponent<UIPanel>().alpha = 0;
			backBtTriggerTransform.gameObject.SetActive(true);
		}
	}


	/// <summary>
	/// A null bean is logged and ignored, leaving the panel state unchanged.
	/// </summary>
	public static void ShowResult(BattleResultBean bean)
	{
		if (bean == null)
		{
			UtilLog.LogError("没有赋值");
			return;
		}
		Active(true);
		SetBalueBean(bean);
	}

	/// <summary>
	/// Uses the cached transform if present. Otherwise it looks up an existing BattleResult2 object
	/// and, failing that, creates one from the prefab, resetting its scale to 1 before caching it.
	/// </summary>
	public static void Active(bool active)
	{
		if (battleResultTr != null)
		{
			battleResultTr.gameObject.SetActive(active);
		}
		else
		{
			battleResultTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BattleResult2");
			if (battleResultTr == null)
			{
				string childName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/BattleResult2");
				battleResultTr = UIManager.GetOrCreateUI(UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/BattleResult2"), childName, GetBattlePrefabPath(childName));
			}

			if (battleResultTr != null)
			{
				battleResultTr.localScale = new Vector3(1, 1, 1);
				battleResultTr.gameObject.SetActive(active);
			}
			else
			{
				UtilLog.LogError("can't find " + "BattleResultPanel");
			}
		}
	}

	/// <summary>
	/// For example, "BattleResult2" becomes "UI/Panels/BattleResultPanel/BattleResult2".
	/// </summary>
	static string GetBattlePrefabPath(string panelName)
	{
		return string.Format("UI/Panels/BattleResultPanel/{0}", panelName);
	}

	public static void OnBackBt(UIEventSender sender)
	{
		OnClose();
	}

	/// <summary>
	/// With a callback set, it runs the callback and then tears the panel down through OnClear.
	/// Without one, it falls back to Clear.
	/// </summary>
	public static void OnClickBackBt(UIEventSender sender)
	{
		if (ClickReturnCallBack != null)
		{
			ClickReturnCallBack();
			OnClear();
		}
		else
		{
			Clear();
		}
	}




	static void OnClose()
	{
		OnClear();
	}

	/// <summary>
	/// Fires "OnClick" on the BackBt object. DontRequireReceiver avoids an error when nothing there
	/// handles that message.
	/// </summary>
	public static void Clear()
	{
		if (battleResultTr != null)
		{
			UIButton btn = battleResultTr.FindChild("BackBt").GetComponent<UIButton>();
			if (btn != null)
			{
				btn.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}

	}
	/// <summary>
	/// Destroying the panel and nulling the callback means pending effect timers become no-ops and
	/// a later ShowResult recreates the panel.
	/// </summary>
	public static void OnClear()
	{
		if (battleResultTr != null) GameObject.Destroy(battleResultTr.gameObject);
		battleResultTr = null;
		_bean = null;
		battleResultTr = null;
		ClickReturnCallBack = null;
	}
}
