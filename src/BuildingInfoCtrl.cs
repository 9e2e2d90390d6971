/*
 * Builds, fills and tears down a single shared detail panel for one building. Each of the three
 * static Show entry points creates the panel on first use through Init, picks where the building
 * comes from, then calls RefreshValue and RefreshUpgradeButton before activating the panel.
 * RefreshValue looks up the config id for the type and level, swaps in a stripped copy of the
 * model, fills the HP row, and hands off by category to the defense or resource row builders. The
 * ignoreSelectedBuildng flag is set on every Show call. It decides whether live building state and
 * the upgrade controls are used, and whether Hide restores the main info and building menu.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 建筑物详细信息面板
/// </summary>
public class BuildingInfoCtrl : MonoBehaviour
{
    /// <summary>
    /// 单例
    /// </summary>
    private static BuildingInfoCtrl instance = null;

    /// <summary>
    /// 当前选中建筑
    /// </summary>
    public BuildingBase SelectedBuilding = null;

    /// <summary>
    /// 模型容器
    /// </summary>
    public Transform ModelContainer = null;

    /// <summary>
    /// 升级按钮
    /// </summary>
    public Transform UpgradeButton = null;

    /// <summary>
    /// 建筑名称控件
    /// </summary>
    public UILabel Name = null;

    /// <summary>
    /// 建筑等级控件
    /// </summary>
    public UILabel Level = null;

    /// <summary>
    /// 建筑描述控件
    /// </summary>
    public UILabel Desc = null;

    /// <summary>
    /// 血量条（布局）
    /// </summary>
    public Transform Hp = null;

    /// <summary>
    /// 血量值控件
    /// </summary>
    public UILabel HpValue = null;

    /// <summary>
    /// 血量进度条
    /// </summary>
    public UISlider HpProgress = null;

    /// <summary>
    /// 血量下一级进度条
    /// </summary>
    public UISlider HpProgress2 = null;

    /// <summary>
    /// 地面攻击力条（布局）
    /// </summary>
    public Transform AtkGround = null;

    /// <summary>
    /// 地面攻击力值控件
    /// </summary>
    public UILabel AtkGroundValue = null;

    /// <summary>
    /// 地面攻击力进度条
    /// </summary>
    public UISlider AtkGroundProgress = null;

    /// <summary>
    /// 地面攻击力下一级进度条
    /// </summary>
    public UISlider AtkGroundProgress2 = null;

    /// <summary>
    /// 空中攻击力条（布局）
    /// </summary>
    public Transform AtkAir = null;

    /// <summary>
    /// 空中攻击力值控件
    /// </summary>
    public UILabel AtkAirValue = null;

    /// <summary>
    /// 空中攻击力进度条
    /// </summary>
    public UISlider AtkAirProgress = null;

    /// <summary>
    /// 空中攻击力下一级进度条
    /// </summary>
    public UISlider AtkAirProgress2 = null;

    /// <summary>
    /// 攻击半径条（布局）
    /// </summary>
    public Transform AtkRange = null;

    /// <summary>
    /// 攻击半径值控件
    /// </summary>
    public UILabel AtkRangeValue = null;

    /// <summary>
    /// 攻击半径进度条
    /// </summary>
    public UISlider AtkRangeProgress = null;

    /// <summary>
    /// 攻击半径下一级进度条
    /// </summary>
    public UISlider AtkRangeProgress2 = null;

    /// <summary>
    /// 资源容量条（布局）
    /// </summary>
    public Transform Capacity = null;

    /// <summary>
    /// 资源容量值
    /// </summary>
    public UILabel CapacityValue = null;

    /// <summary>
    /// 资源容量进度条
    /// </summary>
    public UISlider CapacityProgress = null;

    /// <summary>
    /// 资源容量下一级进度条
    /// </summary>
    public UISlider CapacityProgress2 = null;

    /// <summary>
    /// 当前资源容量进度条
    /// </summary>
    public UISlider CapacityProgress3 = null;

    /// <summary>
    /// 总资源容量条（布局）
    /// </summary>
    public Transform TotalCapacity = null;

    /// <summary>
    /// 总资源容量值控件
    /// </summary>
    public UILabel TotalCapacityValue = null;

    /// <summary>
    /// 总资源容量容量进度条
    /// </summary>
    public UISlider TotalCapacityProgress = null;

    /// <summary>
    /// 总资源容量下一级进度条
    /// </summary>
    public UISlider TotalCapacityProgress2 = null;

    /// <summary>
    /// 人口条（布局）
    /// </summary>
    public Transform Population = null;

    /// <summary>
    /// 人口值控件
    /// </summary>
    public UILabel PopulationValue = null;

    /// <summary>
    /// 人口进度条
    /// </summary>
    public UISlider PopulationProgress = null;

    /// <summary>
    /// 人口下一级进度条
    /// </summary>
    public UISlider PopulationProgress2 = null;

    /// <summary>
    /// 产出条（布局）
    /// </summary>
    public Transform Producity = null;

    /// <summary>
    /// 产出控件
    /// </summary>
    public UILabel ProducityValue = null;

    /// <summary>
    /// 产出进度条
    /// </summary>
    public UISlider ProducityProgress = null;

    /// <summary>
    /// 产出下一级进度条
    /// </summary>
    public UISlider ProducityProgress2 = null;

    /// <summary>
    /// 资源消耗图标
    /// </summary>
    public UISprite ExpenseSprite = null;

    /// <summary>
    /// 暗物质消耗图标
    /// </summary>
    public UISprite DarkExpenseSprite = null;

    /// <summary>
    /// 资源消耗控件
    /// </summary>
    public UILabel ExpenseLabel = null;

    /// <summary>
    /// 暗物质消耗控件
    /// </summary>
    public UILabel DarkExpenseLabel = null;

    /// <summary>
    /// 水晶消耗图标
    /// </summary>
    public UISprite MineralExpenseSprite = null;

    /// <summary>
    /// 水晶消耗控件
    /// </summary>
    public UILabel MineralExpenseLabel = null;

    /// <summary>
    /// 临时仓库条（布局）
    /// </summary>
    public Transform TempRepository = null;

    /// <summary>
    /// 临时仓库值
    /// </summary>
    public UILabel TempRepositoryValue = null;

    /// <summary>
    /// 临时仓库进度条
    /// </summary>
    public UISlider TempRepositoryProgress = null;

    /// <summary>
    /// 临时仓库下一级进度条
    /// </summary>
    public UISlider TempRepositoryProgress2 = null;

    /// <summary>
    /// 需求主基地等级
    /// </summary>
    public UILabel RequireLevel = null;

    /// <summary>
    /// 需求时间
    /// </summary>
    public UILabel RequireTime = null;

    /// <summary>
    /// 当前模型
    /// </summary>
    private GameObject currentModel = null;

    /// <summary>
    /// 是否忽略选择建筑
    /// true：点击建造中，已造建筑，不变选择建筑
    /// false：点击已造建筑，拖动建造中建筑，改变选择建筑
    /// </summary>
    private bool ignoreSelectedBuildng = false;

    /// <summary>
    /// Only the Show overload that takes a model sets this callback; the other Show overloads leave
    /// it as it was. Hide runs it once and then clears it, so a callback never fires twice.
    /// </summary>
    private BuildingInfoCallback onHideCallback = null;

    /// <summary>
    /// Parameterless callback that Hide invokes after the panel has been deactivated.
    /// </summary>
    public delegate void BuildingInfoCallback();

    /// <summary>
    /// 获取实例
    /// </summary>
    public static BuildingInfoCtrl Instance
    {
        // Null until Init has created the panel, and null again after Clear(true) destroys it;
        // static callers check it with the Unity boolean test before use.
        get { return instance; }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private static void Init()
    {
        // Instantiates the panel prefab under the stretch panel with the name BuildingInfoPanel,
        // which is the name every absolute path in Awake expects.
        Transform newPanelTransform = UIManager.InstantiateToParent("UI/Panels/BuildingInfoPanel", "/UIRoot/Camera/Stretch/StretchPanel", "BuildingInfoPanel");
        // Adding the component runs Awake immediately when the object is active. Awake assigns the
        // static instance, so the Show methods can use instance straight after calling Init.
        newPanelTransform.gameObject.AddComponent<BuildingInfoCtrl>();
    }

    /// <summary>
    /// 显示
    /// </summary>
    public static void Show(GameObject newModel, string type, int level, BuildingInfoCallback callback)
    {
        // The main info and building menu are hidden while the panel is open; Hide only restores
        // them when ignoreSelectedBuildng is false.
        MainInfo.JustUnActive();
        BuildingMenu.Hide();

        if (!instance)
        {
            Init();
        }

        instance.onHideCallback = callback;
        // True marks a preview of an arbitrary model rather than a live building.
        // RefreshUpgradeButton then hides all upgrade controls without touching SelectedBuilding,
        // and Hide skips restoring the main UI.
        instance.ignoreSelectedBuildng = true;

        // RefreshValue runs before RefreshUpgradeButton because it rebuilds the model and stat
        // rows, while the button refresh only toggles the cost and upgrade widgets.
        instance.RefreshValue(newModel, type, level);
        instance.RefreshUpgradeButton();
        instance.gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示
    /// </summary>
    public static void Show()
    {
        // Without a selection in the city controller there is nothing to show, so the panel is
        // neither created nor opened.
        if (CityBuildingCtrl.Instance.SelectedBuilding == null)
        {
            // 建筑没选中
            return;
        }

        MainInfo.JustUnActive();
        BuildingMenu.Hide();

        if (!instance)
        {
            Init();
        }

        // False lets RefreshUpgradeButton and ShowResourceInfo read live state from
        // SelectedBuilding, and makes Hide bring back the main info and building menu.
        instance.ignoreSelectedBuildng = false;

        // 获取选中建筑
        instance.SelectedBuilding = CityBuildingCtrl.Instance.SelectedBuilding;
        // The live building's own GameObject is passed in as the model; SwitchModel clones it, so
        // the scene object itself is not modified.
        instance.RefreshValue(instance.SelectedBuilding.gameObject, instance.SelectedBuilding.Type, instance.SelectedBuilding.Level);
        instance.RefreshUpgradeButton();
        instance.gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示访问
    /// </summary>
    public static void ShowVisit()
    {
        // Visit mode takes its selection from VisitCtrl instead of CityBuildingCtrl; with no
        // selection it returns before creating or opening anything.
        if (VisitCtrl.Instance.SelectedBuilding == null)
        {
            // 建筑没选中
            return;
        }

        // Unlike Show, this does not hide MainInfo; it only hides the visit variant of the
        // building menu.
        BuildingMenu.IHideVisit();

        if (!instance)
        {
            Init();
        }

        instance.ignoreSelectedBuildng = false;

        // 获取选中建筑
        instance.SelectedBuilding = VisitCtrl.Instance.SelectedBuilding;
        instance.RefreshValue(instance.SelectedBuilding.gameObject, instance.SelectedBuilding.Type, instance.SelectedBuilding.Level);
        // RefreshUpgradeButton runs first, and the Find calls below then force its upgrade button
        // and gas cost widgets off, so visitors get the stats without upgrade controls.
        instance.RefreshUpgradeButton();
        instance.gameObject.SetActive(true);
        instance.transform.Find("UpgradeBtn").gameObject.SetActive(false);
        instance.transform.Find("CloseBtn").gameObject.SetActive(false);
        // CloseBtn2 replaces CloseBtn in visit mode; Close2 is the handler that reverses visit
        // mode by showing the visit menu and reactivating VisitCtrl.
        instance.transform.Find("CloseBtn2").gameObject.SetActive(true);
        instance.transform.Find("InfoValues/ExpenseLabel").gameObject.SetActive(false);
        instance.transform.Find("InfoValues/ExpenseSprite").gameObject.SetActive(false);
        // VisitCtrl.Instance is checked here even though it was dereferenced above, then turned
        // off while the panel is open.
        if(VisitCtrl.Instance)
        {
            VisitCtrl.Instance.SetActive(false);
        }      
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public static void Hide()
    {
        // Hide is a no-op when the panel was never created or is already inactive, so calling it
        // repeatedly is harmless.
        if (!instance || !instance.gameObject.activeInHierarchy)
        {
            return;
        }

        instance.gameObject.SetActive(false);

        // The callback runs after the panel is already inactive and is cleared right away, so a
        // Show call made inside the callback keeps whatever callback it sets.
        if (instance.onHideCallback != null)
        {
            instance.onHideCallback();
            instance.onHideCallback = null;
        }

        // Preview mode (opened with an explicit model) does not restore MainInfo or BuildingMenu;
        // its caller is expected to handle that through the callback.
        if (instance.ignoreSelectedBuildng)
        {
            return;
        }

        MainInfo.JustActive();
        BuildingMenu.Show();

    }

    /// <summary>
    /// 清理
    /// </summary>
    /// <param name="isDelete">是否删除内存</param>
    public void Clear(bool isDelete)
    {
        // With isDelete false nothing happens at all, not even hiding; the panel object and
        // singleton stay alive.
        if (!isDelete)
        {
            return;
        }

        // 删除内存
        Destroy(gameObject);
        // Clearing the static reference makes the next Show call run Init and build a fresh panel.
        instance = null;
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    /// <param name="evtsender">按钮事件</param>
    public static void Close(UIEventSender evtsender)
    {
        // Plays the button sound first and then uses the normal Hide path, so the callback and
        // main UI restoration rules apply.
        AudioManager.PlaySecondLevelBtnAudio();

        Hide();
    }
    /// <summary>
    /// 访问的关闭
    /// </summary>
    /// <param name="evtsender"></param>
    public static void Close2(UIEventSender evtsender)
    {
        // Visit close does not go through Hide: it skips the callback and the MainInfo restore and
        // instead returns to the visit menu.
        AudioManager.PlaySecondLevelBtnAudio();

        instance.gameObject.SetActive(false);

        BuildingMenu.ShowVisit();

        if (VisitCtrl.Instance)
        {
            VisitCtrl.Instance.SetActive(true);
        }      
    }

    /// <summary>
    /// 升级建筑
    /// </summary>
    /// <param name="evtsender"></param>
    public static void Upgrade(UIEventSender evtsender)
    {
        // With no live selection there is nothing to upgrade. In preview mode SelectedBuilding can
        // still hold an earlier selection, but the upgrade button is hidden then.
        if (instance.SelectedBuilding == null)
        {
            return;
        }

        // The building decides itself whether it can upgrade; this panel only forwards the
        // request.
        instance.SelectedBuilding.TryUpgrade();
    }

    /// <summary>
    /// 刷新升级
    /// </summary>
    public static void RefreshUpgrade()
    {
        // Does nothing if the panel is missing or closed, so it can be called on every upgrade
        // start regardless of panel state.
        if (!instance || !instance.gameObject.activeInHierarchy)
        {
            return;
        }

        // 升级开始就关闭

        BuildingMenu.Hide();

        // Recomputes visibility; once the building state is Upgrading or Researching the button
        // and cost widgets are hidden.
        instance.RefreshUpgradeButton();
    }


    /// <summary>
    /// 首次更新
    /// </summary>
    private void Awake()
    {
        // Assigned first so that Show can use instance as soon as Init returns.
        instance = this;
        // Every lookup uses an absolute path under BuildingInfoPanel, so these only resolve when
        // the panel is placed where Init puts it.
        UpgradeButton = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/UpgradeBtn");
        ModelContainer = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/Model");
        Name = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/Name").GetComponent<UILabel>();
        Level = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/Level").GetComponent<UILabel>();
        Desc = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/Desc").GetComponent<UILabel>();
        ExpenseSprite = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/ExpenseSprite").GetComponent<UISprite>();
        ExpenseLabel = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/ExpenseLabel").GetComponent<UILabel>();
        DarkExpenseLabel = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/DarkExpenseLabel").GetComponent<UILabel>();
        DarkExpenseSprite = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/DarkExpenseSprite").GetComponent<UISprite>();
        MineralExpenseLabel = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/MineralExpenseLabel").GetComponent<UILabel>();
        MineralExpenseSprite = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/MineralExpenseSprite").GetComponent<UISprite>();
        RequireLevel = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/RequireLevel").GetComponent<UILabel>();
        RequireTime = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/RequireTime").GetComponent<UILabel>();

        // Each stat row has the same layout: a Value label, ProgressBar for the current level and
        // ProgressBar2 for the next level, all relative to the row's transform.
        Hp = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/Infos/Hp");
        HpValue = Hp.Find("Value").GetComponent<UILabel>();
        HpProgress = Hp.Find("ProgressBar").GetComponent<UISlider>();
        HpProgress2 = Hp.Find("ProgressBar2").GetComponent<UISlider>();

        AtkGround = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/Infos/Attack1");
        AtkGroundValue = AtkGround.Find("Value").GetComponent<UILabel>();
        AtkGroundProgress = AtkGround.Find("ProgressBar").GetComponent<UISlider>();
        AtkGroundProgress2 = AtkGround.Find("ProgressBar2").GetComponent<UISlider>();

        AtkAir = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/Infos/Attack2");
        AtkAirValue = AtkAir.Find("Value").GetComponent<UILabel>();
        AtkAirProgress = AtkAir.Find("ProgressBar").GetComponent<UISlider>();
        AtkAirProgress2 = AtkAir.Find("ProgressBar2").GetComponent<UISlider>();

        AtkRange = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/Infos/AttackRange");
        AtkRangeValue = AtkRange.Find("Value").GetComponent<UILabel>();
        AtkRangeProgress = AtkRange.Find("ProgressBar").GetComponent<UISlider>();
        AtkRangeProgress2 = AtkRange.Find("ProgressBar2").GetComponent<UISlider>();

        Capacity = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/Infos/Capacity");
        CapacityValue = Capacity.Find("Value").GetComponent<UILabel>();
        CapacityProgress = Capacity.Find("ProgressBar").GetComponent<UISlider>();
        CapacityProgress2 = Capacity.Find("ProgressBar2").GetComponent<UISlider>();
        // Capacity is the only row with a third bar; ShowResourceInfo uses it for the
        // current-level capacity while ProgressBar shows the stored amount.
        CapacityProgress3 = Capacity.Find("ProgressBar3").GetComponent<UISlider>();

        TotalCapacity = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/Infos/TotalCapacity");
        TotalCapacityValue = TotalCapacity.Find("Value").GetComponent<UILabel>();
        TotalCapacityProgress = TotalCapacity.Find("ProgressBar").GetComponent<UISlider>();
        TotalCapacityProgress2 = TotalCapacity.Find("ProgressBar2").GetComponent<UISlider>();

        Population = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/Infos/Population");
        PopulationValue = Population.Find("Value").GetComponent<UILabel>();
        PopulationProgress = Population.Find("ProgressBar").GetComponent<UISlider>();
        PopulationProgress2 = Population.Find("ProgressBar2").GetComponent<UISlider>();

        Producity = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/Infos/Producity");
        ProducityValue = Producity.Find("Value").GetComponent<UILabel>();
        ProducityProgress = Producity.Find("ProgressBar").GetComponent<UISlider>();
        ProducityProgress2 = Producity.Find("ProgressBar2").GetComponent<UISlider>();

        TempRepository = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/Infos/TempRepository");
        TempRepositoryValue = TempRepository.Find("Value").GetComponent<UILabel>();
        TempRepositoryProgress = TempRepository.Find("ProgressBar").GetComponent<UISlider>();
        TempRepositoryProgress2 = TempRepository.Find("ProgressBar2").GetComponent<UISlider>();
    }

    /// <summary>
    /// 刷新值
    /// </summary>
    /// <param name="type">建筑类型</param>
    /// <param name="level">建筑等级</param>
    private void RefreshValue(GameObject newModel, string type, int level)
    {
        // 临时建筑等级为0
        string id = UtilString.GetIdFromTypeLevel(type, level == 0 ? level + 1 : level);

        // Level 0 marks a building still being placed; config lookups here use level 1 instead,
        // for example type and level 0 look up the same id as level 1.
        SwitchModel(newModel, type, level);

        Name.text = BuildingInfo.GetName(id);
        // The raw level is displayed, so a level-0 building shows 0 even though its stats come
        // from level 1.
        Level.text = level.ToString();
        Desc.text = BuildingInfo.GetDescription(id);

        // 获取下一级ID，高于最大等级，就等于最大等级ID
        int maxGrade = BuildingInfo.GetMaxGrade(id);
        // Next grade is capped at the maximum. For example, with maxGrade 10: level 3 gives grade2
        // 4, and level 10 gives grade2 10, which makes grade2 equal to level and hides the
        // next-level bar.
        int grade2 = level == maxGrade ? maxGrade : level + 1;

        // 血量（临时建筑等级为0）
        int hp1 = FightBuildingDataInfo.GetHp(type, level == 0 ? level + 1 : level);
        // For level 0, grade2 is 1, and both hp1 and hp2 are read for level 1. They are equal, so
        // no "+N" suffix appears, but ProgressBar2 still shows because grade2 (1) differs from
        // level (0).
        int hp2 = FightBuildingDataInfo.GetHp(type, grade2 == 0 ? grade2 + 1 : grade2);
        int hp3 = FightBuildingDataInfo.GetHp(type, maxGrade);
        // The [RRGGBB]…[-] markers are label color tags; the current value is green and the
        // upgrade gain is appended in a separate bracketed segment.
        HpValue.text = "[00FF00]" + hp1.ToString() + "[-]";
        if (grade2 != level && hp2 != hp1)
        {
            HpValue.text += string.Format("【[FFC917]升级[-][00FF00]+{0}[-]】", (hp2 - hp1).ToString());
        }
        // Both HP bars are scaled against max-level HP. For example, hp1 800, hp2 1000 and hp3
        // 2000 give 0.4 and 0.5.
        HpProgress.value = (hp1 * 1.0f / hp3);
        HpProgress2.gameObject.SetActive(grade2 != level);
        HpProgress2.value = (hp2 * 1.0f / hp3);

        // Every optional row is hidden before the category switch, so rows from the previously
        // shown building do not linger; the category handlers re-enable only the rows they fill.
        AtkGround.gameObject.SetActive(false);
        AtkAir.gameObject.SetActive(false);
        AtkRange.gameObject.SetActive(false);
        Capacity.gameObject.SetActive(false);
        Population.gameObject.SetActive(false);
        Producity.gameObject.SetActive(false);
        TempRepository.gameObject.SetActive(false);

        // 按建筑分类显示
        BuildingCategory category = BuildingInfo.GetCategory(id);

        // Decoration, Normal and Military buildings get only the HP row because their handlers are
        // empty; any category not listed also falls through with just HP.
        switch (category)
        {
            case BuildingCategory.Decoration:
                ShowDecorationInfo();
                break;

            case BuildingCategory.Normal:
            case BuildingCategory.Military:
                ShowNormalInfo();
                break;

            case BuildingCategory.Resource:
                ShowResourceInfo(type, level);
                break;

            case BuildingCategory.Defense:
                ShowDefenseInfo(type, level);
                break;
        }

    }

    /// <summary>
    /// 切换模型
    /// </summary>
    private void SwitchModel(GameObject newModel, string type, int level)
    {
        // Only one model copy is kept; the previous copy is destroyed before a new one is made.
        if (currentModel)
        {
            Destroy(currentModel);
        }     

        string id = UtilString.GetIdFromTypeLevel(type, level == 0 ? level + 1 : level);
        Vector3 pos = BuildingInfo.GetModelPos(id);
        Quaternion rot = BuildingInfo.GetModelRot(id);
        Vector3 scale = BuildingInfo.GetModelScale(id);

        // 模型复制
        GameObject newTemp = Instantiate(newModel) as GameObject;

        // 删除资源模型BuildingBase
        BuildingBase tempBuliding = newTemp.GetComponent<BuildingBase>();
        if (tempBuliding)
        {
            // CloneClear is called with the cloned BuildingBase before it is destroyed.
            BuildingTweenColor.CloneClear(tempBuliding);
            Destroy(tempBuliding);
        }

        // 遍历所有子节点，把3DBuildingHud，OuterAttackRange，UpgradingBuilding，DoneUpgradeEffect删除
        Transform[] tempChildArray = newTemp.transform.GetComponentsInChildren<Transform>();
        foreach (Transform child in tempChildArray)
        {
            if (child.name.StartsWith("3DBuildingHud")
                || child.name.StartsWith("OuterAttackRange")
                || child.name.StartsWith("UpgradingBuilding")
                || child.name.StartsWith("DoneUpgradeEffect"))
            {
                // Unity's Destroy is deferred to the end of the frame, so these children are still
                // returned by the second GetComponentsInChildren call below.
                Destroy(child.gameObject);
            }
        }
        
        // 遍历所有子节点，并把隐藏的模型强制设置为显示
	    Transform[] childTransformArray = newTemp.GetComponentsInChildren<Transform>();
		foreach (Transform child in childTransformArray)
		{
			// Renderers that were disabled on the source, for example to hide a model state, are
			// re-enabled so the copy is always fully visible.
			if (child.renderer)
			{
				child.renderer.enabled = true;
			}
		}

        // 设置图层，遍历所有子节点，把子节点图层设置为参数指定图层
        UtilUnity.SetLayerRecursive(newTemp.transform, LayerMask.NameToLayer("UI_0"));
        // Parent is set before the local transform values because assigning parent keeps world
        // placement; setting local position, rotation and scale afterwards makes the config values
        // relative to ModelContainer.
        newTemp.transform.parent = ModelContainer;
        newTemp.transform.localPosition = pos;
        newTemp.transform.localRotation = rot;
        newTemp.transform.localScale = scale;

        currentModel = newTemp;
    }

    /// <summary>
    /// 刷新升级按钮
    /// </summary>
    public void RefreshUpgradeButton()
    {
        // Every failure inside, such as a missing config entry or a short cost list, is logged and
        // swallowed, leaving the widgets as far as they were updated.
        try
        {
            // When ignoreSelectedBuildng is true the && chain stops at the first term, so
            // SelectedBuilding is never read in preview mode. Otherwise the button is shown only
            // below max level, while not researching or upgrading, and for military buildings only
            // when not training.
            bool isShowButton = !ignoreSelectedBuildng &&
                                SelectedBuilding.Level != BuildingInfo.GetMaxGrade(SelectedBuilding.Id) &&
                                SelectedBuilding.State != BuildingState.Researching &&
                                SelectedBuilding.State != BuildingState.Upgrading &&
                                (!(SelectedBuilding is MilitaryBuilding) || !((MilitaryBuilding)SelectedBuilding).IsInTraining());

            // All cost and requirement widgets share the button's visibility first; the
            // per-resource branches below then hide any cost that is zero.
            UpgradeButton.gameObject.SetActive(isShowButton);
            ExpenseSprite.gameObject.SetActive(isShowButton);
            ExpenseLabel.gameObject.SetActive(isShowButton);
            MineralExpenseSprite.gameObject.SetActive(isShowButton);
            MineralExpenseLabel.gameObject.SetActive(isShowButton);
            DarkExpenseLabel.gameObject.SetActive(isShowButton);
            DarkExpenseSprite.gameObject.SetActive(isShowButton);
            RequireLevel.gameObject.SetActive(isShowButton);
            RequireTime.gameObject.SetActive(isShowButton);

            if (!isShowButton)
            {
                return;
            }

            // 获取进度条需要参照的建筑升级所需资源
            String id = UtilString.GetIdFromTypeLevel(SelectedBuilding.Type, SelectedBuilding.Level + 1);
            List<int> cost = BuildingInfo.GetCost(id);
            // Cost list positions read here: 0 is mineral, 1 is gas, 3 is dark matter.
            int needMineral = cost[0];
            int needGas = cost[1];
            int needDarkMatter = cost[3];

            // Without user data, affordability cannot be checked, so the mineral, dark matter and
            // requirement texts are blanked and the method stops.
            if (UserData.Instance == null)
            {
                MineralExpenseSprite.spriteName = string.Empty;
                MineralExpenseLabel.text = string.Empty;
                DarkExpenseSprite.spriteName = string.Empty;
                DarkExpenseLabel.text = string.Empty;
                RequireLevel.text = string.Empty;
                RequireTime.text = string.Empty;

                return;
            }

            if (needGas > 0)
            {
                ExpenseSprite.gameObject.SetActive(true);
                ExpenseLabel.gameObject.SetActive(true);
                // ExpenseSprite and ExpenseLabel show the gas cost. The amount is red when it
                // exceeds the player's gas and green otherwise; for example, cost 500 with 300 gas
                // is red.
                ExpenseLabel.text = string.Format("[b][{0}]{1}[-]", needGas > UserData.Instance.GetGas() ? "FF0000" : "00FF00", UtilMath.FormatDouHao(needGas));
            }
            else
            {
                ExpenseSprite.gameObject.SetActive(false);
                ExpenseLabel.gameObject.SetActive(false);
            }

            if (needMineral > 0)
            {
                MineralExpenseSprite.gameObject.SetActive(true);
                MineralExpenseLabel.gameObject.SetActive(true);
                // Mineral cost uses the same red and green rule against the player's mineral
                // balance.
                MineralExpenseLabel.text = string.Format("[b][{0}]{1}[-]", needMineral > UserData.Instance.GetMineral() ? "FF0000" : "00FF00", UtilMath.FormatDouHao(needMineral));
            }
            else
            {
                MineralExpenseSprite.gameObject.SetActive(false);
                MineralExpenseLabel.gameObject.SetActive(false);
            }

            // 大本等级要求
            int requireLevel = BuildingInfo.GetInfoLimit(id);
            // The requirement line is green when the main base level is at least the required
            // level and red otherwise.
            RequireLevel.text = string.Format("[{0}]{1}[-]", CityBuildingCtrl.Instance.Home.Level >= requireLevel ? "00FF00" : "FF0000", string.Format("需要主基地{0}级", requireLevel));
            // The main base itself gets no main base level requirement, so the text is cleared for
            // it.
            if (SelectedBuilding != null && SelectedBuilding == CityBuildingCtrl.Instance.Home)
            {
                RequireLevel.text = string.Empty;
            }

            // 升级耗时
            int requireTime = BuildingInfo.GetCostTime(id);
            // Upgrade duration is always shown, formatted by FormatColourCdTime with a green color
            // tag.
            RequireTime.text = string.Format("升级耗时:{0}", UtilMath.FormatColourCdTime(requireTime, "[00FF00]"));

            // Dark matter is checked last, with the same zero-hides and red-when-short rules as
            // the other costs.
            if (needDarkMatter > 0)
            {
                DarkExpenseSprite.gameObject.SetActive(true);
                DarkExpenseLabel.gameObject.SetActive(true);
                DarkExpenseLabel.text = string.Format("[b][{0}]{1}[-]", needDarkMatter > UserData.Instance.GetDarkMatter() ? "FF0000" : "00FF00", UtilMath.FormatDouHao(needDarkMatter));
            }
            else
            {
                DarkExpenseSprite.gameObject.SetActive(false);
                DarkExpenseLabel.gameObject.SetActive(false);
            }
        }
        catch (Exception ex)
        {
            UtilLog.LogException(ex);
        }
    }
 
    /// <summary>
    /// 显示防御建筑信息
    /// </summary>
    /// <param name="type">建筑类型</param>
    /// <param name="level">建筑等级</param>
    private void ShowDefenseInfo(string type, int level)
    {
        // 临时建筑等级为0
        string id = UtilString.GetIdFromTypeLevel(type, level == 0 ? level + 1 : level);

        // 获取下一级ID，高于最大等级，就等于最大等级ID
        int maxGrade = BuildingInfo.GetMaxGrade(id);
        // Same next-grade cap as RefreshValue: at max level, grade2 equals level and the
        // next-level bars are hidden.
        int grade2 = level == maxGrade ? maxGrade : level + 1;
        // id3 is the max-level entry; the attack range bar is scaled against it.
        string id3 = UtilString.GetIdFromTypeLevel(type, maxGrade);

        // 空军攻击力（临时建筑等级为0）
        int groundAtk = FightBuildingDataInfo.GetAirAttack(type, level == 0 ? level + 1 : level);
        int groundAtk2 = FightBuildingDataInfo.GetAirAttack(type, maxGrade);
        int groundAtk2Level = FightBuildingDataInfo.GetAirAttack(type, grade2 == 0 ? grade2 + 1 : grade2);

        // 地面攻击力（临时建筑等级为0）
        int airAtk = FightBuildingDataInfo.GetGroundAttack(type, level == 0 ? level + 1 : level);
        int airAtk2Level = FightBuildingDataInfo.GetGroundAttack(type, grade2 == 0 ? grade2 + 1 : grade2);
        int airAtk2 = FightBuildingDataInfo.GetGroundAttack(type, maxGrade);

        // 地面攻击力
        AtkGround.gameObject.SetActive(true);
        // Fixed offsets stack the defense rows below the HP row: ground at -50, air at -100, range
        // at -150.
        AtkGround.localPosition = new Vector3(0f, -50f, 0f);
        AtkGroundValue.text = "[00FF00]" + airAtk.ToString() + "[-]";
        // Only the value label is hidden when the attack is zero; the row and its bars stay
        // visible.
        AtkGroundValue.gameObject.SetActive(airAtk != 0);
        if (grade2 != level && airAtk2Level != airAtk)
        {
            AtkGroundValue.text += string.Format("【[FFC917]升级[-][00FF00]+{0}[-]】", (airAtk2Level - airAtk).ToString());
        }
        
        // Adding 0.1 keeps the divisor non-zero when the max-level attack is 0 and keeps a
        // max-level bar just under 1. For example, 50 with a max of 100 gives 50/100.1, about
        // 0.4995.
        AtkGroundProgress.value = airAtk * 1.0f / (airAtk2 + 0.1f);
        AtkGroundProgress2.gameObject.SetActive(grade2 != level);
        AtkGroundProgress2.value = airAtk2Level * 1.0f / (airAtk2 + 0.1f);

        // 空军攻击力
        AtkAir.gameObject.SetActive(true);
        AtkAir.localPosition = new Vector3(0f, -100f, 0f);
        AtkAirValue.text = "[00FF00]" + groundAtk.ToString() + "[-]";
        AtkAirValue.gameObject.SetActive(groundAtk != 0);
        if (grade2 != level && groundAtk2Level != groundAtk)
        {
            AtkAirValue.text += string.Format("【[FFC917]升级[-][00FF00]+{0}[-]】", (groundAtk2Level - groundAtk).ToString());
        }

        AtkAirProgress.value = groundAtk * 1.0f / (groundAtk2 + 0.1f);
        AtkAirProgress2.gameObject.SetActive(grade2 != level);
        AtkAirProgress2.value = groundAtk2Level * 1.0f / (groundAtk2 + 0.1f);

        // 射程指当前半径/最高等级半径
        AtkRange.gameObject.SetActive(true);
        AtkRange.localPosition = new Vector3(0f, -150f, 0f);
        // Range is read for the current level and the max level only; the next-level range bar is
        // always hidden.
        float attackRange = BuildingInfo.GetAttackRange(id);
        float attackRange2 = BuildingInfo.GetAttackRange(id3);
        AtkRangeValue.text = attackRange.ToString();
        AtkRangeProgress.value = attackRange * 1.0f / (attackRange2 + 0.1f);
        AtkRangeProgress2.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示资源建筑信息
    /// </summary>
    /// <param name="type">建筑类型</param>
    /// <param name="level">建筑等级</param>
    private void ShowResourceInfo(string type, int level)
    {
        // 临时建筑等级为0
        string id = UtilString.GetIdFromTypeLevel(type, level == 0 ? level + 1 : level);

        // 获取下一级ID，高于最大等级，就等于最大等级ID
        int maxGrade = BuildingInfo.GetMaxGrade(id);
        // grade2 is capped at maxGrade, and a level-0 building reads level 1 through id and id2,
        // the same as in RefreshValue.
        int grade2 = level == maxGrade ? maxGrade : level + 1;

        // 临时建筑等级为0
        string id2 = UtilString.GetIdFromTypeLevel(type, grade2 == 0 ? grade2 + 1 : grade2);
        string id3 = UtilString.GetIdFromTypeLevel(type, maxGrade);

        // 产出（临时建筑等级为0）
        int interval = BuildingInfo.GetInterval(id);
        CapacityType capacityType = BuildingInfo.GetCapacityType(id);
        // A positive production interval marks a producing building. Otherwise it is a population
        // building or, failing that, a storage building.
        if (interval > 0)
        {
            // [水晶或者天然气|资源]
            Producity.gameObject.SetActive(true);
            Producity.localPosition = new Vector3(0f, -60f, 0f);
            // Buildings with CapacityType.Mineral read GetCashProducity, and all others read
            // GetMineProducity; the same choice applies to the next-level and max-level values.
            int producity = capacityType == CapacityType.Mineral ? BuildingInfo.GetCashProducity(id) : BuildingInfo.GetMineProducity(id);
            int producity2 = capacityType == CapacityType.Mineral ? BuildingInfo.GetCashProducity(id2) : BuildingInfo.GetMineProducity(id2);
            int producity3 = capacityType == CapacityType.Mineral ? BuildingInfo.GetCashProducity(id3) : BuildingInfo.GetMineProducity(id3);
            // Bars are filled from per-interval amounts before they are converted to hourly rates
            // below, so the ratios stay the same.
            ProducityProgress.value = producity * 1.0f / producity3;
            ProducityProgress2.gameObject.SetActive(grade2 != level);
            ProducityProgress2.value = producity2 * 1.0f / producity3;

            // 当前仓库[临时仓库|资源]
            int capacity = BuildingInfo.GetCapacity(id);
            int capacity2 = BuildingInfo.GetCapacity(id2);
            int capacity3 = BuildingInfo.GetCapacity(id3);

            // Converts per-interval output to per-hour with integer division. For example,
            // interval 60 and output 5 give 5 × 60 = 300 per hour; interval 7 would use 3600/7 =
            // 514.
            producity *= 3600 / interval;
            producity2 *= 3600 / interval;

            string sourceName = capacityType == CapacityType.Mineral ? "水晶" : "天然气";

            // The upgrade form of the production text is chosen by comparing storage capacities,
            // not production values.
            if (grade2 != level && capacity2 != capacity)
            {
                ProducityValue.text = string.Format("[00FF00]{0}[-]【[FFC917]升级[-][00FF00]+{2}[-]】[00FF00]{1}/H[-]", producity, sourceName, (producity2 - producity));
            }
            else
            {
                ProducityValue.text = string.Format("{0}{1}每小时", producity, sourceName);
            }
                
            // 临时仓库
            if (!ignoreSelectedBuildng && CityBuildingCtrl.Instance != null && CityBuildingCtrl.Instance.SelectedBuilding is ResourceBuilding)
            {
                TempRepository.gameObject.SetActive(true);
                TempRepository.localPosition = new Vector3(0f, -120f, 0f);
                TempRepositoryValue.text = "[00FF00]" + capacity.ToString() + "[-]";
                if (grade2 != level && capacity2 != capacity)
                {
                    TempRepositoryValue.text += string.Format("【[FFC917]升级[-][00FF00]+{0}[-]】", capacity2 - capacity);
                }

                // Temporary storage bars are scaled by max-level capacity. For example, capacity
                // 500, capacity2 800 and capacity3 2000 give 0.25 and 0.4.
                TempRepositoryProgress.value = capacity * 1.0f / capacity3;
                TempRepositoryProgress2.gameObject.SetActive(grade2 != level);
                TempRepositoryProgress2.value = capacity2 * 1.0f / capacity3;
            }
        }
        else if (capacityType == CapacityType.Population)
        {
            // 人口
            Population.gameObject.SetActive(true);
            // The population row takes the -60 slot used by the first resource-specific row.
            Population.localPosition = new Vector3(0f, -60f, 0f);
            int capacity = BuildingInfo.GetCapacity(id);
            int capacity2 = BuildingInfo.GetCapacity(id2);
            int capacity3 = BuildingInfo.GetCapacity(id3);
            PopulationValue.text = "[00FF00]" + capacity + "[-]";
            if (grade2 != level && capacity2 != capacity)
            {
                PopulationValue.text += string.Format("【[FFC917]升级[-][00FF00]+{0}[-]】", capacity2 - capacity);
            }
            // Population bars use current and next capacity over the max-level capacity, like the
            // other rows.
            PopulationProgress.value = capacity * 1.0f / capacity3;
            PopulationProgress2.gameObject.SetActive(grade2 != level);
            PopulationProgress2.value = capacity2 * 1.0f / capacity3;
        }
        else
        {
            // Storage buildings need the live stored amount, which a preview model does not have,
            // so preview mode shows no storage row.
            if (ignoreSelectedBuildng)
            {
                return;
            }

            // 资源仓库
            ResourceBuilding building = (ResourceBuilding)SelectedBuilding;
            int capacity = BuildingInfo.GetCapacity(building.Id);
            // The next-level id here is built from grade2 without the level-0 remapping used
            // above.
            int capacity2 = BuildingInfo.GetCapacity(UtilString.GetIdFromTypeLevel(building.Type, grade2));
            int capacity3 = BuildingInfo.GetCapacity(UtilString.GetIdFromTypeLevel(building.Type, maxGrade));

            Capacity.gameObject.SetActive(true);
            Capacity.localPosition = new Vector3(0f, -60f, 0f);
            // Shows stored/capacity. For example, 1500 stored with capacity 3000 shows 1500/3000.
            CapacityValue.text = string.Format("[00FF00]{0}/{1}[-]", building.Resources[building.CapacityType], capacity);

            if (grade2 != level)
            {
                CapacityValue.text += string.Format("【[FFC917]升级[-][00FF00]+{0}[-]】", capacity2 - capacity);
            }

            // CapacityProgress is the stored amount, CapacityProgress3 the current capacity and
            // CapacityProgress2 the next capacity, all over max capacity. For example, 1500, 3000
            // and 4000 over 10000 give 0.15, 0.3 and 0.4.
            CapacityProgress.value = building.Resources[building.CapacityType] * 1.0f / capacity3;
            // Visibility by grade2 is applied to ProgressBar3 (current capacity) here, while
            // ProgressBar2 is left as it was.
            CapacityProgress3.gameObject.SetActive(grade2 != level);
            CapacityProgress2.value = capacity2 * 1.0f / capacity3;
            CapacityProgress3.value = capacity * 1.0f / capacity3;
        }
    }

    /// <summary>
    /// 显示普通建筑信息
    /// </summary>
    private void ShowNormalInfo()
    {

    }

    /// <summary>
    /// 显示装饰建筑信息
    /// </summary>
    private void ShowDecorationInfo()
    {

    }
}
