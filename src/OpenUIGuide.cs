/*
 * Guides the player through the sequence of UI elements named in the mission's UI list, read from
 * the daily or the normal mission table. Execute points the guide at the element for the current
 * step, and each valid click advances the step and runs Execute again. When the steps run out it
 * finishes, first reporting an OpenUi mission finished to the server; a missing element stops the
 * guide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OpenUiGuide : BaseMissionGuide
{
    private int step = 0;
    private List<string> uiList;

    public OpenUiGuide(string missionId, BaseMissionGuide parent, bool isDaily)
        : base(missionId, parent, isDaily)
    {
    }

    protected override void Init()
    {
        base.Init();

        uiList = IsDaily ? ChallengeTaskInfo.GetUiList(MissionId) : MissionInfo.GetUiList(MissionId);

        Execute();
    }

    public override void Execute()
    {
        UtilLog.LogWarning(step);
        UtilLog.LogWarning(uiList.Count);

        // With 2 names, steps 0 and 1 show guides and step 2 finishes; an empty list finishes
        // straight from Init.
        if (step > uiList.Count - 1)
        {
            if (Type == MissionType.OpenUi)
            {
                List<object> rpcContent = new List<object>()
                {
                    MissionId
                };
                TcpRpc.Call(RpcDispatch.RPC_SERVER_FINISH_MISSION, rpcContent);
            }

            Finish();
            return;
        }

        string uiName = uiList[step];
        WaitingTransformToBeClicked = UIManager.GetUITransform(uiName); ;
        if (!WaitingTransformToBeClicked)
        {
            Stop();
            return;
        }
        GuideUtil.PutGuideOnUi(WaitingTransformToBeClicked);
    }

    public override void OnUiButtonClicked(Transform transform)
    {
        UtilLog.LogNormal(transform);

        if (!IsUiClickValid(transform))
            return;

        step++;
        Execute();
    }
}
