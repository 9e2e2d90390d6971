/*
 * Guides the player to train soldiers by putting a 3D indicator above every building of the types
 * b1007, b1012 and b1013. All created indicators are tracked in one static list.
 * CreateSoldierGuide rebuilds that list. CheckSoldierGuide is given a building: if one of the
 * indicators sits on it, the method removes all indicators and moves the guide onto the matching
 * training button in BuildingMenu. OnUiButtonClicked then ends that UI-guiding phase by hiding the
 * 2D guide.
 */
using UnityEngine;
using System.Collections.Generic;
//创建兵营生产士兵指引
public class TrainSoldierTip : MonoBehaviour {
    public static void OnUiButtonClicked(Transform transform)
    {
        // Ignored unless CheckSoldierGuide has started UI guiding, so ordinary button clicks do
        // nothing here.
        if (!isUiGuiding)
        {
            return;
        }

        GuideUtil.Hide2D();
        isUiGuiding = false;
    }

    /// <summary>
    /// Indicator roots created by CreateSoldierGuide, each parented directly to one building's
    /// transform.
    /// </summary>
    static List<Transform> TrainSoldierTipList = new List<Transform>();

    static bool isUiGuiding = false;  //是否ui指引


    //创建兵营指引
    public static void CheckSoldierGuide(BuildingBase building)
    {
        bool flag = false;
        // A building counts as guided only when an indicator is its direct child, since parent is
        // compared, not ancestry.
        foreach(Transform trans in TrainSoldierTipList)
        {
            if (trans.parent == building.transform)
            {
                flag = true;
            }
        }
        if (flag)
        {
            // Every indicator is destroyed, not just this building's. The guiding flag is set
            // before the switch, so a type outside the three cases leaves it true with no UI guide
            // placed.
            Clear(true);
            isUiGuiding = true;
            switch(building.Type)
            {
                case "b1007":
                    GuideUtil.PutGuideOnUi( BuildingMenu.TrainButton);
                    break;
                case "b1012":

                    GuideUtil.PutGuideOnUi( BuildingMenu.AirTrainButton);
                    break;
                case "b1013":

                    GuideUtil.PutGuideOnUi(BuildingMenu.WarTrainButton);
                    break;
            }
        }
    }

    public static bool GetSoldierTip()
    {
        // True whenever any indicator is tracked, whatever buildings they sit on.
        if(TrainSoldierTipList.Count == 0)
        {
            return false;
        }
        return true;
    }

    public static void Clear(bool destroy)
    {
        // With false, the list is emptied but the indicator objects stay in the scene untracked.
        if (destroy)
        {
            foreach (Transform tipTr in TrainSoldierTipList)
            {
                Destroy(tipTr.gameObject);
            }
        }
        TrainSoldierTipList.Clear();
    }


    public static void CreateSoldierGuide()
    {
        // Existing indicators are destroyed first, so calling this twice does not stack duplicates
        // on a building.
        if(TrainSoldierTipList.Count > 0)
        {
            Clear(true);
        }

        CityBuildingCtrl.DeselectBuildings();

        if (CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1007"))
        {
            List<BuildingBase> buildings = CityBuildingCtrl.Instance.TypedBuildings["b1007"];
            foreach (BuildingBase building in buildings)
            {
                //创建tips
                GameObject tip = (GameObject)AssetManager.GetAsset("UI/Guide/3DGuideIndicator.prefab");
                // The prefab asset is fetched again for each building, and the clone is renamed
                // "TrainSoldierTip".
                GameObject c = Instantiate(tip) as GameObject;
                c.name = "TrainSoldierTip";
                // The inner arrow copies the rotation of the building's CountDown child so it
                // faces the same way as that element.
                c.transform.Find("GuideIndicator").localRotation = building.CountDown.localRotation;
                Transform transform = c.transform;
                transform.parent = building.transform;
                // Placed 5 units above the building's origin in the building's local space.
                transform.localPosition = new Vector3(0, 5, 0);

                TrainSoldierTipList.Add(transform);
            }
        }

        // Same indicator setup for the second and third training building types.
        if (CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1012"))
        {
            List<BuildingBase> buildings = CityBuildingCtrl.Instance.TypedBuildings["b1012"];
            foreach (BuildingBase building in buildings)
            {
                //创建tips
                GameObject tip = (GameObject)AssetManager.GetAsset("UI/Guide/3DGuideIndicator.prefab");
                GameObject c = Instantiate(tip) as GameObject;
                c.name = "TrainSoldierTip";
                c.transform.Find("GuideIndicator").localRotation = building.CountDown.localRotation;
                Transform transform = c.transform;
                transform.parent = building.transform;
                transform.localPosition = new Vector3(0, 5, 0);

                TrainSoldierTipList.Add(transform);
            }
        }

        if (CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1013"))
        {
            List<BuildingBase> buildings = CityBuildingCtrl.Instance.TypedBuildings["b1013"];
            foreach (BuildingBase building in buildings)
            {
                //创建tips
                GameObject tip = (GameObject)AssetManager.GetAsset("UI/Guide/3DGuideIndicator.prefab");
                GameObject c = Instantiate(tip) as GameObject;
                c.name = "TrainSoldierTip";
                c.transform.Find("GuideIndicator").localRotation = building.CountDown.localRotation;
                Transform transform = c.transform;
                transform.parent = building.transform;
                transform.localPosition = new Vector3(0, 5, 0);

                TrainSoldierTipList.Add(transform);
            }
        }
    }
}
