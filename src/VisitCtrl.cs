/*
 * Runs a visit to another player's home as a scene module. ServerVisitHome sends the request once,
 * guarded by hassendmsg; the reply handler snapshots the local player's resources, replaces any
 * existing module and stores the reply in _json. The new module's Awake builds the visit panel and
 * Start launches _StartVisit, which clears the scene, hooks tap handlers and builds buildings and
 * soldiers from _json. Taps then select one building or one soldier, and the panel's button runs
 * _GoHome to tear down and rebuild the main scene. Most state is static and shared by whichever
 * instance is current.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


public class VisitCtrl : MonoBehaviour {
    /// <summary>
    /// Set by OnTap; cleared when empty ground or a soldier is tapped.
    /// </summary>
    public BuildingBase SelectedBuilding { get; private set; }


    /// <summary>
    /// Reply payload handed from the reply handlers to _StartVisit, which reads it and then nulls
    /// it.
    /// </summary>
    static object _json = null;
    static VisitCtrl instance = null;
    /// <summary>
    /// Grid cell key to the building covering it, filled by AddSingleBoundingArea and read by
    /// GetBuildingByCoor; a cell claimed twice keeps the later building.
    /// </summary>
    private readonly Dictionary<int, BuildingBase> indexedBuildings = new Dictionary<int, BuildingBase>();
    private static Ray ray;

    /// <summary>
    /// hassendmsg blocks further requests until a reply is handled or Clear resets it.
    /// </summary>
    public static void ServerVisitHome(string id) {
        if (hassendmsg) {
            return;
        }
        List<object> param = new List<object>() { id };
        TcpRpc.Call(1046, param);
        hassendmsg = true;
    }

    /// <summary>
    /// Drops replies it did not request. The old module is deleted before a new one is added, and
    /// _json is set after AddModule; that order holds because _StartVisit reads _json only after
    /// Start and one yielded frame.
    /// </summary>
    public static void ClientVisitHome(object json)
    {
        if (hassendmsg == false) {
            return;
        }
        if (UserData.Instance == null) {
            return;
        }
        Loading.BeginShow(Loading.LoadingType.FightProgress);
        // Resources shown on the visit panel come from the local player's data at this moment, not
        // from the reply.
        Gold = UserData.Instance.Gold;
        Mineral = UserData.Instance.Mineral;
        Gas = UserData.Instance.Gas;
        DarkMatter = UserData.Instance.GetDarkMatter();
        if (instance) {
            Main.DelModule(instance);
        }
        instance = Main.AddModule(typeof(VisitCtrl), "VisitCtrl") as VisitCtrl;
        _json = json;
        hassendmsg = false;
    }

    /// <summary>
    /// Same flow as ClientVisitHome without opening the loading screen.
    /// </summary>
    public static void _ClientVisitHome(object json)
    {
        if (UserData.Instance == null) {
            return;
        }

        if (!hassendmsg) {
            return;
        }
        Gold = UserData.Instance.Gold;
        Mineral = UserData.Instance.Mineral;
        Gas = UserData.Instance.Gas;
        DarkMatter = UserData.Instance.GetDarkMatter();
        if (instance) {
            Main.DelModule(instance);
        }
        instance = Main.AddModule(typeof(VisitCtrl), "VisitCtrl") as VisitCtrl;
        _json = json;
        hassendmsg = false;
    }

    public static void ClearUserData() {
        Clear();
    }


    /// <summary>
    /// Resetting hassendmsg lets a new visit be requested afterwards.
    /// </summary>
    public static void Clear() {
        if (instance) {
            Main.DelModule(instance);
            instance = null;
        }

        if (myui) {
            UnityEngine.Object.Destroy(myui);
            myui = null;
        }

        hassendmsg = false;
    }

    /// <summary>
    /// Toggles only the panel; the module and its tap handlers stay live.
    /// </summary>
    public void SetActive(bool active) {
        if (myui) {
            myui.SetActive(active);
        }
    }


    static GameObject myui = null;
    static string MAIN_UI_PATH = "UI/Panels/VisitPanel";
    static List<Soldier> selectedSoldiers = new List<Soldier>();
    static int Gold = 0;
    static int Mineral = 0;
    static int Gas = 0;
    static int DarkMatter = 0;
    static bool hassendmsg = false;

    public static VisitCtrl Instance { get { return instance; } }

    /// <summary>
    /// A selected soldier takes priority over a building. Building level 0 is shown as 1, so level
    /// 0 gives Lv 1 and level 4 gives Lv 4.
    /// </summary>
    public string GetSelectedName() {
        if (selectedSoldiers.Count > 0) {
            return string.Format("[FF0000]{0} Lv[-][00FF00] {1}[-]",
                                 (string)SoldierBuildInfo.GetCellValue(selectedSoldiers[0].Type, "name"), selectedSoldiers[0].Level);
        }
        if (SelectedBuilding) {
            return string.Format("[FF0000]{0} Lv[-][00FF00] {1}[-]",
                                 BuildingInfo.GetName(SelectedBuilding.Id), SelectedBuilding.Level == 0 ? SelectedBuilding.Level + 1 : SelectedBuilding.Level);
        }
        return string.Empty;
    }

    /// <summary>
    /// Hides the panel while an info view is open; the soldier view gets OnCloseSoldierInfo so the
    /// panel and menu come back on close.
    /// </summary>
    public void ShowInfo() {
        if (SelectedBuilding) {
            BuildingInfoCtrl.ShowVisit();
            SetActive(false);
            return;
        }
        if (selectedSoldiers.Count > 0) {
            SoldierInfoCtrl.Open(UtilString.GetIdFromTypeLevel(selectedSoldiers[0].Type, selectedSoldiers[0].Level), OnCloseSoldierInfo, null);
            SetActive(false);
            BuildingMenu.IHideVisit();
        }
    }

    private void OnCloseSoldierInfo(object args) {
        SetActive(true);
        BuildingMenu.ShowVisit();
    }

    /// <summary>
    /// Selection base object; null until InitBase runs inside _StartVisit.
    /// </summary>
    public GameObject DraggingBuildingBase { get; private set; }

    /// <summary>
    /// Work is spread over frames by the yields. The reply is a list whose first item holds
    /// buildingList, soldierList and name, with jungong and vip_level optional; a missing vip_level
    /// shows as VIP:0.
    /// </summary>
    private IEnumerator _StartVisit() {
        yield return 0;
        // The scene is cleared before tap handlers are hooked and buildings are created.
        Main.ClearSceneMain (true);
        _OnEnable();
        yield return 0;
        List<object> list = (List<object>)_json;
        Dictionary<string, object> dict = (Dictionary<string, object>)list[0];
        List<object> buildingList = (List<object>)dict["buildingList"];
        List<object> soldierList = (List<object>)dict["soldierList"];
        string name = (string)dict["name"];
        if (dict.ContainsKey("jungong")) {
            int jungong = Convert.ToInt32(dict["jungong"]);
            myui.transform.Find("UserInfo/Rank").gameObject.GetComponent<UILabel>().text =RankInfo.GetNameByJungong(jungong);

        }
        int vip_level = 0;
        if (dict.ContainsKey("vip_level")) {
            vip_level = Convert.ToInt32(dict["vip_level"]);
        }
        // Buildings are indexed as they are created, before BuildingMenu.Init and InitBase run.
        CreateVisitBuilding(buildingList);
        CreateSoldier(soldierList);
        BuildingMenu.Init();
        InitBase();

        myui.transform.Find("UserRes/DarkMatter/Num").gameObject.GetComponent<UILabel>().text = UtilMath.FormatDouHao(DarkMatter);
        myui.transform.Find("UserRes/Gas/Num").gameObject.GetComponent<UILabel>().text = UtilMath.FormatDouHao(Gas);
        myui.transform.Find("UserRes/Mineral/Num").gameObject.GetComponent<UILabel>().text = UtilMath.FormatDouHao(Mineral);
        myui.transform.Find("UserRes/Gold/Num").gameObject.GetComponent<UILabel>().text = UtilMath.FormatDouHao(Gold);
        myui.transform.Find("UserInfo/NickName").gameObject.GetComponent<UILabel>().text = name;
        myui.transform.Find("UserInfo/VIP").gameObject.GetComponent<UILabel>().text = "VIP:" + vip_level.ToString();
        _json = null;
        yield return 0;
        AudioManager.PlayVisitSceneBg();
        yield return 0;
        // Closes the loading screen opened by ClientVisitHome.
        Loading.EndShow();
        MainCamera.Instance.PlayCameraInitEffect();
    }


    void Start() {
        StopCoroutine("_StartVisit");
        StartCoroutine("_StartVisit");
    }

    /// <summary>
    /// A panel left by a previous instance is destroyed before the new one is made; its CreateBtn
    /// click leads to HomeClickCallBack.
    /// </summary>
    void Awake() {
        if (myui) {
            UnityEngine.Object.Destroy(myui);
            myui = null;
        }
        myui = UIManager.InstantiateToParent(MAIN_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "VisitPanel").gameObject;
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(myui.transform.Find("CreateBtn")), HomeClickCallBack, null, -1);
    }
    /// <summary>
    /// Renames the reply keys type, id, level and pos to the ones NewVisitBuilding reads and gives
    /// each building zero cash, mine and dark values. Buildings are parented to the static
    /// instance, so instance must already be assigned.
    /// </summary>
    public void CreateVisitBuilding(List<object> list)
    {
        int count = list.Count;
        for (int i = 0; i < count; i ++) {
            Dictionary<string, object> dict = (Dictionary<string, object>)list[i];
            Dictionary<string, object> newdict = new Dictionary<string, object>();
            Dictionary<string, object> rcdict = new Dictionary<string, object>();
            newdict["bldtype"] = dict["type"];
            newdict["id"] = dict["id"];
            newdict["bldlvl"] = dict["level"];
            newdict["bldcoor"] = dict["pos"];
            rcdict["cash"] = 0;
            rcdict["mine"] = 0;
            rcdict["dark"] = 0;
            newdict["bld_rc_map"] = rcdict;
            BuildingBase building = BuildingUtil.NewVisitBuilding(instance.transform, newdict);
            AddSingleBoundingArea(building);
            building.Uid = (string)dict["id"];
        }
    }

    /// <summary>
    /// Each entry carries pos as two integers (Int64 from MiniJSON), which ScaledInt2ToPos turns
    /// into a world point; state is an integer cast to SoldierCommandState.
    /// </summary>
    private void CreateSoldier(List<object> list) {
        int count = list.Count;
        for (int i = 0; i < count; i ++) {
            Dictionary<string, object> dict = (Dictionary<string, object>)list[i];
            Int2 pos = Int2.zero;
            List<object> posList = (List<object>)dict["pos"];
            pos.x = (int)(Int64)posList[0];
            pos.y = (int)(Int64)posList[1];
            string id = (string)dict["id"];
            string type = (string)dict["type"];
            int hp = Convert.ToInt32(dict["hp"]);
            SoldierCommandState state = (SoldierCommandState)Convert.ToInt32(dict["state"]);
            int level = Convert.ToInt32(dict["level"]);
            Vector3 posInWorld = MassPointCtrl.ScaledInt2ToPos(pos);
            Soldier soldier = MassPointCtrl.SpawnSoldier(id, type, level, posInWorld);     
            soldier.SetCommandState(state);
            soldier.Hp = hp;
        }
    }

    /// <summary>
    /// Called from _StartVisit rather than by Unity; OnDisable removes the same two keys, 1000 and
    /// 7000.
    /// </summary>
    private void _OnEnable()
    {
        FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 1000, OnTapArmy);
        FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 7000, OnTap);
    }

    private void OnDisable() {
        FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 1000);
        FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 7000);
    }

    /// <summary>
    /// Handles taps the UI does not take. GetHitInfo leaves hitBuilding null whenever it finds no
    /// BuildArea point, so such taps land in the first branch and clear all selection. Tapping the
    /// selected building again keeps it; tapping another one drops the old building and any
    /// soldiers before selecting it.
    /// </summary>
    private bool OnTap(object param) {
        if (UIManager.IsUITouched()) {
            return false;
        }
        List<object> param_list = (List<object>)param;
        UnityEngine.Vector2 fingerPos = (UnityEngine.Vector2)param_list[1];
        Vector3 hitPos;
        BuildingBase hitBuilding;
        bool hasHit = GetHitInfo(fingerPos, out hitPos, out hitBuilding);
        TapEffect.ShowTapEffect(fingerPos, Color.yellow);
        if (hitBuilding == null) {
            if (SelectedBuilding != null) {
                Deselect(SelectedBuilding);
                SelectedBuilding = null;
            }
            if (selectedSoldiers.Count > 0) {
                UnselectAllSoldiers();
                BuildingMenu.HideVisit();
            }
            return true;
        }
        if (!hasHit) {
            return false;
        }
        if (hitBuilding == SelectedBuilding) {
            return true;
        }
        if (SelectedBuilding != null) {
            Deselect(SelectedBuilding);
        }
        if (selectedSoldiers.Count > 0) {
            UnselectAllSoldiers();
            BuildingMenu.HideVisit();
        }
        SelectedBuilding = hitBuilding;
        Select(SelectedBuilding);
        return true;
    }

    /// <summary>
    /// Army selection is refused while the UI is touched, a mass point is being set, or
    /// CityBuildingCtrl has a building selected.
    /// </summary>
    public static bool CanSelectArmy() {
        if (UIManager.IsUITouched()) {
            return false;
        }
        if (MassPointCtrl.IsSettingMassPoint()) {
            return false;
        }
        if ( CityBuildingCtrl.Instance != null && CityBuildingCtrl.Instance.SelectedBuilding != null) {
            return false;
        }
        return true;
    }


    /// <summary>
    /// realtimeSinceStartup ignores time scale, so the age check counts real seconds.
    /// </summary>
    public static bool CanSelect(Soldier soldier) {
        if (soldier == null) {
            return false;
        }
        if (soldier.side == Side.defenseSide) {
            return false;
        }
        if (Time.realtimeSinceStartup - soldier.createTime < 2.0f) {   // 两秒之内出现的单位不可选
            return false;
        }
        return true;
    }

    /// <summary>
    /// Destroyed soldiers compare equal to null and are skipped; the list is emptied either way.
    /// </summary>
    public static void UnselectAllSoldiers() {
        foreach (Soldier soldier in selectedSoldiers) {
            if (soldier == null) {
                continue;
            }
            soldier.ShowSelection(false);
        }
        selectedSoldiers.Clear();
    }

    /// <summary>
    /// Casts only against the UnitSelect layer; for layer 9 the mask is 1 &lt;&lt; 9 = 512. Returns
    /// null when nothing is hit or the hit object has no Soldier.
    /// </summary>
    public static Soldier GetTappedSoldier(UnityEngine.Vector2 screenPos) {
        Soldier soldier = null;
        ray = Camera.main.ScreenPointToRay(new Vector3(screenPos.x, screenPos.y, 0));
        RaycastHit hit;
        int layer = LayerMask.NameToLayer("UnitSelect");
        if (Physics.Raycast(ray, out hit, float.MaxValue, 1 << layer)) {
            soldier = hit.transform.GetComponent<Soldier>();
        }
        return soldier;
    }



    /// <summary>
    /// Returns the tapped soldier only if CanSelect accepts it.
    /// </summary>
    static Soldier GetClickedSoldier(UnityEngine.Vector2 fingerPos){
        Vector3 Gaze = MainCamera.Instance.GetEyesightPos(fingerPos);
        Soldier soldier = null;

        soldier = GetTappedSoldier(fingerPos);
        if (!CanSelect(soldier)) {
            return null;
        }
        return soldier;
    }


    /// <summary>
    /// Selection holds one soldier: the list is cleared before adding, and any selected building is
    /// dropped. Returns true only when a soldier is selected.
    /// </summary>
    bool OnTapArmy(object param) {
        if (!CanSelectArmy()) {
            return false;
        }
        List<object> paramList = (List<object>)param;
        UnityEngine.Vector2 fingerPos = (UnityEngine.Vector2)paramList[1];
        Soldier soldier = GetClickedSoldier(fingerPos);
        
        if (soldier == null) {
            return false;
        }

        UnselectAllSoldiers();
        soldier.ShowSelection(true);
        selectedSoldiers.Add(soldier);
        if (SelectedBuilding) {
            Deselect(SelectedBuilding);
            SelectedBuilding = null;
        }

        BuildingMenu.ShowVisit();
        return true;
    }


    /// <summary>
    /// Returns false only when no hit has the BuildArea tag; otherwise it returns true, with
    /// hitBuilding null for bare ground.
    /// </summary>
    public bool GetHitInfo(UnityEngine.Vector2 fingerPos, out Vector3 hitPos, out BuildingBase hitBuilding) {
        UnityEngine.Ray r = Camera.main.ScreenPointToRay(new UnityEngine.Vector3(fingerPos.x, fingerPos.y, 0));
        RaycastHit[] Hits = Physics.RaycastAll(r);
        hitBuilding = null;
        hitPos = Vector3.zero;
        bool foundPosOnBuildArea = false;
        foreach (var Hit in Hits) {
            if (Hit.collider.gameObject.tag == "BuildArea") {
                hitPos = Hit.point;
                foundPosOnBuildArea = true;
                break;
            }
        }
        if (!foundPosOnBuildArea) {
            hitPos = Vector3.zero;
            return false;
        }


        // Preferring the already selected building keeps repeated taps on it stable where
        // colliders overlap.
        foreach (RaycastHit Hit in Hits) {
            BuildingBase building = Hit.collider.gameObject.GetComponent<BuildingBase>();
            if (building && building == SelectedBuilding) {
                hitBuilding = building;
                return true;
            }
        }
        // The ground point is floored to a grid cell; a hit at (3.7, 0, 5.2) looks up cell (3, 5).
        Int2 coor = new Int2(Mathf.FloorToInt(hitPos.x), Mathf.FloorToInt(hitPos.z));
        BuildingBase a_building = GetBuildingByCoor(coor);
        if (a_building != null) {
            hitBuilding = a_building;
            return true;
        }

        // Last resort: any building collider on the ray.
        foreach (RaycastHit Hit in Hits) {
            BuildingBase building = Hit.collider.gameObject.GetComponent<BuildingBase>();
            if (building) {
                hitBuilding = building;
                return true;
            }
        }

        hitBuilding = null;
        return true;
    }


    /// <summary>
    /// An unindexed cell throws KeyNotFoundException, which is turned into null.
    /// </summary>
    public BuildingBase GetBuildingByCoor(Int2 coor) {
        int key = UtilMap.MakeGridKey(coor.x, coor.y);
        try {
            return indexedBuildings[key];
        } catch (KeyNotFoundException) {
            return null;
        }
    }

    /// <summary>
    /// Unconfirmed buildings are left out, so grid lookup cannot find them.
    /// </summary>
    public void AddSingleBoundingArea(BuildingBase building) {
        if (building.IsUnconfirmed) {
            return;
        }

        int key;
        foreach (Int2 coor in building.BoundingArea) {
            key = UtilMap.MakeGridKey(coor.x, coor.y);
            indexedBuildings[key] = building;
        }
    }

    /// <summary>
    /// Upgrading buildings play a fixed sound, others one chosen by their Id. Soldiers selected
    /// through SelectArmy are cleared too; this class's own list is cleared by OnTap.
    /// </summary>
    void Select(BuildingBase building) {
        ShowBase(building);
        BuildingMenu.ShowVisit();
        if (building.State == BuildingState.Upgrading) {
            AudioManager.PlayOnce("m150");
        } else {
            AudioManager.PlaySelectBuilding(building.Id);
        }
        CityBuildingCtrl.ShowAttackRange(building);
		building.AddSelectEff(0.3f, 1.1f);
        BuildingTweenColor.AddShow(building);
        SelectArmy.UnselectAllSoldiers();
    }

    /// <summary>
    /// Undoes the base, menu, color tween and attack range shown by Select.
    /// </summary>
    void Deselect(BuildingBase building) {
        BuildingTweenColor.Clear();
        BuildingMenu.HideVisit();
        DraggingBuildingBase.SetActive(false);
        CityBuildingCtrl.HideAttackRange();
    }

    /// <summary>
    /// Scale and texture tiling both equal Size, so a Size 3 building gets a 3×3×3 base with the
    /// texture repeated 3 times each way; height stays at 0.4.
    /// </summary>
    public void ShowBase(BuildingBase building) {
        DraggingBuildingBase.transform.localScale = new Vector3(building.Size, building.Size, building.Size);
        DraggingBuildingBase.transform.localPosition = new Vector3(building.transform.position.x, 0.4f, building.transform.position.z);
        DraggingBuildingBase.renderer.material.mainTextureScale = new Vector2(building.Size, building.Size);
        DraggingBuildingBase.renderer.material.color = Color.green;   //显示基座的时候是绿色的
        DraggingBuildingBase.SetActive(true);
    }

    /// <summary>
    /// Parented to this module's transform; starts inactive with its MeshRenderer disabled.
    /// </summary>
    void InitBase() {
        GameObject res = AssetManager.GetAsset("Building/BuildingBase.prefab") as GameObject;
        DraggingBuildingBase = UnityEngine.Object.Instantiate(res) as GameObject;
        DraggingBuildingBase.transform.parent = transform;
        DraggingBuildingBase.name = "BuildingBase";
        DraggingBuildingBase.SetActive(false);
        DraggingBuildingBase.GetComponent<MeshRenderer>().enabled = false;
    }

    /// <summary>
    /// Restarts _GoHome by name so only one copy runs at a time.
    /// </summary>
    void HomeClickCallBack(object args) {
        AudioManager.PlayOnce("m151");
        StopCoroutine("_GoHome");
        StartCoroutine("_GoHome");
    }

    /// <summary>
    /// Tears down over several frames: SoldierUtil.Init, mass points, panel and menu first, then
    /// after half a second the module, with the main scene rebuilt last.
    /// </summary>
    IEnumerator _GoHome() {
        Loading.BeginShow(Loading.LoadingType.FightProgress);
        yield return 0;
        SoldierUtil.Init();
        yield return 0;
        MassPointCtrl.Clear();
        yield return 0;
        if (myui) {
            UnityEngine.Object.Destroy(myui);
            myui = null;
        }
        BuildingMenu.Clear();
        yield return new WaitForSeconds(0.5f);
        if (instance) {
            Main.DelModule(instance);
            instance = null;
        }
        Main.InitSceneMain();
        yield return 0;
    }

}
