/*
 * Keeps one shared list of selected soldiers and fills it from three gestures. A tap picks one
 * soldier, a quick two-finger release picks the soldiers inside the box spanned by the fingers,
 * and a double tap picks every soldier of the tapped one's type and side. Each gesture first
 * passes the guide check and CanSelectArmy, then replaces the old selection, opens or closes
 * ArmyMenu and bumps SelectVersion. Move orders go through MoveSoldiersTo, which commands the
 * soldiers locally and reports the clamped, scaled target to the server.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectArmy : MonoBehaviour
{
    /// <summary>
    /// Longest allowed time, in seconds, for the two-finger release; compared with args[4] in
    /// OnTwoFingersUp.
    /// </summary>
    public const float MAX_ALLOW_SELECT_INTERVAL = 0.2f;
    public const float SELECT_ONE_SOLDIER_RANGE = 1.2345f;

    /// <summary>
    /// Shared by all the static helpers. GetSelectedSoldiers hands out this same list, and
    /// OnDoubleTap swaps in a new list instead of filling this one.
    /// </summary>
    private static List<Soldier> selectedSoldiers = new List<Soldier>();
    private static SelectArmy mInstance = null;

    /// <summary>
    /// Bumped after each tap, box or double-tap selection that passes its checks, including a box
    /// that selects nothing.
    /// </summary>
    public static int SelectVersion = 0;

    private void OnEnable()
    {
        FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 1000, OnTap);
        FingerManager.RegisterEvent(FingerManager.GestureType.TwoFingersUp, 1000, OnTwoFingersUp);
        FingerManager.RegisterEvent(FingerManager.GestureType.DoubleTap, 1000, OnDoubleTap);
    }

    private void OnDisable()
    {
        FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 1000);
        FingerManager.UnregisterEvent(FingerManager.GestureType.TwoFingersUp, 1000);
        FingerManager.UnregisterEvent(FingerManager.GestureType.DoubleTap, 1000);
    }

    /// <summary>
    /// Selection is refused while the mission guide blocks clicks, the UI is touched, a mass point
    /// is being set or a city building is selected.
    /// </summary>
    public static bool CanSelectArmy()
    {
        if (!BaseMissionGuide.ShouldClickResponse())
        {
            return false;
        }
        if (UIManager.IsUITouched())
        {
            return false;
        }
        if (MassPointCtrl.IsSettingMassPoint())
        {
            return false;
        }
        if (CityBuildingCtrl.Instance != null && (CityBuildingCtrl.Instance.SelectedBuilding != null))
        {
            return false;
        }

        return true;
    }

    bool OnTap(System.Object param)
    {
        if (FightGuide.DisableSigngleSelectSoldier)
        {
            return false;
        }

        if (!CanSelectArmy())
        {
            return false;
        }

        List<System.Object> args = (List<System.Object>)param;
        Vector2 tapPos = (Vector2)args[1];

        Soldier clickedSoldier = GetClickedSoldier(tapPos);
        if (clickedSoldier == null)
        {
            return false;
        }

        // The old selection is cleared only after a selectable soldier was hit, so a tap on empty
        // ground keeps it.
        UnselectAllSoldiers();
        clickedSoldier.ShowSelection(true);
        selectedSoldiers.Add(clickedSoldier);

        ArmyMenu.Open();

        ++SelectVersion;

        NewbieGuide.NewbieGuideCtrl.OnSelectSoldier();
        FightGuide.OnSelectSoldier();
        return true;
    }

    bool OnTwoFingersUp(System.Object param)
    {
        // The single-select switch also blocks box selection.
        if (FightGuide.DisableSigngleSelectSoldier)
        {
            return false;
        }

        if (!CanSelectArmy())
        {
            return false;
        }

        List<System.Object> args = (List<System.Object>)param;

        // args holds finger 1's index and position, finger 2's index and position, then the
        // elapsed time. Example: a release 0.15 s apart passes, while one 0.25 s apart is ignored.
        float deltaTime = (float)args[4];
        if (deltaTime > MAX_ALLOW_SELECT_INTERVAL)
        {
            return false;
        }

        int fingerIndex1 = (int)args[0];
        Vector2 fingerPos1 = (Vector2)args[1];

        int fingerIndex2 = (int)args[2];
        Vector2 fingerPos2 = (Vector2)args[3];

        // The box is drawn even when it ends up selecting nothing.
        ShowSelectFrame(fingerPos1, fingerPos2);

        UnselectAllSoldiers();

        SelectSoldierInRect(fingerPos1, fingerPos2);
        // An empty box has still cleared the old selection, so the menu is closed.
        if (selectedSoldiers.Count > 0)
        {
            ArmyMenu.Open();
            NewbieGuide.NewbieGuideCtrl.OnSelectSoldier();
        }
        else
        {
            ArmyMenu.Close();
        }

        ++SelectVersion;

        return true;
    }

    bool OnDoubleTap(System.Object param)
    {
        if (FightGuide.DisableDoubleSelectSoldier)
        {
            return false;
        }

        if (!CanSelectArmy())
        {
            return false;
        }

        List<System.Object> args = (List<System.Object>)param;
        Vector2 tapPos = (Vector2)args[1];

        Soldier clickedSoldier = GetClickedSoldier(tapPos);
        if (clickedSoldier == null)
        {
            return false;
        }

        UnselectAllSoldiers();

        // The tapped soldier passed CanSelect, so this is always the attack side. The map scan
        // does not apply the two-second rule, so new soldiers join the list.
        List<Soldier> pickedSoldiers = GetSoldiersByTypeAndSide(clickedSoldier.Type, clickedSoldier.side);

        selectedSoldiers = pickedSoldiers;

        // Only soldiers passing CanSelect are highlighted, so a soldier under two seconds old can
        // be in the list without a visible selection.
        ShowAllSoldiersSelection(true);

        ArmyMenu.Open();

        ++SelectVersion;

        NewbieGuide.NewbieGuideCtrl.OnSelectSoldier();
        FightGuide.OnSelectAllSoldier();
        return true;
    }

    static Dictionary<int, Soldier> GetSoldierMap()
    {
        return SoldierUtil.GetSoldierMap();
    }

    List<Soldier> GetSoldiersByTypeAndSide(string type, Side side)
    {
        Dictionary<int, Soldier> map = GetSoldierMap();
        List<Soldier> pickedSoldiers = new List<Soldier>();
        if (map == null)
        {
            return pickedSoldiers;
        }

        foreach (Soldier soldier in map.Values)
        {
            if (soldier.side == side && soldier.Type == type)
            {
                pickedSoldiers.Add(soldier);
            }
        }
        return pickedSoldiers;
    }


    /// <summary>
    /// Returns the live list, not a copy, so a caller's changes change the selection.
    /// </summary>
    public static List<Soldier> GetSelectedSoldiers()
    {
        return selectedSoldiers;
    }

    /// <summary>
    /// 有没有被选中的攻击方
    /// </summary>
    public static bool HaveSelectedSoldier()
    {
        int selectedAttackSoldiers = 0;
        int selectedTotalSoldiers = selectedSoldiers.Count;
        // Walks backwards so RemoveAt does not shift entries not yet visited. Destroyed soldiers
        // compare equal to null and are pruned. Example: [attack, null, defense] loses the null
        // and returns true.
        for(int i = selectedTotalSoldiers - 1; i >=0; i-- )
        {
            Soldier soldier = selectedSoldiers[i];
            if (soldier == null)
            {
                selectedSoldiers.RemoveAt(i);
                continue;
            }

            if(soldier.side == Side.attackSide)
            {
                selectedAttackSoldiers++;
            }
        }
        return selectedAttackSoldiers > 0;
    }

    public static void UnselectAllSoldiers()
    {
        foreach (Soldier soldier in selectedSoldiers)
        {
            if (soldier == null)
            {
                continue;
            }
            soldier.ShowSelection(false);
        }
        // Clearing the list also drops the null entries skipped above.
        selectedSoldiers.Clear();
    }

    public static void ShowSelectFrame(Vector2 fingerPos1, Vector2 fingerPos2)
    {
        // Accepts the two corners in any order: (300, 50) and (100, 200) give x from 100 to 300
        // and y from 50 to 200.
        float minX = Mathf.Min(fingerPos1.x, fingerPos2.x);
        float minY = Mathf.Min(fingerPos1.y, fingerPos2.y);

        float maxX = Mathf.Max(fingerPos1.x, fingerPos2.x);
        float maxY = Mathf.Max(fingerPos1.y, fingerPos2.y);
        Rect rect = Rect.MinMaxRect(minX, minY, maxX, maxY);
        ArmySelectionDraw.Show(rect);
    }

    // 能选中攻击方
    public static bool CanSelect(Soldier soldier)
    {
        if (soldier == null)
        {
            return false;
        }
        if (soldier.side == Side.defenseSide)
        {
            return false;
        }
        // Example: a soldier created at 10.0 s is refused at 11.5 s and accepted from 12.0 s.
        if (Time.realtimeSinceStartup - soldier.createTime < 2f)
        {
            // 部队刚出现一段时间不允许选中需要等服务器确定最终位置
            return false;
        }
        return true;
    }

    // 不限出现时间，能选中攻击方
    public static bool CanSelectAll(Soldier soldier)
    {
        if (soldier == null)
        {
            return false;
        }
        if (soldier.side == Side.defenseSide)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 选中屏幕范围内所有部队
    /// </summary>
    public static void SelectSoldierInRect(Vector2 fingerPos1, Vector2 fingerPos2)
    {
        float minX = Mathf.Min(fingerPos1.x, fingerPos2.x);
        float minY = Mathf.Min(fingerPos1.y, fingerPos2.y);

        float maxX = Mathf.Max(fingerPos1.x, fingerPos2.x);
        float maxY = Mathf.Max(fingerPos1.y, fingerPos2.y);

        Rect rect = Rect.MinMaxRect(minX, minY, maxX, maxY);

        // Adds to the current selection without clearing it, so callers clear first, as
        // OnTwoFingersUp does.
        List<Soldier> soldiersInRect = GetSoldiersInScreenRect(rect);
        foreach (Soldier soldier in soldiersInRect)
        {
            if (!CanSelect(soldier))
            {
                continue;
            }

            soldier.ShowSelection(true);
            selectedSoldiers.Add(soldier);
        }
    }

    public static void SelectAllAttackSoldier()
    {
        UnselectAllSoldiers();

        foreach (Soldier soldier in SoldierUtil.attackSoldierMap.Values)
        {
            if (!CanSelectAll(soldier))
            {
                continue;
            }
            soldier.ShowSelection(true);
            selectedSoldiers.Add(soldier);
        }
    }

    /// <summary>
    /// Finds the soldier under the finger with a raycast; returns null when nothing is hit or the
    /// soldier fails CanSelect.
    /// </summary>
    private static Soldier GetClickedSoldier(Vector2 fingerPos)
    {
        Vector3 targetPos = MainCamera.Instance.GetEyesightPos(fingerPos);

        Soldier clickedSoldier = null;

        clickedSoldier = GetTappedSoldier(fingerPos);
        
        if (!CanSelect(clickedSoldier))
        {
            return null;
        }

        return clickedSoldier;
    }

    /// <summary>
    /// 查找屏幕上某矩形区域内所有部队
    /// </summary>
    public static List<Soldier> GetSoldiersInScreenRect(Rect rc)
    {
        Dictionary<int, Soldier> map = GetSoldierMap();
        List<Soldier> soldiersInRect = new List<Soldier>();

        if (map == null)
        {
            return soldiersInRect;
        }

        foreach (Soldier soldier in map.Values)
        {
            if (soldier == null)
            {
                continue;
            }
            // Projects each soldier's local position to the screen; null entries in the map are
            // skipped.
            Vector2 curSoldierScreenPos = MainCamera.Instance.GetScreenPos(soldier.transform.localPosition);
            if (rc.Contains(curSoldierScreenPos))
            {
                soldiersInRect.Add(soldier);
            }
        }
        return soldiersInRect;
    }

    /// <summary>
    /// 查找屏幕某点击位置的所有部队
    /// </summary>
    public static List<Soldier> GetSoldiersAtScreenPos(Vector2 screenPos)
    {
        Vector3 eyesightPos = MainCamera.Instance.GetEyesightPos(screenPos);

        // Turns the screen position into a ground point, then returns soldiers whose colliders lie
        // within 1 unit of it.
        List<Soldier> soldiersInArea = GetSoldiersInArea(new Vector2(eyesightPos.x, eyesightPos.z), 1f);
        return soldiersInArea;
    }

    public static void MoveSoldiersTo(Vector2 targetPos)
    {
        // 相对服务器坐标在[-35,85]
        targetPos.x = Mathf.Clamp(targetPos.x, -35f, 85f);
        // Example: (100, -40) becomes (85, -35).
        targetPos.y = Mathf.Clamp(targetPos.y, -35f, 85f);
        Dictionary<string, System.Object> soldierMoves = new Dictionary<string, System.Object>();
        Soldier lastSoldier = null;
        // Every soldier gets the same target, lifted to height 0.2 and converted by MassPointCtrl
        // into the scaled integer position sent to the server.
        Vector3 pos3d = new Vector3(targetPos.x, 0.2f, targetPos.y);
        Int2 serverPos = MassPointCtrl.Pos2ScaledInt2(pos3d);
        foreach (Soldier soldier in selectedSoldiers)
        {
            if (soldier == null)
            {
                continue;
            }
            // Each soldier starts moving locally at once, before the server message is sent.
            soldier.GiveMoveOrder(targetPos);

            // Keyed by ServerId, so a soldier listed twice is sent once.
            soldierMoves[soldier.ServerId] = new List<System.Object>() { serverPos.x, serverPos.y };
            lastSoldier = soldier;
        }

        // 播放声音语音
        AudioManager.PlayArmyOrderAudio(lastSoldier);

        // Nothing is sent when the selection was empty or held only nulls; the audio call above
        // then receives a null soldier.
        if (soldierMoves.Count > 0)
        {
            MassPointCtrl.C2SSetSoldierPos(soldierMoves);
        }
    }

    public static void MoveSoldiersToScreenPos(Vector2 screenPos)
    {
        Vector3 eyesightPos = MainCamera.Instance.GetEyesightPos(screenPos);
        // The ground point's x and z become the 2D target.
        Vector2 targetPos = new Vector2(eyesightPos.x, eyesightPos.z);
        MoveSoldiersTo(targetPos);
    }

    public static void ShowAllSoldiersSelection(bool show)
    {
        if (selectedSoldiers == null)
        {
            return;
        }
        foreach (Soldier soldier in selectedSoldiers)
        {
            // Soldiers failing CanSelect, including any under two seconds old, keep their current
            // highlight.
            if (!CanSelect(soldier))
            {
                continue;
            }

            soldier.ShowSelection(show);
        }
    }

    

    void Awake()
    {
        mInstance = this;
    }

    public static void Init()
    {
        // Clears any stale selection before the module is created or reused.
        UnselectAllSoldiers();
        if (mInstance == null)
        {
            Main.AddModule(typeof(SelectArmy), "SelectArmy");
        }
    }

    public static void Clear()
    {
        UnselectAllSoldiers();
        if (mInstance != null)
        {
            Main.DelModule(mInstance);
        }
    }

    public static void OnUIButtonClicked(UIEventSender evtSender)
    {
        if (evtSender.GetEventFullName().StartsWith("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel"))
        {
            // Only the selection is cleared here; ArmyMenu's own handler closes the menu for the
            // same path prefix.
            UnselectAllSoldiers();
        }
    }

    public static List<Soldier> GetSoldiersInArea(Vector2 worldPos, float radius)
    {
        // The sphere is centred at height 0 on the given x, z point.
        Vector3 center = new Vector3(worldPos.x, 0, worldPos.y);
        Collider[] colliders = Physics.OverlapSphere(center, radius);
        List<Soldier> sds = new List<Soldier>();
        foreach (Collider c in colliders) {
            // Colliders that SoldierUtil cannot map to a soldier are dropped.
            Soldier soldier = SoldierUtil.GetSoldierFromCol(c);
            if (soldier != null) {
                sds.Add(soldier);
            }
        }

        return sds;
    }

    /// <summary>
    /// Last tap ray, kept so Update can draw it each frame.
    /// </summary>
    static Ray ray;
    public static Soldier GetTappedSoldier(Vector2 screenPos)
    {
        Soldier soldier = null;
        ray = UnityEngine.Camera.main.ScreenPointToRay(new Vector3(screenPos.x, screenPos.y, 0f));
        RaycastHit rayHit;
        var layer = LayerMask.NameToLayer("UnitSelect");
        // Only colliders on the UnitSelect layer are hit, and the nearest hit decides; a hit with
        // no Soldier component gives null.
        if (Physics.Raycast(ray, out rayHit, float.MaxValue, (1 << layer)))
        {
            soldier = rayHit.transform.GetComponent<Soldier>();
        }

        return soldier;
    }
    void Update()
    {
        // Draws the last tap ray in yellow, visible in the editor's scene view.
        Debug.DrawRay(ray.origin, ray.direction * float.MaxValue, Color.yellow);
    }
}
