/*
 * Runs one battle on the attacking side. Init reads the attacker and defender data (all numbers
 * arrive boxed as long) into the deploy queues, the defense lists and two rob trackers, then
 * creates fightSync, which every later event needs. Deploy calls check position and population,
 * pop a queued soldier and record it through OnDeploySoldier. HP callbacks turn building damage
 * into looted resources, completion score and stars, and turn soldier deaths into population
 * refunds and new rounds. Every ending path goes through ReqEndFight, which runs once. The UI is
 * reached through the FightCommonUI singleton.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FightLogic
{
	/// <summary>
	/// Filled by AddDefenseBuilding while InitDefense walks the building list.
	/// </summary>
	public List<DefenseBuildingData> defBldDataList;

	public List<DefenseSoldierData> defSoldierDataList;

	public SoldierDeployManager deployManager;

	protected GuardArea guardArea;

	protected FightSync fightSync;

	/// <summary>
	/// Tracks damage to building types b1001 and b1004 and turns it into looted cash;
	/// mineRobManager does the same for b1002 and b1005 and mine.
	/// </summary>
	protected RobManager cashRobManager;

	protected RobManager mineRobManager;

	public bool hasDeployAny;

	/// <summary>
	/// Sum of size times level over every defense building added; it is the denominator of the
	/// completion percentage.
	/// </summary>
	protected int totalScore;

	/// <summary>
	/// Only raised, never lowered, by RefreshStar.
	/// </summary>
	protected int star;

	/// <summary>
	/// Live attack-side soldiers, help soldiers included: raised in OnDeploySoldier and lowered in
	/// OnSoldierDead.
	/// </summary>
	protected int attackSoldierAmount;

	/// <summary>
	/// Sum of the scores of destroyed buildings, with the same size times level formula as
	/// totalScore, so destroying every building reaches 100 percent.
	/// </summary>
	protected int score;

	public FightStage stage;

	protected float ic;

	/// <summary>
	/// The init values stay fixed after InitAttack; OnBuildHpChange adds the current rob amount to
	/// them rather than to the running totals.
	/// </summary>
	protected int initAttCash;

	protected int attCash;

	protected int maxAttCash;

	protected int initAttMine;

	protected int attMine;

	protected int maxAttMine;

	protected string attName;

	protected int population;

	protected int attackLevel;

    /// <summary>
    /// Set from server data in UpdateHelpSoldierInfo: free calls left, cost of a paid call, and
    /// total calls left.
    /// </summary>
    protected int leftUnPayHelpTimes;
    protected int helpNeedJunfei;
    protected int leftHelpTimes;

	protected int initDefCash;

	protected int defCash;

	protected int maxDefCash;

	protected int initDefMine;

	protected int defMine;

	protected int maxDefMine;

	protected string defName;

	/// <summary>
	/// Level of the last b1001 building added; GetRadarSize looks the radar size up by it.
	/// </summary>
	protected int mainBuildLevel;

	protected int radarSize;

	protected bool paused;

	protected int defenseLevel;

	public string battleId;

	/// <summary>
	/// Updated by KeyState only when it is called with neither a building nor a soldier.
	/// </summary>
	protected float lastKeyTime;

	/// <summary>
	/// Keyed by the replay id handed out in AddSoldierForReplay; AllBuildings uses the same
	/// counter.
	/// </summary>
	public Dictionary<int, Soldier> AllSoldiers;

	public Dictionary<int, FightBuilding> AllBuildings;

	/// <summary>
	/// Starts true and is cleared by the first ReqEndFight, so later calls do nothing.
	/// </summary>
	private bool firstReqEndFight;

	/// <summary>
	/// Both rob managers start with a default percent of 0 and each is limited to its own two
	/// building types.
	/// </summary>
	public FightLogic()
	{
		this.defBldDataList = new List<DefenseBuildingData>();
		this.defSoldierDataList = new List<DefenseSoldierData>();
		this.deployManager = new SoldierDeployManager();
		int defaultPercent = 0;
		List<string> typeList = new List<string>();
		typeList.Add("b1001");
		typeList.Add("b1004");
		this.cashRobManager = new RobManager(defaultPercent, typeList);
		int defaultPercent2 = 0;
		typeList = new List<string>();
		typeList.Add("b1002");
		typeList.Add("b1005");
		this.mineRobManager = new RobManager(defaultPercent2, typeList);
		this.attackLevel = 1;
		this.radarSize = 50;
		this.defenseLevel = 1;
		this.battleId = string.Empty;
		this.AllSoldiers = new Dictionary<int, Soldier>();
		this.AllBuildings = new Dictionary<int, FightBuilding>();
		this.firstReqEndFight = true;
	}

	/// <summary>
	/// Static, so it is shared by every FightLogic instance and keeps counting across fights;
	/// soldiers and buildings draw from the same sequence.
	/// </summary>
	protected static int replayId = 0;

	public void AddDeploySoldier(string id, string type, int level, int hp)
	{
		this.deployManager.AddSoldier(id, type, level, hp);
	}

	/// <summary>
	/// Base version gives no order; subclasses override it.
	/// </summary>
	public virtual Order NewOrder(Soldier soldier)
	{
		return null;
	}

	/// <summary>
	/// If help soldiers are still queued, the selection list replaces the help button. Otherwise
	/// the button shows. With no calls left, all help UI is hidden; with free calls left, the free
	/// count shows; otherwise the cost of a paid call shows.
	/// </summary>
	protected virtual void ShowHelpInfo()
	{
		FightCommonUI fightCommon = FightCommonUI.Instance();
		Dictionary<string, int> releaseMapUI = this.deployManager.GetHelpTypeAmountDict();
		if (releaseMapUI.Count > 0)
		{
			fightCommon.SetSupportSoldierSelectList(releaseMapUI);
			fightCommon.HideYuanBingBtn();
			fightCommon.HideLeftSupportSoldierInfo();
			fightCommon.HidePaySupportSoldierInfo();
		}
		else
		{
			fightCommon.HideSupportSoldier();
			fightCommon.ShowYuanBingBtn();
			if (this.leftHelpTimes <= 0)
			{
				fightCommon.HideLeftSupportSoldierInfo();
				fightCommon.HidePaySupportSoldierInfo();
				fightCommon.HideYuanBingBtn();
			}
			else if (this.leftUnPayHelpTimes > 0)
			{
				fightCommon.ShowLeftSupportSoldierInfo(this.leftUnPayHelpTimes);
				fightCommon.HidePaySupportSoldierInfo();
			}
			else
			{
				fightCommon.ShowPaySupportSoldierInfo(this.helpNeedJunfei);
				fightCommon.HideLeftSupportSoldierInfo();
			}
		}
	}

	/// <summary>
	/// dataObj is a list of [soldier list, cost, free calls left, total calls left]. Numbers come
	/// boxed as long, so each is unboxed as long before the int cast; unboxing straight to int
	/// would throw InvalidCastException.
	/// </summary>
	public virtual void UpdateHelpSoldierInfo(object dataObj)
	{
		List<object> l = (List<object>)dataObj;
		List<object> list = (List<object>)l[0];
		this.helpNeedJunfei = (int)((long)l[1]);
		this.leftUnPayHelpTimes = (int)((long)l[2]);
		this.leftHelpTimes = (int)((long)l[3]);
		UtilLog.LogNormal("UpdateSoldierInfo:" + this.leftUnPayHelpTimes + " :" + this.helpNeedJunfei + " count: " + list.Count);
        // During the forced guide step, each server entry is replaced by a level 2 s012 soldier
        // with ids h0, h1 and so on. The count is kept and the HP comes from ArmyNatureInfo.
        if (FightGuide.ForceSupportSoldier)
        {
            List<object> tempList = new List<object>();
            for (int i = 0; i < list.Count; ++i)
            {
				tempList.Add( new Dictionary<string, object>(){
					{"id",string.Format("h{0}",i)},
					{"type","s012"},
					{"hp",(long)ArmyNatureInfo.GetHp(UtilString.GetIdFromTypeLevel("s012", 2))},
					{"level",(long)2},
				});
            }
            list = tempList;
        }
		foreach (object o in list)
		{
			Dictionary<string, object> h = (Dictionary<string, object>)o;
			string id = (string)h["id"];
			string type = (string)h["type"];
			int hp = (int)((long)h["hp"]);
			int level = (int)((long)h["level"]);
			this.AddHelpSoldier(id, type, level, hp);
		}
		// Refreshes the help UI only after every soldier is queued, so the list it reads is
		// complete.
		this.ShowHelpInfo();
	}

	public virtual void BuyHelpSoldier()
	{
		TcpRpc.BuyHelpSoldier();
	}

	/// <summary>
	/// A new call is allowed only after the queued help soldiers are used up. With no free calls
	/// left, the player must first confirm the cost; that confirmation comes back as
	/// supportsoldier_certain in UIBtnClickCb.
	/// </summary>
	public virtual void ReqHelpSoldier()
	{
		if (!this.deployManager.HasNoMoreHelpSoldier())
		{
			HintMsg.ShowMsg("当前援兵未用完");
		}
		else
		{
            if (this.leftUnPayHelpTimes <= 0)
            {
                FightCommonUI.Instance().ShowAskForWhetherPayJunFei(this.helpNeedJunfei);
            }
            else
            {
                TcpRpc.ReqHelpSoldier();
            }
		}
	}

	public void AddHelpSoldier(string id, string type, int level, int hp)
	{
		this.deployManager.AddHelpSoldier(id, type, level, hp);
	}

	public void AddDefenseSoldier(string id, string type, int level, int hp, Vector2 coorPos, int aiState = 1)
	{
		DefenseSoldierData sd = new DefenseSoldierData(id, type, level, hp, coorPos, aiState);
		this.defSoldierDataList.Add(sd);
	}

	/// <summary>
	/// Besides storing the building, it adds its score to totalScore and its config HP to both rob
	/// managers. All buildings must be added before InitDefense calls InitResource.
	/// </summary>
	public virtual void AddDefenseBuilding(string id, string type, int level, Int2 coor)
	{
		DefenseBuildingData bld = new DefenseBuildingData(id, type, level, coor);
		this.defBldDataList.Add(bld);
		this.totalScore += this.GetBuildingScore(type, level);
		string idStr = UtilString.GetIdFromTypeLevel(type, level);
		int hp = FightBuildingDataInfo.GetInt(idStr, "HP");
		this.cashRobManager.AddHp(hp, type);
		this.mineRobManager.AddHp(hp, type);
		// If the data holds several b1001 buildings, the last one decides mainBuildLevel.
		if (type.Equals("b1001"))
		{
			this.mainBuildLevel = level;
		}
	}

	public virtual int GetRadarSize()
	{
		int radarSize = Convert.ToInt32(RadarSizeData.GetValueByKey(this.mainBuildLevel, "size"));
		return radarSize;
	}

	public virtual void InitFightSync()
	{
		this.fightSync = new FightSync();
	}

	/// <summary>
	/// type is not used. Rejects the inner square from 0 to 50 on both axes (edges included), then
	/// anything outside x from -35 to 85 or y above -35 up to 85. For example, (25,25) and (0,-35)
	/// are rejected, while (60,20) and (-35,0) are accepted.
	/// </summary>
	protected virtual bool CheckCanDeploy(string type, Vector2 pos)
	{
		if (pos.x >= 0f && pos.x <= 50f && pos.y >= 0f && pos.y <= 50f)
		{
			HintMsg.ShowMsg("[FF0000]只允许在红线区域外投放战斗单位[-]");
			return false;
		}
		if (pos.x > 85f || pos.x < -35f || pos.y > 85f || pos.y <= -35f)
		{
			HintMsg.ShowMsg("[FF0000]士兵不能投放到该位置![-]");
			return false;
		}
		return true;
	}

	/// <summary>
	/// Picks the non-empty queue with the smallest population, or an empty string if there is none.
	/// Because the test is &lt;=, a tie goes to the queue enumerated later. The 9999 start value
	/// means a population above 9999 is never picked.
	/// </summary>
	public virtual string GetNoneZeroSoldierType()
	{
		int pop = 9999;
		string soldierType = string.Empty;
		if (this.deployManager.typeQueueMap.Count != 0)
		{
			foreach (KeyValuePair<string, DeploySoldierQueue> keyValue in this.deployManager.typeQueueMap)
			{
				string type = keyValue.Key;
				DeploySoldierQueue queue = keyValue.Value;
				if (queue.Count() != 0)
				{
					if (queue.population <= pop)
					{
						soldierType = type;
						pop = queue.population;
					}
				}
			}
		}
		return soldierType;
	}

    /// <summary>
    /// Same choice as GetNoneZeroSoldierType, but only among types whose population still fits in
    /// the current round's remaining population.
    /// </summary>
    public virtual string GetNoneZeroSoldierTypeBelowPop()
    {
        int left = this.deployManager.GetCurRoundLeftPop();
        int pop = 9999;
        string soldierType = string.Empty;
        if (this.deployManager.typeQueueMap.Count != 0)
        {
            foreach (KeyValuePair<string, DeploySoldierQueue> keyValue in this.deployManager.typeQueueMap)
            {
                string type = keyValue.Key;
                DeploySoldierQueue queue = keyValue.Value;
                if (queue.Count() != 0)
                {
                    if (queue.population <= left)
                    {
                        if (queue.population <= pop)
                        {
                            soldierType = type;
                            pop = queue.population;
                        }
                    }
                }
            }
        }
        return soldierType;
    }

	public virtual string GetNoneZeroHelpSoldierType()
	{
		int pop = 99999;
		string soldierType = string.Empty;
		if (this.deployManager.helpTypeQueueMap.Count != 0)
		{
			foreach (KeyValuePair<string, DeploySoldierQueue> keyValue in this.deployManager.helpTypeQueueMap)
			{
				string type = keyValue.Key;
				DeploySoldierQueue queue = keyValue.Value;
				if (queue.Count() != 0)
				{
					if (queue.population <= pop)
					{
						soldierType = type;
						pop = queue.population;
					}
				}
			}
		}
		return soldierType;
	}

	/// <summary>
	/// Prefers a normal soldier type and falls back to a help type; if both are empty the selection
	/// is left unchanged. ResetHelpSoldierSelected is the mirror image.
	/// </summary>
	public virtual void ResetSoldierSelected()
	{
		string soldierType = this.GetNoneZeroSoldierType();
        if (soldierType.Length > 0)
        {
            UnityEngine.Debug.Log("ResetSoldierSelected~~~~~~~GetSoldier"+soldierType);
            FightCommonUI.Instance().setSelectedSoldier(soldierType);
        }
        else
        {
            soldierType = this.GetNoneZeroHelpSoldierType();
            if (soldierType.Length > 0)
            {
                UnityEngine.Debug.Log("ResetSoldierSelected~~~~~~~GetHelpSoldier" + soldierType);
                FightCommonUI.Instance().setHelpSelectedSoldier(soldierType);
            }
        }
	}

	public virtual void ResetHelpSoldierSelected()
	{
		string soldierType = this.GetNoneZeroHelpSoldierType();
        if (soldierType.Length > 0)
        {
            UnityEngine.Debug.Log("ResetHelpSoldierSelected~~~~~~~GetHelp" + soldierType);
            FightCommonUI.Instance().setHelpSelectedSoldier(soldierType);
        }
        else
        {
            soldierType = this.GetNoneZeroSoldierType();
            if (soldierType.Length > 0)
            {
                UnityEngine.Debug.Log("ResetHelpSoldierSelected~~~~~~~GetNoneHelp" + soldierType);
                FightCommonUI.Instance().setSelectedSoldier(soldierType);
            }
        }
	}

	/// <summary>
	/// Population is read from the level 1 config of the type, whatever level the popped soldier
	/// has. The checks run in order (position, round population, stock), so the first failure
	/// decides the hint shown and nothing is popped.
	/// </summary>
	public virtual void DeploySoldier(string type, Vector2 pos)
	{
		if (!this.CheckCanDeploy(type, pos))
		{
			return;
		}
		int soldierPop = ArmyNatureInfo.GetInt(UtilString.GetIdFromTypeLevel(type, 1), "population");
		if (this.deployManager.GetCurRoundLeftPop() < soldierPop)
		{
			if (this.deployManager.currRoundReachedMax)
			{
				HintMsg.ShowMsg("[FF0000]当前回合不能继续投兵[-]");
			}
			else
			{
				HintMsg.ShowMsg("[FF0000]当前可用人口不足，不能继续投兵，请选择其他兵种！[-]");
			}
			return;
		}
		int currTypeAmount = this.deployManager.GetAmountByType(type);
		if (currTypeAmount == 0)
		{
			HintMsg.ShowMsg("[FF0000]该兵种不足[-]");
			return;
		}
		DeploySoldierData d = this.deployManager.PopSoldier(type);
		// When the last soldier of this type is used, the selection moves before the new soldier
		// is spawned.
		if (currTypeAmount == 1)
		{
			this.ResetSoldierSelected();
		}
		AudioManager.PlayOnce("m141");
		Soldier soldier = SoldierUtil.NewAttackSoldier(d.id, d.type, d.level, d.hp, pos);
		this.OnDeploySoldier(soldier, false);
		FightGuide.OnSoldierDeployed(soldier);
		// Because || stops early, currTypeAmount is decremented only when population still fits.
		// For example, with 3 of a type it becomes 2 and the selection stays. If nothing
		// affordable remains, the guide is told that deployment has ended.
		if (this.deployManager.GetCurRoundLeftPop() < soldierPop || (currTypeAmount = currTypeAmount - 1) == 0)
		{
			this.ResetSoldierSelected();
            string newType = this.GetNoneZeroSoldierTypeBelowPop();
            if (newType == string.Empty)
            {
                FightGuide.OnNoSoldierForDeploy(soldier);
            }
		}
	}

	/// <summary>
	/// Help soldiers skip the population check and do not add to round population. They are flagged
	/// isHelpSoldier, so their death refunds no population. Their ring child effect is turned on
	/// when present.
	/// </summary>
	public virtual void DeployHelpSoldier(string type, Vector2 pos)
	{
		if (!this.CheckCanDeploy(type, pos))
		{
			return;
		}
		int currTypeAmount = this.deployManager.GetHelpAmountByType(type);
		UtilLog.LogNormal(string.Format("DeployHelpSoldier type:{0},amount:{1}", type, currTypeAmount));
		if (currTypeAmount == 0)
		{
			HintMsg.ShowMsg("[FF0000]该支援兵种不足[-]");
			return;
		}
		DeploySoldierData d = this.deployManager.PopHelpSoldier(type);
		if (currTypeAmount == 1)
		{
			this.ResetHelpSoldierSelected();
		}
		AudioManager.PlayOnce("m141");
		Soldier soldier = SoldierUtil.NewAttackSoldier(d.id, d.type, d.level, d.hp, pos);
		soldier.isHelpSoldier = true;
		Transform trans = soldier.transform.Find("UI_yuanbing_01_(ring041)");
		bool active = trans != null;
		if (active)
		{
			trans.gameObject.SetActive(true);
		}
		this.OnDeploySoldier(soldier, true);
		FightGuide.OnSoldierDeployed(soldier);
	}

	public virtual void StartFight()
	{
	}

	/// <summary>
	/// Flushes all pending sync events before asking the server to end, so the server gets them
	/// first. fightSync must already exist, as Init ensures.
	/// </summary>
	public virtual void ReqEndFight()
	{
		if (!this.firstReqEndFight)
		{
			return;
		}
		this.firstReqEndFight = false;
		this.fightSync.SyncAllEvent();
		FightRpc.ReqEndFight();
	}

	/// <summary>
	/// Called with the server reply; the rpcData argument is ignored here. All soldiers are set
	/// idle and all bullets removed.
	/// </summary>
	public virtual void EndFight(object rpcData)
	{
		this.stage = FightStage.end;
		FightUtil.MakeAllSoldierIdle();
		FightUtil.DestroyAllBullets();
	}

	public virtual bool IsFighting()
	{
		return this.stage != FightStage.none && this.stage != FightStage.end;
	}

	public virtual void AddRobCash(int cash)
	{
	}

	public virtual void AddRobMine(int mine)
	{
	}

	/// <summary>
	/// Expects the keys soldierList, cash, maxCash, mine, maxMine, name, population and level. A
	/// missing key throws KeyNotFoundException.
	/// </summary>
	public virtual void InitAttack(object dataObj)
	{
		Dictionary<string, object> d = (Dictionary<string, object>)dataObj;
		List<object> sldList = (List<object>)d["soldierList"];
		foreach (object o in sldList)
		{
			Dictionary<string, object> h = (Dictionary<string, object>)o;
			string id = (string)h["id"];
			string type = (string)h["type"];
			int hp = (int)((long)h["hp"]);
			int level = (int)((long)h["level"]);
			this.AddDeploySoldier(id, type, level, hp);
		}
		// The chained assignment sets both the fixed initial value and the running value from one
		// read.
		this.initAttCash = (this.attCash = (int)((long)d["cash"]));
		this.maxAttCash = (int)((long)d["maxCash"]);
		this.initAttMine = (this.attMine = (int)((long)d["mine"]));
		this.maxAttMine = (int)((long)d["maxMine"]);
		this.attName = (string)d["name"];
		this.population = (int)((long)d["population"]);
		this.attackLevel = (int)((long)d["level"]);
		this.deployManager.MaxPopulation = this.population;
	}

	protected virtual int GetDefaultAIState()
	{
		return 1;
	}

	/// <summary>
	/// Soldier positions are stored as tenths, so pos [125, 40] becomes (12.5, 4.0). Building
	/// positions stay integer grid coordinates. state and level are optional: without them,
	/// GetDefaultAIState and the constructor's level of 1 apply.
	/// </summary>
	public virtual void InitDefense(object dataObj)
	{
		Dictionary<string, object> d = (Dictionary<string, object>)dataObj;
		List<object> sldList = (List<object>)d["soldierList"];
		foreach (object o in sldList)
		{
			Dictionary<string, object> sd = (Dictionary<string, object>)o;
			string id = (string)sd["id"];
			string type = (string)sd["type"];
			int hp = (int)((long)sd["hp"]);
			int level = (int)((long)sd["level"]);
			List<object> posData = (List<object>)sd["pos"];
			int aiState = this.GetDefaultAIState();
			if (sd.ContainsKey("state"))
			{
				aiState = (int)((long)sd["state"]);
				UtilLog.LogNormal("Contains state key:" + aiState);
			}
			int xx = (int)((long)posData[0]);
			int yy = (int)((long)posData[1]);
			this.AddDefenseSoldier(id, type, level, hp, new Vector2((float)xx / 10f, (float)yy / 10f), aiState);
		}
		List<object> bldList = (List<object>)d["buildingList"];
		foreach (object o in bldList)
		{
			Dictionary<string, object> bld = (Dictionary<string, object>)o;
			string id = (string)bld["id"];
			string type = (string)bld["type"];
			int level = (int)((long)bld["level"]);
			List<object> coorData = (List<object>)bld["pos"];
			int cx = (int)((long)coorData[0]);
			int cy = (int)((long)coorData[1]);
			Int2 coor = new Int2(cx, cy);
			this.AddDefenseBuilding(id, type, level, coor);
		}

		this.initDefCash = (this.defCash = (int)((long)d["cash"]));
		// Called after every building's HP has been added, so the rob manager sees the full HP
		// pool together with the resource amount.
		this.cashRobManager.InitResource(this.defCash);
		this.maxDefCash = (int)((long)d["maxCash"]);
		this.initDefMine = (this.defMine = (int)((long)d["mine"]));
		this.mineRobManager.InitResource(this.defMine);
		this.maxDefMine = (int)((long)d["maxMine"]);
		if (d.ContainsKey("level"))
		{
			this.defenseLevel = (int)((long)d["level"]);
		}
		this.defName = (string)d["name"];
	}

	
	/// <summary>
	/// The order matters: the attack data sets the deploy manager's population, and fightSync is
	/// created last. Deploying or taking damage before Init would find fightSync null.
	/// </summary>
	public virtual void Init(object attackData, object defenseData)
	{
		this.InitAttack(attackData);
		this.InitDefense(defenseData);
		this.InitFightSync();
	}

	public virtual void InitUI()
	{
		FightCommonUI fightCommon = FightCommonUI.Instance();
		fightCommon.SetVisible(true);
		fightCommon.SetReturnText("退出战斗");
		Dictionary<string, int> releaseMapUI = this.deployManager.GetTypeAmountDict();
		fightCommon.InitSoldierSelectList(releaseMapUI);
		// Points all button presses from the shared UI to UIBtnClickCb on this instance.
		fightCommon.onBtnClick = new FightCommonUI.ButtonFlagDelegate(this.UIBtnClickCb);
		fightCommon.SetAttackInfo(this.attackLevel, this.attName);
		fightCommon.SetDefendInfo(this.defenseLevel, this.defName);
		fightCommon.SetCanGetRes(this.defCash, this.defMine);
		fightCommon.SetHaveRes(this.attCash, this.maxAttCash, this.attMine, this.maxAttMine);
		fightCommon.SetPopulation(0, this.deployManager.MaxRoundPopulation);
		fightCommon.SetStar(0);
		fightCommon.SetCompleted(0);
		fightCommon.SetPopulationVisible(true);
		FightCommonUI.Instance().SetStatusBar("可发起一波进攻", false);
	}

	public virtual void ClearUI()
	{
		FightCommonUI fightCommon = FightCommonUI.Instance();
		if (fightCommon != null)
		{
			fightCommon.SetVisible(false);
		}
	}

	/// <summary>
	/// Flushes sync events if more than one real-time second has passed since the last sync, then
	/// runs the HeartBeat hook for subclasses.
	/// </summary>
	public virtual void HeartBeatTemplate()
	{
		float now = Time.realtimeSinceStartup;
		if (now - this.fightSync.LastSyncTime > 1f)
		{
			this.fightSync.SyncAllEvent();
		}
		this.HeartBeat();
	}

	/// <summary>
	/// Every change is recorded for sync. Death fires only when HP goes from nonzero to zero, so a
	/// later call that is already at zero does not repeat it.
	/// </summary>
	public virtual void OnSoldierHpChange(Soldier soldier, int oldHp)
	{
		this.fightSync.AddSoldierHpChangeEvent(soldier.ServerId, soldier.Hp);
		if (oldHp != 0 && soldier.hp == 0)
		{
			this.OnSoldierDead(soldier);
		}
	}

	/// <summary>
	/// Only positive damage on one of a rob manager's types moves loot. For example, initAttCash
	/// 1000, rob 300 and maxAttCash 1200 show 1200 for the attacker, and initDefCash 5000 shows
	/// 4700 for the defender. The damage event is recorded for every call, and OnBuildingDestroy
	/// runs whenever HP is zero after the change.
	/// </summary>
	public virtual void OnBuildHpChange(FightBuilding fb, int oldHp)
	{
		int subHp = oldHp - fb.hp;
		if (subHp > 0)
		{
			FightCommonUI fightCommon = FightCommonUI.Instance();
			if (this.cashRobManager.IsValidType(fb.BldType))
			{
				this.cashRobManager.SubHp(subHp, fb.BldType);
				int robAmount = this.cashRobManager.GetRobAmount();
				int attCash = this.initAttCash + robAmount;
				if (attCash > this.maxAttCash)
				{
					attCash = this.maxAttCash;
				}
				int defCash = this.initDefCash - robAmount;
				fightCommon.SetResourceJingNum(defCash);
				fightCommon.SetHaveResourceJingNum(attCash, this.maxAttCash);
				if (this.cashRobManager.IsShow())
				{
					// The effect spawns 8 units above the building; IsShow and Show let the rob
					// manager decide when it appears.
					ResourceTopupEffect.ShowMineral(new Vector3(fb.transform.position.x, fb.transform.position.y + 8f, fb.transform.position.z));
					this.cashRobManager.Show();
				}
			}
			if (this.mineRobManager.IsValidType(fb.BldType))
			{
				this.mineRobManager.SubHp(subHp, fb.BldType);
				int robAmount2 = this.mineRobManager.GetRobAmount();
				int attMine = this.initAttMine + robAmount2;
				if (attMine > this.maxAttMine)
				{
					attMine = this.maxAttMine;
				}
				int defMine = this.initDefMine - robAmount2;
				fightCommon.SetResourceGasNum(defMine);
				fightCommon.SetHaveResourceGasNum(attMine, this.maxAttMine);
				if (this.mineRobManager.IsShow())
				{
					ResourceTopupEffect.ShowGas(new Vector3(fb.transform.position.x, fb.transform.position.y + 8f, fb.transform.position.z));
					this.mineRobManager.Show();
				}
			}
		}
		this.fightSync.AddSubBuildHpEvent(fb.ServerId, oldHp - fb.hp);
		if (fb.hp == 0)
		{
			this.OnBuildingDestroy(fb);
		}
	}

	public virtual void HeartBeat()
	{
	}

	public virtual void PlayFightSceneBg()
	{
		AudioManager.PlayFightSceneBg(string.Empty);
	}

	/// <summary>
	/// Marks the building dead for replay and clears its cells in the path finder. It then updates
	/// completion and stars, and three stars end the fight. For example, score 30 out of a
	/// totalScore of 120 shows 25 percent.
	/// </summary>
	protected virtual void OnBuildingDestroy(FightBuilding fightBuilding)
	{
		fightBuilding.ReplayState = ReplayState.Dead;
		this.KeyState(fightBuilding, null);
		SimplePathFinder.Instance().DeleteBuilding(fightBuilding.WorldCoor, fightBuilding.Size);
		this.score += this.GetBuildingScore(fightBuilding);
		int percent = (int)((float)this.score * 100f / (float)this.totalScore);
		FightCommonUI fightCommon = FightCommonUI.Instance();
		fightCommon.SetCompleted(percent);
		if (percent >= 50)
		{
			fightCommon.SetReturnText("退出战斗");
		}
		this.RefreshStar();
		if (this.star == 3)
		{
			this.ReqEndFight();
		}
	}

	/// <summary>
	/// If no soldiers are left to deploy and no attackers are alive, the fight ends. Otherwise, a
	/// dead normal attacker gives its population back while the round is not full. Once a full
	/// round has lost all its attackers, a new round starts and the population display resets.
	/// </summary>
	protected virtual void OnSoldierDead(Soldier soldier)
	{
		soldier.ReplayState = ReplayState.Dead;
		this.KeyState(null, soldier);
		if (soldier.side == Side.defenseSide)
		{
			FightGuide.OnEnemyDead(soldier);
		}
		if (soldier.side == Side.attackSide)
		{
			this.attackSoldierAmount--;
		}
		if (this.deployManager.HasNoMoreSoldier() && this.attackSoldierAmount <= 0)
		{
			this.ReqEndFight();
		}
		else
		{
			int l = soldier.population;
			bool increase = !this.deployManager.currRoundReachedMax && soldier.side == Side.attackSide && !soldier.isHelpSoldier;
			if (increase)
			{
				SoldierDeployManager soldierDeployManager = this.deployManager;
				soldierDeployManager.leftRoundDeployedPopulation -= l;
				FightCommonUI.Instance().SetPopulation(this.deployManager.leftRoundDeployedPopulation, this.deployManager.MaxRoundPopulation);
			}
			if (this.attackSoldierAmount <= 0 && this.deployManager.currRoundReachedMax)
			{
				this.deployManager.NewRound();
				FightCommonUI fightCommon = FightCommonUI.Instance();
				fightCommon.SetPopulation(0, this.deployManager.MaxRoundPopulation);
				FightCommonUI.Instance().SetStatusBar("可发起一波进攻", false);
			}
		}
	}

	protected virtual int GetBuildingScore(FightBuilding fb)
	{
		return fb.Size * fb.Level;
	}

	protected virtual int GetBuildingScore(string type, int level)
	{
		string idStr = UtilString.GetIdFromTypeLevel(type, level);
		int size = (int)BuildingData.GetValueByKey(idStr, "Size");
		return size * level;
	}

	/// <summary>
	/// returnhome requests the end but is not part of the else-if chain below, so the chain is
	/// still checked for the same flag.
	/// </summary>
	protected virtual void UIBtnClickCb(FightCommonUI.ButtonFlag flag)
	{
		UtilLog.LogNormal("UIBtnClickCb:~~~~~~~"+flag);
		if (flag == FightCommonUI.ButtonFlag.reutrnhome)
		{
            this.ReqEndFight();
		}
            if (flag == FightCommonUI.ButtonFlag.autoai)
            {
                FightCtrl.instance.ReverseAutoAI();
            }
            else if (flag == FightCommonUI.ButtonFlag.supportsoldier)
            {
                this.ReqHelpSoldier();
            }
            else if (flag == FightCommonUI.ButtonFlag.supportsoldier_certain)
            {
                FightCommonUI.Instance().HideAskForWhetherPayJunFei();
                this.BuyHelpSoldier();
            }
            else if (flag == FightCommonUI.ButtonFlag.supportsoldier_cancel)
            {
                FightCommonUI.Instance().HideAskForWhetherPayJunFei();
            }
            else if (flag == FightCommonUI.ButtonFlag.soldierbtnclick)
            {
                SelectArmy.UnselectAllSoldiers();
            }
            else if (flag == FightCommonUI.ButtonFlag.selectall)
            {
                SelectArmy.SelectAllAttackSoldier();
            }
	}

	/// <summary>
	/// Thresholds are inclusive: 50 gives 1 star, 75 gives 2 and 100 gives 3. For example, 74 still
	/// gives 1.
	/// </summary>
	protected virtual int CalStar(int percent)
	{
		if (percent >= 100)
		{
			return 3;
		}
		if (percent >= 75)
		{
			return 2;
		}
		if (percent >= 50)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// For example, score 90 out of 120 gives 75 percent and 2 stars. The UI is updated only when
	/// the star count rises.
	/// </summary>
	protected virtual void RefreshStar()
	{
		int percent = (int)(100f * (float)this.score / (float)this.totalScore);
		int newStar = this.CalStar(percent);
		if (newStar > this.star)
		{
			this.star = newStar;
			FightCommonUI.Instance().SetStar(this.star);
		}
	}

	/// <summary>
	/// Makes OnFirstDeploy run for the first deployment only.
	/// </summary>
	protected virtual void CheckFirstDeploy()
	{
		if (!this.hasDeployAny)
		{
			this.hasDeployAny = true;
			this.OnFirstDeploy();
		}
	}

	/// <summary>
	/// After the first soldier lands the return button text changes, and events are synced at once
	/// instead of waiting for the heartbeat.
	/// </summary>
	protected virtual void OnFirstDeploy()
	{
		FightCommonUI.Instance().SetReturnText("投降");
		this.fightSync.SyncAllEvent();
	}

	/// <summary>
	/// Records a deployed soldier. It plays the drop effect, counts attack-side soldiers, and adds
	/// population only for non-help soldiers. It queues the deploy sync event, registers the
	/// soldier for replay, and adds a key frame. The not-full status shows only when nothing was
	/// deployed yet this round, checked before this soldier's population is added.
	/// </summary>
	protected virtual void OnDeploySoldier(Soldier soldier, bool isHelp = false)
	{
		EffectManager.Play("e050", null, soldier.transform.position + new Vector3(0f, 0.1f, 0f), Quaternion.identity, Vector3.one, false);
		if (soldier.side == Side.attackSide)
		{
			this.attackSoldierAmount++;
		}
		if (this.deployManager.roundDeployedPopulation == 0)
		{
			FightCommonUI.Instance().SetStatusBar("可部署兵力未满", false);
		}
		if (!isHelp)
		{
			this.deployManager.AddRoundPopulation(soldier.population);
			FightCommonUI.Instance().MinusSoldier(soldier.Type);
		}
		else
		{
			FightCommonUI.Instance().MinusSupportSoldier(soldier.Type);
		}
		FightCommonUI.Instance().SetPopulation(this.deployManager.leftRoundDeployedPopulation, this.deployManager.MaxRoundPopulation);
		UnityEngine.Vector2 pos = soldier.GetV2Pos();
		this.fightSync.AddDeployEvent(soldier.ServerId);
		if (this.deployManager.currRoundReachedMax)
		{
			FightCommonUI.Instance().SetStatusBar("可部署兵力已满", true);
		}
		this.CheckFirstDeploy();
		this.AddSoldierForReplay(soldier);
		this.KeyState(null, soldier);
	}

	protected virtual void OnDestroyAllBuilding()
	{
		this.ReqEndFight();
	}

	

	/// <summary>
	/// Does nothing unless replay recording has started. A call with neither a building nor a
	/// soldier also stamps lastKeyTime.
	/// </summary>
	public void KeyState(FightBuilding statChangedBuilding, Soldier actionChangedSoldier)
	{
		if (!ReplayManager.IsStarted)
		{
			return;
		}
		if (statChangedBuilding == null && actionChangedSoldier == null)
		{
			this.lastKeyTime = Time.realtimeSinceStartup;
		}
		ReplayManager.AddKeyFrame(statChangedBuilding, actionChangedSoldier);
	}

	
	/// <summary>
	/// Dictionary.Add throws if the id is already present; the static counter makes new ids unique
	/// while it is not reset.
	/// </summary>
	public void AddSoldierForReplay(Soldier soldier)
	{
		soldier.ReplayId = replayId;
		this.AllSoldiers.Add(replayId, soldier);
		replayId++;
	}

	public void AddFbForReplay(FightBuilding fb)
	{
		fb.ReplayId = replayId;
		this.AllBuildings.Add(replayId, fb);
		replayId++;
	}

	/// <summary>
	/// Builds one table per entry, with icon from the key, count unboxed from long, and level
	/// always 1.
	/// </summary>
	protected ArrayList DeployMap2ArrayList(Dictionary<string, object> deployMap)
	{
		ArrayList list = new ArrayList();
		foreach (KeyValuePair<string, object> keyValue in deployMap)
		{
			string id = keyValue.Key;
			int amount = (int)((long)keyValue.Value);
			int level = 1;
			Hashtable table = new Hashtable();
			table.Add("icon", id);
			table.Add("level", level);
			table.Add("count", amount);
			list.Add(table);
		}
		return list;
	}

	public virtual bool IsPaused()
	{
		return this.paused;
	}

	/// <summary>
	/// Only stores the flag; any caller that pauses must read it through IsPaused.
	/// </summary>
	public virtual void SetPause(bool pause)
	{
		this.paused = pause;
	}
}
