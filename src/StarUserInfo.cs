/**
 * 用户情报
 **/
using UnityEngine;


using System;


public class StarUserInfo : MonoBehaviour
{
	public UILabel JobL;
	public UILabel LevelL;
	public UILabel LianMengL;
	public UILabel NameL;
	public UILabel PosL;
	public UILabel RankL;
	public UILabel StatusL;
	private static Transform starSysTr;
	/// <summary>
	/// Set in Awake; the static helpers touch the labels only through it, so they skip the labels
	/// until the panel has woken.
	/// </summary>
	public static StarUserInfo Instance;

	public int uid;
	public Vector2 userPos;
	
	/// <summary>
	/// Activating first lets a freshly loaded panel run Awake and set Instance before SetValue uses
	/// it.
	/// </summary>
	public static void Show (int uid, Vector2 userPos) {
		//显示
		Active(true);
		SetValue(uid, userPos);
	}

	/// <summary>
	/// Only toggles visibility; uid is not used.
	/// </summary>
	public static void Show(bool active, int uid)
	{
		//显示
		Active(active);		
	}
		
	/** 是否激活 */
	public static void Active(bool active)
	{
		// The cached transform is reused after the first successful lookup; if the panel is not in
		// the scene it is loaded from a prefab through StarSystem and its scale reset to 1.
		if (starSysTr != null) {
			starSysTr.gameObject.SetActive(active);
			return;
		}
		//初始化
		starSysTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/StarSystem/StarUserInfo");
		if (starSysTr == null) {
			starSysTr = StarSystem.LoadStarSSPrefab("/UIRoot/Camera/Stretch/StretchPanel/StarSystem/StarUserInfo").transform;
		}
		if (starSysTr != null) {
			starSysTr.localScale = new Vector3 (1, 1, 1);
			starSysTr.gameObject.SetActive(active);
		} else {
			UtilLog.LogError ("can't find BattleResultPanel");	
		}
		
	}
	
	
	
	/** 设置数据 */
	private static void SetValue(int uid, Vector2 userPos) {
		if (Instance != null) {
			Instance.setData(uid, userPos);
		}
		
		//判断是否是自己
		var attackBt = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/StarSystem/StarUserInfo/Type/AttackBt");
		// The uid is compared as a string with the stored user id, so the attack button hides only
		// on the viewer's own entry.
		if ((uid + "").Equals(ClientStore.GetUserId())) {
			attackBt.gameObject.SetActive(false);
		} else {
			attackBt.gameObject.SetActive(true);
		}
	}

	public static void Attack() {
	}

	void Awake() {
		Instance = this;
	}
	
	public void setData (int uid, Vector2 userPos) {
		this.uid = uid;
		this.userPos = userPos;
		if (NameL) {
			// The name label shows the uid, and the job label shows the viewer's own level from
			// UserData, not the selected user's.
			NameL.text = uid + "";
		}
		if (PosL) {
			PosL.text = "(" + userPos.x + ", " + userPos.y + ")";
		}
		if (JobL) {
			JobL.text = ExpInfo.GetLevelByExp(UserData.Instance.Exp) + "";
		}
	}
	/**
	 * 点击攻击
	 */
	public static void AttackBtOnClick(UIEventSender sender)
	{
		//检查士兵
		if (IsCanFight ()) {
			Close ();		
			//关闭打开的面板		
			StarSystem.Close();
			UtilLog.LogNormal(Instance.uid + "");
			TcpRpc.ReqStartPVP(Instance.uid + "");
		}
	}

	public static void OnClick(UIEventSender sender)
	{
		Close ();
	}

	/**
	 * 检查 开始战斗 条件是否满足
	 */
	public static bool IsCanFight() {
		UtilLog.LogNormal("OnFightSquareBtnClicked");
		AudioManager.PlayFirstLevelBtnAudio();

		// With no soldiers, a build-barracks tip shows if none of the three building types exists,
		// otherwise the soldier training guide starts; both refuse the fight.
		if (SoldierUtil.soldierMap.Count == 0) {
			if(!CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1013")
				&& !CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1012")
				&& !CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1007")) {
				TinyTip.Instance().SetTip("请建造兵营！");
				return false;
			}
			TrainSoldierTip.CreateSoldierGuide ();
			TinyTip.Instance().SetTip("您没有任何兵力，无法进行战斗！");
			return false;
		}
		
		//满足条件
		return true;
	}
	
	
	/** 当关闭的时候执行 */
	public static void Close() {
		Active (false);
	}
	
	/** 清空 */
	public static void Clear() {
		// The reference stays set, but Unity's equality treats the destroyed transform as null, so
		// Active looks the panel up again.
		if (starSysTr) {
			Destroy(starSysTr.gameObject);
		}
	}
	
}
