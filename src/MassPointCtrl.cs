/*
 * Manages rally ("mass") points for city buildings and the soldiers shown around them. Rally cells
 * arrive from the server into a per-building table, are drawn as a marker, and are changed by
 * tap-driven placement that runs from OnBeginSetPoint to OnConfirmSetPoint, OnCancelSetPoint or
 * StopSetting. Server soldier updates create, move and refresh Soldier objects kept in a table
 * keyed by server id, with positions in a tenth-of-a-cell integer grid. Init must run before
 * placement, and Clear resets the tables, the marker, the soldiers and the first-update counter.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every member is static; deriving from UnityEngine.Object lets the code call Instantiate and
/// Destroy unqualified.
/// </summary>
public class MassPointCtrl : UnityEngine.Object
{
    /// <summary>
    /// One map cell spans 10 scaled soldier units, so scaled 123 means cell 12 plus three tenths.
    /// </summary>
    public const int SOLDIER_COORDINATE_SCALE = 10;
    /// <summary>
    /// Maps a building uid to its rally cell; null until the first server update and again after
    /// Clear.
    /// </summary>
    private static Dictionary<string, Int2> massPoints;
    /// <summary>
    /// Cells inside the 3x3 squares around the rally points of the faded markers built by
    /// CreateMassPointOfAlphaBuilding.
    /// </summary>
    public static List<Int2> MassPointAreas{get; private set;}
    public static void Init()
    {
        InitMassPointObject();
        // The marker is created hidden; it only appears once placement starts or ShowMassPoint is
        // called.
        ActiveMassPointObject(false);
        InitMassPointAlphaMats();
    }
    public static void Clear()
    {
        if(massPoints != null)
        {
            massPoints.Clear();
            massPoints = null;
        }
        if(massPointTr != null)
        {
            Destroy(massPointTr.gameObject);
        }
        ClearAllSoldiers();
        updateCnt = 0;
    }
    public static void ClearAndInit()
    {
        Clear();
        Init();
    }
    /// <summary>
    /// Non-null only while a building's rally point is being placed; IsSettingMassPoint reads this.
    /// </summary>
    static BuildingBase settingBuilding = null;
    /// <summary>
    /// The one live rally marker; each call to InitMassPointObject destroys the old one before
    /// making another.
    /// </summary>
    static Transform massPointTr = null;
    static void InitMassPointObject()
    {
        if(massPointTr != null)
        {
            Destroy(massPointTr.gameObject);
        }
        GameObject prefab = null;
        // With no selected building no marker is created and massPointTr stays null.
        if(CityBuildingCtrl.GetSelectedBuilding() == null)
        {
           return;
        }
        if(CityBuildingCtrl.GetSelectedBuilding().Type == "b1007")
        {
            prefab = AssetManager.GetAsset("Building/Widget/MassPoint.prefab") as GameObject;
        }
        else if(CityBuildingCtrl.GetSelectedBuilding().Type == "b1013")
        {
            prefab = AssetManager.GetAsset("Building/Widget/MassPoint2.prefab") as GameObject;
        }
        else
        {
            prefab = AssetManager.GetAsset("Building/Widget/MassPoint3.prefab") as GameObject;
        }
        GameObject obj = Instantiate(prefab) as GameObject;
        massPointTr = obj.transform;
    }
    static void ActiveMassPointObject(bool act)
    {
        if(massPointTr != null)
        {
            massPointTr.gameObject.SetActive(act);
        }
    }
    static void UpdateMassObject(Vector2 fingerPos)
    {
        Vector3 cameraPos = MainCamera.Instance.GetEyesightPos(fingerPos);
        // Subtracting 0.5 before flooring maps a ground point to a cell index whose centre sits at
        // index + 0.5; a hit at x 12.7 gives floor(12.2) = 12, and the marker goes to 12.5.
        Int2 massPoint = new Int2(Mathf.FloorToInt(cameraPos.x - 0.5f), Mathf.FloorToInt(cameraPos.z - 0.5f));
        if(Map.IsCoorValidInWholeMap(massPoint) == false)
        {
            TinyTip.Instance().SetTip("请点击有效区域!");
            return;
        }
        // Rejects the tap if any of the 3x3 cells around the chosen cell holds a building, showing
        // a tip and leaving the marker where it was.
        for(int i = massPoint.x - 1; i <= massPoint.x + 1; i++)
        {
            for(int j = massPoint.y - 1; j <= massPoint.y + 1; j++)
            {
                Int2 temp = new Int2(i, j);
                if(CityBuildingCtrl.Instance.GetBuildingByCoor(temp) != null)
                {
                    TinyTip.Instance().SetTip("不能将集结点设置在建筑上");
                    return;
                }
            }
        }
        if(massPointTr == null)
        {
            InitMassPointObject();
        }
        else
        {
            ActiveMassPointObject(true);
        }
        massPointTr.localPosition = new Vector3(massPoint.x + 0.5f, 0, massPoint.y + 0.5f);

        // Placing the marker on a valid cell points the low-level guide at the confirm button.
        ShowMassPointMenuSelectedGuide(true);
    }
    static bool OnTap(object param)
    {
        if(UIManager.IsUITouched())
        {
            return false;
        }
        // The tap handler receives a list whose element 1 is the finger position as a Vector2.
        List<object> argsLst = (List<object>)param;
        Vector2 fingerPos = (Vector2)argsLst[1];
        UpdateMassObject(fingerPos);
        return true;
    }
    static void EnableMassGesture()
    {
        // The 4000 key is shared with DisableMassGesture, which removes this same registration.
        FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 4000, new FingerManager.GestureFunc(OnTap));
    }
    static void DisableMassGesture()
    {
        FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 4000);
    }
    public static void ShowMassPoint(Vector3 pos)
    {
        InitMassPointObject();
        massPointTr.localPosition = pos;
        ActiveMassPointObject(true);
    }
    public static void HideMassPoint()
    {
        ActiveMassPointObject(false);
    }
    public static void ShowMassPointOfBuilding(BuildingBase buildingLogic)
    {
        // Falls back to the building's own position when it has no stored rally cell yet.
        Int2 massPoint = GetMassPoint(buildingLogic.Uid);
        Vector3 initPos;
        if(massPoint == null)
        {
            initPos = buildingLogic.transform.localPosition;
        }
        else
        {
            // The 0.2 height and half-cell offset put the marker at the centre of the stored cell.
            initPos = new Vector3(massPoint.x + 0.5f, 0.2f, massPoint.y + 0.5f);
        }
        ShowMassPoint(initPos);
    }
    /// <summary>
    /// The building state saved at the start of placement, restored on confirm, cancel or
    /// StopSetting.
    /// </summary>
    static BuildingState prevState;
    public static void OnBeginSetPoint()
    {
        settingBuilding = CityBuildingCtrl.Instance.SelectedBuilding;
        // The state is saved before being overwritten so the end of placement can put it back.
        prevState = settingBuilding.State;
        settingBuilding.State = BuildingState.SetMassPoint;
        EnableMassGesture();
        ShowMassPointOfBuilding(settingBuilding);
        CityBuildingCtrl.BuildingArea.renderer.material.color =Color.green;
        RandomMassPointGuide();
        // Faded markers show the rally points of the factories tied to this building, so the new
        // point can be chosen next to them.
        CreateMassPointOfAlphaBuilding(CityBuildingCtrl.GetProductFactoryUids(settingBuilding.Uid));
    }
    public static void OnConfirmSetPoint()
    {
        // Turns the marker's centred position back into a cell index: 12.5 gives floor(12.0) = 12.
        Int2 massPoint = new Int2(Mathf.FloorToInt(massPointTr.localPosition.x - 0.5f), Mathf.FloorToInt(massPointTr.localPosition.z - 0.5f));
        C2SSetMassPoint(settingBuilding.Uid, massPoint.x, massPoint.y);
        DisableMassGesture();
        settingBuilding.State = prevState;
        settingBuilding = null;
        // Alpha 0.2 returns the building area to the faint green it had before OnBeginSetPoint
        // made it opaque.
        CityBuildingCtrl.BuildingArea.renderer.material.color = new Color(Color.green.r, Color.green.g, Color.green.b, 0.2f);
        ClearPointGuideHand();
        DestroyMassPointOfAlphaBuilding();
    }
    public static void OnCancelSetPoint()
    {
        if(settingBuilding)
        {
            settingBuilding.State = prevState;
            // Snaps the marker back to the stored rally cell, undoing any tap moves made during
            // placement.
            ShowMassPointOfBuilding(settingBuilding);
            settingBuilding = null;
        }
        
        DisableMassGesture();
        CityBuildingCtrl.BuildingArea.renderer.material.color = new Color(Color.green.r, Color.green.g, Color.green.b, 0.2f);
        ClearPointGuideHand();
        DestroyMassPointOfAlphaBuilding();
    }
    public static Int2 GetMassPoint(string buildingKey)
    {
        if(massPoints == null)
        {
            return null;
        }
        Int2 massPoint = null;
        // An unknown key leaves massPoint null, so callers see null both for no table and for no
        // entry.
        massPoints.TryGetValue(buildingKey, out massPoint);
        return massPoint;
    }
    public static void UpdateOneMassPoint(string buildingKey, int x, int y)
    {
        if(massPoints == null)
        {
            massPoints = new Dictionary<string, Int2>();
        }
        Int2 massPoint = new Int2(x, y);
        // An existing entry for the same key is replaced.
        massPoints[buildingKey] = massPoint;
    }
    public static bool IsSettingMassPoint()
    {
        return settingBuilding != null;
    }
    public static void C2SSetMassPoint(string buildingKey, int x, int y)
    {
        List<object> paramLst = new List<object>();
        paramLst.Add(buildingKey);
        paramLst.Add(x);
        paramLst.Add(y);
        TcpRpc.Call(1017, paramLst);
    }
    public static void C2SSetSoldierPos(Dictionary<string, object> soldierPosMap)
    {
        List<object> args;
        List<object> temp = new List<object>();
        // The whole position map goes as the single element of the argument list.
        temp.Add(soldierPosMap);
        args = temp;
        TcpRpc.Call(1018, args);
    }
    public static void UpdateMassPoints(Dictionary<string, object> massInfo)
    {
        // The table is emptied, not replaced, so buildings missing from massInfo lose their rally
        // point.
        if(massPoints != null)
        {
            massPoints.Clear();
        }
        foreach(KeyValuePair<string, object> massPair in massInfo)
        {
            string buildingKey = massPair.Key;
            List<object> massIntList = (List<object>)massPair.Value;
            // Each value is a two-item list of boxed Int64 values; the unboxing cast needs exactly
            // Int64 and throws otherwise.
            int x = (int)(Int64)massIntList[0];
            int y = (int)(Int64)massIntList[1];
            UpdateOneMassPoint(buildingKey, x, y);
        }
    }
    public static Vector3 ScaledInt2ToPos(Int2 scaledCoor)
    {
        // x is 就是x coordinate
        int x = scaledCoor.x / SOLDIER_COORDINATE_SCALE;
        // y is 就是y coordinate
        int y = scaledCoor.y / SOLDIER_COORDINATE_SCALE;
        // C# division truncates toward zero: scaled (123, 47) gives cells (12, 4) and offsets
        // (0.3, 0.7), so the result is (12.8, 0.2, 5.2).
        float scaledOffsetX = scaledCoor.x % SOLDIER_COORDINATE_SCALE / (float)SOLDIER_COORDINATE_SCALE;
        float scaledOffsetY = scaledCoor.y % SOLDIER_COORDINATE_SCALE / (float)SOLDIER_COORDINATE_SCALE;
        Int2 cellPos = new Int2(x, y);
        Vector3 res = new Vector3(cellPos.x + 0.5f, 0.2f, cellPos.y + 0.5f);
        res.x += scaledOffsetX;
        res.z += scaledOffsetY;
        return res;
    }
    public static Int2 Pos2ScaledInt2(Vector3 pos)
    {
        float offsetX = pos.x - UtilMath.FloorToInt(pos.x);
        float offsetY = pos.z - UtilMath.FloorToInt(pos.z);
        // Only the first tenth of the fractional part is kept; the cast truncates, so 0.57 becomes
        // 5.
        int scaledOffsetX = (int)( offsetX * 10);
        int scaledOffsetY = (int)(offsetY * 10);
        // Cell index uses the same minus-half flooring as the marker code, so x 12.5 gives cell
        // 12, offset 5 and scaled 125.
        Int2 centerCoord = new Int2(Mathf.FloorToInt(pos.x - 0.5f), Mathf.FloorToInt(pos.z - 0.5f));
        Int2 scaledCoord = Int2.zero;
        scaledCoord.x = centerCoord.x * SOLDIER_COORDINATE_SCALE + scaledOffsetX;
        scaledCoord.y = centerCoord.y * SOLDIER_COORDINATE_SCALE + scaledOffsetY;
        int MAX_LIMIT = 849;
        int MIN_LIMIT = -350;
        // Both axes are clamped into -350..849, that is, cells -35 through 84 with their tenths.
        scaledCoord.x = Mathf.Clamp(scaledCoord.x, MIN_LIMIT, MAX_LIMIT);
        scaledCoord.y = Mathf.Clamp(scaledCoord.y, MIN_LIMIT, MAX_LIMIT);
        return scaledCoord;
    }
    public static BuildingBase GetRandomSpawnBuilding(string soldierType)
    {
        string buildType = SoldierBuildInfo.GetBuildType(soldierType);
        List<BuildingBase> buildings = CityBuildingCtrl.GetBuildingsByType(buildType);
        // Picks one building of the type that makes this soldier; the spawn code further down
        // treats a null result as no building.
        BuildingBase building = UtilCollections.RandomChoice(buildings);
        return building;
    }
    static string GetSoldierIdByType(string soldierType)
    {
        int level = UserData.Instance.GetSoldierLevel(soldierType);
        string soldierId = UtilString.GetIdFromTypeLevel(soldierType, level);
        return soldierId;
    }
    public static Dictionary<string, Soldier> soldierTable = new Dictionary<string, Soldier>();
    public static Soldier SpawnSoldier(string soldierUniqId, string soldierType, Vector3 pos, int level = 0)
    {
        pos.y = 0.15f;
        string soldierId = string.Empty;
        // Level 0 means use the player's current level for this soldier type instead of a given
        // one.
        if( level == 0)
        {
            soldierId = GetSoldierIdByType(soldierType);
        }
        else
        {
            soldierId = UtilString.GetIdFromTypeLevel(soldierType, level);
        }
        Soldier soldier = SoldierUtil.NewSoldier(soldierId, pos);
        // ScaledPos is set from the spawn position so that MoveSoldier can compare it with server
        // coordinates in the same units.
        Int2 myCoord = Pos2ScaledInt2(pos);
        soldier.ScaledPos = myCoord;
        soldier.ServerId = soldierUniqId;
        soldier.ActiveAttackRangeSensor(false);
        // A repeated server id replaces the table entry for that id.
        soldierTable[soldierUniqId] = soldier;
        return soldier;
    }
    public static Soldier SpawnSoldier(string soldierUniqId, string soldierType, int level, Vector3 pos)
    {
        // Same steps as the overload above, but always uses the given level.
        pos.y = 0.15f;
        string soldierId = UtilString.GetIdFromTypeLevel(soldierType, level);
        Soldier soldier = SoldierUtil.NewSoldier(soldierId, pos);
        Int2 myCoord = Pos2ScaledInt2(pos);
        soldier.ScaledPos = myCoord;
        soldier.ServerId = soldierUniqId;
        soldier.ActiveAttackRangeSensor(false);
        soldierTable[soldierUniqId] = soldier;
        return soldier;
    }
    public static void MoveSoldier(Soldier soldier, Int2 scaledPos)
    {
        if(soldier == null || soldier.ScaledPos == null)
        {
            return;
        }
        // An unchanged position issues no order, so repeated server updates do not restart a
        // soldier's walk.
        if(soldier.ScaledPos.Equals(scaledPos))
        {
            return;
        }
        Vector3 pickingPos = ScaledInt2ToPos(scaledPos);
        // Move orders are on the ground plane, so the world x and z become the Vector2.
        soldier.GiveMoveOrder(new Vector2(pickingPos.x, pickingPos.z));
        soldier.ScaledPos = scaledPos;
    }
    public static Vector3 GetMassPosition(string buildingKey)
    {
        Int2 massPoint = GetMassPoint(buildingKey);
        if(massPoint == null)
        {
            // Vector3.zero is the result for a building with no known rally cell.
            return Vector3.zero;
        }
        return new Vector3(massPoint.x + 0.5f, 0.2f, massPoint.y + 0.5f);
    }
    public static void UpdateSoldierPos(string soldierUniqId, string soldierType, Int2 scaledPos)
    {
        
    }
    /// <summary>
    /// Counts calls to CheckUpdateSoldier since the last Clear; the count is 1 only during the
    /// first call.
    /// </summary>
    static int updateCnt = 0;
    public static void CheckUpdateSoldier(object soldierFightInfo)
    {
        // The counter goes up before the null and empty checks, so an empty first update still
        // uses up the first-call path.
        updateCnt++;
        if(soldierFightInfo == null)
        {
            return;
        }
        // Each entry maps a server soldier id to a dictionary with type, hp, level, state and a
        // two-item scaled coordinate, all numbers boxed as Int64.
        Dictionary<string, object> soldierInfoDict = (Dictionary<string, object>)soldierFightInfo;
        if(soldierInfoDict.Count <= 0)
        {
            return;
        }
        foreach(KeyValuePair<string, object> pair in soldierInfoDict)
        {
            string soldierUniqId = pair.Key;
            Dictionary<string, object> soldierInfo = (Dictionary<string, object>)pair.Value;
            string soldierType = (string)soldierInfo["type"];
            int hp = (int)(Int64)soldierInfo["hp"];
            int level = (int)(Int64)soldierInfo["level"];
            List<object> position = (List<object>)soldierInfo["coordinate"];
            int state = (int)(Int64)soldierInfo["state"];
            Int2 soldierPos = Int2.zero;
            soldierPos.x = (int)(Int64)position[0];
            soldierPos.y = (int)(Int64)position[1];
            // On the first update, unknown soldiers appear directly at their server position with
            // their server level, as already present troops.
            if(updateCnt <= 1 && !soldierTable.ContainsKey(soldierUniqId))
            {
                Vector3 initPos = ScaledInt2ToPos(soldierPos);
                Soldier soldier = SpawnSoldier(soldierUniqId, soldierType, initPos, level);
                soldier.Hp = hp;
                soldier.SetCommandState((SoldierCommandState)state);

            }
            else
            {
                // In later updates an unknown id counts as a newly trained soldier: it appears at
                // a building of its producing type, fires the training event, then walks to its
                // server position.
                BuildingBase spawnBuilding = GetRandomSpawnBuilding(soldierType);
                Soldier soldier = null;
                soldierTable.TryGetValue(soldierUniqId, out soldier);
                // If no building of the needed type exists, an unknown id is skipped (the first
                // update after the next Clear places it), and the rest of the update goes on.
                if(soldier == null && spawnBuilding != null)
                {
                    soldier = SpawnSoldier(soldierUniqId, soldierType, spawnBuilding.transform.localPosition);
                    EventHook.OnOneSoldierTainFinished(soldierType);
                }
                if(soldier == null)
                    continue;
                MoveSoldier(soldier, soldierPos);
                soldier.Hp = hp;
                soldier.SetCommandState((SoldierCommandState)state);
            }

        }
    }
    public static void ClearAllSoldiers()
    {
        // Destroys each soldier object before emptying the table, so no Soldier stays in the scene
        // without an entry.
        foreach(Soldier soldier in soldierTable.Values)
        {
            SoldierUtil.DestroySoldier(soldier);
        }
        soldierTable.Clear();
    }
    #region 越级
    /// <summary>
    /// Guide objects for players with a low-level home: a pointer in the world, a tips panel and a
    /// pointer on the confirm button.
    /// </summary>
    static GameObject massPointGuideHandObj;
    static GameObject massPointGuideTips;
    static Transform massPointGuideMenuGuider;
    public static void RandomMassPointGuide()
    {
        InitMassPointObjects();
    }
    public static void ShowMassPointMenuSelectedGuide(bool isShow)
    {
        // No marker, or a home at level 4 or higher, means no guide at all.
        if(massPointTr == null || !IsCanShowMassPointGuide())
            return;

        if (isShow)
        {
            // An existing pointer is kept, so repeated valid taps do not stack pointers.
            if (massPointGuideMenuGuider)
            {
                return;
            }
            massPointGuideMenuGuider = GuideUtil.PutGuideOnUiSelfManage(BuildingMenu.ConfirmSetMassPointButton);
        }
        else
        {
            if (massPointGuideMenuGuider)
            {
                Destroy(massPointGuideMenuGuider.gameObject);
            }
        }
    }
public static bool IsCanShowMassPointGuide()
	{
		if(CityBuildingCtrl.Instance == null)
			return false;
		if(CityBuildingCtrl.Instance.Home == null)
			return false;
		// A home at level 3 allows the guide; level 4 or more, or no controller or home, turns it
		// off.
		int conditionLevel = CityBuildingCtrl.Instance.Home.Level;
		if(conditionLevel >= 4)
			return false;
		return true;
	}
    /// <summary>
    /// The free-space request passes 5 times this value.
    /// </summary>
    static int massPointSize = 1;
    static void InitMassPointObjects()
    {
        if(massPointTr == null || !IsCanShowMassPointGuide())
        {
            return;
        }
        // The pointer goes in the centre of a free area found by the building controller, and the
        // camera moves smoothly to it.
        Int2 space = CityBuildingCtrl.Instance.GetAvailableSpaceForNewBuilding(massPointSize * 5);
        GameObject massPointGuideObj = AssetManager.GetAsset("Building/n901.prefab") as GameObject;
        massPointGuideHandObj = GameObject.Instantiate(massPointGuideObj) as GameObject;
        massPointGuideHandObj.transform.localPosition = new Vector3(space.x + 0.5f, 2f, space.y + 0.5f);
        MainCamera.Instance.FocusAtCenterSmoothMove(massPointGuideHandObj.transform.localPosition, 1f);
        GameObject guideTitle = AssetManager.GetAsset("UI/Building/MassPointTips.prefab") as GameObject;
        massPointGuideTips = Instantiate(guideTitle) as GameObject;
        // The tips panel is parented under the stretch panel of the UI root and set to unit scale,
        // 125 units below its centre.
        massPointGuideTips.transform.parent = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel");
        massPointGuideTips.transform.localScale = Vector3.one;
        massPointGuideTips.transform.localPosition = new Vector3(0f, -125f, 0f);

        // Half a second later the other guide frame is hidden so it does not overlap this one.
        TimeManager.RunAfterTime(0.5f, new ScheduleCallback(HideNewbieFrame), null);
    }
    static void HideNewbieFrame(object param)
    {
        if (GuideUtil.guide2D != null)
        {
            GuideUtil.guide2D.gameObject.SetActive(false);
        }
    }

    public static Vector3 GetTopYAvailableCameraPos(Vector3 myPos)
    {

        float myX = myPos.x;
        float myY = myPos.y;
        float myZ = myPos.z - 35;
        int sectorTopY = 25;
        int minX = -60;
        int maxX = 80;
        int minZ = -50;
        int maxZ = 60;
        if (myX < 0)
        {
            myX = minZ;    
        }
        if (myX > 0)
        {
            myX -= 20f;      
        }
        Vector3 src = new Vector3(myX, maxZ, myZ);
        return src;
    }
    static void ClearPointGuideHand()
    {
        if (massPointGuideHandObj)
        {
            // The guide frame hidden by HideNewbieFrame comes back only when a mission guide
            // exists.
            if(BaseMissionGuide.Instance != null && GuideUtil.guide2D != null)
            {
                GuideUtil.guide2D.gameObject.SetActive(true);
            }
            Destroy(massPointGuideHandObj);
        }
        if (massPointGuideTips)
        {
            Destroy(massPointGuideTips);
        }
    }
    #endregion

    #region 越级
    /// <summary>
    /// Faded marker objects made by ShowAlphaMassPoint, all destroyed together.
    /// </summary>
    static List<GameObject> MassPointAlphas = new List<GameObject>();
    static void InitMassPointAlphaMats()
    {
        // The first call only creates the area list; later calls clear the faded markers from the
        // previous session.
        if(MassPointAreas == null)
        {
            MassPointAreas = new List<Int2>();
        }
        else
        {
            DestroyMassPointOfAlphaBuilding();
        }
    }
    static UnityEngine.Object LoadMaterial(string matname)
    {
        string resPath = "Assets/StarCraft/Art/Model/Materials/" + matname;
        UnityEngine.Object mat = Resources.LoadAssetAtPath(resPath, typeof(UnityEngine.Object)); 
        return mat;
    }
    public static void CreateMassPointOfAlphaBuilding(List<string> uids)
    {
        // Old faded markers and areas are removed first, so each call shows only the given
        // factories.
        DestroyMassPointOfAlphaBuilding();
        foreach(string uid in uids)
        {
            BuildingBase buildingLogic = CityBuildingCtrl.GetBuildingLogicByUid(uid);
            Int2 massPoint = GetMassPoint(uid);
            Vector3 initPos;
            if(massPoint == null)
            {
                // A factory with no rally cell shows its marker on itself and adds no area cells.
                initPos = buildingLogic.transform.localPosition;
            }
            else
            {
                initPos = new Vector3(massPoint.x + 0.5f, 0.2f, massPoint.y + 0.5f);
                AddMassPointAreas(massPoint);
            }
            ShowAlphaMassPoint(initPos, buildingLogic.Type);
        }
    }
    public static void DestroyMassPointOfAlphaBuilding()
    {
        foreach(GameObject massPointAlphaObj in MassPointAlphas)
        {
            Destroy(massPointAlphaObj);
        }
        MassPointAlphas.Clear();
        MassPointAreas.Clear();
        ShowMassPointMenuSelectedGuide(false);
    }
    public static void ShowAlphaMassPoint(Vector3 pos, string type)
    {
        GameObject prefab = null;
        // The same type-to-prefab choice as the main marker, so each faded marker matches its
        // building's own look.
        if(type == "b1007")
        {
            prefab = AssetManager.GetAsset("Building/Widget/MassPoint.prefab") as GameObject;
        }
        else if(type == "b1013")
        {
            prefab = AssetManager.GetAsset("Building/Widget/MassPoint2.prefab") as GameObject;
        }
        else
        {
            prefab = AssetManager.GetAsset("Building/Widget/MassPoint3.prefab") as GameObject;
        }
        GameObject obj = Instantiate(prefab) as GameObject;
        // Each renderer's material gets alpha 0.5, so these markers look faded next to the solid
        // main marker.
        Renderer[] renders = obj.GetComponentsInChildren<Renderer>();
        foreach (Renderer render in renders)
        {
            Color color = render.material.color;
            color.a = 0.5f;
            render.material.color = color;
        }
        obj.transform.localPosition = pos;
        MassPointAlphas.Add(obj);
    }
    public static void AddMassPointAreas(Int2 pnt)
    {
        // Adds the nine cells around and including the point: (10, 4) gives x 9..11 by y 3..5;
        // overlapping points add the same cell more than once.
        for(int i = pnt.x - 1; i <= pnt.x + 1; i++)
        {
            for(int j = pnt.y - 1; j <= pnt.y + 1; j++)
            {
                MassPointAreas.Add(new Int2(i, j));
            }
        }
    }
    #endregion
    /// <summary>
    /// Ends placement without sending anything to the server, restoring the state and stored point
    /// as cancel does, and also hiding the marker; unselect also drops the building selection.
    /// </summary>
    public static void StopSetting(bool unselect)
    {
		if (settingBuilding != null)
		{
	        settingBuilding.State = prevState;
	        ShowMassPointOfBuilding(settingBuilding);
	        if (unselect)
	        {
	            CityBuildingCtrl.UnselectCurBuilding();
	        }
	        settingBuilding = null;
		}
		
        HideMassPoint();
        DisableMassGesture();
        ClearPointGuideHand();
    }
}
