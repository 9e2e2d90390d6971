/*
 * Guides the player into a dungeon fight: the fight button, the FBBtn2 category, the start button,
 * then the attach entry in the story dungeon panel. Init sets step to MainScene and runs it. Each
 * valid click adds one to step and Execute dispatches on it. A step past StartFuben finishes the
 * guide. Missing buttons are retried under forced guidance and stop the guide otherwise.
 */
using UnityEngine;

// 打副本指导类
public class FightFubenGuide : BaseMissionGuide
{
    private enum Step : byte
    {
        Invalid                 = 0,
        MainScene               = 1,
        FightCategory           = 2,
        StartFight              = 3,
        StartFuben              = 4,
    }
    private int     fubenId = 0;
    private Step    step = Step.Invalid;

    public FightFubenGuide(string missionId, BaseMissionGuide parent, bool isDaily)
        : base(missionId, parent, isDaily)
    {}

    override protected void Init()
    {
        base.Init();

        // The daily table is used when IsDaily is set, like the type lookup in the base
        // constructor.
        fubenId = IsDaily ? ChallengeTaskInfo.GetFubenId(MissionId) : MissionInfo.GetFubenId(MissionId);
        step = Step.MainScene;

        Execute();
    }
    override public void Execute()
    {
        switch (step)
        {
            case Step.MainScene:
                ExecMainScene();
                break;
            case Step.FightCategory:
                ExecFightCategory();
                break;
            case Step.StartFight:
                ExecStartFight();
                break;
            case Step.StartFuben:
                ExecStartFuben();
                break;
            default:
                Finish();
                break;
        }
    }

    private void ExecMainScene()
    {
        string uiPath = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/HidePart/FightBtn";
        FindWaitingTransformToBeClicked(uiPath);
    }
    private void ExecFightCategory()
    {
        FindWaitingTransformToBeClicked("/UIRoot/Camera/Stretch/StretchPanel/FightChoosePanel/main/right/FBBtn2");
    }
    private void ExecStartFight()
    {
        FindWaitingTransformToBeClicked("/UIRoot/Camera/Stretch/StretchPanel/FightChoosePanel/main/right/startBtn");
    }
    private void ExecStartFuben()
    {
        FindWaitingTransformToBeClicked("/UIRoot/Camera/Stretch/StretchPanel/JuQingFuBenChoosePanel2/main/attach");
    }

    override public void OnUiButtonClicked(Transform transform)
    {
        if (!IsUiClickValid(transform)) return;

        // Example: a valid click at StartFuben (4) gives 5, which reaches the default case and
        // calls Finish.
        step = (Step)((byte)step + 1);
        Execute();
    }

    private void FindWaitingTransformToBeClicked(object param)
    {
        WaitingTransformToBeClicked = null;
        string uiPath = param.ToString();
        WaitingTransformToBeClicked = UIManager.GetUITransformForAnyRoot(uiPath);

        if (!WaitingTransformToBeClicked)
        {
            // Under forced guidance the same path is looked up again through
            // TimeManager.RunAfterFrame with 10. Otherwise the guide stops.
            if (IsForceGuide())
            {
                TimeManager.RunAfterFrame(10, new ScheduleCallback(FindWaitingTransformToBeClicked), param);
            }
            else
            {
                Stop();
            }
            return;
        }

        // If the awaited button is the one FightChooseUI reports as current, the step is skipped
        // without waiting for a click.
        if (WaitingTransformToBeClicked == FightChooseUI.GetCurFBBtn())
        {
            step = (Step)((byte)step + 1);
            Execute();
            return;
        }
        GuideUtil.PutGuideOnUi(WaitingTransformToBeClicked);
    }
}
