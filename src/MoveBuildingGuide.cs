/*
 * Drives the building-move tutorial: Start shows the base status and puts a hand pointer on the
 * selected building's HUD. A tap on UI, or on anything other than the selected building, stops the
 * guide and hides the status. Starting a building move stops it but keeps the status shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoveBuildingGuide : MonoBehaviour
{
    public static void Start()
    {
        CityBuildingCtrl.Instance.ShowBaseStatus(true);

        GuideUtil.PutHandGuideAtPos(CityBuildingCtrl.Instance.SelectedBuilding.Hud3D.position, "move");
    }

    static void Stop(bool maintainBaseStatus)
    {
        CityBuildingCtrl.Instance.ShowBaseStatus(maintainBaseStatus);
        CityGuide.Instance.StopGuide();
    }

    public static bool OnTap(object param)
    {
        if (UIManager.IsUITouched())
        {
            Stop(false);
            return false;
        }

        List<object> list = (List<object>)param;

        Vector2 point = (Vector2)list[1];

        Vector3 position;
        BuildingBase building = null;
        bool isSuccess = CityBuildingCtrl.Instance.GetHitInfo(point, out position, out building);

        //如果点击的物体不是指定建筑物，引导结束
        if (building != CityBuildingCtrl.Instance.SelectedBuilding)
        {
            Stop(false);
            return false;
        }

        // Every path returns false, and a tap on the selected building leaves the guide running.
        return false;
    }

    public static void OnBuildingMoveBegin()
    {
        Stop(true);
    }

}
