/*
 * Represents one placed building on a city grid and keeps its derived state, visuals and server
 * requests in step with the timing fields set from outside. UpdateState turns the research and
 * upgrade times into a BuildingState and reacts only to transitions: it starts or finishes
 * research, or starts or finishes upgrade visuals. A coroutine started in OnEnable calls
 * CustomUpdate every half second to drive the upgrade countdown HUD, ask the server once the
 * client timer has run out, and keep an open finish-now dialog's gold price current. Dragging runs
 * MoveBegin (records the origin), then MovingTo (previews and checks cells), then MoveEnd (commits
 * the coordinate), and Deselect finally sends the move or reverts it. Upgrade, cancel and
 * finish-now requests go through TcpRpc, each guarded by a one-second freeze flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class BuildingBase : MonoBehaviour
{
    /// <summary>
    /// Reset to true at the start of each MovingTo check and set false when any footprint cell is
    /// occupied or off the map; Deselect only sends a move while it is true.
    /// </summary>
    public bool CanReach
    {
        get
        {
            return canReach;
        }
        set
        {
            canReach = value;
        }
    }
    public BuildingCallback OnBuildingDestroy;

    public delegate void BuildingCallback(BuildingBase building);

    // Basic
    public string Uid { get; set; }
    /// <summary>
    /// A Level of 0 is looked up as level 1, so a building whose first construction has not
    /// finished still resolves to level-1 data.
    /// </summary>
    public string Id
    {
        get
        {
            return UtilString.GetIdFromTypeLevel(Type, Level == 0 ? Level + 1 : Level);
        }
    }
    public string  Type { get; set; }
    public BuildingState State { get; set; }
    /// <summary>
    /// Holds the state from before the latest UpdateState call, copied at its start.
    /// </summary>
    public BuildingState prevState { get; set;}
    public BuildingCategory Category { get; set; }
    public int Level { get; set; }
    public int Size { get; set; }
    public Int2 Coordinate { get; set; }
    /// <summary>
    /// The Size×Size grid cells covered by the building, starting at Coordinate.
    /// </summary>
    public List<Int2> BoundingArea { get; set; }
    public Obstacle Obstacle { get; set; }
    public bool IsUnconfirmed { get; set; }

    public int CostGold { get; set; }
    public int CreatedTime { get; set; }
    public int UpgradeStartTime { get; set; }
    public int UpgradeDuration { get; set; }
  
    /// <summary>
    /// Captured on the first MoveBegin of a drag and restored by Deselect when the move is not
    /// sent.
    /// </summary>
    private Int2 originCoor;
    /// <summary>
    /// Last world position given to MovingTo; MoveEnd converts it into the committed Coordinate.
    /// </summary>
    private Vector3 movingPosition;
    private List<Int2> movingBoundingArea;
    /// <summary>
    /// Set by BeginUpgrade and cleared right after the expiry RPC is sent, so CustomUpdate sends
    /// that request once per upgrade.
    /// </summary>
    private bool isClientDetermineUpgrading = false;
    /// <summary>
    /// While true, CustomUpdate rewrites the dialog text with the current gold price and closes the
    /// dialog once the remaining time reaches zero.
    /// </summary>
    private bool isFinishImmediatelyDialogOpening = false; // 立即完成弹出框打开中
    /// <summary>
    /// Set once a cancel request is sent; DoneUpgrade checks it to skip the completion effect,
    /// sound, tip and follow-up.
    /// </summary>
    private bool isCancelNowUpgrade = false;
    private Transform stayingSmoke;


    bool canReach = true;

    // Storage
    public int Capacity { get; set; }
    public Dictionary<CapacityType, int> Resources { get; set; }

    // Farm
    public int LastCollectTime { get; set; }
    public int CollectInterval { get; set; }
    public CapacityType CapacityType { get; set; }

    // Boost
    public int BoostStartTime { get; set; }
    public int BoostDuration { get; set; }

    // Research
    public string ResearchTarget { get; set; }
    public int ResearchStartTime { get; set; }
    public int ResearchDuration { get; set; }

    // Building action
    public bool IsDragging { get; set; }
    /// <summary>
    /// Raised for one second by WaitForUpgradeFreezeTime; SendUpgradeRequest does nothing while it
    /// is set.
    /// </summary>
    private bool isFreezeUpgrade = false;        // 按钮升级是否处于假死时间内
    private bool isFreezeCancelUpgrade = false;  // 按钮取消升级是否处于假死时间内
    private bool isFreezeFinishUpgrade = false;  // 按钮立即完成升级是否处于假死时间内

    // HUD
    public Transform Hud3D { get; set; }
    private Transform countDown;
    /// <summary>
    /// The setter caches the child "Label" and "ProgressBar" components used by CustomUpdate;
    /// assigning null skips the lookup and leaves the old cached references in place.
    /// </summary>
    public Transform CountDown
    {
        get
        {
            return countDown;
        }
        set
        {
            countDown = value;

            if (countDown == null)
            {
                return;
            }

            countDownLabel = countDown.Find("Label").GetComponent<UILabel>();
            countDownSlider = countDown.Find("ProgressBar").GetComponent<UISlider>();
        }
    }
    
    protected UILabel countDownLabel;
    protected UISlider countDownSlider;

    private Transform resourceCollectionIcon;
    public Transform ResourceCollectionIcon
    {
        get
        {
            return resourceCollectionIcon;
        }
        set
        {
            resourceCollectionIcon = value;
        }
    }
    
    public Transform FullIndicator { get; set; }

    // UpgradingModel
    public GameObject UpgradingModel { get; set; }

    // StaticBase
    public Transform StaticBase { get; set; }

    /// <summary>
    /// Checks are ordered so later ones override earlier ones: upgrade times beat research times,
    /// and research beats the normal or league states. Example: UpgradeStartTime 1000 and
    /// UpgradeDuration 600 with a previous state of Normal give Upgrading and one BeginUpgrade
    /// call. The next call sees origPhase Upgrading and does not repeat it, and once the start time
    /// is zeroed, DoneUpgrade runs.
    /// </summary>
    public void  UpdateState()
    {
        prevState = State;
        BuildingState origPhase = State;
        State = BuildingState.Normal;

        // This one type splits its normal state by whether UserData reports a negative LeagueId.
        if (Type == "b1020")
        {
            State = UserData.Instance.LeagueId < 0 ? BuildingState.NormalAndLeagueNotEntered : BuildingState.NormalAndLeagueEntered;
        }

        if (ResearchStartTime > 0 && ResearchDuration > 0)
        {
            State = BuildingState.Researching;
            
            // BeginResearch runs only on entering Researching, not on every refresh.
            if (origPhase != BuildingState.Researching)
            {
                ((NormalBuilding)this).BeginResearch();
            }
            // Begin research action
        }

        // Leaving Researching for any other state triggers DoneResearch once.
        if (origPhase == BuildingState.Researching && State != BuildingState.Researching)
        {
            ((NormalBuilding)this).DoneResearch();
            // Done research action
        }

        if (UpgradeStartTime > 0 && UpgradeDuration > 0)
        {
            State = BuildingState.Upgrading;
        }

        // Upgrade Action
        if (origPhase != BuildingState.Upgrading && State == BuildingState.Upgrading)
        {
            BeginUpgrade();
        }

        if (origPhase == BuildingState.Upgrading && State != BuildingState.Upgrading)
        {
            DoneUpgrade();
        }
    }

    /// <summary>
    /// Started by name so that OnDisable can stop the same coroutine by name.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine("UpdateEveryFiveSec");
    }

    void OnDisable()
    {
        StopCoroutine("UpdateEveryFiveSec");
    }

    IEnumerator UpdateEveryFiveSec()
    {
        // The first tick waits for the end of the first frame, then CustomUpdate repeats every 0.5
        // seconds.
        yield return new WaitForEndOfFrame ();
        while (true)
        {
            CustomUpdate();
            yield return new WaitForSeconds(0.5f);
        }
    }
    
    protected virtual void CustomUpdate()
    {
        if (CountDown != null && isClientDetermineUpgrading)
        {
            // Time values are server seconds. Example: start 1000, duration 600, server time 1300
            // gives remainTime 300 and a slider value of (600 − 300) / 600 = 0.5.
            int remainTime = UpgradeStartTime + UpgradeDuration - TimeManager.GetServerTime();

            string strTime = UtilMath.FormatCdTime(remainTime);

            float preValue = countDownSlider.value;

            countDownLabel.text = strTime;
            countDownSlider.value = (UpgradeDuration - remainTime) / (UpgradeDuration * 1.0f);

            // Switches to the second model only on the tick where the slider crosses 0.5;
            // comparing against preValue keeps this from happening again on later ticks.
            if (State == BuildingState.Upgrading && preValue < 0.5f && countDownSlider.value >= 0.5f)
            {
                SwitchUpgradingModel(2);
                // 如果没有关闭
                if (CompletedImmediately.GetInstance() != null)
                {
                    CompletedImmediately.GetInstance().RefreshValue(gameObject, Type, Level);
                }
            }

            // Fires once the timer is at least one second past the end, sending RPC 1003 with the
            // Uid; clearing the flag stops both repeats and further countdown updates.
            if (remainTime <= -1)
            {
                List<object> args = new List<object>();
                args.Add(Uid);

                TcpRpc.Call(1003, args);

                isClientDetermineUpgrading = false;
            }
        }
        if (isFinishImmediatelyDialogOpening)
        {
            int remainTime = UpgradeStartTime + UpgradeDuration - TimeManager.GetServerTime();
            if (remainTime <= 0)
            {
                AlertDialog.Close();
                isFinishImmediatelyDialogOpening = false;
                return;
            }
            // Recomputes the price from the shrinking remaining time so the open dialog's text
            // stays current.
            int goldCost = UtilMath.ConvertBuildTimeToGold(remainTime);
            AlertDialog.setMsg(string.Format("是否花费{0}军费立即完成建造", UtilString.FormatGreen(goldCost.ToString())));
        }
    }

    /// <summary>
    /// Uses Size throughout, so Size must already be set; with Size 0 the bounding area is empty
    /// and the position lands on the cell corner.
    /// </summary>
    public virtual void Init()
    {
        BoundingArea = CalculateBoundingArea(Coordinate);
        RecalculateObstacleArea(null);
        gameObject.transform.localScale = Vector3.one;
        Vector3 v = CalculatePosition(Coordinate);
        transform.localPosition = v;

        if (Hud3D != null)
        {
            // Places the HUD above the building at a height taken from FightBuildingDataInfo for
            // the level, with level 0 read as 1.
            Hud3D.position = new Vector3(transform.position.x, transform.position.y + FightBuildingDataInfo.GetHpBarPos(Type,Level==0?Level+1:Level).y, transform.position.z);
        }

        if (StaticBase == null)
        {
            return;
        }
        // Scales the base plane to the footprint and tiles its texture Size times, giving one tile
        // per cell.
        StaticBase.localScale = new Vector3(Size, Size, Size);
        StaticBase.localPosition = new Vector3(0, 0.4f, 0);
        StaticBase.renderer.material.mainTextureScale = new Vector2(Size, Size);
        StaticBase.renderer.material.color = new Color(0, 223 / 255.0F, 1);
    }

    /// <summary>
    /// Shows the base for every building, but unconfirmed ones stop before the menu, sounds, range
    /// and effects.
    /// </summary>
    public virtual void Select()
    {
        CityBuildingCtrl.Instance.ShowBase(this);

        // UnConfirmed Building is just for adding building
        if (IsUnconfirmed)
        {
            return;
        }

        BuildingMenu.Show();
        if (State == BuildingState.Upgrading)
        {
            AudioManager.PlayOnce("m150");
        }
        else
        {
            AudioManager.PlaySelectBuilding(Id);
        }
        
        // Shows the attack range, gives a short raise-and-scale bounce, and starts the colour
        // tween.
        CityBuildingCtrl.ShowAttackRange(this);

        AddSelectEff(0.3f, 1.1f);

        BuildingTweenColor.AddShow(this);


        if (BaseMissionGuide.Instance != null)
        {
            BaseMissionGuide.Instance.OnBuildingSelected(transform);
        }

        if (TrainSoldierTip.GetSoldierTip())
        {
            TrainSoldierTip.CheckSoldierGuide(this);
        }

        // Clears any soldier selection and the army menu so that only the building stays selected.
        SelectArmy.UnselectAllSoldiers();
        ArmyMenu.Close();
    }

    /// <summary>
    /// The visual reset always runs; the move decision only runs for a confirmed building that was
    /// being dragged.
    /// </summary>
    public virtual void Deselect()
    {
        BuildingTweenColor.Clear();
        CityBuildingCtrl.Instance.HideBase();
        BuildingMenu.DelayHide();
        FrontShow(false);

        CityBuildingCtrl.HideAttackRange();

        if (IsUnconfirmed)
        {
            return;
        }

        if (IsDragging == false)
        {
            return;
        }

        // The move is sent only when the last preview was valid and the cell changed; the building
        // stays at its new spot waiting for the server, and a smoke effect is shown.
        if (canReach && !Coordinate.Equals(originCoor))
        {
            List<object> args = new List<object>();
            args.Add(Uid);
            args.Add(Coordinate.x);
            args.Add(Coordinate.y);
            TcpRpc.Call(1002, args);

            AudioManager.PlaySingleAndStopForwardBuilding("m149");
            LoadSmokingEffect();
            IsDragging = false;
            return;
        }
        // Otherwise the drag is undone: UpdateCoor moves the building back and re-registers its
        // area at originCoor.
        IsDragging = false;
        canReach = true;
        UpdateCoor(originCoor);
    }

    /// <summary>
    /// May be called again during one drag; the IsDragging guard keeps originCoor at the first
    /// starting cell and turns the random effects off only once.
    /// </summary>
    public void MoveBegin()
    {
        CityGuide.Instance.OnBuildingMoveBegin();
        CityBuildingCtrl.BuildingArea.renderer.material.color = UnityEngine.Color.green;
        if (IsDragging == false)
        {
            originCoor = Coordinate;
            IsDragging = true;

            RandomEffect[] effs = this.GetComponents<RandomEffect>();
            if (effs.Length > 0)
            {
                foreach (RandomEffect eff in effs)
                {
                    eff.DeActiveEffect();
                }
            }
        }
        FrontShow(true);
        canReach = true;
        CityBuildingCtrl.Instance.ShowBaseStatus(IsDragging);
        AudioManager.PlayMoveBuilding(Id);

        if (Hud3D != null)
        {
            Hud3D.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Snaps the pointer to a clamped grid cell and draws the building 0.4 higher while it is held.
    /// It then checks every footprint cell against the city's occupied cells and the map bounds,
    /// and colours the base by the result.
    /// </summary>
    public void MovingTo(Vector3 worldPos)
    {
        movingPosition = worldPos;
        Int2 coor = CalculateCoordinate(worldPos);
        Vector3 pos = CalculatePosition(coor);
        transform.localPosition = new Vector3(pos.x, pos.y + 0.4f, pos.z);
        movingBoundingArea = CalculateBoundingArea(coor);

        canReach = true;
        foreach (Int2 item in movingBoundingArea)
        {
            if (CityBuildingCtrl.Instance.BoundingArea.Contains(item)
                || !Map.IsCoorValid(item))
            {
                canReach = false;
                break;
            }
        }

        CityBuildingCtrl.Instance.UpdateBasePos(new Vector3(pos.x, pos.y + 0.4f, pos.z));
        CityBuildingCtrl.Instance.UpdateBaseColor(canReach);
    }

    /// <summary>
    /// Commits the previewed coordinate whether or not it was reachable; Deselect later sends the
    /// move or reverts it based on canReach.
    /// </summary>
    public void MoveEnd()
    {
        CityBuildingCtrl.BuildingArea.renderer.material.color = new Color(UnityEngine.Color.green.r, UnityEngine.Color.green.g, UnityEngine.Color.green.b, 0.2f);
        Coordinate = CalculateCoordinate(movingPosition);
        BoundingArea = CalculateBoundingArea(Coordinate);
        CityBuildingCtrl.Instance.ShowBaseStatus(CityBuildingCtrl.Instance.DraggingBuildingBase.renderer.material.color == UnityEngine.Color.red);

        if (Hud3D == null)
        {
            return;
        }
        Hud3D.position = new Vector3(transform.position.x, transform.position.y + FightBuildingDataInfo.GetHpBarPos(Type,Level==0?Level+1:Level).y, transform.position.z);
        Hud3D.gameObject.SetActive(true);
        
    }

    /// <summary>
    /// The local originCoor shadows the drag field and holds the coordinate being left, which is
    /// passed to RecalculateObstacleArea.
    /// </summary>
    public void UpdateCoor(Int2 int2)
    {
        Int2 originCoor = Coordinate;

        Coordinate = int2;
        BoundingArea = CalculateBoundingArea(Coordinate);

        Vector3 v = CalculatePosition(Coordinate);

        gameObject.transform.localPosition = v;

        RecalculateObstacleArea(originCoor);

        // Re-registers this building's cells with the city controller after the footprint changes.
        CityBuildingCtrl.Instance.AddSingleBoundingArea(this);

        if (Hud3D == null)
        {
            return;
        }
        Hud3D.position = new Vector3(transform.position.x, transform.position.y + FightBuildingDataInfo.GetHpBarPos(Type, Level == 0 ? Level + 1 : Level).y, transform.position.z);
    }

    #region 建筑升级
    /// <summary>
    /// Cost comes from the next level's id. The chain stops on the level limit, then on the
    /// resource-limit check; when resources suffice the request goes out with no extra gold, and
    /// the shortfall callbacks handle the other cases.
    /// </summary>
    public void TryUpgrade()
    {
        if (!IsFixUpgradeRequirement())
        {
            return;
        }

        List<int> args = BuildingInfo.GetCost(UtilString.GetIdFromTypeLevel(Type, Level + 1));
        if (UserData.Instance.IsExceedResourceLimit(args, new AlertDialog.Control(OnExceedResourceLimit)))
        {
            return;
        }
        if(UserData.Instance.IsSufficientResources(args, new AlertDialog.Control(OnUpgradeInsufficientRes), new AlertDialog.Control(OnInsufficientGold)))
        {
            SendUpgradeRequest(0);
        }
    }

    /// <summary>
    /// Blocks repeated upgrade sends for one second after each send.
    /// </summary>
    IEnumerator WaitForUpgradeFreezeTime()
    {
        isFreezeUpgrade = true;
        yield return new WaitForSeconds(1f);
        isFreezeUpgrade = false;
    }

    void OnExceedResourceLimit(bool issure, object args)
    {
        if (!issure) { return; }
    }
    #endregion

    #region 取消建筑升级

    /// <summary>
    /// Confirmation goes to OnCancelUpgrade, which sends the request only when the user confirms.
    /// </summary>
    public void TryCancelUpgrade()
    {
        AlertDialog.ShowDialog(OnCancelUpgrade, null,"提示",
                "是否取消升级，将返还50%资源", new string[] { "确定", "取消" }, AlertDialog.Style.UnEnough);
    }

    IEnumerator WaitForCancelUpgradeFreezeTime()
    {
        isFreezeCancelUpgrade = true;
        yield return new WaitForSeconds(1f);

        isFreezeCancelUpgrade = false;
    }
    #endregion

    #region 立即完成升级
    /// <summary>
    /// When the remaining time is below the VIP free-build time, a free-speedup message is shown
    /// instead of a price and the dialog is not marked for price refreshing. The gold cost and this
    /// flag travel to OnFinishImmediately through the dialog args.
    /// </summary>
    public void TryFinishImmediately()
    {
        int remainTime = UpgradeStartTime + UpgradeDuration - TimeManager.GetServerTime();
        int goldCost = UtilMath.ConvertBuildTimeToGold(remainTime);

        bool isShowGoldNotEnough = (remainTime < VipInfo.GetFreeBuildTime(VipCtrl.vipLevel));
        string msg = isShowGoldNotEnough ? UtilString.FormatRed("使用vip特权加速！"):
                                       string.Format("是否花费{0}军费立即完成建造", UtilString.FormatGreen(goldCost.ToString()));

        AlertDialog.ShowDialog(OnFinishImmediately, new System.Collections.ArrayList { goldCost,isShowGoldNotEnough},
                "提示", msg, new string[] { "确定", "取消" }, AlertDialog.Style.Pay);
        isFinishImmediatelyDialogOpening = !isShowGoldNotEnough;
    }

    IEnumerator WaitForFinishUpgradeFreezeTime()
    {
        isFreezeFinishUpgrade = true;
        yield return new WaitForSeconds(1f);
        isFreezeFinishUpgrade = false;
    }
    #endregion

    /// <summary>
    /// Creates a bounce: it raises and scales over 0.1 s, then GoBack calls this again with −deltaY
    /// and 1/deltaSca, and the negative deltaY ends the chain. Example from Select: +0.3 and ×1.1,
    /// then −0.3 and ×(1/1.1), then FixScale sets the scale to exactly one.
    /// </summary>
    public void AddSelectEff(float deltaY,float deltaSca)
    {

        if (transform == null)
        {
            return;
        }
        gameObject.transform.position = new Vector3(transform.localPosition.x, transform.localPosition.y + deltaY, transform.localPosition.z);
        Vector3 v = deltaSca*transform.localScale;
        
        TweenScale ts = TweenScale.Begin(gameObject, 0.1f, v);
        ts.method = UITweener.Method.EaseInOut;
        if (deltaY < 0)
        {
            return;
        }
        TimeManager.RunAfterTime(0.1f, GoBack, new ArrayList { deltaY, deltaSca });
    }

    void GoBack(object args)
    {
        // The boxed values must be floats, matching what AddSelectEff puts in the list.
        ArrayList al = (ArrayList)args;
        float deltaY = (float)al[0];
        float deltaSca = (float)al[1];

        AddSelectEff(-deltaY, 1f/deltaSca);

        TimeManager.RunAfterTime(0.1f, FixScale, null);
    }

    void FixScale(object args)
    {
        // Forces the scale to exactly one, removing any drift left by the two scale tweens.
        gameObject.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Moves the building, its upgrading model and the dragged base to the FrontCamera layer while
    /// dragging, and back to Default otherwise.
    /// </summary>
    public void FrontShow(bool front)
    {
        string originLayerName = front ? "FrontCamera" : "Default";
		int layer = LayerMask.NameToLayer(originLayerName);
		UtilUnity.SetLayerRecursive(transform,layer);
        if (UpgradingModel)
            UtilUnity.SetLayerRecursive(UpgradingModel.transform, layer);

        if (CityBuildingCtrl.Instance != null && CityBuildingCtrl.Instance.DraggingBuildingBase != null)
        {
            Transform t = CityBuildingCtrl.Instance.DraggingBuildingBase.transform;
            UtilUnity.SetLayerRecursive(t, layer);
        }


        // The obstacle child alternates between FrontCamera and BuildingObstacle instead of
        // Default.
        string originLayerName2 = front ? "FrontCamera" : "BuildingObstacle";
        int layer2 = LayerMask.NameToLayer(originLayerName2);
        Transform t2 = gameObject.transform.Find("obstacle");
        UtilUnity.SetLayerRecursive(t2, layer2);
        
    }

    /// <summary>
    /// Returns the centre of the footprint. Example: cell (10,4) with Size 3 gives (11.5, 0.2,
    /// 5.5).
    /// </summary>
    Vector3 CalculatePosition(Int2 coor)
    {
        return new Vector3(coor.x + Size / 2.0f, 0.2f, coor.y + Size / 2.0f);
    }

    /// <summary>
    /// The inverse of CalculatePosition, clamped so the footprint fits inside a 50×50 grid.
    /// Example: x 49.0 with Size 3 floors 47.5 to 47, and 47 + 3 = 50 is kept. x 50.0 gives 48, and
    /// 48 + 3 &gt; 50 clamps it to 47.
    /// </summary>
    Int2 CalculateCoordinate(Vector3 pos)
    {
        Int2 coor = new Int2(Mathf.FloorToInt(pos.x - Size / 2.0f), Mathf.FloorToInt(pos.z - Size / 2.0f));
        if (coor.x < 0) { coor.x = 0; }
        if (coor.y < 0) { coor.y = 0; }
        if (coor.x + Size > 50) { coor.x = 50 - Size; }
        if (coor.y + Size > 50) { coor.y = 50 - Size; }
        return coor;
    }

    /// <summary>
    /// Adds the cells column by column. Example: Size 2 at (3,5) gives (3,5), (3,6), (4,5) and
    /// (4,6).
    /// </summary>
    List<Int2> CalculateBoundingArea(Int2 coor)
    {
        List<Int2> boundingArea = new List<Int2>();
		for (int i = coor.x; i < coor.x + Size; ++i)
		{
			for (int j = coor.y; j < coor.y + Size; ++j)
			{
				boundingArea.Add(new Int2(i, j));
			}
		}
        return boundingArea;
    }

    protected void RecalculateObstacleArea(Int2 removeCoor)
    {
        if (IsUnconfirmed)
        {
            return;
        }
    }

    // 检查主基地是否达到升级的条件
    protected virtual bool IsFixUpgradeRequirement()
    {
        // 获取升级到下一级的限制
        int limitLevel = BuildingInfo.GetInfoLimit(UtilString.GetIdFromTypeLevel(Type, Level + 1));
        // Upgrading requires the home building to be at least the next level's limit; otherwise a
        // warning sound and tip are shown and the chain stops.
        if (CityBuildingCtrl.Instance.Home.Level >= limitLevel)
        {
            return true;
        }
        else
        {
            AudioManager.PlayWarningAudio();
            TinyTip.Instance().SetTip(string.Format("需要主基地{0}级!", limitLevel));
            return false;
        }
    }


    // manual updating requires extra gold to promote the speed
    public void SendUpgradeRequest(int requireGold)
    {
        // Without a Uid no request is sent, only a warning is logged.
        if (string.IsNullOrEmpty(Uid))
        {
            UtilLog.LogWarning("Uid is null while upgrading...");
            return;
        }

        // 不允许创造或者升级建筑时
        if (!CityBuildingCtrl.CanCreateOrUpgradeBuild())
        {
            // When the controller blocks a new upgrade, the finish-now panel opens for the first
            // upgrading building. Follow-up 1 and requireGold are stored so
            // CompletedImmediately.HandleFollowUp, called at the end of DoneUpgrade, can continue
            // afterwards.
            BuildingBase upgradingBuilding = CityBuildingCtrl.Instance.GetUpgradingBuildings()[0];
            CompletedImmediately.Instance().SetVisible(true);
            CompletedImmediately.Instance().RefreshValue(upgradingBuilding.gameObject, upgradingBuilding.Type, upgradingBuilding.Level);

            // 后续操作
            CompletedImmediately.SetFollowUp(1);
            CompletedImmediately.UpgradeRequireGold = requireGold;

            return;
        }

        if (isFreezeUpgrade)
        {
            return;
        }
        // Sends RPC 1005 with the Uid and the extra gold, then starts the one-second freeze.
        StartCoroutine(WaitForUpgradeFreezeTime());

            List<object> args = new List<object>();
            args.Add(Uid);
            args.Add(requireGold);

            TcpRpc.Call(1005, args);
    }

    /// <summary>
    /// Reached from the insufficient-resources dialog; on confirm, args[0] holds the gold needed to
    /// cover the shortfall, which is checked and then sent with the upgrade request.
    /// </summary>
    void OnUpgradeInsufficientRes(bool isSure, object args)
    {
        AlertDialog.Close();
        if (isSure == false)
        {
            return;
        }
        int goldCost = System.Convert.ToInt32(((System.Collections.ArrayList)args)[0]);

        // The gold amount sits in the third slot of the resource list; OnFinishImmediately uses
        // the same layout.
        List<int> list = new List<int> { 0, 0, goldCost, 0 };
        if (UserData.Instance.IsSufficientResources(list, null, new AlertDialog.Control(OnInsufficientGold)))
        {
            SendUpgradeRequest(goldCost);
        }
    }
    /// <summary>
    /// On confirm, it deselects the building and closes the info panel before opening the shop.
    /// </summary>
    void OnInsufficientGold(bool isSure, object args)
    {
        AlertDialog.Close();
        if (isSure == false)
        {
            return;
        }
        Deselect();
        BuildingInfoCtrl.Close(null);
        CashShop.OpenArmyFeeShop();
    }

    /// <summary>
    /// Confirm is required, along with a Uid and no active cancel freeze. A level-0 building is
    /// removed locally at once and the buildable count is refreshed.
    /// </summary>
    void OnCancelUpgrade(bool isSure, object args)
    {
        if (isSure  == false)
        {
            return;
        }
        if (string.IsNullOrEmpty(Uid)) 
        {
            return;
        }
        if (isFreezeCancelUpgrade)
        {
            return;
        }
        StartCoroutine(WaitForCancelUpgradeFreezeTime());

        List<object> Para = new List<object>();
        Para.Add(Uid);
        TcpRpc.Call(1006, Para);

        if (Level == 0)
        {
            Delete();
            BuildingShop.UpdateCanBuildCount();
        }
        // Marks the cancellation so that the DoneUpgrade triggered by the server's reply skips the
        // completion feedback.
        isCancelNowUpgrade = true;
    }

    public void OnFinishImmediately(bool isSure, object args)
    {
        // Cleared first so CustomUpdate stops rewriting the dialog, whichever button was pressed.
        isFinishImmediatelyDialogOpening = false;
        if (isSure == false)
        {
            return;
        }
        if (string.IsNullOrEmpty(Uid))
        {
            return;
        }

        System.Collections.ArrayList A = (System.Collections.ArrayList)args;
        int goldCost = System.Convert.ToInt32(A[0]);
        bool isShowGoldNotEnough = System.Convert.ToBoolean(A[1]);

        List<int> list = new List<int> { 0, 0, goldCost, 0 };
        // The gold check is skipped on the VIP free path, where the request costs no gold.
        if (!isShowGoldNotEnough && !UserData.Instance.IsSufficientResources(list, null, new AlertDialog.Control(OnInsufficientGold))) 
        {   
            return;
        }

        if (isFreezeFinishUpgrade)
        {
            return;
        }
        StartCoroutine(WaitForFinishUpgradeFreezeTime());

        List<object> Para = new List<object>();
        Para.Add(Uid);
        // Sends RPC 1007 with the Uid.
        TcpRpc.Call(1007, Para);
    }

    /// <summary>
    /// The upgrade counter incremented here is decremented by DoneUpgrade or Delete. All renderers
    /// are hidden except attack-range objects, and the phase-1 model replaces them.
    /// </summary>
    private void BeginUpgrade()
    {
        isClientDetermineUpgrading = true;
        isCancelNowUpgrade = false;
        CountDown.gameObject.SetActive(true);
        CityBuildingCtrl.Instance.UpgradingBuildings += 1;
        if (CityBuildingCtrl.Instance.SelectedBuilding == this)
        {
            BuildingMenu.Refresh();
        }
        Transform[] objs = GetComponentsInChildren<Transform>();
        foreach (Transform obj in objs)
        {
            if (obj.renderer && obj.name.StartsWith("OuterAttackRange") == false)
            {
                obj.renderer.enabled = false;
            }
        }

        SwitchUpgradingModel(1);

        // Puts the new model on the layer that matches the current drag state.
        FrontShow(IsDragging);

        BuildingInfoCtrl.RefreshUpgrade();
        BuildingInfoCtrl.Hide();

        if (BaseMissionGuide.Instance != null)
        {
            BaseMissionGuide.Instance.OnBuildingBeginUpgrade(transform);
        }

        BuildingFarmer.StartFarmer(this);
        AudioManager.PlayOnce("m150");
    }

    /// <summary>
    /// Reverses BeginUpgrade: the phase-3 switch destroys the model, and all child renderers are
    /// shown again, including any hidden before the upgrade started.
    /// </summary>
    private void DoneUpgrade()
    {
        CountDown.gameObject.SetActive(false);
        CityBuildingCtrl.Instance.UpgradingBuildings -= 1;
        if (CityBuildingCtrl.Instance.SelectedBuilding == this)
        {
            BuildingMenu.Refresh();
        }

        SwitchUpgradingModel(3);

        Transform[] objs = GetComponentsInChildren<Transform>();
        foreach (Transform obj in objs)
        {
            if (obj.renderer)
            {
                obj.renderer.enabled = true;
            }
        }

        BuildingInfoCtrl.RefreshUpgrade();
        BuildingFarmer.DelFarmer(Uid);
        // A cancelled upgrade stops here, after the shared cleanup but before any success
        // feedback.
        if (isCancelNowUpgrade)
        {
            return;
        }

        PlayDoneUpgradeEffect();
        AudioManager.PlaySingleBuilding("m164");
        isCancelNowUpgrade = false;

        if (BaseMissionGuide.Instance != null)
        {
            BaseMissionGuide.Instance.OnBuildingDoneUpgrade(transform);
        }

        // Level 1 after finishing means the first construction, so a built message is shown
        // instead of a level-up message.
        if (Level == 1)
        {
            TinyTip.Instance().SetTip(BuildingInfo.GetName(Id) + "已建造完成！");
        }
        else
        {
            TinyTip.Instance().SetTip(BuildingInfo.GetName(Id) + "已成功升至" + Level + "级！");
        }

        // This one type also triggers BuildingShop.UpdateHomeUpdateTime.
        if (Type == "b1001")
        {
            BuildingShop.UpdateHomeUpdateTime();
        }

        BuildingShop.UpdateCanBuildCount();

        // Runs any action stored by SendUpgradeRequest while this upgrade was blocking others.
        CompletedImmediately.HandleFollowUp();
    }


    void OnDestroy()
    {
        // Removes the farmer tied to this Uid, as DoneUpgrade does.
        BuildingFarmer.DelFarmer(Uid);
    }

    void PlayDoneUpgradeEffect()
    {
        string assetPath = string.Format("Effect/forceFieldBase.prefab");
        GameObject effectObj = (GameObject)Object.Instantiate(AssetManager.GetAsset(assetPath));
        effectObj.name = "DoneUpgradeEffect";
        effectObj.transform.parent = transform;
        effectObj.transform.localPosition = Vector3.zero;
        // Scales the effect with the footprint. Example: Size 4 gives 4/2 + 1 = 3 on each axis.
        effectObj.transform.localScale = new Vector3(Size/2.0F+1, Size/2.0F+1, Size/2.0F+1);
    }

    /// <summary>
    /// Phases 1 and 2 replace any current model with the prefab "Building/{Type}_{phase}" using
    /// two-digit padding, for example Type_01. Phase 3 only destroys the model.
    /// </summary>
    void SwitchUpgradingModel(int phase)
    {
        if (phase == 3)
        {
            Object.Destroy(UpgradingModel);
            UpgradingModel = null;
            return;
        }

        if (UpgradingModel != null)
        {
            Object.Destroy(UpgradingModel);
        }
        GameObject assetObj = (GameObject)AssetManager.GetAsset(string.Format("Building/{0}_{1:d02}.prefab", Type, phase));

        GameObject model = Object.Instantiate(assetObj as UnityEngine.Object) as GameObject;
        model.transform.parent = transform;
        model.name = "UpgradingBuilding";
        model.transform.localPosition = Vector3.zero;
        UpgradingModel = model;
    }

    /// <summary>
    /// Reads size and capacity through Id, so Type and Level must be set first.
    /// </summary>
    public virtual void InitStaticProperties()
    {
        Size = BuildingInfo.GetSize(Id);
        CapacityType = BuildingInfo.GetCapacityType(Id);
        Capacity = BuildingInfo.GetCapacity(Id);
    }

    /// <summary>
    /// Deselects first so the menus and base are hidden, then unregisters the cells, the upgrade
    /// count and the controller entry before destroying the object.
    /// </summary>
    protected virtual void Delete()
    {
        Deselect();
        CityBuildingCtrl.Instance.RemoveSingleBoundingArea(this);
        CountDown.gameObject.SetActive(false);
        CityBuildingCtrl.Instance.UpgradingBuildings -= 1;
        CityBuildingCtrl.Instance.DeleteBuilding(this);
        Destroy(gameObject);
    }

    public void LoadSmokingEffect()
    {
        // Keeps the loaded smoke transform in stayingSmoke.
        stayingSmoke = BuildingUtil.LoadAsBuildingParent(this, "Effect/stayingSmoke.prefab", "stayingSmoke");
    }
}
