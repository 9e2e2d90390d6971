/*
 * Keeps the create and cancel buttons on the UI over the building being dragged in the city. Init
 * finds or builds the hud, then caches both buttons, the UI camera, the button width and the
 * dragged building's "Hud" anchor. It must run before the other methods, which use these fields.
 */
using UnityEngine;

public class BuildingHud {
    private static Camera uiCamera;
    private static Transform buildingHud;
    private static Transform buildingCreateBtn;
    private static Transform buildingCancelCreateBtn;
    private static Transform hud;
    private static float btnWidth;

    public static Transform BuildingCreateBtn {
        get { return buildingCreateBtn; }
    }

    public static void Init() {
        uiCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
        buildingHud = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingHud");

        if (buildingHud == null) {
            //为测试代码，项目流程图 会一直有的。
            string name = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/BuildingHud");
            buildingHud = UIManager.GetOrCreateUI(UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/BuildingHud"), name, BuildingUtil.GetBuildingUIPrefabPath(name));
        }

        if (buildingHud != null) {
            buildingHud.localScale = Vector3.one;
            buildingCreateBtn = buildingHud.Find("Create");
            buildingCancelCreateBtn = buildingHud.Find("Cancel");
            // This width is the spacing used later: the two buttons sit one width to the left and
            // one width to the right of the anchor.
            btnWidth = buildingCreateBtn.GetComponent<UISprite>().width;
            HideCreateCancelBtn();
            hud = CityBuildingCtrl.Instance.DraggingBuildingBase.transform.Find("Hud");
        } else {
            UtilLog.LogError("can't find building hud");
        }
    }

    public static void ShowCreateCanelBtn() {
        buildingCreateBtn.gameObject.SetActive(true);
        buildingCancelCreateBtn.gameObject.SetActive(true);
    }

    public static void HideCreateCancelBtn() {
        buildingCreateBtn.gameObject.SetActive(false);
        buildingCancelCreateBtn.gameObject.SetActive(false);
    }

    public static void UpdateCreateCancelBtnPos() {
        // Both cameras share viewport coordinates. Projecting through the main camera and back out
        // through the UI camera puts the anchor's on-screen spot into UI space.
        Vector3 ts = MainCamera.Instance.camera.WorldToViewportPoint(hud.position);
        Vector3 p = uiCamera.ViewportToWorldPoint(ts);
        buildingCancelCreateBtn.position = p;
        Vector3 lp = buildingCancelCreateBtn.localPosition;
        // Example: local (100.7, 40.2) with width 60 puts cancel at (40, 40, 0) and create at
        // (160, 40, 0).
        lp.x = Mathf.FloorToInt(lp.x);
        lp.y = Mathf.FloorToInt(lp.y);
        lp.z = 0;
        buildingCancelCreateBtn.localPosition = new Vector3(lp.x - btnWidth, lp.y, lp.z);
        buildingCreateBtn.localPosition = new Vector3(lp.x + btnWidth, lp.y, lp.z);
    }
}
