/*
 * Runs a PVP fight in two timed stages, a deployment phase of up to maxPrepareTime seconds and a
 * fight of up to maxPvpFightTime seconds, on top of FightLogic. HeartBeat measures the deployment
 * countdown from the time stored in ic by StartFight; OnPrepareEnd (on timeout or first deploy)
 * switches to the fight countdown, which requests the end of the fight at zero. A third RobManager
 * tracks the "dark" resource: InitDefense seeds its total, AddDefenseBuilding adds building HP,
 * and OnBuildHpChange turns damage into the remaining amount shown in the UI. EndFight unpacks the
 * server result list and shows the result screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 增加对掠夺资源的支持
/// </summary>
public class PVPFightLogic : FightLogic
{
    /// <summary>
    /// 部署阶段最大时间
    /// </summary>
    protected int maxPrepareTime = 30;
    /// <summary>
    /// 最大战斗时间
    /// </summary>
    protected int maxPvpFightTime = 180;

    /// <summary>
    /// 结束部署的时间
    /// </summary>
    protected float endPrepareTime;
    /// <summary>
    /// 金币的图片搞不出来使用暗物质
    /// </summary>
    protected int initAttDark = 0;
    protected int attDark = 0;

    protected int initDefDark = 0;
    protected int defDark = 0;

    protected RobManager darkRobManager;

    public PVPFightLogic()
    {
        // Only buildings of type "b1006" count toward the dark resource in this manager.
        int defaultResValue = 0;
        List<string> resourceTypes = new List<string>();
        resourceTypes.Add("b1006");
        darkRobManager = new RobManager(defaultResValue, resourceTypes);
    }

    /// <summary>
    /// 部署阶段结束 
    /// </summary>
    protected void OnPrepareEnd()
    {
        stage = FightStage.started;
        // Start of the fight clock; HeartBeat measures the fight countdown from this value.
        endPrepareTime = Time.realtimeSinceStartup;
        ReplayManager.StartRecord();
    }

    /// <summary>
    /// 建筑hp改变
    /// </summary>
    /// <param name="fb"></param>
    /// <param name="oldHp"></param>
    public override void OnBuildHpChange(FightBuilding fb, int oldHp)
    {
        base.OnBuildHpChange(fb, oldHp);
        // Damage taken in this change; for example, HP falling from 500 to 320 gives 180.
        int damageValue = oldHp - fb.hp;
        //创建战斗ui面板
        FightCommonUI fightCommonUI = FightCommonUI.Instance();
        
        if (darkRobManager.IsValidType(fb.BldType))
        {
            //更新资源剩余量 已经掠夺的资源量=总量-剩余量
            darkRobManager.SubHp(damageValue, fb.BldType);
            //获取掠夺资源总量
            int robAmount = darkRobManager.GetRobAmount();
            //掠夺进度文本内容
            int defDarkNum = initDefDark - robAmount;
            fightCommonUI.SetResourceDarkNum(defDarkNum);
            //判断掠夺进度条是否处于最大化
            if (mineRobManager.IsShow())
            {
                darkRobManager.Show();
            }
        }
    }

    public override void InitAttack(object dataObj)
    {
        base.InitAttack(dataObj);
        Dictionary<string, object> attackData = (Dictionary<string, object>)dataObj;
        // The "dark" key must be present (a missing key throws) and its value must be a boxed long
        // before narrowing to int.
        attDark = initAttDark = (int)(long)attackData["dark"];
    }

    public override void InitDefense(object dataObj)
    {
        base.InitDefense(dataObj);
        Dictionary<string, object> defenseData = (Dictionary<string, object>)dataObj;
        initDefDark = defDark = (int)(long)defenseData["dark"];
        // Seeds the RobManager with the defender's total so that later damage can be converted
        // into a robbed amount.
        darkRobManager.InitResource(defDark);
    }

    /// <summary>
    /// 副本时间走动
    /// </summary>
    protected void ModifyCountDownSeconds(int leftTime, bool preparing)
    {
        FightCommonUI fightCommonUI = FightCommonUI.Instance();
        fightCommonUI.RefreshLeftTime(leftTime, preparing);
    }

    public override void AddDefenseBuilding(string id, string type, int level, Int2 coor)
    {
        //主要添加到战场数据表中去。
        DefenseBuildingData defenseBuildingData = new DefenseBuildingData(id, type, level, coor);
        defBldDataList.Add(defenseBuildingData);
        //战斗总量
        totalScore += GetBuildingScore(type, level);
        string lookup = UtilString.GetIdFromTypeLevel(type, level);
        // HP comes from the building table, keyed by the id built from type and level.
        int hp = FightBuildingDataInfo.GetInt(lookup, "HP");
        cashRobManager.AddHp(hp, type);
        mineRobManager.AddHp(hp, type);
        // Each building's HP is passed to all three managers, which lets the dark manager count
        // its "b1006" buildings.
        darkRobManager.AddHp(hp, type);
        //如果为总资源生成器的话，保存总资源生成器信息
        if (type.Equals("b1001"))
        {
            mainBuildLevel = level;
        }
    }

    /// <summary>
    /// 首次部署回调
    /// </summary>
    protected override void OnFirstDeploy()
    {
        fightSync.SyncAllEvent();
        // The first deployment ends the deployment phase early; after that, the stage is no longer
        // preparing and this has no effect.
        if (stage == FightStage.preparing)
        {
            OnPrepareEnd();
        }
    }

    public override void EndFight(object rpcData)
    {
        // Recording is stopped before the base handling and UI changes.
        ReplayManager.StopRecord();
        base.EndFight(rpcData);
        List<object> jsonList=(List<object>)rpcData;
        stage = FightStage.end;
        // Result list layout: [0] map of destroyed buildings, [1] win type, [2] extra gold, [3]
        // destroyer id, [4] update flag (nonzero is true), [5] war result, [6] added loot count.
        int winType = (int)(long)jsonList[1];
        int extraGold = (int)(long)jsonList[2];
        int destroyerId = (int)(long)jsonList[3];
        bool isUpdate = (int)(long)jsonList[4] == 0 ? false : true;
        int warResult = (int)(long)jsonList[5];
        int addLootCnt = (int)(long)jsonList[6];
        Dictionary<string, object> maps= (Dictionary<string, object>)jsonList[0];
        ArrayList destoryedIDList = DeployMap2ArrayList(maps);
        BattleResult2.BattleResultBean result = new BattleResult2.BattleResultBean(isUpdate,
                addLootCnt, winType, destroyerId, extraGold, warResult, destoryedIDList);
        BattleResult2.ShowResult(result);
        // The result screen's return button exits the fight through FightCtrl.
        BattleResult2.ClickReturnCallBack = FightCtrl.StaticExitFight;
        FightCommonUI.Instance().SetVisible(false);
        AudioManager.Clear();
    }

    public override void InitUI()
    {
        base.InitUI();
        FightCommonUI fightCommonUI = FightCommonUI.Instance();
        // Before the first beat the countdown shows the combined time, 30 + 180 = 210 seconds, in
        // deployment mode.
        ModifyCountDownSeconds(maxPrepareTime + maxPvpFightTime, true);
        ShowHelpInfo();
        fightCommonUI.SetResourceDarkNum(defDark);
    }

	public override void Init (object attackData, object defenseData)
	{
        base.Init(attackData, defenseData);
	}

	public override	void StartFight ()
	{
		// The origin of the deployment countdown that HeartBeat compares against maxPrepareTime.
		ic = Time.realtimeSinceStartup;
        
        stage = FightStage.preparing;
		MainCamera.Instance.PlayCameraInitEffect();
	}

	public override void HeartBeat ()
	{
		//没有开始的话,无心跳
		if (stage == FightStage.init) {
			return;	
		}	

        float timeNow = Time.realtimeSinceStartup;

		// Checked before the countdown branches, so on the beat where deployment ends the fight
		// branch runs in the same call with about 180 seconds left.
		if ((stage == FightStage.preparing) && (timeNow - ic >= maxPrepareTime)) {
			OnPrepareEnd();
		}

        if (stage == FightStage.preparing)
        {
            // Rounded to whole seconds; for example, 29.6 seconds used rounds to 30 and shows 0
            // left.
            int usedTime = Mathf.RoundToInt(timeNow - ic);
            int leftTime = maxPrepareTime - usedTime;
            ModifyCountDownSeconds(leftTime, true);
        }

        if (stage == FightStage.started)
        {
            int usedTime = Mathf.RoundToInt(timeNow - endPrepareTime);
            int leftTime = maxPvpFightTime - usedTime;
            // While the stage stays started, every beat at or past the limit calls ReqEndFight
            // again and shows 0; EndFight then sets the stage to end.
            if (leftTime <= 0)
            {
                ReqEndFight();
                leftTime = 0;
            }
            ModifyCountDownSeconds(leftTime, false);
        }
	}

	
}
