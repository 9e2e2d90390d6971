/*
 * Builds and refreshes building GameObjects from server-style dictionaries that carry "bldtype",
 * "bldlvl", "bldcoor" and optional timing, resource and research fields. Each factory maps the
 * type and level to a config id, loads the prefab named by that config, attaches a
 * category-specific BuildingBase component, and fills it through UpdateDynamicProperties before
 * the component's own init calls run. The full, visit and arena paths share one cached 3D UI
 * panel, stored in a static field that is looked up lazily by name. UpdateBuilding re-runs the
 * same property and init sequence on an existing component, and LoadAsBuildingParent spawns a
 * short-lived effect at a building's position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuildingUtil
{
    private static Quaternion rot = Quaternion.identity;

    /// <summary>
    /// Translates the keys of "bld_rc_map" into capacity types; a key outside these three makes
    /// UpdateDynamicProperties throw KeyNotFoundException.
    /// </summary>
    private static Dictionary<string, CapacityType> ResourceTypeMap =
        new Dictionary<string, CapacityType> { {"cash", CapacityType.CashCapacity}, {"mine", CapacityType.MineCapacity}, { "dark", CapacityType.DarkCapacity } };

    private static Transform uiPanel3d = null;
    /// <summary>
    /// Lazily resolves "3dUiPanel" under the scene object "3dUiRoot" and reuses it. Unity's
    /// overloaded null check means a destroyed panel is looked up again. If "3dUiRoot" is absent,
    /// the lookup throws a NullReferenceException.
    /// </summary>
    public static Transform UIPanel3d
    {
        get
        {
            // Cache it.
            if (uiPanel3d == null)
            {
                GameObject uiRoot3d = GameObject.Find("3dUiRoot");
                uiPanel3d = uiRoot3d.transform.Find("3dUiPanel");
            }
            return uiPanel3d;
        }
    }

    /// <summary>
    /// 新建一个Building对象
    /// </summary>
    /// <param name="parent">新建的Building对象的父对象</param>
    /// <param name="data">包含Building详细信息的数据</param>
    /// <returns>新建好的BuildingBase对象，若res文件无法读取，则返回null</returns>
    public static BuildingBase NewBuilding(Transform parent, Dictionary<string, object> data)
    {
        var bldtype = (string)data["bldtype"];
        int bldlvl = Convert.ToInt32(data["bldlvl"]);
        // Level 0 is looked up as level 1, so type t at level 0 reads the same config row as level
        // 1. The component's Level still receives 0 from UpdateDynamicProperties.
        string id = UtilString.GetIdFromTypeLevel(bldtype, bldlvl == 0 ? bldlvl + 1 : bldlvl);

        // A missing "Size" entry is treated as meaning the type/level has no config row, and no
        // object is created.
        if (BuildingData.GetValueByKey(id, "Size") == null)
        {
            return null;
        }

        // "bldcoor" must be a list with at least two numeric entries, read as x then y.
        var coord = (List<object>)data["bldcoor"];
        int x = Convert.ToInt32(coord[0]);
        int y = Convert.ToInt32(coord[1]);

        BuildingCategory bldcat = BuildingInfo.GetCategory(id);
        var prefabName = (string)BuildingData.GetValueByKey(id, "ResourceId");
        GameObject prefab = (GameObject)AssetManager.GetAsset(GetBuildingPrefabPath(prefabName));
        if (!prefab) return null;

        GameObject obj = (GameObject)UnityEngine.Object.Instantiate(prefab);
        obj.tag = "Building";
        obj.transform.parent = parent;

        // 添加3dHud
        GameObject go = (GameObject)AssetManager.GetAsset(GetBuildingPrefabPath("3DBuildingHud"));
        if (!go) return null;
        GameObject instance = (GameObject)UnityEngine.Object.Instantiate(go);

        // Same lazy lookup as the UIPanel3d property, writing the shared field directly.
        if (uiPanel3d == null)
        {
            GameObject uiRoot3d = GameObject.Find("3dUiRoot");
            uiPanel3d = uiRoot3d.transform.Find("3dUiPanel");
        }
        // The HUD lives under the 3D UI panel rather than under the building, and is named after
        // the config id.
        instance.transform.parent = uiPanel3d;

        instance.name = id;

        GameObject baseObj = (GameObject)AssetManager.GetAsset("Building/BuildingBase.prefab");
        GameObject baseObject = (GameObject)UnityEngine.Object.Instantiate(baseObj);
        baseObject.name = "StaticBase";
        baseObject.transform.parent = obj.transform;
        // Destroy is deferred to the end of the frame, so the "Guangquan" child still exists
        // during the rest of this call. The prefab must contain a child by that name.
        UnityEngine.Object.Destroy(baseObject.transform.FindChild("Guangquan").gameObject);

        BuildingBase script;
        // Categories without a dedicated case fall back to a plain BuildingBase.
        switch (bldcat)
        {
            case BuildingCategory.Decoration:
                script = obj.AddComponent<DecorationBuilding>();
                break;
            case BuildingCategory.Normal:
                script = obj.AddComponent<NormalBuilding>();
                break;
            case BuildingCategory.Resource:
                script = obj.AddComponent<ResourceBuilding>();
                break;
            case BuildingCategory.Defense:
                script = obj.AddComponent<DefenseBuilding>();
                break;
            case BuildingCategory.Military:
                script = obj.AddComponent<MilitaryBuilding>();
                break;
            default:
                script = obj.AddComponent<BuildingBase>();
                break;
        }

        script.Coordinate = new Int2(x, y);
        script.Type = bldtype;
        script.Category = bldcat;
        script.IsDragging = false;
        script.Hud3D = instance.transform;
        // These lookups rely on the HUD prefab having children named CountDown, FullIndicator and
        // ResourceCollectionIcon; a missing one makes the SetActive calls below throw. All of them
        // and the base start hidden.
        script.CountDown = instance.transform.Find("CountDown");
        script.FullIndicator = instance.transform.Find("FullIndicator");
        script.ResourceCollectionIcon = instance.transform.Find("ResourceCollectionIcon");
        script.StaticBase = baseObject.transform;
        script.CountDown.gameObject.SetActive(false);
        script.ResourceCollectionIcon.gameObject.SetActive(false);
        script.FullIndicator.gameObject.SetActive(false);
        script.StaticBase.gameObject.SetActive(false);
        // Dynamic fields such as Level and the timers are written before InitStaticProperties,
        // Init and UpdateState run, so those calls already see the server values.
        UpdateDynamicProperties(script, data);
        script.InitStaticProperties();
        script.Init();
        script.UpdateState();
        // Only resource buildings get their capacity state evaluated after the general state
        // update.
        if (script is ResourceBuilding)
            ((ResourceBuilding)script).UpdateCapacityState();

        // 添加为静态Obstacle
        Obstacle.AddBuildObstacle(script.transform, script.Size);

        return script;
    }

    /// <summary>
    /// 新建未确认的Building对象
    /// </summary>
    public static BuildingBase NewUnconfirmedBuilding(Transform parent, Dictionary<string, object> building)
    {
        var bldtype = (string)building["bldtype"];
        int bldlvl = Convert.ToInt32(building["bldlvl"]);
        string id = UtilString.GetIdFromTypeLevel(bldtype, bldlvl == 0 ? bldlvl + 1 : bldlvl);

        if (BuildingData.GetValueByKey(id, "Size") == null)
        {
            return null;
        }

        var coord = (List<object>)building["bldcoor"];
        int x = Convert.ToInt32(coord[0]);
        int y = Convert.ToInt32(coord[1]);

        var prefabName = (string)BuildingData.GetValueByKey(id, "ResourceId");
        GameObject prefab = (GameObject)AssetManager.GetAsset(GetBuildingPrefabPath(prefabName));
        if (!prefab) return null;

        GameObject obj = (GameObject)UnityEngine.Object.Instantiate(prefab);
        obj.tag = "Building";
        obj.transform.parent = parent;

        // Always a plain BuildingBase, whatever the category. No HUD or static base is attached,
        // dynamic properties are not applied, and no obstacle is registered.
        var script = obj.AddComponent<BuildingBase>();

        obj.name = "Unconfirmed";
        script.Type = bldtype;
        script.Coordinate = new Int2(x, y);
        // Marked as both unconfirmed and dragging, so it starts as a placement preview that
        // follows input; the camera then centres on it.
        script.IsUnconfirmed = true;
        script.IsDragging = true;
        script.InitStaticProperties();
        script.Init();

        MainCamera.Instance.FocusAtCenter(script.transform.position);
        return script;
    }

    #region 斗兽场
    /// <summary>
    /// 加载一个斗兽场建筑
    /// </summary>
    public static GameObject NewArenaBuilding()
    {
        int size = 51;
        int level = 25;
        string name = "arenabuilding";

        GameObject prefab = (GameObject)AssetManager.GetAsset(GetBuildingPrefabPath(name));
        if (!prefab) return null;

        GameObject obj = (GameObject)UnityEngine.Object.Instantiate(prefab);
        obj.tag = "Building";
        obj.name = "arenabuilding";
        if (uiPanel3d == null)
        {
            GameObject uiRoot3d = GameObject.Find("3dUiRoot");
            uiPanel3d = uiRoot3d.transform.Find("3dUiPanel");
        }
        // The arena is parented to the 3D UI panel, not to a building parent, and placed at a
        // fixed local position there.
        obj.transform.parent = uiPanel3d;

        obj.transform.localPosition = new Vector3(63.70125f, 0.2f, 25f);

        // Clicks on the arena open it through BgClickCallBack, subject to the mission guide's
        // gate.
        UIEventListener.Get(obj).onClick += BgClickCallBack;

        Arena.ShowTheFirst();

        return obj;
    }

    private static void BgClickCallBack(GameObject go)
    {
        // While a guided mission restricts input, clicks on transforms the guide does not allow
        // are ignored.
        if (!BaseMissionGuide.ShouldClickResponse(go.transform))
        {
            return;
        }
        Arena.FirstTenOpen();
    }

    #endregion

    /// <summary>
    /// 新建游客视角的建筑对象
    /// </summary>
    /// <param name="parent">新建的Building对象的父对象</param>
    /// <param name="data">包含Building详细信息的数据</param>
    /// <returns>新建好的BuildingBase对象，若res文件无法读取，则返回null</returns>
    public static BuildingBase NewVisitBuilding(Transform parent, Dictionary<string, object> data)
    {
        var bldtype = (string)data["bldtype"];
        int bldlvl = Convert.ToInt32(data["bldlvl"]);
        string id = UtilString.GetIdFromTypeLevel(bldtype, bldlvl == 0 ? bldlvl + 1 : bldlvl);

        if (BuildingData.GetValueByKey(id, "Size") == null)
        {
            return null;
        }

        var coord = (List<object>)data["bldcoor"];
        int x = Convert.ToInt32(coord[0]);
        int y = Convert.ToInt32(coord[1]);

        BuildingCategory bldcat = BuildingInfo.GetCategory(id);
        var prefabName = (string)BuildingData.GetValueByKey(id, "ResourceId");
        GameObject prefab = (GameObject)AssetManager.GetAsset(GetBuildingPrefabPath(prefabName));
        if (!prefab) return null;

        GameObject obj = (GameObject)UnityEngine.Object.Instantiate(prefab);
        obj.tag = "Building";
        obj.transform.parent = parent;

        if (uiPanel3d == null)
        {
            GameObject uiRoot3d = GameObject.Find("3dUiRoot");
            uiPanel3d = uiRoot3d.transform.Find("3dUiPanel");
        }
        GameObject baseObj = (GameObject)AssetManager.GetAsset("Building/BuildingBase.prefab");
        GameObject baseObject = (GameObject)UnityEngine.Object.Instantiate(baseObj);
        baseObject.name = "StaticBase";
        baseObject.transform.parent = obj.transform;
        UnityEngine.Object.Destroy(baseObject.transform.FindChild("Guangquan").gameObject);

        BuildingBase script;
        switch (bldcat)
        {
            case BuildingCategory.Decoration:
                script = obj.AddComponent<DecorationBuilding>();
                break;
            case BuildingCategory.Normal:
                script = obj.AddComponent<NormalBuilding>();
                break;
            case BuildingCategory.Resource:
                script = obj.AddComponent<ResourceBuilding>();
                break;
            case BuildingCategory.Defense:
                script = obj.AddComponent<DefenseBuilding>();
                break;
            case BuildingCategory.Military:
                script = obj.AddComponent<MilitaryBuilding>();
                break;
            default:
                script = obj.AddComponent<BuildingBase>();
                break;
        }

        script.Coordinate = new Int2(x, y);
        script.Type = bldtype;
        script.Category = bldcat;
        script.IsDragging = false;
        script.StaticBase = baseObject.transform;
        script.StaticBase.gameObject.SetActive(false);
        UpdateDynamicProperties(script, data);
        script.InitStaticProperties();
        script.Init();
        if (script is ResourceBuilding)
            ((ResourceBuilding)script).UpdateCapacityState();

        // 添加为静态Obstacle
        Obstacle.AddBuildObstacle(script.transform, script.Size);

        return script;
    }

    /// <summary>
    /// 更新一个Building对象
    /// </summary>
    /// <param name="building">要更新的Building对象</param>
    /// <param name="data">新的Building详细信息数据</param>
    public static void UpdateBuilding(BuildingBase building, Dictionary<string, object> data)
    {
        // Runs the same order as creation: server values, then static properties, then state.
        // Resource buildings also refresh capacity and continue any pending upgrade request.
        UpdateDynamicProperties(building, data);
        building.InitStaticProperties();
        building.UpdateState();
        if (building is ResourceBuilding)
        {
            ((ResourceBuilding)building).UpdateCapacityState();
            ((ResourceBuilding)building).ContinueUpgradeRequest();
        }
    }

    /// <summary>
    /// 从data中解析出Building对象的动态属性，并用这些动态属性来设置building对象
    /// </summary>
    /// <param name="build">building对象</param>
    /// <param name="data">包含building信息的数据</param>
    private static void UpdateDynamicProperties(BuildingBase build, Dictionary<string, object> data)
    {
        int bldlvl = Convert.ToInt32(data["bldlvl"]);
        int bldCreateTime = !data.ContainsKey("bld_cr_tm") ? -1 : Convert.ToInt32(data["bld_cr_tm"]);
        int bldStartTime = !data.ContainsKey("bld_upgd_start_tm") ? -1 : Convert.ToInt32(data["bld_upgd_start_tm"]);
        int bldNeedTime = !data.ContainsKey("bld_upgd_need_tm") ? -1 : Convert.ToInt32(data["bld_upgd_need_tm"]);
        int bldlclt = !data.ContainsKey("bld_last_collect_tm") ? -1 : Convert.ToInt32(data["bld_last_collect_tm"]);
        int bldboostst = !data.ContainsKey("bld_boost_start_tm") ? -1 : Convert.ToInt32(data["bld_boost_start_tm"]);
        int bldboosttm = !data.ContainsKey("bld_boost_total_tm") ? -1 : Convert.ToInt32(data["bld_boost_total_tm"]);

        string researchTarget = string.Empty;
        int researchStartTime = 0; int researchNeedTime = 0;
        var researchInfo = !data.ContainsKey("bld_tech_research_info") ? new Dictionary<string, object>() : (Dictionary<string, object>)data["bld_tech_research_info"];
        // A non-empty research dictionary must contain all three research keys, or the indexer
        // throws.
        if (researchInfo.Count > 0)
        {
            researchTarget = (string)researchInfo["research_target"];
            researchStartTime = Convert.ToInt32(researchInfo["research_start_tm"]);
            researchNeedTime = Convert.ToInt32(researchInfo["research_need_tm"]);
        }

        // Each call builds a fresh resource dictionary, for example {"cash": 120, "mine": 40}
        // becomes {CashCapacity: 120, MineCapacity: 40}, and it replaces the building's previous
        // Resources.
        var tempDict = !data.ContainsKey("bld_rc_map") ? new Dictionary<string, object>() : (Dictionary<string, object>)data["bld_rc_map"];
        var bldrc = new Dictionary<CapacityType, int>();
        foreach (var item in tempDict)
        {
            bldrc.Add(ResourceTypeMap[item.Key], Convert.ToInt32(item.Value));
        }

        build.Level = bldlvl;
        build.CreatedTime = bldCreateTime;
        build.UpgradeStartTime = bldStartTime;
        build.UpgradeDuration = bldNeedTime;
        build.LastCollectTime = bldlclt;
        build.BoostStartTime = bldboostst;
        build.BoostDuration = bldboosttm;
        build.Resources = bldrc;
        build.ResearchTarget = researchTarget;
        build.ResearchStartTime = researchStartTime;
        build.ResearchDuration = researchNeedTime;
    }

    public static string GetBuildingUIPrefabPath(string name)
    {
        // UI paths carry no extension, for example "Hud" gives "UI/Building/Hud".
        return string.Format("UI/Building/{0}", name);
    }

    public static string GetBuildingPrefabPath(string name)
    {
        // Example: "arenabuilding" gives "Building/arenabuilding.prefab", the key passed to
        // AssetManager.GetAsset.
        return string.Format("Building/{0}.prefab", name);
    }
    /// <summary>
    /// Spawns the asset at the building's world position with no rotation, and it destroys itself
    /// after two seconds. The object is not made a child of the building. A null building or asset
    /// path returns null.
    /// </summary>
    public static Transform LoadAsBuildingParent(BuildingBase parent, string assetPath, string name)
    {
        if (parent == null)
            return null;

        if (assetPath == null)
            return null;

        GameObject prefab = (GameObject)AssetManager.GetAsset(assetPath);
        GameObject obj = (GameObject)UnityEngine.Object.Instantiate(prefab, parent.transform.position, Quaternion.identity);
        // Buildings with Size below 8 get scale 1; Size 8 or more doubles it, so Size 6 gives 1
        // and Size 9 gives 2.
        obj.transform.localScale = parent.Size < 8 ? Vector3.one : Vector3.one * 2f;
        if (name != null)
            obj.name = name;
        obj.SetActive(true);
        // The returned Transform is only valid for about two seconds, so callers should not keep
        // it.
        UnityEngine.Object.Destroy(obj.gameObject, 2.0f);
        return obj.transform;
    }

}
