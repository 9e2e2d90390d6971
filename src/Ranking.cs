/*
 * Drives a ranking panel with four tabs: military, alliance, consume and charge. Each tab has its
 * own list view, scroll camera, pool of ten row objects and cached page of rows. Open builds or
 * reactivates the panel, and OpenRankList shows only the list for curPos. GetXData sends a TCP RPC
 * with a start index and page size, and InitXData parses a reply payload into row objects and
 * static self-info, then redraws the tab if it is showing. All state is static and shared;
 * isLoading, set through ShowLoadingLog, blocks tab switches and paging while a request is
 * pending, and Clear drops every cached Transform and destroys the panel so the next Open rebuilds
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Ranking : MonoBehaviour {
    /// <summary>
    /// Row of the consume ranking, filled from a positional list. The static fields hold the
    /// viewer's own entry, are written by InitConsumeData and are shared by every instance.
    /// </summary>
    class ConsumeRank { 
        public static string myAllianceId;
        public static string myAllianceName;
        public static int myCostGold;
        public static int myRank;
        public static int consumeRankNum;
        public string uid;
        public string nickName;
        public int level;
        public int costGold;
        public string allianceId;
        public string allianceName;
        
        /// <summary>
        /// Expects data to be a List&lt;object&gt; with at least six entries in the order uid,
        /// nickname, level, gold cost, alliance id, alliance name. A different shape throws on the
        /// cast or the index.
        /// </summary>
        public ConsumeRank(object data) {
            List<object> rankArray = (List<object>)data;
            
            uid = UtilMath.GetJsonString(rankArray[0]);
            nickName = UtilMath.GetJsonString(rankArray[1]);
            level = UtilMath.GetJsonInt(rankArray[2]);
            costGold = UtilMath.GetJsonInt(rankArray[3]);
            allianceId = UtilMath.GetJsonString(rankArray[4]);
            allianceName = UtilMath.GetJsonString(rankArray[5]);
        }
    }

    /// <summary>
    /// Row of the military ranking. The statics hold the viewer's own jungong and rank, plus the
    /// total row count used for paging, all written by InitMilitaryData.
    /// </summary>
    class MilitaryRank { 
        public static int myJungong;
        public static int myRank;
        public static int militaryRankNum;
        public string uid;
        public string nickName;
        public int jungong;
        public string allianceId;
        public string allianceIcon;
        
        /// <summary>
        /// Reads five positional entries: uid, nickname, jungong, alliance id, alliance icon.
        /// </summary>
        public MilitaryRank(object data) { 
            List<object> rankArray = (List<object>)data;
            
            uid = UtilMath.GetJsonString(rankArray[0]);
            nickName = UtilMath.GetJsonString(rankArray[1]);
            jungong = UtilMath.GetJsonInt(rankArray[2]);
            allianceId = UtilMath.GetJsonString(rankArray[3]);
            allianceIcon = UtilMath.GetJsonString(rankArray[4]);
        }
    }

    /// <summary>
    /// Row of the alliance ranking. allianceRankNum is the total count that decides whether the
    /// next-page button shows.
    /// </summary>
    class AllianceRank { 
        public static string myAllianceId;
        public static string myAllianceName;
        public static int myAllianceKuake;
        public static int myRank;
        public static int allianceRankNum;
        public string allianceId;
        public string allianceName;
        public int level;
        public int memCount;
        public int totalKuake;
        
        /// <summary>
        /// Reads five positional entries: alliance id, name, level, member count, total kuake.
        /// </summary>
        public AllianceRank(object data) { 
            List<object> rankArray = (List<object>)data;
            
            allianceId = UtilMath.GetJsonString(rankArray[0]);
            allianceName = UtilMath.GetJsonString(rankArray[1]);
            level = UtilMath.GetJsonInt(rankArray[2]);
            memCount = UtilMath.GetJsonInt(rankArray[3]);
            totalKuake = UtilMath.GetJsonInt(rankArray[4]);
        }
    }

    /// <summary>
    /// Row of the charge ranking. chargeRankNum is the total count used to decide whether another
    /// page exists.
    /// </summary>
    class ChargeRank { 
        public static string myAllianceId;
        public static string myAllianceName;
        public static int myChargeNum;
        public static int myRank;
        public static int chargeRankNum;
        public string uid;
        public string nickName;
        public int level;
        public int charge;
        public string allianceId;
        public string allianceName;
        
        /// <summary>
        /// Same six-entry layout as ConsumeRank, with the charge amount in the fourth slot.
        /// </summary>
        public ChargeRank(object data) { 
            List<object> rankArray = (List<object>)data;
            
            uid = UtilMath.GetJsonString(rankArray[0]);
            nickName = UtilMath.GetJsonString(rankArray[1]);
            level = UtilMath.GetJsonInt(rankArray[2]);
            charge = UtilMath.GetJsonInt(rankArray[3]);
            allianceId = UtilMath.GetJsonString(rankArray[4]);
            allianceName = UtilMath.GetJsonString(rankArray[5]);
        }
    }
    
    /// <summary>
    /// Selects which of the four lists OpenRankList shows and which page buttons ShowPageBtns
    /// restores.
    /// </summary>
    enum TabPos {
        MILITARY = 0,
        ALLIANCE = 1,
        CONSUME = 2,
        CHARGE = 3,
    }
    
    /// <summary>
    /// Root of the instantiated panel. Null means Init has not run or Clear destroyed it, and Open
    /// uses this to choose between building and reactivating.
    /// </summary>
    private static Transform rootTr = null;
    
    private static Transform leftPartTr = null;
	private static Transform midPartTr = null;
	private static Transform rightParttr = null;
    
    /// <summary>
    /// Active tab. Clear resets it to MILITARY so it matches the button that Init marks as current.
    /// </summary>
    private static TabPos curPos = TabPos.MILITARY;
    /// <summary>
    /// Number of row objects created per list. It equals RANK_DATA_OFFSET, so one page of ten rows
    /// fits the pool and any unused rows are hidden.
    /// </summary>
    private static int MAX_ITEM_NUM = 10;
    /// <summary>
    /// Page size sent with every request, and the step by which the paged lists move their start
    /// index, e.g. 1, 11, 21.
    /// </summary>
    private static int RANK_DATA_OFFSET = 10;
    private static Transform curTabBtnTr = null;
    /// <summary>
    /// True from a request until the matching list refresh clears it. Tab and page handlers return
    /// early while it is set.
    /// </summary>
    private static bool isLoading = false;
    /// <summary>
    /// Row count above which item colliders are enabled, so rows can drag their scroll camera.
    /// </summary>
    private static int SHOW_NUM_PRE_PAGE = 5;

    /// <summary>
    /// Consume List
    /// </summary>
    private static Transform consumeListTr = null;
    private static Transform consumeParentTr = null;
	private static Transform consumeCameraTr = null;
    private static Transform consumeSelfTr = null;
	private static List<Transform> consumeItems = new List<Transform>();
	private static List<ConsumeRank> consumeData = new List<ConsumeRank>();
    /// <summary>
    /// Set when a reply's payload list is empty. The list then shows the no-data hint instead of
    /// the loading hint.
    /// </summary>
    private static bool isConsumeDataNull = false;
    
    /// <summary>
    /// Military List
    /// </summary>
	private static Transform militaryListTr = null;
	private static Transform militaryParentTr = null;
	private static Transform militaryCameraTr = null;
    private static Transform militarySelfTr = null;
	private static List<Transform> militaryItems = new List<Transform>();
	private static List<MilitaryRank> militaryData = new List<MilitaryRank>();
	/// <summary>
	/// 1-based rank of the first row on the current military page; the visible rows are numbered
	/// from it.
	/// </summary>
	private static int militaryCurStart = 1;
    private static int MILITARY_RANK_MAX_NUM = 100;
    private static bool isMilitaryDataNull = false;

    /// <summary>
    /// Alliance List
    /// </summary>
	private static Transform allianceListTr = null;
    private static Transform allianceinfoTr = null;  
	private static Transform allianceParentTr = null;
	private static Transform allianceCameraTr = null;
    private static Transform allianceSelfTr = null;
	private static List<Transform> allianceItems = new List<Transform>();
	private static List<AllianceRank> allianceData = new List<AllianceRank>();
	private static int allianceCurStart = 1;
    private static int ALLIANCE_RANK_MAX_NUM = 100;
    private static bool isAllianceDataNull = false;
    /// <summary>
    /// Component added at runtime to the alliance detail view by InitAllianceList and filled by
    /// OnViewAllianceReturn.
    /// </summary>
    private static AllianceInfo allianceInfo = null; 

    /// <summary>
    /// Charge List
    /// </summary>
    private static Transform chargeListTr = null;
    private static Transform chargeInfoTr = null;
	private static Transform chargeParentTr = null;
	private static Transform chargeCameraTr = null;
    private static Transform chargeSelfTr = null;
	private static List<Transform> chargeItems = new List<Transform>();
	private static List<ChargeRank> chargeData = new List<ChargeRank>();
	private static int chargeCurStart = 1;
    private static int CHARGE_RANK_MAX_NUM = 100;
    private static bool isChargeDataNull = false;
    
    /// <summary>
    /// Hides the main HUD and building menu, then builds the panel on first use or reactivates it.
    /// It plays the open effect and shows the list for the remembered tab with whatever data is
    /// cached.
    /// </summary>
    public static void Open() {
        MainInfo.JustUnActive();
        BuildingMenu.Hide();
        
        if (!rootTr) {
            Init();
        } else {
            rootTr.gameObject.SetActive(true);
        }
        
        // Must run after Init or reactivation, because StartOpenEffect reads rootTr and midPartTr.
        StartOpenEffect(null);
        OpenRankList();
    }
    
    /// <summary>
    /// Delays the hide so the fade-out can play. The middle part fades over 0.25s starting at
    /// 0.25s, and at 0.5s the panel is deactivated and the HUD restored, just as the fade ends.
    /// </summary>
    public static void Close() {
        AudioManager.PlaySecondLevelBtnAudio();
        
        if (!rootTr) {
            return;
        }
        
        // Reverses the per-effect delayed show started by StartOpenEffect.
        FightChooseEffect[] fightEffects = rootTr.gameObject.GetComponentsInChildren<FightChooseEffect>();
        foreach (FightChooseEffect fEff in fightEffects) { 
            fEff.DelayShow(false);
        }
        
        TimeManager.RunAfterTime(0.5f, CloseCallBack);
        TimeManager.RunAfterTime(0.25f, DelayHideMiddle);
    }
    
    /// <summary>
    /// Resets everything to the unopened state: cached Transforms and row pools are dropped and the
    /// panel is destroyed. The next Open therefore runs Init and re-instantiates the rows. The row
    /// data lists and the static self-info are left as they are.
    /// </summary>
    public static void Clear() {
        leftPartTr = null;
        midPartTr = null;
        rightParttr = null;
        curPos = TabPos.MILITARY;
        curTabBtnTr = null;

        ClearConsumeList();
        ClearMilitaryList();
        ClearAllianceList();
        ClearChargeList();
        
        if (rootTr) {
            UIManager.DestoryUI(rootTr);
            rootTr = null;
        }
    }
    
    /// <summary>
    /// When show is false, hides both page buttons without touching their click handlers. When
    /// true, recomputes visibility and rebinds handlers for the active tab.
    /// </summary>
    public static void ShowPageBtns(bool show) {
        if (show) {
            // The consume tab has no paging, so both buttons stay hidden and null callbacks are
            // passed.
            if (curPos == TabPos.CONSUME) {
                UpdatePageBtnsState(false, false, true, null, null);
            } else if (curPos == TabPos.MILITARY) {
                UpdateMilitaryPageEvents();
            } else if (curPos == TabPos.ALLIANCE) {
                UpdateAlliancePageEvents();
            } else if (curPos == TabPos.CHARGE) {
                UpdateChargePageEvents();
            }
        } else {
            // Null callbacks are harmless here because updateEvent is false, so no registration
            // happens.
            UpdatePageBtnsState(false, false, false, null, null);
        }
    }

	/// <summary>
	/// Builds an AllianceDetail from a reply whose second element is a dictionary of alliance
	/// fields, then swaps the alliance list for the detail view. InitAllianceList must have run
	/// first, since this uses allianceListTr, allianceInfo and allianceinfoTr.
	/// </summary>
	public static void OnViewAllianceReturn(object json){
		AllianceDetail alli = new AllianceDetail();
		List<object> data = (List<object>)json;
        // A numeric second element carries no alliance dictionary, so the view is left unchanged.
        if(data[1] is long) {
            return;
        }

		Dictionary<string, object> infos = (Dictionary<string, object>)data[1];
		alli.Id = Convert.ToInt32(infos["id"]);
		alli.MaxMember = Convert.ToInt32(infos["max_amount"]);
		alli.JungongLimit = Convert.ToInt32(infos["need_jungong"]);
		alli.Announcement = infos["title"].ToString();
        // Total exp is the sum of the battle and donate parts of quarks.
        Dictionary<string, object> exp = (Dictionary<string, object>)infos["quarks"];
		alli.BattleExp = Convert.ToInt32(exp["battle"]);
		alli.DonateExp = Convert.ToInt32(exp["donate"]);
		alli.Exp = alli.BattleExp+alli.DonateExp;
		alli.NextExp = Convert.ToInt32(infos["next_level_quarks"]);
		// Limitation ends as 0 when joining is open without approval and 1 when approval is
		// needed. It is 2 whenever accept_join is false, whatever need_approve says; for example,
		// accept_join false with need_approve true gives 2.
		alli.Limitation = Convert.ToBoolean(infos["need_approve"])?1:0;
		alli.Limitation = Convert.ToBoolean(infos["accept_join"])?alli.Limitation:2;
		alli.Level = Convert.ToInt32(infos["level"]);
		alli.Name = infos["name"].ToString();
		
		// Each member is a positional list: id, name, title byte, level, rank, exp.
		List<object> members = (List<object>)infos["members"];
		foreach(object mem in members){
			List<object> memInfo = (List<object>)mem;
			AllianceMember member = new AllianceMember{
                Id=Convert.ToInt32(memInfo[0]),
                Name=memInfo[1].ToString(),
                Title=(AllianceConsts.AllianceTitle)Convert.ToByte(memInfo[2]),
                Level=Convert.ToInt32(memInfo[3]),
                Rank=Convert.ToInt32(memInfo[4]),
                Exp=Convert.ToInt32(memInfo[5]),
            };
			alli.Members.Add(member);
		}
		
		allianceListTr.gameObject.SetActive(false);
        allianceInfo.UpdateView(alli);
        allianceinfoTr.gameObject.SetActive(true);

        // Page buttons are hidden while the detail view is up; ShowPageBtns(true) restores them
        // for the tab.
        ShowPageBtns(false);
	} 
	
	//////////////////////////// Tools functions //////////////////////////////
	
	/// <summary>
	/// Init all elements
	/// </summary>
    private static void Init() {
        // Instantiates the panel prefab under the stretch panel and caches its three parts by
        // absolute path, so the prefab must keep these names.
        string pName = "RankingPanel";
        string pPath = "UI/Rank/" + pName;
		rootTr = UIManager.InstantiateToParent(pPath,
			"/UIRoot/Camera/Stretch/StretchPanel", pName);
            
        leftPartTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart");
        midPartTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart");
        rightParttr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/RightPart");
        
        // Matches curPos's default of MILITARY, so UpdateTabBtnBg can reset this button's
        // background on the first tab switch.
        curTabBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart/MilitaryBtn");
	}

    /// <summary>
    /// Starts each effect's delayed show and fades the middle part from alpha 0 to 1 over 0.5s. It
    /// plays the roll-in sound, then a second clip when the fade ends. args is not read.
    /// </summary>
    private static void StartOpenEffect(object args) {
        FightChooseEffect[] fightEffects = rootTr.gameObject.GetComponentsInChildren<FightChooseEffect>();
        foreach (FightChooseEffect fEff in fightEffects) { 
            fEff.DelayShow(true);
        }

        midPartTr.gameObject.GetComponent<UIPanel>().alpha = 0;
        TweenAlpha tAlpha = TweenAlpha.Begin(midPartTr.gameObject, 0.5f, 1);
        tAlpha.method = UITweener.Method.EaseInOut;

        AudioManager.PlayRollInAudio();
        TimeManager.RunAfterTime(0.5f, PlayRollInEndAudio);
    }

    private static void PlayRollInEndAudio(object args) {
        AudioManager.PlayOnce("m166");
    }
    
    /// <summary>
    /// Timer callback from Close. It deactivates the panel and restores the building menu and HUD
    /// that Open hid.
    /// </summary>
    private static void CloseCallBack(object args) {
        rootTr.gameObject.SetActive(false);
        BuildingMenu.Show();
        MainInfo.JustActive();
    }
    
    /// <summary>
    /// Activates exactly one list, the one matching curPos, and hides the alliance detail view. The
    /// call order matters: each ActiveXList initializes its Transforms on first use, and
    /// GetCurScrollCamTr checks cameras in this same order. So every camera it reads before the
    /// active one already exists when the active list refreshes.
    /// </summary>
    private static void OpenRankList() {
        if (allianceinfoTr) {
            allianceinfoTr.gameObject.SetActive(false);
        }
        ActiveConsumeList(curPos == TabPos.CONSUME);
        ActiveMilitaryList(curPos == TabPos.MILITARY);
        ActiveAllianceList(curPos == TabPos.ALLIANCE);
        ActiveChargeList(curPos == TabPos.CHARGE);
    }
    
    /// <summary>
    /// Swaps the Bg0 sprite of the previous tab button back to the idle sprite, gives the new
    /// button the selected sprite, and remembers the new button.
    /// </summary>
    private static void UpdateTabBtnBg(string btnPath) {
        if (curTabBtnTr) {
            curTabBtnTr.Find("Bg0").GetComponent<UISprite>().spriteName = "bt3";
        }
        
        Transform newBtnTr = UIManager.GetUITransform(btnPath);
        newBtnTr.Find("Bg0").GetComponent<UISprite>().spriteName = "btn4";
        curTabBtnTr = newBtnTr;
    }

	/// <summary>
	/// Init rank list's items, and bind cameras'
	/// </summary>
	/// <param name="parentPath">
	/// A <see cref="System.String"/>
	/// </param>
	/// <param name="cameraTr">
	/// A <see cref="Transform"/>
	/// </param>
	/// <param name="prefabPath">
	/// A <see cref="System.String"/>
	/// </param>
	/// <param name="prefabName">
	/// A <see cref="System.String"/>
	/// </param>
	/// <param name="num">
	/// A <see cref="System.Int32"/>
	/// </param>
	/// <returns>
	/// A <see cref="List<Transform>"/>
	/// </returns>
	private static List<Transform> InitRankItems(string parentPath, Transform cameraTr, string prefabPath, string prefabName, int num) {
		// Creates num row objects under parentPath, named prefabName plus index and stacked
		// downward 62 units apart (row 3 sits at y = -186). Each row's UIDragCamera is bound to
		// the list's draggable camera, so dragging a row scrolls the list.
		List<Transform> itemTrList = new List<Transform>();
		Transform tmpTr = null;
		float yOffset = 62;
		
		UIDraggableCamera dragCam = cameraTr.GetComponent<UIDraggableCamera>();
		
		for (int i = 0; i < num; ++ i) {
            tmpTr = UIManager.InstantiateToParent(prefabPath, parentPath,
                            string.Format("{0}{1}", prefabName, i));
            tmpTr.transform.localPosition = new Vector3(0, -yOffset*i, 0);
			tmpTr.GetComponent<UIDragCamera>().draggableCamera = dragCam;
			itemTrList.Add(tmpTr);
		}
		
		return itemTrList;
	}
    
    /// <summary>
    /// Puts the list's scroll camera back at its fixed start position (3000, -120). A missing
    /// camera is ignored.
    /// </summary>
    private static void ActiveCameraScroll(int count, Transform cameraTr) {
        if (!cameraTr) {
            return;
        }

        cameraTr.localPosition = new Vector3(3000, -120, 0);
    }

    /// <summary>
    /// Sets isLoading and shows or hides the loading hint. The hint is moved onto the visible
    /// list's scroll camera. That camera's drag scale is zero while loading, so drags have no
    /// effect, and (0, 1) otherwise for vertical-only scrolling. With no visible list, the hint is
    /// parked at x 3000.
    /// </summary>
    private static void ShowLoadingLog(bool show) {    
        isLoading = show;  
        Transform logTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/LoadingHint");

        if (logTr) {
            Transform curScrollCamTr = GetCurScrollCamTr();
            
            if (curScrollCamTr) {
                logTr.localPosition = curScrollCamTr.localPosition;
                curScrollCamTr.GetComponent<UIDraggableCamera>().scale = show ? Vector2.zero : new Vector2(0, 1);
            } else {
                logTr.localPosition = new Vector3(3000, 0, 0);
            }
            
            logTr.gameObject.SetActive(show);
        }
    }
    
    /// <summary>
    /// Toggles the hint shown when the server returned an empty rank payload.
    /// </summary>
    private static void ShowNoDataHint(bool active) {
        Transform hintTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/NoDataHint");
        
        if (hintTr) {
            hintTr.gameObject.SetActive(active);
        }
    }
    
    /// <summary>
    /// Returns the scroll camera of the first list active in the hierarchy, checking consume,
    /// military, alliance, then charge; returns null if none is active. It reads the camera fields
    /// in that order, so reaching one that is still null throws; see the call order in
    /// OpenRankList.
    /// </summary>
    private static Transform GetCurScrollCamTr() {
        if (consumeCameraTr.gameObject.activeInHierarchy) {
            return consumeCameraTr;
        } else if (militaryCameraTr.gameObject.activeInHierarchy) {
            return militaryCameraTr;
        } else if (allianceCameraTr.gameObject.activeInHierarchy) {
            return allianceCameraTr;
        } else if (chargeCameraTr.gameObject.activeInHierarchy) {
            return chargeCameraTr;
        }
        
        return null;
    }
    
    /// <summary>
    /// The previous-page button shows on every page except the first (start 1); maxNum is not
    /// consulted.
    /// </summary>
    private static bool CanFrontPageBtnShow(int curStart, int maxNum) {
        return curStart != 1;
    }
    
    /// <summary>
    /// Hides the next-page button on the last page, whose start is RANK_DATA_OFFSET * ((maxNum - 1)
    /// / RANK_DATA_OFFSET) + 1 for positive totals. For 100 rows num becomes 99 and the last start
    /// is 91, and for 95 rows it is also 91. For 5 rows, or 0 rows (num -1, which integer division
    /// turns into 0), the last start is 1, so no next button shows.
    /// </summary>
    private static bool CanNextPageBtnShow(int curStart, int maxNum) {
        int num = maxNum % RANK_DATA_OFFSET == 0 ? maxNum - 1 : maxNum;
        return curStart != RANK_DATA_OFFSET*(num / RANK_DATA_OFFSET) + 1;
    }
    
    /// <summary>
    /// Sets the visibility of both page buttons, skipping any that are missing from the UI. When
    /// updateEvent is true, it also registers the given callbacks on both buttons by path.
    /// </summary>
    private static void UpdatePageBtnsState(bool activeFront, bool activeNext,
                                           bool updateEvent, UIEventManager.UIEventCallback frontCallback, 
                                           UIEventManager.UIEventCallback nextCallback) {
        
        Transform frontBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/FrontPageBtn");
        if (frontBtnTr) {
            frontBtnTr.gameObject.SetActive(activeFront);
        }
        
        Transform nextBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/NextPageBtn");
        if (nextBtnTr) {
            nextBtnTr.gameObject.SetActive(activeNext);
        }
        
        if (updateEvent) {
            UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/FrontPageBtn", frontCallback);
            UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/NextPageBtn", nextCallback);
        }
    }
    
    //////////////////////////// Consume Ranking  //////////////////////////////
        
    public static void GetConsumeData(int start) {
        // Requests one page of the consume ranking, sending the start rank and the page size.
        TcpRpc.Call(1038, new List<object> {
			start,
			RANK_DATA_OFFSET,
		});
    }

    /// <summary>
    /// Init Consume rank list
    /// </summary>
    /// <param name="json"></param>
    public static void InitConsumeData(object json) {
        // Must be read before anything else changes. It is true while no row objects exist yet,
        // which decides between building the list through OpenRankList and just refreshing it.
        bool isFirstOpen = IsFirstTimeOpenConsume();
        
        if (consumeData.Count > 0) {
            consumeData.Clear();
        }

        List<object> data = (List<object>)json;
        // data[0] is the payload list: own alliance id, own alliance name, own gold cost, own
        // rank, then the rows list. An empty payload marks the ranking as empty. A null one leaves
        // the rows cleared and the empty flag as it was.
        List<object> militaryRank = (List<object>)data[0];
            
        if (militaryRank != null) {
            if (militaryRank.Count <= 0) {
                isConsumeDataNull = true;
            } else {
                isConsumeDataNull = false;
                    
                // user info
                ConsumeRank.myAllianceId = UtilMath.GetJsonString(militaryRank[0]);
                ConsumeRank.myAllianceName = UtilMath.GetJsonString(militaryRank[1]);
                ConsumeRank.myCostGold = UtilMath.GetJsonInt(militaryRank[2]);
                ConsumeRank.myRank = UtilMath.GetJsonInt(militaryRank[3]);
                    
                // rank info
                List<object> rankList = (List<object>)militaryRank[4];
                foreach (object rank in rankList) {
					consumeData.Add(new ConsumeRank(rank));
                }
            }
        }
        
        // Data is cached even when the tab is hidden or the panel is closed, and it is shown the
        // next time the list is activated.
        if (!IsConsumeAppearing()) {
            return;
        }
        
        // On first open, OpenRankList creates the row pool and refreshes through
        // ActiveConsumeList; afterwards the existing rows are just redrawn.
        if (isFirstOpen) {
            OpenRankList();
        } else if (IsConsumeAppearing()) {
            UpdateConsumeList();
        }
    }
    
    /// <summary>
    /// True only while the panel exists, its root is active and the consume tab is selected.
    /// </summary>
    private static bool IsConsumeAppearing() {
        if (!rootTr) {
            return false;
        }
        
        return rootTr.gameObject.activeSelf && curPos == TabPos.CONSUME;
    }

    /// <summary>
    /// Timer callback from Close that fades the middle part to alpha 0 over 0.25s.
    /// </summary>
    private static void DelayHideMiddle(object args) {
        TweenAlpha tAlpha = TweenAlpha.Begin(midPartTr.gameObject, 0.25f, 0);
        tAlpha.method = UITweener.Method.EaseInOut;
    }
    
    /// <summary>
    /// Forgets the cached Transforms and the row pool, so the next activation looks them up again.
    /// The pooled objects are children of the panel, which Clear destroys.
    /// </summary>
    private static void ClearConsumeList() {
        consumeListTr = null;
        consumeCameraTr = null;
        consumeParentTr = null;
        consumeSelfTr = null;
        consumeItems.Clear();
        isConsumeDataNull = false;
    }

    /// <summary>
    /// Looks up the consume list's Transforms by absolute path and gives its UIViewport the main UI
    /// camera as source camera.
    /// </summary>
    private static void InitConsumeList() {
        consumeListTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ConsumeList");
        consumeParentTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ConsumeList/ScrollParent");
        consumeCameraTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ConsumeList/ScrollCamera");
        consumeSelfTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ConsumeList/SelfInfo");
        
        UIViewport viewport = consumeCameraTr.GetComponent<UIViewport>();
        viewport.sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
    }
    
    /// <summary>
    /// Creates the ten consume rows only once; later calls keep the existing pool.
    /// </summary>
    private static void InitConsumeItems() {
        if (consumeItems.Count > 0) {
            return;
        }

        consumeItems = InitRankItems("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ConsumeList/ScrollParent",
                                      consumeCameraTr, "UI/Rank/ConsumeRankItem", "ConsumeItem", MAX_ITEM_NUM);
    }
    
    /// <summary>
    /// Initializes the list's Transforms on the first call, even when deactivating, then shows or
    /// hides the list. Activating also shows the lastweek label, builds the row pool if needed and
    /// redraws it.
    /// </summary>
    private static void ActiveConsumeList(bool active) {
        if (!consumeListTr) {
            InitConsumeList();
        }

        consumeListTr.gameObject.SetActive(active);
        
        if (active) {
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/lastweek").gameObject.SetActive(true);
            InitConsumeItems();
            UpdateConsumeList();
        }
    }
    
    /// <summary>
    /// Fills one pooled row per cached entry, with ranks numbered from 1, and hides the rest. It
    /// then updates the hints, loading state, camera position, page buttons and self-info block.
    /// </summary>
    private static void UpdateConsumeList() {
        for (int i = 0; i < consumeItems.Count; ++ i) {
            if (i < consumeData.Count) {
                UpdateOneConsumeRank(consumeItems[i], consumeData[i], i + 1);
            } else {
                consumeItems[i].gameObject.SetActive(false);
            }
        }
        // The tip is shown only while no row objects exist.
        if(consumeItems.Count == 0){
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/tip").gameObject.SetActive(true);
        }else{
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/tip").gameObject.SetActive(false);
        }
        
        // An empty payload shows the no-data hint and ends loading. Otherwise loading stays
        // visible until at least one row has arrived.
        ShowNoDataHint(isConsumeDataNull);
        if (isConsumeDataNull) {
            ShowLoadingLog(false);
        } else {
            ShowLoadingLog(consumeData.Count <= 0);
        }
        
        ActiveCameraScroll(consumeData.Count, consumeCameraTr);        
        UpdateConsumePageEvents();
        UpdateConsumeSelfInfo();
    }
    
    /// <summary>
    /// Writes one row's labels, where idx is the displayed rank, and binds its visit button to the
    /// row's uid.
    /// </summary>
    private static void UpdateOneConsumeRank(Transform itemTr, ConsumeRank conRank, int idx) {
        // Row colliders are on only when more than SHOW_NUM_PRE_PAGE rows are loaded; for example,
        // 8 rows enables them and 4 rows disables them.
        itemTr.GetComponent<BoxCollider>().enabled = consumeData.Count > SHOW_NUM_PRE_PAGE;
        itemTr.gameObject.SetActive(true);
        itemTr.Find("Label0").GetComponent<UILabel>().text = idx + string.Empty;
        itemTr.Find("Label1").GetComponent<UILabel>().text = conRank.nickName;
        itemTr.Find("Label2").GetComponent<UILabel>().text = conRank.level+string.Empty;
        itemTr.Find("Label3").GetComponent<UILabel>().text = UtilMath.FormatScience(conRank.costGold);
        itemTr.Find("Label4").GetComponent<UILabel>().text = conRank.allianceName + string.Empty;
        
        // The click handler is registered by the button's full path, with the uid as its argument.
        string btnPath = UtilUnity.GetFullPath(itemTr.Find("VisitBtn"));
        UIEventManager.RegisterClickEvent(btnPath, OnVisitCastleBtnClicked, conRank.uid);
    }

    /// <summary>
    /// Shows the viewer's gold cost, rank and alliance name from the statics set by
    /// InitConsumeData. Skipped before InitConsumeList has run.
    /// </summary>
    private static void UpdateConsumeSelfInfo() {
        if (!consumeSelfTr) {
            return;
        }
        
        consumeSelfTr.Find("Labels/CostGold").GetComponent<UILabel>().text =  UtilMath.FormatScience(ConsumeRank.myCostGold);
        consumeSelfTr.Find("Labels/Rank").GetComponent<UILabel>().text = ConsumeRank.myRank+string.Empty;
        consumeSelfTr.Find("Labels/Name").GetComponent<UILabel>().text = ConsumeRank.myAllianceName + string.Empty;
    }

    /// <summary>
    /// The consume list has no paging, so both page buttons are hidden.
    /// </summary>
    private static void UpdateConsumePageEvents() {
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/NextPageBtn").gameObject.SetActive(false);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/FrontPageBtn").gameObject.SetActive(false);
    }
    
    private static void OnConsumePageDown(object args) {
        
    }

    private static void OnConsuemePageUp(object args) {
        
    }
        
    //////////////////////////// Military Ranking //////////////////////////////
    
	public static void GetMilitaryData(int start) {
        // Requests one page of the military ranking, sending the start rank and the page size.
        TcpRpc.Call(1036, new List<object> {
                                                            start,
                                                            RANK_DATA_OFFSET,
                                                        });
    }

    /// <summary>
    /// Init Military rank list
    /// </summary>
    /// <param name="json"></param>
    public static void InitMilitaryData(object json) {
        // Same flow as InitConsumeData, but with a different payload layout. The military payload
        // is own jungong, own rank, the rows list, a start index and the total row count for
        // paging.
        bool isFirstOpen = IsFirstTimeOpenMilitary();
        
        if (militaryData.Count > 0) {
            militaryData.Clear();
        }

        List<object> data = (List<object>)json;
        List<object> militaryRank = (List<object>)data[0];
            
        if (militaryRank != null) {
            if (militaryRank.Count <= 0) {
                isMilitaryDataNull = true;
            } else {
                // user info
                MilitaryRank.myJungong = UtilMath.GetJsonInt(militaryRank[0]);
                MilitaryRank.myRank = UtilMath.GetJsonInt(militaryRank[1]);
                // This total is what CanNextPageBtnShow uses to find the last page.
                MilitaryRank.militaryRankNum = UtilMath.GetJsonInt(militaryRank[4]);
                
                // rank info
                List<object> rankList = (List<object>)militaryRank[2];
								
                // The start index from the reply is only logged; rows are numbered from
                // militaryCurStart instead.
                int startUid = UtilMath.GetJsonInt(militaryRank[3]);
                UtilLog.LogNormal("InitMilitaryData , Start from :\t" + startUid);
                
                foreach (object rank in rankList) {
					militaryData.Add(new MilitaryRank(rank));
                }
            }
        }
        
        // Skips drawing when the panel is closed or another tab is selected; the data stays
        // cached.
        if (!IsMilitaryAppearing()) {
            return;
        }
        
        if (isFirstOpen) {
            OpenRankList();
        } else if (IsMilitaryAppearing()) {
            UpdateMilitaryList();
        }
    }
    
    /// <summary>
    /// Besides forgetting the Transforms and rows, resets paging to the first page.
    /// </summary>
    private static void ClearMilitaryList() {
        militaryListTr = null;
        militaryCameraTr = null;
        militaryParentTr = null;
        militarySelfTr = null;
        militaryItems.Clear();
        militaryCurStart = 1;
        isMilitaryDataNull = false;
    }
    
    private static bool IsMilitaryAppearing() {
        if (!rootTr) {
            return false;
        }
        
        return rootTr.gameObject.activeSelf && curPos == TabPos.MILITARY;
    }
    
    /// <summary>
    /// A tab counts as opened once its row pool exists; the InitXItems methods build the pool on
    /// first activation.
    /// </summary>
    private static bool IsFirstTimeOpenConsume() {
        return consumeItems.Count <= 0;
    }
    
    private static bool IsFirstTimeOpenMilitary() {
        return militaryItems.Count <= 0;
    }

    /// <summary>
    /// Looks up the military list by absolute path and sets its viewport's source camera to the
    /// main UI camera.
    /// </summary>
    private static void InitMilitaryList() {
        militaryListTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/MilitaryList");
        militaryParentTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/MilitaryList/ScrollParent");
        militaryCameraTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/MilitaryList/ScrollCamera");
        militarySelfTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/MilitaryList/SelfInfo");
        
        UIViewport viewport = militaryCameraTr.GetComponent<UIViewport>();
        viewport.sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
    }
    
    private static void InitMilitaryItems() {
        if (militaryItems.Count > 0) {
            return;
        }

        militaryItems = InitRankItems("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/MilitaryList/ScrollParent",
                                      militaryCameraTr, "UI/Rank/MilitaryRankItem", "MilitaryItem", MAX_ITEM_NUM);
    }
    
    /// <summary>
    /// Like ActiveConsumeList, but hides the lastweek label.
    /// </summary>
    private static void ActiveMilitaryList(bool active) {
        if (!militaryListTr) {
            InitMilitaryList();
        }

        militaryListTr.gameObject.SetActive(active);
        
        if (active) {
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/lastweek").gameObject.SetActive(false);
            InitMilitaryItems();
            UpdateMilitaryList();
        }
    }

    /// <summary>
    /// Rows are numbered from militaryCurStart, so on the page starting at 11 the first row shows
    /// rank 11.
    /// </summary>
    private static void UpdateMilitaryList() {
        for (int i = 0; i < militaryItems.Count; ++ i) {
            if (i < militaryData.Count) {
                
                UpdateOneMilitaryRank(militaryItems[i], militaryData[i], i + militaryCurStart);
            } else {
                militaryItems[i].gameObject.SetActive(false);
            }
        }
        if(militaryItems.Count == 0){
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/tip").gameObject.SetActive(true);
        }else{
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/tip").gameObject.SetActive(false);
        }
        
        ShowNoDataHint(isMilitaryDataNull);
        if (isMilitaryDataNull) {
            ShowLoadingLog(false);
        } else {
            ShowLoadingLog(militaryData.Count <= 0);
        }
        
        ActiveCameraScroll(militaryData.Count, militaryCameraTr);        
        UpdateMilitaryPageEvents();
        UpdateMilitarySelfInfo();
    }
    
    /// <summary>
    /// Fills a row with its rank, nickname, the title RankInfo derives from jungong, and the
    /// formatted jungong. Binds the visit button to the uid, then sets the prize badge.
    /// </summary>
    private static void UpdateOneMilitaryRank(Transform itemTr, MilitaryRank miliRank, int idx) {
        itemTr.GetComponent<BoxCollider>().enabled = militaryData.Count > SHOW_NUM_PRE_PAGE;
        itemTr.gameObject.SetActive(true);
        itemTr.Find("Label0").GetComponent<UILabel>().text = idx + string.Empty;
        itemTr.Find("Label1").GetComponent<UILabel>().text = miliRank.nickName;
        itemTr.Find("Label2").GetComponent<UILabel>().text = RankInfo.GetNameByJungong(miliRank.jungong);
        itemTr.Find("Label3").GetComponent<UILabel>().text = UtilMath.FormatScience(miliRank.jungong);
        
        string btnPath = UtilUnity.GetFullPath(itemTr.Find("VisitBtn"));
        UIEventManager.RegisterClickEvent(btnPath, OnVisitCastleBtnClicked, miliRank.uid);
        
        ShowPrize(idx,itemTr);
    }

    /// <summary>
    /// Shows a prize badge only for ranks 1 to 3, reading 500, 350 and 200 from prizes[idx - 1].
    /// Rank 4 and beyond hide the badge.
    /// </summary>
    private static void ShowPrize(int idx, Transform itemTr){
        int[] prizes = new int[]{
            500,
            350,
            200,
        };
        
        if(idx > 3){
            itemTr.Find("Prize").gameObject.SetActive(false);
        }else{
            itemTr.Find("Prize").gameObject.SetActive(true);
            itemTr.Find("Prize/Label4").GetComponent<UILabel>().text = prizes[idx-1].ToString();
        }
    }
    
    /// <summary>
    /// Row visit handler. args is the uid registered with the button and is passed on to
    /// VisitCtrl.ServerVisitHome.
    /// </summary>
    private static void OnVisitCastleBtnClicked(object args) {
        string uid = (string)args;
        UtilLog.LogNormal("OnVisitCastleBtnClicked, uid is :\t" + uid);
        
        VisitCtrl.ServerVisitHome(uid);
    }
    
    /// <summary>
    /// When myRank is 0 the viewer is off the ranking: jungong and title come from the local
    /// UserData and the rank shows the unranked text. Otherwise the server's values are shown.
    /// </summary>
    private static void UpdateMilitarySelfInfo() {
        if (!militarySelfTr) {
            return;
        }
        
        if (MilitaryRank.myRank == 0)
        {
            militarySelfTr.Find("Labels/Jungong").GetComponent<UILabel>().text = UserData.Instance.Jungong.ToString();
            militarySelfTr.Find("Labels/Military").GetComponent<UILabel>().text = (RankInfo.GetNameByJungong(UserData.Instance.Jungong)).ToString();
            militarySelfTr.Find("Labels/Rank").GetComponent<UILabel>().text = "未上榜";
        }
        else
        {
            militarySelfTr.Find("Labels/Jungong").GetComponent<UILabel>().text =  UtilMath.FormatScience(MilitaryRank.myJungong) + string.Empty;
            militarySelfTr.Find("Labels/Rank").GetComponent<UILabel>().text = MilitaryRank.myRank+string.Empty;
            militarySelfTr.Find("Labels/Military").GetComponent<UILabel>().text = (RankInfo.GetNameByJungong(MilitaryRank.myJungong)).ToString();
        }
    
    }
    
    /// <summary>
    /// Recomputes button visibility from the current start and the total count, and rebinds the
    /// military page handlers.
    /// </summary>
    private static void UpdateMilitaryPageEvents() {
        UpdatePageBtnsState(CanFrontPageBtnShow(militaryCurStart, MilitaryRank.militaryRankNum),
                            CanNextPageBtnShow(militaryCurStart, MilitaryRank.militaryRankNum), 
                            true, OnMilitaryPageUp, OnMilitaryPageDown);
    }
    
    /// <summary>
    /// Advances one page, requests it, and shows loading, which blocks repeat clicks until the
    /// reply is drawn. Buttons update right away from the new start; for example, moving from 81 to
    /// 91 with 100 rows hides the next button before the reply arrives.
    /// </summary>
    private static void OnMilitaryPageDown(object args) {
        AudioManager.PlaySecondLevelBtnAudio();
        
        if (isLoading) {
            return;
        }
        
        militaryCurStart += RANK_DATA_OFFSET;
        GetMilitaryData(militaryCurStart);
        ShowLoadingLog(true);
        
        UpdateMilitaryPageEvents();
    }

    /// <summary>
    /// Moves back one page, e.g. 21 to 11. At start 1 the previous button is hidden.
    /// </summary>
    private static void OnMilitaryPageUp(object args) {
        AudioManager.PlaySecondLevelBtnAudio();
        
        if (isLoading) {
            return;
        }
        
        militaryCurStart -= RANK_DATA_OFFSET;
        GetMilitaryData(militaryCurStart);
        ShowLoadingLog(true);
        
        UpdateMilitaryPageEvents();
    }

    //////////////////////////// Alliance Ranking /////////////////////////////

	private static void GetAllianceData(int start) {
        // Requests one page of the alliance ranking, sending the start rank and the page size.
        TcpRpc.Call(1037, new List<object> {
                                                            start,
                                                            RANK_DATA_OFFSET,
                                                       });
    }

    /// <summary>
    /// Same flow as the other InitXData methods. The payload is own alliance id, name, kuake and
    /// rank, then the rows list, a start index that is only logged, and the total row count. There
    /// is no early return for a hidden tab, so on first open this calls OpenRankList whichever tab
    /// is selected.
    /// </summary>
    public static void InitAllianceData(object json) {
        bool isFirstOpen = IsFirstTimeOpenAlliance();
        
        if (allianceData.Count > 0) {
            allianceData.Clear();
        }

        List<object> data = (List<object>)json;
        List<object> allianceRank = (List<object>)data[0];
            
        if (allianceRank != null) {
            if (allianceRank.Count <= 0) {
                isAllianceDataNull = true;
            } else {
                // user info
                AllianceRank.myAllianceId = UtilMath.GetJsonString(allianceRank[0]);
                AllianceRank.myAllianceName = UtilMath.GetJsonString(allianceRank[1]);
                AllianceRank.myAllianceKuake = UtilMath.GetJsonInt(allianceRank[2]);
                AllianceRank.myRank = UtilMath.GetJsonInt(allianceRank[3]);
                AllianceRank.allianceRankNum = UtilMath.GetJsonInt(allianceRank[6]);
                // rank info
                List<object> rankList = (List<object>)allianceRank[4];
                foreach (object rank in rankList) {
					allianceData.Add(new AllianceRank(rank));
                }
            
                int startUid = UtilMath.GetJsonInt(allianceRank[5]);
                UtilLog.LogNormal("InitAllianceData , Start from :\t" + startUid);
            }
        }
        
        if (isFirstOpen) {
            OpenRankList();
        } else if (IsAllianceAppearing()) {
            UpdateAllianceList();
        }
    }
    
    private static bool IsAllianceAppearing() {
        if (!rootTr) {
            return false;
        }
        
        return rootTr.gameObject.activeSelf && curPos == TabPos.ALLIANCE;
    }
    
    private static bool IsFirstTimeOpenAlliance() {
        return allianceItems.Count <= 0;
    }
    
    private static void ClearAllianceList() {
        allianceListTr = null;
        allianceCameraTr = null;
        allianceParentTr = null;
        allianceSelfTr = null;
        allianceItems.Clear();
        allianceCurStart = 1;
        isAllianceDataNull = false;
    }
    
    /// <summary>
    /// Besides the list Transforms, finds the alliance detail view and adds an AllianceInfo
    /// component to it. The view is briefly activated around the AddComponent and ApplyTransforms
    /// calls, then deactivated again; the alliance list is passed as the third transform.
    /// </summary>
    private static void InitAllianceList() {
        allianceListTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/AllianceList");
        allianceParentTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/AllianceList/ScrollParent");
        allianceCameraTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/AllianceList/ScrollCamera");
        allianceSelfTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/AllianceList/SelfInfo");
        allianceinfoTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/Alliance Info");
        
        UIViewport viewport = allianceCameraTr.GetComponent<UIViewport>();
        viewport.sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
        
        allianceinfoTr.gameObject.SetActive(true);
        allianceInfo = allianceinfoTr.gameObject.AddComponent<AllianceInfo>();
        allianceInfo.ApplyTransforms(null, null, allianceListTr);
        allianceinfoTr.gameObject.SetActive(false);
    }
    
    private static void InitAllianceItems() {
        if (allianceItems.Count > 0) {
            return;
        }

        allianceItems = InitRankItems("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/AllianceList/ScrollParent",
                                       allianceCameraTr, "UI/Rank/AllianceRankItem", "AllianceItem", MAX_ITEM_NUM);
    }
    
    private static void ActiveAllianceList(bool active) {
        if (!allianceListTr) {
            InitAllianceList();
        }

        allianceListTr.gameObject.SetActive(active);
        
        if (active) {
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/lastweek").gameObject.SetActive(false);
            InitAllianceItems();
            UpdateAllianceList();
        }
    }
    
    private static void UpdateAllianceList() {
        for (int i = 0; i < allianceItems.Count; ++ i) {
            if (i < allianceData.Count) {
                UpdateOneAllianceItem(allianceItems[i], allianceData[i], allianceCurStart + i);
            } else {
                allianceItems[i].gameObject.SetActive(false);
            }
        }
        
        ShowNoDataHint(isAllianceDataNull);
        if (isAllianceDataNull) {
            ShowLoadingLog(false);
        } else {
            ShowLoadingLog(allianceData.Count <= 0);
        }
        
        ActiveCameraScroll(allianceData.Count, allianceCameraTr);        
        UpdateAlliancePageEvents();
        UpdateAllianceSelfInfo();
    }
    
    /// <summary>
    /// Fills a row with its rank, alliance name, level, member count and formatted kuake, and binds
    /// the visit button to the alliance id.
    /// </summary>
    private static void UpdateOneAllianceItem(Transform itemTr, AllianceRank allRank, int idx) {
        itemTr.GetComponent<BoxCollider>().enabled = allianceData.Count > SHOW_NUM_PRE_PAGE;
        itemTr.gameObject.SetActive(true);
        itemTr.Find("Label0").GetComponent<UILabel>().text = idx + string.Empty;
        itemTr.Find("Label1").GetComponent<UILabel>().text = allRank.allianceName;
        itemTr.Find("Label2").GetComponent<UILabel>().text = allRank.level+string.Empty;
        itemTr.Find("Label3").GetComponent<UILabel>().text = allRank.memCount+string.Empty;
        itemTr.Find("Label4").GetComponent<UILabel>().text = UtilMath.FormatScience(allRank.totalKuake);
        
        
        string btnPath = UtilUnity.GetFullPath(itemTr.Find("VisitBtn"));
        
        UIEventManager.RegisterClickEvent(btnPath, OnVisitAllianceBtnClicked, allRank.allianceId);
    }
    
    /// <summary>
    /// Sends RPC 2027 with the alliance id registered on the row's button.
    /// </summary>
    private static void OnVisitAllianceBtnClicked(object allianceId) {
        string aId = (string)allianceId;
        UtilLog.LogNormal("OnVisitAllianceBtnClicked,allianceId is :\t " + aId);
        
        TcpRpc.Call(2027, new List<object>{aId});
    }

    /// <summary>
    /// An empty own alliance id shows the no-alliance text, and a rank of 0 shows the unranked
    /// text. Kuake is shown in either case.
    /// </summary>
    private static void UpdateAllianceSelfInfo() {
        if (!allianceSelfTr) {
            return;
        }
        allianceSelfTr.Find("Labels/Name").GetComponent<UILabel>().text = AllianceRank.myAllianceId == string.Empty ? "未加入联盟" : AllianceRank.myAllianceName;
        allianceSelfTr.Find("Labels/Rank").GetComponent<UILabel>().text = AllianceRank.myRank == 0 ? "未上榜" : AllianceRank.myRank.ToString();
        allianceSelfTr.Find("Labels/Kuake").GetComponent<UILabel>().text = UtilMath.FormatScience(AllianceRank.myAllianceKuake).ToString();
    }
    
    /// <summary>
    /// Same as UpdateMilitaryPageEvents, using the alliance start and total.
    /// </summary>
    private static void UpdateAlliancePageEvents() {
        UpdatePageBtnsState(CanFrontPageBtnShow(allianceCurStart, AllianceRank.allianceRankNum),
                            CanNextPageBtnShow(allianceCurStart, AllianceRank.allianceRankNum), 
                            true, OnAlliancePageUp, OnAlliancePageDown);
    }
    
    /// <summary>
    /// Same as the military handlers: steps allianceCurStart by one page, requests that page and
    /// locks input behind the loading hint.
    /// </summary>
    private static void OnAlliancePageDown(object args) {
        AudioManager.PlaySecondLevelBtnAudio();
        
        if (isLoading) {
            return;
        }
        
        allianceCurStart += RANK_DATA_OFFSET;
        GetAllianceData(allianceCurStart);
        ShowLoadingLog(true);
        
        UpdateAlliancePageEvents();
    }

    private static void OnAlliancePageUp(object args) {
        AudioManager.PlaySecondLevelBtnAudio();
        
        if (isLoading) {
            return;
        }
        
        allianceCurStart -= RANK_DATA_OFFSET;
        GetAllianceData(allianceCurStart);
        ShowLoadingLog(true);
        
        UpdateAlliancePageEvents();
    }

    //////////////////////////// Charge Ranking ///////////////////////////////

    public static void GetChargeData(int start) {
        // Requests one page of the charge ranking, sending the start rank and the page size.
        TcpRpc.Call(1051, new List<object> {
                                                            start,
                                                            RANK_DATA_OFFSET,
                                                       });
    }

    /// <summary>
    /// Same flow as InitMilitaryData, with the alliance-style payload. The payload is own alliance
    /// id, name, charge amount and rank, then the rows list, a start index that is only logged, and
    /// the total row count.
    /// </summary>
    public static void InitChargeData(object json) {
        bool isFirstOpen = IsFirstTimeOpenCharge();
        
        if (chargeData.Count > 0) {
            chargeData.Clear();
        }

        List<object> data = (List<object>)json;
        List<object> chargeRank = (List<object>)data[0];
            
        if (chargeRank != null) {
            if (chargeRank.Count <= 0) {
                isChargeDataNull = true;
            } else {
                // user info
                ChargeRank.myAllianceId = UtilMath.GetJsonString(chargeRank[0]);
                ChargeRank.myAllianceName = UtilMath.GetJsonString(chargeRank[1]);
                ChargeRank.myChargeNum = UtilMath.GetJsonInt(chargeRank[2]);
                ChargeRank.myRank = UtilMath.GetJsonInt(chargeRank[3]);
                ChargeRank.chargeRankNum = UtilMath.GetJsonInt(chargeRank[6]);
                // rank info
                List<object> rankList = (List<object>)chargeRank[4];
			
                int startUid = UtilMath.GetJsonInt(chargeRank[5]);
                UtilLog.LogNormal("InitChargeData , Start from :\t" + startUid);
                
                foreach (object rank in rankList) {
					chargeData.Add(new ChargeRank(rank));
                }
            }
        }
        
        if (!IsChargeAppearing()) {
            return;
        }
        
        if (isFirstOpen) {
            OpenRankList();
        } else if (IsChargeAppearing()) {
            UpdateChargeList();
        }
    }

    /// <summary>
    /// Forgets the charge Transforms and rows, and resets paging to the first page.
    /// </summary>
    private static void ClearChargeList() {
        chargeListTr = null;
        chargeCameraTr = null;
        chargeParentTr = null;
        chargeSelfTr = null;
        chargeItems.Clear();
        chargeCurStart = 1;
        isChargeDataNull = false;
    }

    private static bool IsChargeAppearing() {
        if (!rootTr) {
            return false;
        }
        
        return rootTr.gameObject.activeSelf && curPos == TabPos.CHARGE;
    }
    
    private static bool IsFirstTimeOpenCharge() {
        return chargeItems.Count <= 0;
    }

    private static void InitChargeList() {
        chargeListTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ChargeList");
        chargeParentTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ChargeList/ScrollParent");
        chargeCameraTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ChargeList/ScrollCamera");
        chargeSelfTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ChargeList/SelfInfo");
        
        UIViewport viewport = chargeCameraTr.GetComponent<UIViewport>();
        viewport.sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
    }
    
    private static void InitChargeItems() {
        if (chargeItems.Count > 0) {
            return;
        }

        chargeItems = InitRankItems("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ChargeList/ScrollParent",
                                      chargeCameraTr, "UI/Rank/ChargeRankItem", "ChargeItem", MAX_ITEM_NUM);
    }
    
    /// <summary>
    /// Like ActiveConsumeList, including showing the lastweek label.
    /// </summary>
    private static void ActiveChargeList(bool active) {
        if (!chargeListTr) {
            InitChargeList();
        }

        chargeListTr.gameObject.SetActive(active);
        
        if (active) {
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/lastweek").gameObject.SetActive(true);
            InitChargeItems();
            UpdateChargeList();
        }
    }
    
    /// <summary>
    /// Unlike the consume and military lists, this leaves the tip label untouched.
    /// </summary>
    private static void UpdateChargeList() {
        for (int i = 0; i < chargeItems.Count; ++ i) {
            if (i < chargeData.Count) {
                UpdateOneChargeRank(chargeItems[i], chargeData[i], i + chargeCurStart);
            } else {
                chargeItems[i].gameObject.SetActive(false);
            }
        }
        
        ShowNoDataHint(isChargeDataNull);
        if (isChargeDataNull) {
            ShowLoadingLog(false);
        } else {
            ShowLoadingLog(chargeData.Count <= 0);
        }
        
        ActiveCameraScroll(chargeData.Count, chargeCameraTr);        
        UpdateChargePageEvents();
        UpdateChargeSelfInfo();
    }
    
    /// <summary>
    /// Fills a row with its rank, nickname, level, formatted charge and alliance name, and binds
    /// the visit button to the uid.
    /// </summary>
    private static void UpdateOneChargeRank(Transform itemTr, ChargeRank charRank, int idx) {
        itemTr.GetComponent<BoxCollider>().enabled = chargeData.Count > SHOW_NUM_PRE_PAGE;
        itemTr.gameObject.SetActive(true);
        itemTr.Find("Label0").GetComponent<UILabel>().text = idx + string.Empty;
        itemTr.Find("Label1").GetComponent<UILabel>().text = charRank.nickName;
        itemTr.Find("Label2").GetComponent<UILabel>().text = charRank.level.ToString();
        itemTr.Find("Label3").GetComponent<UILabel>().text = UtilMath.FormatScience(charRank.charge);
        itemTr.Find("Label4").GetComponent<UILabel>().text = charRank.allianceName;
        
        string btnPath = UtilUnity.GetFullPath(itemTr.Find("VisitBtn"));
        UIEventManager.RegisterClickEvent(btnPath, OnVisitCastleBtnClicked, charRank.uid);
    }

    /// <summary>
    /// Shows the viewer's charge amount in both cases. A rank of 0 shows the unranked text instead
    /// of a number.
    /// </summary>
    private static void UpdateChargeSelfInfo() {
        if (!chargeSelfTr) {
            return;
        }

        if (ChargeRank.myRank == 0)
        {
            chargeSelfTr.Find("Labels/ArmyFee").GetComponent<UILabel>().text = ChargeRank.myChargeNum.ToString();
            chargeSelfTr.Find("Labels/Rank").GetComponent<UILabel>().text = "未上榜";
        }
        else
        {
            chargeSelfTr.Find("Labels/ArmyFee").GetComponent<UILabel>().text = ChargeRank.myChargeNum.ToString();
            chargeSelfTr.Find("Labels/Rank").GetComponent<UILabel>().text = ChargeRank.myRank.ToString();
        }
    }

    /// <summary>
    /// Same as UpdateMilitaryPageEvents, using the charge start and total.
    /// </summary>
    private static void UpdateChargePageEvents() {
        UpdatePageBtnsState(CanFrontPageBtnShow(chargeCurStart, ChargeRank.chargeRankNum),
                            CanNextPageBtnShow(chargeCurStart, ChargeRank.chargeRankNum), 
                            true, OnChargePageUp, OnChargePageDown);
    }
    
    /// <summary>
    /// Same paging as the military list, stepping chargeCurStart.
    /// </summary>
    private static void OnChargePageDown(object args) {
        AudioManager.PlaySecondLevelBtnAudio();
        
        if (isLoading) {
            return;
        }
        
        chargeCurStart += RANK_DATA_OFFSET;
        GetChargeData(chargeCurStart);
        ShowLoadingLog(true);
        
        UpdateChargePageEvents();
    }

    private static void OnChargePageUp(object args) {
        AudioManager.PlaySecondLevelBtnAudio();
        
        if (isLoading) {
            return;
        }
        
        chargeCurStart -= RANK_DATA_OFFSET;
        GetChargeData(chargeCurStart);
        ShowLoadingLog(true);
        
        UpdateChargePageEvents();
    }

    //////////////////////////////////////////// UI Event Handlers //////////////////////////////////////////////

    public static void OnConsumeBtnClicked(UIEventSender evtSender) {
        // Ignores clicks on the current tab or while loading. On the first visit, the tab's page 1
        // is requested and the list is built when the reply arrives. Later visits show the cached
        // data at once.
        AudioManager.PlaySecondLevelBtnAudio();
        
        if (curPos == TabPos.CONSUME || isLoading) {
            return;
        }
        
        curPos = TabPos.CONSUME;
        UpdateTabBtnBg("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart/ConsumeBtn");
        
        if (IsFirstTimeOpenConsume()) {
            GetConsumeData(1);
            ShowLoadingLog(true);
        } else {
            OpenRankList();
        }
    }

    /// <summary>
    /// Same as OnConsumeBtnClicked, for the military tab. The tab's page start is kept, so
    /// returning shows the last page viewed.
    /// </summary>
    public static void OnMilitaryBtnClicked(UIEventSender evtSender) {
        UtilLog.LogNormal("OnMilitaryBtnClicked");
        AudioManager.PlaySecondLevelBtnAudio();
        
        if (curPos == TabPos.MILITARY || isLoading) {
            return;
        }
        
        curPos = TabPos.MILITARY;
        UpdateTabBtnBg("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart/MilitaryBtn");
        
        if (IsFirstTimeOpenMilitary()) {
            GetMilitaryData(1);
            ShowLoadingLog(true);
        } else {
            OpenRankList();
        }
    }

    /// <summary>
    /// Same pattern for the alliance tab. The first visit requests page 1 with the loading hint;
    /// later visits reuse the cached page.
    /// </summary>
    public static void OnAllianceBtnClicked(UIEventSender evtSender) {
        AudioManager.PlaySecondLevelBtnAudio();
        
        if (curPos == TabPos.ALLIANCE || isLoading) {
            return;
        }
        
        curPos = TabPos.ALLIANCE;
        UpdateTabBtnBg("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart/AllianceBtn");
        
        if (IsFirstTimeOpenAlliance()) {
            GetAllianceData(1);
            ShowLoadingLog(true);
        } else {
            OpenRankList();
        }
    }

    /// <summary>
    /// Same pattern for the charge tab.
    /// </summary>
    public static void OnChargeBtnClicked(UIEventSender evtSender) {
        AudioManager.PlaySecondLevelBtnAudio();
        
        if (curPos == TabPos.CHARGE || isLoading) {
            return;
        }
        
        curPos = TabPos.CHARGE;
        UpdateTabBtnBg("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart/ChargeBtn");
        
        if (IsFirstTimeOpenCharge()) {
            GetChargeData(1);
            ShowLoadingLog(true);
        } else {
            OpenRankList();
        }
    }

    /// <summary>
    /// Close button handler. The button audio plays here and again inside Close.
    /// </summary>
    public static void OnCloseBtnClicked(UIEventSender evtSender) {
        AudioManager.PlaySecondLevelBtnAudio();
        Close();
    }
    
    //////////////////////////////////////////// UI Event Handlers END //////////////////////////////////////////////
}
