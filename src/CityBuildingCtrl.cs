/*
 * Keeps the player's city buildings as children of one singleton object and indexes them three
 * ways: by uid, by type, and by grid cell, the cell index pointing to the building that covers
 * that cell. Server messages come in through the static S2C handlers, which update existing
 * buildings, create new ones and sync their coordinates; each new building is registered in all
 * indexes by InitSingleBuilding. A shop purchase places one unconfirmed building at a free spot
 * near the map center. The player drags it and then confirms it, which sends a create RPC, or
 * cancels it. Gesture handlers registered in OnEnable select buildings by tap and move them by
 * drag, using raycasts against the build area and the cell index. Most static helpers reach data
 * through the singleton, so they rely on Awake having run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家城市管理（所有建筑都是它的子对象）
/// </summary>
public class CityBuildingCtrl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared by Clear(true); several static handlers test it with Unity's
    /// implicit bool, which is also false for a destroyed object.
    /// </summary>
    private static CityBuildingCtrl _instance = null;
    public static CityBuildingCtrl Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// 返回玩家王城的建筑物信息
    /// </summary>
    /// <param name="json"></param>
    public static void S2CUpdateBuilding(System.Object json)
    {
        if (!_instance) return;
        // The message is a list: the building uid first, then a dictionary of building fields. A
        // known uid updates that building in place; an unknown uid creates a new child under this
        // object.
        List<System.Object> wrap = (List<System.Object>)json;
        if (_instance.KeyBuildings.ContainsKey((string)wrap[0]))
        {
            BuildingBase building = _instance.KeyBuildings[(string)wrap[0]];
            BuildingUtil.UpdateBuilding(building, (Dictionary<string, System.Object>)wrap[1]);
            // The shop's buildable counts are recomputed after every in-place update.
            BuildingShop.UpdateCanBuildCount();
        }
        else
        {
            BuildingBase building = BuildingUtil.NewBuilding(_instance.transform, (Dictionary<string, System.Object>)wrap[1]);
            // When NewBuilding returns null, the message is dropped and nothing is registered.
            if (building == null) return;
            // The uid is taken from the message rather than the field dictionary. It must be set
            // before InitSingleBuilding, which uses it as the KeyBuildings key and as the
            // GameObject name.
            building.Uid = (string)wrap[0];
            _instance.InitSingleBuilding(building);

            Login.initBuildingProgress(building.Id);

            // During the initial loading stage buildings arrive one message at a time. When the
            // registered count reaches the user's total, for example the 12th new uid when the
            // total is 12, loading ends and the guide and camera intro start.
            if (Loading.Type == Loading.LoadingType.FightProgress)
            {
                int allbuilding = UserData.GetTotalBuildingAmount();
                int cur = GetCurrentBuildingAmount();
                if (cur >= allbuilding)
                {
                    BuildingShop.UpdateCanBuildCount();
                    Loading.EndShow();
                    BaseMissionGuide.ShowNewbieGuideFrame();
                    MainCamera.Instance.PlayCameraInitEffect();
                }
            }
        }
    }

    /// <summary>
    /// 同步单个建筑物的坐标，移动时，不会变化
    /// </summary>
    public static void S2CMoveBuilding(System.Object json)
    {
        if (!_instance) return;
        List<System.Object> wrap = (List<System.Object>)json;

        // The list holds uid, x and y. Convert.ToInt32 accepts whichever numeric type the
        // deserializer produced, and SyncBuildingCoor ignores unknown uids and buildings being
        // dragged.
        _instance.SyncBuildingCoor((string)wrap[0], System.Convert.ToInt32(wrap[1]), System.Convert.ToInt32(wrap[2]));
    }
	
	/// <summary>
	/// 建造界面中，确定是否要建造当前正在处于未建造状态的建筑
	/// </summary>
	/// <param name="evtSender"></param>
	public static void ConfirmCreateBuilding(UIEventSender evtSender)
	{
		SelectArmy.UnselectAllSoldiers();
		
		// CanReach is set to false by ShowBase when the footprint overlaps occupied cells. On
		// failure the building stays pending so the player can move it somewhere else.
		if (!_instance.unconfirmedBuilding.CanReach)
		{
			AudioManager.PlayCannotReachAudio();
			TinyTip.Instance().SetTip("此处已被占用！请移动至空地。");
			return;
		}

        // When the builder limit is reached, the first upgrading building is offered in the
        // instant-completion panel, tagged with the Create follow-up. OnTap checks that follow-up
        // so it does not discard the pending building while the panel is in use.
        if (!CanCreateOrUpgradeBuild())
        {
            AudioManager.PlayWarningAudio();
            // Index 0 relies on at least one building being in the Upgrading state whenever the
            // limit check fails.
            BuildingBase building = Instance.GetUpgradingBuildings()[0];
            CompletedImmediately.Instance().SetVisible(true);
            CompletedImmediately.Instance().RefreshValue(building.gameObject, building.Type, building.Level);
            CompletedImmediately.SetFollowUp(CompletedImmediately.FollowUp.Create);
            return;
        }

		//send create msg...
		//string[]:	bldtype, xCoor, yCoor, cost

		List<object> list = new List<object>()
		{
			_instance.unconfirmedBuilding.Type,
			_instance.unconfirmedBuilding.Coordinate.x,
			_instance.unconfirmedBuilding.Coordinate.y,
			_instance.unconfirmedBuilding.CostGold
		};

		// Nothing is registered locally here. A building enters KeyBuildings and TypedBuildings
		// only through S2CUpdateBuilding.
		TcpRpc.Call(RpcDispatch.RPC_SERVER_CREATE_BUILDING, list);

		AudioManager.PlayFirstLevelBtnAudio();
		
		// The temporary building is destroyed right after the request is sent, whatever the server
		// answers.
		ClearUnconfirmedBuilding();

        // Removes the markers created for the preview in PurchaseBuildingRoutine.
        MassPointCtrl.DestroyMassPointOfAlphaBuilding();
    }

	/// <summary>
	/// 建造界面中，取消建造当前处于未建造状态的建筑
	/// </summary>
	/// <param name="evtSender"></param>
	public static void CancelCreateBuilding(UIEventSender evtSender)
	{
		AudioManager.PlayCancelCreateAudio();
		
		// Cancelling runs the same teardown as confirming, without the RPC.
		ClearUnconfirmedBuilding();

        MassPointCtrl.DestroyMassPointOfAlphaBuilding();
    }
	
	public static void ClearUnconfirmedBuilding()
	{
		// Returns at once when there is no instance or no pending building, so callers such as
		// OnTap and Clear can call it without checking first.
		if (!_instance || !_instance.unconfirmedBuilding) return;
		_instance.unconfirmedBuilding.Deselect();		
		Destroy(_instance.unconfirmedBuilding.gameObject);
		// Nulling the field ends placement mode, because LateUpdate, OnTap and the drag handlers
		// all branch on it.
		_instance.unconfirmedBuilding = null;
		
		BuildingHud.HideCreateCancelBtn();
	}

    /// <summary>
    /// 获取当前建筑数（忽略废墟）
    /// </summary>
    /// <returns></returns>
    public static int GetCurrentBuildingAmount()
    {
        // Counts distinct uids, which is the number S2CUpdateBuilding compares with the expected
        // total. Returns 0 with no instance or before Init has created the dictionaries.
        return _instance && _instance.KeyBuildings != null ? _instance.KeyBuildings.Count : 0;
    }

    /// <summary>
    /// 获取矿产资源收益
    /// </summary>
    public static int GetMineralTotalProduceSpeed()
    {
        // Has no ContainsKey check, so type b1001 must already be registered. Per-building
        // production is summed and multiplied by 60; two buildings producing 3 and 5 give (3+5)*60
        // = 480.
        List<BuildingBase> resList = CityBuildingCtrl.Instance.TypedBuildings["b1001"];
        int output = 0;
        foreach (BuildingBase bBase in resList)
        {            
            output += BuildingInfo.GetCashProducity(bBase.Id);
        }
        return output * 60;
    }

    /// <summary>
    /// Same shape as the mineral total, but sums GetMineProducity over type b1002; that type must
    /// also be registered.
    /// </summary>
    public static int GetGasTotalProduceSpeed()
    {
        List<BuildingBase> resList = CityBuildingCtrl.Instance.TypedBuildings["b1002"];
        int output = 0;
        foreach (BuildingBase bBase in resList)
        {
            output += BuildingInfo.GetMineProducity(bBase.Id);
        }
        return output * 60;
    } 

    /// <summary>
    /// 获取矿石仓库总 容量
    /// </summary>
    public static int GetMineralTotalCapacity()
    {
        // Capacity getters return 0 when no building of the type exists; otherwise they sum
        // GetCapacity over every building of that type.
        if (!Instance.TypedBuildings.ContainsKey("b1004"))
            return 0;

        List<BuildingBase> resList = CityBuildingCtrl.Instance.TypedBuildings["b1004"];
        int cap = 0;
        foreach (BuildingBase ip in resList)
        {
            cap += BuildingInfo.GetCapacity(ip.Id);
        }
        return cap;
    }

    public static int GetGasTotalCapacity()
    {
        if (!Instance.TypedBuildings.ContainsKey("b1005"))
            return 0;

        List<BuildingBase> resList = CityBuildingCtrl.Instance.TypedBuildings["b1005"];
        int cap = 0;
        // The foreach casts each element to ResourceBuilding, so every b1005 building must be that
        // subclass or an InvalidCastException is thrown.
        foreach (ResourceBuilding ip in resList)
        {
            cap += BuildingInfo.GetCapacity(ip.Id);
        }
        return cap;
    }

    public static int GetDarkMatterTotalCapacity()
    {
        if (!Instance.TypedBuildings.ContainsKey("b1006"))
            return 0;

        List<BuildingBase> resList = CityBuildingCtrl.Instance.TypedBuildings["b1006"];
        int cap = 0;
        // The same ResourceBuilding cast applies to every b1006 building.
        foreach (ResourceBuilding ip in resList)
        {
            cap += BuildingInfo.GetCapacity(ip.Id);
        }
        return cap;
    }

    /// <summary>
    /// 获取城堡(主堡)等级
    /// </summary>
    public static int GetHomeLevel()
    {
        // Reads the level of the first building registered under b1001, the type
        // InitSingleBuilding stores as Home. Returns 0 when none exists.
        if (!Instance.TypedBuildings.ContainsKey("b1001"))
            return 0;

        List<BuildingBase> bBase = Instance.TypedBuildings["b1001"];
        return bBase[0].Level;        
    }

    /// <summary>
    /// 根据建筑物的类型获得当前已经建造好的建筑物列表
    /// </summary>
    public static List<BuildingBase> GetBuildingsByType(string buildingType)
    {
        // Never returns null: a missing type, or a null dictionary before Init, gives a new empty
        // list. A found list is the live index list, so changing it changes TypedBuildings.
        List<BuildingBase> buildingList = null;
        if (Instance.TypedBuildings != null)
        {
            Instance.TypedBuildings.TryGetValue(buildingType, out buildingList);
        }
        if (buildingList == null)
        {
            buildingList = new List<BuildingBase>();
        }
        return buildingList;
    }

    /// <summary>
    /// 随机获取某个建筑物类型下的建筑物
    /// </summary>
    /// <param name="buildingType"></param>
    /// <returns></returns>
    public static BuildingBase RandomSelectOneBuilding(string buildingType)
    {
        List<BuildingBase> buildingList = GetBuildingsByType(buildingType);
        if (buildingList.Count == 0)
        {
            UtilLog.LogError("there is no buiding which type is :\t" + buildingType);
            return null;
        }
        // The index is Random.value times Count, truncated; with 3 buildings, 0.7 gives (int)2.1 =
        // 2.
        int random = (int)(Random.value * buildingList.Count);
        // The picked building also becomes the selection, replacing any earlier one.
        SetSelectedBuidlingLogic(buildingList[random]);
        return buildingList[random];
    }

    /// <summary>
    /// 获取相应分类下的建筑物信息
    /// </summary>
    public static List<BuildingBase> GetCustCategoryBuiidingIds(BuildingCategory category)
    {      
        // Scans every type list and keeps the buildings whose Category matches; within a type,
        // order follows registration.
        List<BuildingBase> ids = new List<BuildingBase>();
        foreach (KeyValuePair<string, List<BuildingBase>> keyValuePair in Instance.TypedBuildings)
        {
            foreach (BuildingBase list in keyValuePair.Value)
            {
                if (list.Category == category)
                {
                    ids.Add(list);
                }
            }
        }
        return ids;
    }

    /// <summary>
    /// 选中指定的城堡逻辑
    /// </summary>
    public static void SetSelectedBuidlingLogic(BuildingBase bBase)
    {
        if (bBase == null)
        {
            UtilLog.LogError("bBase is null");
            return;
        }
        UtilLog.LogNormal("SetSelectedBuidlingLogic:\t" + bBase.Type);
        // Only one building is selected at a time: the old one is deselected before the new one is
        // stored and selected.
        if (Instance.SelectedBuilding != null)
        {            
            Instance.SelectedBuilding.Deselect();
        }       
        Instance.SelectedBuilding = bBase;
        bBase.Select(); 
    }

    /// <summary> 
    /// 取消建筑选中
    /// </summary>
    public static void DeselectBuildings()
    {
        // Reads _instance without a null check, so the controller must exist.
        if (_instance.SelectedBuilding == null) return;

        _instance.SelectedBuilding.Deselect();
        _instance.SelectedBuilding = null;
    }
    /// <summary>
    /// 根据uid获取相应的建筑物
    /// </summary>
    public static BuildingBase GetBuildingLogicByUid(string uid)
    {
        // Logs and returns null for an unknown uid; GetBuildingByKey gives the same result without
        // logging.
        if (!Instance.KeyBuildings.ContainsKey(uid))
        {
            UtilLog.LogError("uid :\t " + uid + "is not exits!");
            return null;
        }
        return Instance.KeyBuildings[uid];
    }

    /// <summary>
    /// Collects the uids of all buildings of types b1007, b1013 and b1012, leaving out the one
    /// whose uid matches the argument. OnDragBegin passes the dragged building's uid so it is
    /// excluded from the markers.
    /// </summary>
    public static List<string> GetProductFactoryUids(string uid)
    {
        List<string> result = new List<string>();
        if (Instance.TypedBuildings.ContainsKey("b1007"))
        {
            List<BuildingBase> bList = Instance.TypedBuildings["b1007"];
            foreach (BuildingBase b in bList)
            {
                if (b.Uid != uid)
                {
                    result.Add(b.Uid);
                }
            }
        }
        if (Instance.TypedBuildings.ContainsKey("b1013"))
        {
            List<BuildingBase> bList = Instance.TypedBuildings["b1013"];
            foreach (BuildingBase b in bList)
            {
                if (b.Uid != uid)
                {
                    result.Add(b.Uid);
                }
            }
        }
        if (Instance.TypedBuildings.ContainsKey("b1012"))
        {
            List<BuildingBase> bList = Instance.TypedBuildings["b1012"];
            foreach (BuildingBase b in bList)
            {
                if (b.Uid != uid)
                {
                    result.Add(b.Uid);
                }
            }
        }
        return result;
    }

    private void Awake()
    {
        // The singleton is assigned before Init because Init goes through Instance when it creates
        // the arena building.
        _instance = this;
        IsMovingBuilding = false;
        Init();
    }

    public void OnEnable()
    {
        // All four handlers are registered with the same value 5000, which is also the value
        // OnDisable passes when unregistering them.
        FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 5000, new FingerManager.GestureFunc(OnTap));
        FingerManager.RegisterEvent(FingerManager.GestureType.DragBegin, 5000, new FingerManager.GestureFunc(OnDragBegin));
        FingerManager.RegisterEvent(FingerManager.GestureType.DragMove, 5000, new FingerManager.GestureFunc(OnDragMove));
        FingerManager.RegisterEvent(FingerManager.GestureType.DragEnd, 5000, new FingerManager.GestureFunc(OnDragEnd));
    }

    public void OnDisable()
    {
        // Handlers are removed by gesture type together with the value used at registration.
        FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 5000);
        FingerManager.UnregisterEvent(FingerManager.GestureType.DragMove, 5000);
        FingerManager.UnregisterEvent(FingerManager.GestureType.DragBegin, 5000);
        FingerManager.UnregisterEvent(FingerManager.GestureType.DragMove, 5000);
        FingerManager.UnregisterEvent(FingerManager.GestureType.DragEnd, 5000);
    }

    private void LateUpdate()
    {
        // The create/cancel buttons follow a pending building only while one exists. LateUpdate
        // runs after every Update, so the buttons use the building's final position for the frame.
        if (!unconfirmedBuilding) return;
        BuildingHud.UpdateCreateCancelBtnPos();
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// Each list keeps registration order, and a type's entry is removed when its last building is
    /// deleted.
    /// </summary>
    public Dictionary<string, List<BuildingBase>> TypedBuildings { get; private set; }        //建筑物的分类 = type
    public BuildingBase Home { get; private set; }              //城堡对象
    public BuildingBase Alliance { get; private set; }          //联盟大厅
    public BuildingBase FusionResearcher { get; private set; }  //融合研究院

    /// <summary>
    /// Every building passed through InitSingleBuilding is in both this dictionary and
    /// TypedBuildings; a pending building is in neither.
    /// </summary>
    public Dictionary<string, BuildingBase> KeyBuildings { get; private set; }//key为uid
    /// <summary>
    /// True from the start of a drag on the selected or pending building until its drag end; OnTap
    /// ignores taps while it is set.
    /// </summary>
    public bool IsMovingBuilding { get; set; }	//移动+拖动

    public BuildingBase SelectedBuilding { get; set; }      //选中的建筑

    /// <summary>
    /// One footprint object, created in InitBase and reused for whichever building is being moved.
    /// </summary>
    public GameObject DraggingBuildingBase { get; private set; }
    /// <summary>
    /// A flat list of the cells held by confirmed buildings, kept in step with the cell index.
    /// ShowBase tests a pending building's cells against it.
    /// </summary>
    public List<Int2> BoundingArea { get; private set; }	//所有建筑占据的坐标 

    public int UpgradingBuildings { get; set; }				//处于升级状态的建筑物数目.

    private bool disableDrag = false;
    /// <summary>
    /// While set, all three drag handlers return false before doing anything else.
    /// </summary>
    public bool DisableDrag
    {
        get { return disableDrag; }
        set
        {
            disableDrag = value;
        }
    }

    /// <summary>
    /// 初始化所有的建筑物
    /// </summary>
    public void Init()
    {
        if (BuildingArea == null)
        {
            // The BuildArea-tagged object is looked up once and cached in a static field that
            // SetBuildingAreaColor uses.
            BuildingArea = GameObject.FindGameObjectWithTag("BuildArea").transform;
        }

        // Null dictionaries mark first-time setup. When the data already exists, as after
        // Clear(false), only the object is reactivated.
        if (TypedBuildings == null || KeyBuildings == null)
        {
            Loading.ShowStage("正在获取建筑信息...", 49f, 60f);
            // Creates the shared footprint that ShowBase, ShowBaseStatus and HideBase rely on.
            InitBase();                                                  //建筑物移动范围
            BoundingArea = new List<Int2>();                      //新建区域
            TypedBuildings = new Dictionary<string, List<BuildingBase>>();      //已经建造好的建筑物分类
            KeyBuildings = new Dictionary<string, BuildingBase>();        //key-value形式保存不同的建筑物
            BuildingHud.Init();                                          //初始化Preset
            BuildingMenu.Init();                                         //初始化菜单面板

            // The dictionaries are created before this request is sent, and S2CUpdateBuilding
            // needs them to register buildings.
            TcpRpc.Call(RpcDispatch.RPC_SERVER_UPDATE_HOME, null);

            ArenaBuilding = Instance.PurchaseArenaBuilding();  //竞技场建筑
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    public void Clear(bool isDelete)
    {
        // Destroy is deferred to the end of the frame, so KeyBuildings can still be walked after
        // the call. Each Hud3D is destroyed separately. Clear(false) keeps all data so that Init
        // can reactivate the object.
        if (isDelete)
        {
            Destroy(gameObject);
            foreach (var building in KeyBuildings.Values)
            {
                Destroy(building.Hud3D.gameObject);
            }
            BuildingMenu.Clear();
            _instance = null;
        }
        else
        {
            if (SelectedBuilding) SelectedBuilding.Deselect();
            SelectedBuilding = null;
            if (unconfirmedBuilding) ClearUnconfirmedBuilding();
            gameObject.SetActive(false);
        }

        // The arena object is destroyed on both paths.
        if (ArenaBuilding != null)
        {
            Destroy(ArenaBuilding);
            ArenaBuilding = null;
        }
    }

    /// <summary>
    /// 建集市界面中，通过集市购买建筑，进入未建造状态
    /// 新建的建筑默认一级建筑
    /// </summary>
    public void PurchaseBuilding(string goodsId,int costGold)
    {
        // Purchase runs as a coroutine so that its first step can wait one frame.
        StartCoroutine(PurchaseBuildingRoutine(goodsId,costGold));
    }

    private IEnumerator PurchaseBuildingRoutine(string goodsId,int costGold)
    {
        //集市界面会覆盖主界面，等一帧再关闭摄像机交互功能
        yield return null;

        // The footprint size comes from the level-1 variant of the type. A size of 3, for example,
        // makes the free-space search step in blocks of 3 cells.
        string buildingType = BuildGoodInfo.GetBuildType(goodsId);
        int size = BuildingInfo.GetSize(UtilString.GetIdFromTypeLevel(buildingType, 1));
        Int2 coor = GetAvailableSpaceForNewBuilding(size);

        Dictionary<string, System.Object> param = new Dictionary<string, object>()
		{
			{"bldtype", buildingType},
			{"bldlvl", 1},//默认初始等级为1
			{"bldcoor", new List<object>(){coor.x,coor.y}}
		};

        //新建建筑物
        BuildingBase building = BuildingUtil.NewUnconfirmedBuilding(_instance.transform, param);
        // When creation fails, the routine logs and stops with nothing changed.
        if (building == null)
        {
            UtilLog.LogNormal("new building failed when PurchaseBuilding:" + goodsId + "," + costGold);
            yield break;
        }
        // The new building is held only as the pending building and as SelectedBuilding.
        // AddSingleBoundingArea skips unconfirmed buildings, and it is never added to KeyBuildings
        // or TypedBuildings.
        unconfirmedBuilding = building;
        unconfirmedBuilding.CostGold = costGold;

        //clean all before
        if (SelectedBuilding) SelectedBuilding.Deselect();

        //选中当前得建筑物
        SelectedBuilding = building;
        SelectedBuilding.Select();

        //显示取消、确认按钮
        BuildingHud.ShowCreateCanelBtn();

        // move to front
        building.FrontShow(true);

        //镜头置中
        MainCamera.Instance.FocusAtCenter(building.transform.localPosition);

        MassPointCtrl.StopSetting(true);
        // An empty uid is passed, so the list leaves out a factory only if its uid is empty.
        MassPointCtrl.CreateMassPointOfAlphaBuilding(GetProductFactoryUids(string.Empty));
    }

    /// <summary>
    /// 建造界面中正在建造的建筑物
    /// </summary>
    private BuildingBase unconfirmedBuilding;

    /// <summary>
    /// Every cell of a confirmed building's footprint maps to that building. AddSingleBoundingArea
    /// and RemoveSingleBoundingArea keep this index in step with BoundingArea.
    /// </summary>
    private readonly Dictionary<int, BuildingBase> indexedBuildings = new Dictionary<int, BuildingBase>();// 通过左下坐标快速查找建筑 

    /// <summary>
    /// 竞技场
    /// </summary>
    private GameObject ArenaBuilding = null;

    public GameObject PurchaseArenaBuilding()
    {
        // The arena is a separate GameObject, outside KeyBuildings; Clear destroys it.
        return BuildingUtil.NewArenaBuilding();
    }

    public int GetCurBuildNumByType(string buildType)
    {
        // Returns 0 for an unregistered type.
        return TypedBuildings.ContainsKey(buildType) ? TypedBuildings[buildType].Count : 0;
    }

    /// <summary>
    /// 根据建筑类型去获取此建筑物下所有建筑物的等级列表
    /// </summary>
    /// <param name="buildType"></param>
    /// <returns></returns>
    public List<int> GetCustBuildLevels(string buildType)
    {
        // Levels are returned in registration order; the list is empty for an unknown type.
        List<int> levelList = new List<int>();
        if (TypedBuildings.ContainsKey(buildType))
        {
            List<BuildingBase> list = TypedBuildings[buildType];
            foreach (BuildingBase building in list)
            {
                levelList.Add(building.Level);
            }
        }
        return levelList;
    }

    public int GetMainCastleLevel()
    {
        // Returns the first b1001 level, or -1 with an error log when there is none; GetHomeLevel
        // returns 0 in that case.
        List<int> levelList = GetCustBuildLevels("b1001");
        if(levelList.Count <= 0)
        {
            UtilLog.LogError("不存在这类建筑！");
            return -1;
        }
        return levelList[0];
    }

    public void ShowBase(BuildingBase building)
    {
        // The footprint is scaled to the building size and its texture is tiled to match. A size
        // of 3 gives scale (3,3,3) and a 3 by 3 tiling, so each cell shows one tile. It starts
        // green.
        DraggingBuildingBase.transform.localScale = new Vector3(building.Size, building.Size, building.Size);
        DraggingBuildingBase.transform.localPosition = new Vector3(building.transform.position.x, 0.4f, building.transform.position.z);
        DraggingBuildingBase.renderer.material.mainTextureScale = new Vector2(building.Size, building.Size);
        DraggingBuildingBase.renderer.material.color = Color.green;
        DraggingBuildingBase.SetActive(true);

        ShowBaseStatus(false);

        // A confirmed building gets the static look and stops here. Only a pending building gets
        // the moving look and the overlap test below.
        if (!building.IsUnconfirmed) return;

        ShowBaseStatus(true);

        // The test stops at the first of the building's cells found in BoundingArea; it then marks
        // the building unreachable and turns the footprint red.
        foreach (Int2 coor in building.BoundingArea)
        {
            if (BoundingArea.Contains(coor))
            {
                building.CanReach = false;
                DraggingBuildingBase.renderer.material.color = Color.red;
                break;
            }
        }
    }

    public void ShowBaseStatus(bool isMoving)
    {
        // isMoving=true hides the ring, shows the footprint renderer and shows the static base of
        // every building except the selected one. false reverses the ring and renderer and hides
        // all static bases.
        Transform Guangquan = Instance.DraggingBuildingBase.transform.FindChild("Guangquan");
        Guangquan.gameObject.SetActive(!isMoving);

        DraggingBuildingBase.renderer.enabled = isMoving;

        foreach (BuildingBase building in KeyBuildings.Values)
        {
            building.StaticBase.gameObject.SetActive(isMoving && building != SelectedBuilding);
        }
    }

    public void UpdateBasePos(Vector3 pos)
    {
        DraggingBuildingBase.transform.localPosition = pos;
    }

    public void UpdateBaseColor(bool canReach)
    {
        DraggingBuildingBase.renderer.material.color = canReach ? Color.green : Color.red;
    }

    public void HideBase()
    {
        DraggingBuildingBase.SetActive(false);
        foreach (BuildingBase building in KeyBuildings.Values)
        {
            building.StaticBase.gameObject.SetActive(false);
        }
    }

    public void RemoveSingleBoundingArea(BuildingBase building)
    {
        // Builds a new list without the building's cells. A cell listed for two buildings is
        // dropped for both.
        List<Int2> restBoundingArea = new List<Int2>();
        foreach (var coor in BoundingArea)
        {
            if (!building.BoundingArea.Contains(coor))
            {
                restBoundingArea.Add(coor);
            }
        }
        BoundingArea = restBoundingArea;

        //更新索引表
        foreach (Int2 coor in building.BoundingArea)
        {
            // Clears that building's cell keys so that GetBuildingByCoor and the free-space search
            // treat the cells as empty.
            indexedBuildings.Remove(UtilMap.MakeGridKey(coor.x, coor.y));
        }
    }

    public void AddSingleBoundingArea(BuildingBase building)
    {
        // Pending buildings never occupy cells. For confirmed ones, a later registration of a cell
        // overwrites the earlier index entry.
        if (building.IsUnconfirmed) return;

        BoundingArea.AddRange(building.BoundingArea);
        int key;
        foreach (Int2 coor in building.BoundingArea)//update indexed grid
        {
            key = UtilMap.MakeGridKey(coor.x, coor.y);
            indexedBuildings[key] = building;
        }
    }

    /// <summary>
    /// 通过唯一id获取相应的建筑物
    /// </summary>
    public BuildingBase GetBuildingByKey(string uid)
    {
        return KeyBuildings.ContainsKey(uid) ? KeyBuildings[uid] : null;
    }

    /// <summary>
    /// 当前是否有建筑物能升级,
    /// </summary>
    /// <returns></returns>
    public bool IsBuildingCanUpgrade(string type)
    {
        // Returns true as soon as any building of the type has a next-level limit within Home's
        // level. With home level 5 and a level-4 limit of 4, a level-3 building gives true. Home
        // must be set whenever the type exists.
        if (!TypedBuildings.ContainsKey(type)) return false;

        foreach (BuildingBase building in TypedBuildings[type])
        {
            int needHomeLv = BuildingInfo.GetInfoLimit(UtilString.GetIdFromTypeLevel(building.Type, building.Level + 1));
            if (Home.Level >= needHomeLv)
            {
                return true;
            }
        }
        return false;
    }

    public List<BuildingBase> GetFunctionalBuildingByType(string buildType)
    {
        // Every building of the type that is not Upgrading; the result is empty for an unknown
        // type.
        List<BuildingBase> buildingList = new List<BuildingBase>();
        if (!TypedBuildings.ContainsKey(buildType)) return buildingList;

        foreach (BuildingBase building in TypedBuildings[buildType])
        {
            if (building.State != BuildingState.Upgrading)
            {
                buildingList.Add(building);
            }
        }
        return buildingList;
    }


    public List<BuildingBase> GetUpgradingBuildingsByType(string buildType)
    {
        // The complement of GetFunctionalBuildingByType: only the Upgrading buildings of the type.
        List<BuildingBase> buildingList = new List<BuildingBase>();
        if (!TypedBuildings.ContainsKey(buildType)) return buildingList;

        foreach (BuildingBase building in TypedBuildings[buildType])
        {
            if (building.State == BuildingState.Upgrading)
            {
                buildingList.Add(building);
            }
        }
        return buildingList;
    }


    public List<BuildingBase> GetUpgradingBuildings()
    {
        // Scans all types at once; CanCreateOrUpgradeBuild compares this count with the builder
        // limit.
        List<BuildingBase> buildingList = new List<BuildingBase>();
        if (KeyBuildings == null || KeyBuildings.Count <= 0)
            return buildingList;

        foreach (BuildingBase building in KeyBuildings.Values)
        {
            if (building.State == BuildingState.Upgrading)
            {
                buildingList.Add(building);
            }
        }
        return buildingList;
    }
    /// <summary>
    /// 获取某类型下等级最高的建筑
    /// </summary>
    /// <returns></returns>
    public BuildingBase GetTopLevelBuildingByType(string buildType)
    {
        if (!TypedBuildings.ContainsKey(buildType)) return null;

        // Starting at -1 lets a building of level 0 be picked. The strict comparison keeps the
        // first of equal levels, and null is returned for an unknown type.
        int maxLevel = -1;
        BuildingBase topLevelBuilding = null;
        foreach (BuildingBase building in TypedBuildings[buildType])
        {
            if (building.Level <= maxLevel) continue;

            maxLevel = building.Level;
            topLevelBuilding = building;
        }
        return topLevelBuilding;
    }

    /// <summary>
    /// 新的建筑物被创建后调用（第一次加载、购买新建筑、从库里获取新建筑、升级，除了初次加载的情况外，均会把该建筑设为当前选中建筑
    /// </summary>
    private void InitSingleBuilding(BuildingBase building)
    {
        // The GameObject is renamed to its uid.
        building.gameObject.name = building.Uid;

        AddSingleBoundingArea(building);

        // Dictionary.Add throws on a duplicate uid; S2CUpdateBuilding calls this method only for
        // uids not yet present.
        KeyBuildings.Add(building.Uid, building);
        if (TypedBuildings.ContainsKey(building.Type))
        {
            TypedBuildings[building.Type].Add(building);
        }
        else
        {
            List<BuildingBase> list = new List<BuildingBase> { building };
            TypedBuildings.Add(building.Type, list);
        }

        // Building types b1001, b1020 and b1014 are also cached as Home, Alliance and
        // FusionResearcher; a later building of the same type replaces the reference.
        if (building.Type == "b1001")
        {
            Home = building;
        }
        if (building.Type == "b1020")
        {
            Alliance = building;
        }
        if (building.Type == "b1014")
        {
            FusionResearcher = building;
        }
        if (BaseMissionGuide.Instance != null)
        {
            BaseMissionGuide.Instance.OnNewBuildingCreated(building.Type);
        }
    }

    private void SyncBuildingCoor(string key, int x, int y)
    {
        if (!KeyBuildings.ContainsKey(key)) return;
        BuildingBase building = KeyBuildings[key];
        // A building the player is dragging keeps its position, so an incoming sync does not
        // override the drag in progress.
        if (building.IsDragging) return;

        building.UpdateCoor(new Int2(x, y));
    }

    /// <summary>
    /// 获取某坐标处的建筑
    /// </summary>
    public BuildingBase GetBuildingByCoor(Int2 coor)
    {
        int gridKey = UtilMap.MakeGridKey(coor.x, coor.y);
        try
        {
            // An empty cell raises KeyNotFoundException, which is turned into a null result.
            return indexedBuildings[gridKey];
        }
        catch (System.Collections.Generic.KeyNotFoundException)
        {
            return null;
        }
    }

    /// <summary>
    /// 根据屏幕坐标射线击中碰撞器，获取击中点和击中建筑
    /// </summary>
    public bool GetHitInfo(Vector2 fingerPos, out Vector3 hitPos, out BuildingBase hitBuilding)
    {
        // Returns false only when the ray misses the BuildArea ground. Otherwise it picks, in
        // order: the selected building if its collider was hit, the building indexed at the ground
        // cell, any building collider hit, or no building at all.
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(fingerPos.x, fingerPos.y, 0));
        RaycastHit[] hits = Physics.RaycastAll(ray);

        hitBuilding = null;
        hitPos = Vector3.zero;

        bool hitGround = false;

        foreach (RaycastHit hit in hits)
        {
            if (hit.collider.gameObject.tag == "BuildArea")
            {
                hitPos = hit.point;
                hitGround = true;
                break;
            }
        }

        if (!hitGround) { hitPos = Vector3.zero; return false; }

        foreach (RaycastHit hit in hits)
        {
            BuildingBase building = hit.collider.gameObject.GetComponent<BuildingBase>();
            if (building && building == SelectedBuilding)
            {
                hitBuilding = building;
                return true;
            }
        }

        //根据拾取到得点计算坐标
        Int2 coor = new Int2(Mathf.FloorToInt(hitPos.x), Mathf.FloorToInt(hitPos.z));
        // The ground point is floored to a cell; (12.7, 0, 30.2) becomes cell (12, 30).
        BuildingBase newBuilding = GetBuildingByCoor(coor);
        if (newBuilding != null)
        {
            hitBuilding = newBuilding;
            return true;
        }

        foreach (RaycastHit hit in hits)
        {
            BuildingBase building = hit.collider.gameObject.GetComponent<BuildingBase>();
            if (building)
            {
                hitBuilding = building;
                return true;
            }
        }

        //地面
        hitBuilding = null;
        return true;
    }

    //事件处理
    // 点击响应
    private bool OnTap(object param)
    {
        // On a UI touch every branch returns false. The pending building is discarded unless the
        // guide filters the touch or the instant-completion panel has the Create follow-up.
        if (UIManager.IsUITouched())
        {
            if (BaseMissionGuide.IsForceGuide())
            {
                return false;   // 新手引导阶段屏蔽掉其他点击
            }
            // 如果是事件 类 的触碰，此处就return false了
            if (UICamera.hoveredObject != null && !BaseMissionGuide.ShouldClickResponse(UICamera.hoveredObject.transform))
            {
                return false;
            }
            if (UICamera.selectedObject != null && !BaseMissionGuide.ShouldClickResponse(UICamera.selectedObject.transform))
            {
                return false;
            }

            // 完成即时是允许创建建筑的
            if (CompletedImmediately.GetFollowup() == CompletedImmediately.FollowUp.Create) return false;

            ClearUnconfirmedBuilding();
            return false;
        }

        List<object> list = (List<object>)param;
        // The second item of the gesture parameter list is the screen position.
        Vector2 fingerPos = (Vector2)list[1];

        Vector3 hitPos; BuildingBase hitBuilding;
        bool hitGround = GetHitInfo(fingerPos, out hitPos, out hitBuilding);

        TapEffect.ShowTapEffect(fingerPos, Color.yellow);

        // While a building is pending or being moved, taps never change the selection.
        if (unconfirmedBuilding) return true;   //已经处于未建造建筑状态，则不能选中其他已经建造的建筑，只能移动当前未建造的建筑
        if (IsMovingBuilding) return true;

        // 新手引导
        if (!BaseMissionGuide.ShouldClickResponse(hitBuilding == null ? null : hitBuilding.transform))
        {
            return true;
        }

        // A tap on empty ground clears the selection.
        if (hitBuilding == null)
        {
            if (SelectedBuilding != null)
            {
                SelectedBuilding.Deselect();
                SelectedBuilding = null;
            }
            return true;
        }
        if (!hitGround) return false;

        // Collection happens before the already-selected check, so tapping a selected resource
        // building still collects.
        if (hitBuilding is ResourceBuilding && ((ResourceBuilding)hitBuilding).CanCollect)
        {
            ((ResourceBuilding)hitBuilding).Collect(true);
        }

        if (hitBuilding == SelectedBuilding) return true;  //已经选中，不用重新再选

        if (SelectedBuilding != null)
        {
            SelectedBuilding.Deselect();
        }

        SelectedBuilding = hitBuilding;
        SelectedBuilding.Select();

        return true;
    }

    /// <summary>
    ///: 连拖的响应
    /// </summary>
    private bool OnDragBegin(object param)
    {
        if (!BaseMissionGuide.ShouldDragResponse()) return false;

        if (DisableDrag) return false;  // 屏蔽让场景移动

        if (UIManager.IsUITouched()) return false;

        // A pending building takes precedence over the selection for drags.
        if (unconfirmedBuilding) return UnconfirmedBuildingDragBegin(param);

        //处于拖拽移动状态.
        if (!SelectedBuilding) return false;

        Int2 startCoor = (Int2)ExtractFingerParam(param)[0];
        // A drag starts only when the finger begins on a cell inside the building's footprint;
        // otherwise nothing moves.
        if (!SelectedBuilding.BoundingArea.Contains(startCoor)) return false;

        IsMovingBuilding = true;

        //第一次开始移动时更新BoundingArea
        if (!SelectedBuilding.IsDragging)
        {
            // The building's cells are freed only when it is not already flagged as dragging, so
            // they are not removed twice.
            RemoveSingleBoundingArea(SelectedBuilding);
        }

        SelectedBuilding.MoveBegin();

        MassPointCtrl.CreateMassPointOfAlphaBuilding(GetProductFactoryUids(SelectedBuilding.Uid));
        return true;
    }

    private bool UnconfirmedBuildingDragBegin(object param)
    {
        Int2 startCoor = (Int2)ExtractFingerParam(param)[0];
        // No cells are freed here because a pending building never had any.
        if (!unconfirmedBuilding.BoundingArea.Contains(startCoor)) return false;

        IsMovingBuilding = true;
        unconfirmedBuilding.MoveBegin();
        return true;
    }

    /// <summary>
    /// 响应连拖的第二个阶段
    /// </summary>
    private bool OnDragMove(object param)
    {
        if (!BaseMissionGuide.ShouldDragResponse()) return false;

        if (DisableDrag) return false;  // 屏蔽让场景移动

        if (UIManager.IsUITouched()) return false;

        // A pending building is also SelectedBuilding, set in PurchaseBuildingRoutine, so this one
        // path moves both kinds.
        if (!SelectedBuilding || !IsMovingBuilding) return false;

        SelectedBuilding.MovingTo((Vector3)ExtractFingerParam(param)[1]);
        return true;
    }

    private bool OnDragEnd(object param)
    {
        if (!BaseMissionGuide.ShouldDragResponse()) return false;

        if (DisableDrag) return false;  // 屏蔽让场景移动

        // A pending building ends its drag through its own handler and skips the marker cleanup.
        if (unconfirmedBuilding) return UnconfirmedBuildingDragEnd(param);

        if (!SelectedBuilding || !IsMovingBuilding) return false;

        IsMovingBuilding = false;

        SelectedBuilding.MoveEnd();

        MassPointCtrl.DestroyMassPointOfAlphaBuilding();
        return true;
    }

    private bool UnconfirmedBuildingDragEnd(object param)
    {
        // Ignores a drag end that had no matching drag start.
        if (!IsMovingBuilding) return false;

        IsMovingBuilding = false;
        unconfirmedBuilding.MoveEnd();
        return true;
    }

    private void InitBase()
    {
        GameObject Prefab = (GameObject)AssetManager.GetAsset("Building/BuildingBase.prefab");
        // Instantiated under this object and hidden until ShowBase shows it.
        DraggingBuildingBase = Instantiate(Prefab) as GameObject;
        DraggingBuildingBase.transform.parent = transform;
        DraggingBuildingBase.name = "BuildingBase";
        DraggingBuildingBase.SetActive(false);
    }

    private object[] ExtractFingerParam(object param)
    {
        List<object> list = (List<object>)param;
        Vector2 fingerPos = (Vector2)list[1];
        Vector3 worldPos = MainCamera.Instance.GetEyesightPos(fingerPos);

        // Returns [cell, world point]. World (4.6, 0, 7.2) gives cell (4, 7); flooring turns -0.3
        // into -1.
        return new object[] { new Int2(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.z)), worldPos };
    }

    // 随机获取周边的一个坐标
    public Int2 GetAvailableSpaceForCitySide()
    {
        int list1_x1 = Random.Range(-25, 0);
        int list1_x2 = Random.Range(-25, 75);

        int list2_x1 = Random.Range(50, 75);
        int list2_x2 = Random.Range(-25, 75);

        int list3_y1 = Random.Range(0, 50);
        int list3_y2 = Random.Range(-25, 0);

        int list4_y1 = Random.Range(0, 50);
        int list4_y2 = Random.Range(50, 75);

        int final_x = Random.Range(0, 50);
        int final_y = Random.Range(0, 50);

        // The returned cell comes from two independent Random.Range(0, 50) integer draws, so each
        // coordinate is from 0 to 49.
        return new Int2(final_x, final_y);
    }

    public Int2 GetAvailableSpaceForNewBuilding(int size)
    {
        float t0 = Time.realtimeSinceStartup;
        List<Int2> available = new List<Int2>();//可用的坐标点列表
        // Only block origins aligned to multiples of size are tried, and size must be positive for
        // the loops to advance. With size 3 the last block starts at 48 and also checks cell 50.
        for (int y = 0; y < 50; y += size)
        {
            for (int x = 0; x < 50; x += size)
            {
                bool ok = true;
                for (int j = x; j < x + size; ++j)
                {
                    for (int i = y; i < y + size; ++i)
                    {
                        int gridKey = UtilMap.MakeGridKey(j, i);
                        if (!indexedBuildings.ContainsKey(gridKey)) continue;

                        ok = false;
                        break;
                    }
                    if (!ok) break;
                }
                if (ok) available.Add(new Int2(x, y));                  //将可用的坐标存储起来
            }
        }
        //计算离中心最近的坐标点
        Int2 result = new Int2(Map.CenterCoor.x, Map.CenterCoor.y);
        float minDistance = 100000;
        foreach (Int2 coor in available)                          //计算每个可用于摆放的点的距离
        {
            float curDistance = Int2.DistanceToCenter(coor);
            if (curDistance >= minDistance) continue;

            minDistance = curDistance;
            result = coor;
        }

        // Logs the search time in seconds as a warning.
        UtilLog.LogWarning(string.Format("Cost {0}", Time.realtimeSinceStartup - t0));
        return result;
    }

    //调整攻击范围的大小
    static void ActiveAttackRange(bool act)
    {
        if (outerAttackRange != null)
            outerAttackRange.gameObject.SetActive(act);
    }

    /// <summary>
    /// One range object, reparented under whichever defense building is shown.
    /// </summary>
    public static Transform outerAttackRange = null;

    public static Transform BuildingArea = null;

    /// <summary>
    /// 显示防御建筑的攻击范围
    /// </summary>
    /// <param name="buildingLogic">建筑物的逻辑</param>
    public static void ShowAttackRange(BuildingBase buildingLogic)
    {
        // The range object is created the first time it is needed.
        if (outerAttackRange == null)
        {
            //初始化攻击范围的预制件体
            GameObject Prefab = (GameObject)AssetManager.GetAsset("Building/Widget/OuterAttackRange.prefab");
            GameObject newGO = Instantiate(Prefab) as GameObject;
            outerAttackRange = newGO.transform;
        }

        if (buildingLogic == null)
        {
            ActiveAttackRange(false);
            UtilLog.LogError("bad building when show attack scope");
            return;
        }

        ActiveAttackRange(true);

        //暗影范围
        float blindRadio = BuildingInfo.GetBlindRange(buildingLogic.Id) * 2;
        //攻击范围
        float attackRadio = FightBuildingDataInfo.GetFloat(buildingLogic.Id, "range") * 2;

        Vector3 pos = buildingLogic.transform.localPosition;

        if (buildingLogic is DefenseBuilding)
        {
            // The scale is twice the "range" value, as a diameter: a range of 4.5 gives a 9 by 9
            // disc, 0.1 thick, centered on the building after reparenting.
            outerAttackRange.localScale = new Vector3(attackRadio, 0.1f, attackRadio);
            outerAttackRange.parent = buildingLogic.transform;
            outerAttackRange.localPosition = Vector3.zero;
        }
        else
        {
            // Buildings that are not DefenseBuilding hide the range.
            ActiveAttackRange(false);
        }
    }

    /// <summary>
    /// 不显示任何攻击范围
    /// </summary>
    public static void HideAttackRange()
    {
        ActiveAttackRange(false);
    }

    public void DeleteBuilding(BuildingBase building)
    {
        KeyBuildings.Remove(building.Uid);
        // The building must be registered, or the type indexer throws. BoundingArea, the cell
        // index and the GameObject are not changed here.
        TypedBuildings[building.Type].Remove(building);
        if (TypedBuildings[building.Type].Count == 0)
        {
            TypedBuildings.Remove(building.Type);
        }

        if (building.Type == "b1001")
        {
            Home = null;
        } if (building.Type == "b1020")
        {
            Alliance = null;
        }
        if (building.Type == "b1014")
        {
            FusionResearcher = null;
        }
    }

    /// <summary>
    /// get the selected building or unconfirmed building
    ///newbie guide module will use it
    /// </summary>
    public static BuildingBase GetSelectedBuilding()
    {
        if (_instance == null)
            return null;

        // A pending building is returned before the selected one.
        if (_instance.unconfirmedBuilding != null)
        {
            return _instance.unconfirmedBuilding;
        }
        if (_instance.SelectedBuilding != null)
        {
            return _instance.SelectedBuilding;
        }
        return null;
    }

    /// <summary>
    ///set a building's area color
    /// </summary>
    public static void SetBuildingAreaColor(Color col)
    {
        if (BuildingArea == null)
            return;
        BuildingArea.renderer.material.color = col;
    }

    public static void UnselectCurBuilding()
    {
        // Checks Instance for null before touching the selection.
        if (Instance == null)
            return;

        if (Instance.SelectedBuilding == null)
            return;

        Instance.SelectedBuilding.Deselect();
        Instance.SelectedBuilding = null;
    }

    public static bool CanCreateOrUpgradeBuild()
    {
        int nowCount = _instance.GetUpgradingBuildings().Count;
        // With one free builder the limit is 2. Two upgrading buildings give 2 < 2, which is
        // false, so creating or upgrading is blocked.
        int maxCount = VipInfo.GetFreeBuilderAmount(VipCtrl.vipLevel) + 1;
        return nowCount < maxCount;
    }
}
