/*
 * Guides the player to collect from a resource building of the mission's type. Init picks the
 * first building of that type whose CanCollect is true. If there is none, it shows a red tip and
 * stops. Otherwise Execute points at the building, or at the menu's collect button if that
 * building is already selected. Selecting the building, or clicking the awaited collect button,
 * finishes the guide.
 */
using System.Collections.Generic;
using UnityEngine;

// 采集指导类

public class CollectGuide : BaseMissionGuide
{
    private string              buildType = string.Empty;
    private BuildingBase        missionBuilding = null;

    public CollectGuide(string missionId, BaseMissionGuide parent, bool isDaily)
        : base(missionId, parent, isDaily)
    {}

    override protected void Init()
    {
        base.Init();

        buildType = IsDaily ? ChallengeTaskInfo.GetBuildingType(MissionId) : MissionInfo.GetBuildingType(MissionId);

        List<BuildingBase> list = CityBuildingCtrl.Instance.GetFunctionalBuildingByType(buildType);

        // Each listed building is cast to ResourceBuilding to read CanCollect.
        foreach (ResourceBuilding building in list)
        {
            if (!building.CanCollect)
            {
                continue;
            }
            missionBuilding = building;
            break;
        }

        if (missionBuilding == null)
        {
            TinyTip.ShowTips("[FF0000]当前正在生产中，无可收集资源[-]");
            Stop();
            return;
        }

        Execute();
    }
    override public void Execute()
    {
        // The collect-button step is reached only when the building is already selected here.
        // Selecting it later finishes in OnBuildingSelected instead.
        if (missionBuilding == CityBuildingCtrl.Instance.SelectedBuilding)
        {
            GuideUtil.PutGuideOnUi(BuildingMenu.CollectButtonTransform);
            WaitingTransformToBeClicked = BuildingMenu.CollectButtonTransform;
            return;
        }

        GuideUtil.PutGuideOnBuilding(missionBuilding.Hud3D.position);
    }
    override public void OnUiButtonClicked(Transform transform)
    {
        if (!IsUiClickValid(transform)) return;
        Finish();
    }
    override public void OnBuildingSelected(Transform transform)
    {
        // Selecting any other building stops the guide.
        if (missionBuilding.transform != transform)
        {
            Stop();
            return;
        }

        Finish();
    }
}
