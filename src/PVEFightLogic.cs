/*
 * Runs a PvE fight for one fuben. Init marks the stage started, and StartFight runs the story
 * dialog first. On the first fight of a fuben that has a dialog table, lines are shown one per
 * click with the common UI hidden; FightGuide starts once the dialog is skipped or finished, or at
 * once when there is no dialog. EndFight unpacks the result payload, shows BattleResult2 and
 * routes its return button to FightCtrl.StaticExitFight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


/// <summary> 
/// PVE战斗
/// </summary>
public class PVEFightLogic : FightLogic
{

    #region fields
    public int fubenId;
    /// <summary>
    /// isPlot is true while dialog is on screen; curPlot indexes Plottable and countPlot holds its
    /// length.
    /// </summary>
    private bool isPlot = false;
    private int curPlot = 0;
    private int countPlot = 0;
    private System.Object[] Plottable;
    #endregion
	
	#region public method
	public bool CanShowHeaderBtn()
    {
		return true;
	}

    public override void InitUI()
    {
        base.InitUI();
        var ui = FightCommonUI.Instance();
        ui.SetTimeVisible(false);
        ShowHelpInfo();
		FightCommonUI.ActiveReturnBtn(CanShowHeaderBtn());
    }

	public override void EndFight(object rpcData)
	{
		base.EndFight(rpcData);
		var dataList = (List<object>)rpcData;
		stage = FightStage.end;

		// Result payload: [0] deploy map, [1] stars, [2] lost points, [3] win flag (nonzero means
		// win), [4] fight time; all numbers are boxed longs.
		int star = (int) (long) dataList[1];
		int resultLosePoint = (int) (long) dataList[2];
		bool isWin = ((int) (long) dataList[3]) == 0 ? false : true;
		// The mine count is always reported as 0 for this mode.
		int mineCount = 0;
		int fightTime = (int)(long) dataList[4];
		var deployData = (Dictionary<string, object>)dataList[0];
		ArrayList liXAttackResult = DeployMap2ArrayList(deployData);
		BattleResult2.BattleResultBean result = new BattleResult2.BattleResultBean(isWin,
                fightTime, star, 0, resultLosePoint, mineCount, liXAttackResult);

		BattleResult2.ShowResult(result);
		BattleResult2.ClickReturnCallBack = new BattleResult2.OnClickReturnCallBack(FightCtrl.StaticExitFight);
		FightCommonUI.Instance().SetVisible(false);
        AudioManager.Clear();
	}
    protected override int GetDefaultAIState()
    {
        return 2;
    }

	public override void Init(object attackData, object defenseData)
	{
		base.Init(attackData, defenseData);
		stage = FightStage.started;
	}
    #endregion

	public override void PlayFightSceneBg ()
	{
		// Every fifth fuben (5, 10, 15 …) plays a set track; the others pass an empty name.
		if(fubenId % 5 == 0)
		{
			AudioManager.PlayFightSceneBg("m187");
		}
		else 
		{
			AudioManager.PlayFightSceneBg(string.Empty);
		}
	}
	
	#region private method
    public override void HeartBeat()
    {
        if(stage == FightStage.ready)
        {
            return;
        }
    }

	//刷地图大小the radar size
	public override int GetRadarSize()
	{
		return 50;
	}
	public override void StartFight()
	{
		base.StartFight();
		// The dialog is prepared before the camera effect, and that effect is skipped while a
		// fight guide is already running.
		PrePlot();
		if (!FightGuide.IsGuideStarted)
		{
			MainCamera.Instance.PlayCameraInitEffect();
		}
	}

	public void PrePlot()
	{
		Boolean isfirstfight = JuQingFuBenChooseUI2.FirstFight(fubenId);
		if(!isfirstfight)
		{
			isPlot = false;
			FightGuide.StartGuide();
			return;
		}

        Plottable = FBDialogTableInfo.GetDialog(fubenId);
        if(Plottable != null)
        {
			countPlot = Plottable.Length;
            // Opens with line curPlot, which is 0 on the first fight because the field starts at
            // 0.
            FightDialog.InitFBWnd(OnPlotJumpBtn, OnPlotClicked, (string)Plottable[curPlot]);
			isPlot = true;

			FightCommonUI ui = FightCommonUI.Instance();
			ui.JustSetActive(false);
        }
        else
        {
			isPlot = false;
			FightGuide.StartGuide();
        }
    }

    /// <summary>
    /// 跳过剧情
    /// </summary>
    private void OnPlotJumpBtn(object args)
    {
        // Ignored once the dialog has ended, so StartGuide is not called a second time.
        if(!isPlot)
        {
            return;
        }

        FightDialog.Clear();
		FightCommonUI ui = FightCommonUI.Instance();
		ui.JustSetActive(true);
		isPlot = false;
		FightGuide.StartGuide();
    }

    /// <summary>
    /// 剧情点击
    /// </summary>
    private void OnPlotClicked()
    {
        curPlot = curPlot + 1;
        if(curPlot == countPlot)
        {
            FightDialog.Clear();
			FightCommonUI ui = FightCommonUI.Instance();
			ui.JustSetActive(true);
			isPlot = false;
			FightGuide.StartGuide();
        }
        else
        {
            FightDialog.InitFBWnd(OnPlotJumpBtn, OnPlotClicked, (string)Plottable[curPlot]);
        }
    }
	#endregion
}

public class PveUi : FightUi
{
	public PveUi()
	{
	}
}
