/*
 * Shows a static, lazily built panel with a soldier's stats, upgrade deltas, comparison bars,
 * radar pentagon and 3D model. Open hides the other UI and builds the panel on first use through
 * Init. It then fills the panel through UpdateInfo, shows it, and stores a close callback on the
 * component attached to the panel root. Close hides the panel, fires that callback and destroys
 * the model. Clear drops every static reference and destroys the panel, so the next Open builds it
 * again. All node references are static and shared across calls.
 */
using UnityEngine;

public class SoldierInfoCtrl : MonoBehaviour
{
    public delegate void CloseCallBack(object args);

    /// <summary>
    /// rootTr also serves as the built flag: Open runs Init whenever Unity's bool check finds it
    /// null or destroyed.
    /// </summary>
    private static Transform rootTr = null;
    private static Transform titleTr;
    private static Transform contentsTr;
    private static Transform markTr;

    public static SoldierInfoCtrl _instance;
    private static Transform soldierModelTr;

    //ui从打开到关闭的回调
    private CloseCallBack closeCallBack;
    //此回调所带参数
    private object callBackArgs;

    /// <summary>
    /// Init must run before UpdateInfo, because UpdateInfo reads titleTr, contentsTr and markTr.
    /// The callback is stored last because _instance only exists after Init. Each Open replaces the
    /// previous callback and args.
    /// </summary>
    public static void Open(string soldierId, CloseCallBack callback, object args = null)
    {
        MainInfo.JustUnActive();
        BuildingMenu.Hide();
        if (!rootTr)
        {
            Init();
        }
        UpdateInfo(soldierId);
        rootTr.gameObject.SetActive(true);
        _instance.closeCallBack = callback;
        _instance.callBackArgs = args;
    }

    public static void Close()
    {
        if (rootTr)
        {
            rootTr.gameObject.SetActive(false);
        }
        // The callback receives exactly the args passed to Open, which are null by default.
        _instance.closeCallBack(_instance.callBackArgs);
        // The model built in UpdateInfo is destroyed on each close, so the next Open creates a
        // fresh one.
        UIManager.DestoryUI(soldierModelTr);
        soldierModelTr = null;
    }

    /// <summary>
    /// 清理
    /// </summary>
    public static void Clear()
    {
        titleTr = null;
        contentsTr = null;
        markTr = null;
        soldierModelTr = null;
        _instance = null;
        // rootTr is nulled after destruction, so the next Open rebuilds the panel through Init.
        UIManager.DestoryUI(rootTr);
        rootTr = null;
    }

    #region BtnOnClick

    public static void OnCloseBtnClicked(UIEventSender evts)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        Close();
    }

    #endregion 
    private void Update()
    {
    }
    /// <summary>
    /// 打开兵营的兵种信息
    /// </summary>
    private static void Init()
    {
        string rootPrefabPath = "UI/SoldierInfo/SoldierInfoPanel";
        // The instance is named NAME_SOLDIER_INFO_PANEL under the stretch panel. The title,
        // contents and mark lookups below use paths built from that same name, so the name and the
        // UISoldierInfo paths must agree.
        rootTr = UIManager.InstantiateToParent(rootPrefabPath, "/UIRoot/Camera/Stretch/StretchPanel", UISoldierInfo.NAME_SOLDIER_INFO_PANEL);
        // The component is added at runtime to the panel root. It holds the per-open callback
        // state.
        _instance = rootTr.gameObject.AddComponent<SoldierInfoCtrl>();
        titleTr = UIManager.GetUITransform(UISoldierInfo.PATH_SOLDIER_INFO_TITLE);
        contentsTr = UIManager.GetUITransform(UISoldierInfo.PATH_SOLDIER_INFO_CONTENT);
        markTr = UIManager.GetUITransform(UISoldierInfo.PATH_SOLDIER_INFO_MARK);
    }
    /// <summary>
    /// 将兵种的信息显示在UI上
    /// </summary>
    /// <param name="soldierId"></param>
    private static void UpdateInfo(string soldierId)
    {
        string name = ArmyNatureInfo.GetName(soldierId);
        string level = UtilString.GetLevelFromId(soldierId).ToString();
        string hp = ArmyNatureInfo.GetHp(soldierId).ToString();
        // Next-level stats come from GetNextLevelSoldierId. At max level it returns the same id,
        // so every "next" value equals the current one and no upgrade suffix is shown.
        string hpNext = ArmyNatureInfo.GetHp(GetNextLevelSoldierId(soldierId)).ToString();
        string def = ArmyNatureInfo.GetDefense(soldierId).ToString();
        string defNext = ArmyNatureInfo.GetDefense(GetNextLevelSoldierId(soldierId)).ToString();
        string population = ArmyNatureInfo.GetPopulation(soldierId).ToString();
        string hit = string.Format("{0}", ArmyNatureInfo.GetGroundAttack(soldierId));
        string hitNext = string.Format("{0}", ArmyNatureInfo.GetGroundAttack(GetNextLevelSoldierId(soldierId)));
        string hit1 = string.Format("{0}", ArmyNatureInfo.GetAirAttack(soldierId).ToString());
        string hit1Next = string.Format("{0}", ArmyNatureInfo.GetAirAttack(GetNextLevelSoldierId(soldierId)).ToString());
        string speed = ArmyNatureInfo.GetSpeed(soldierId).ToString();
        string attackCd = ArmyNatureInfo.GetAttackInterval(soldierId).ToString();
        string timeCost = UtilMath.FormatCdTime(ArmyNatureInfo.GetTrainTime(soldierId));
        string gasCost = UtilMath.FormatScience(ArmyNatureInfo.GetTrainCost(soldierId)).ToString();
        string addHint = ArmyNatureInfo.GetGrams(soldierId);//做成原始值，需要的地方类型转换
        string mark = ArmyNatureInfo.GetDes(soldierId);
        string type = UtilString.GetTypeFromId(soldierId);
        //a001 a004 a005 a006 表示兵
        //a002 表示治疗兵 s002是治疗射击特效
        string range = ArmyNatureInfo.GetAttackRadius(soldierId).ToString();
        // For type "s002" the air-attack bars, its label and a background row are hidden. The
        // ground-attack and range captions are retitled for healing amount and healing range.
        contentsTr.Find("AttackPb1").gameObject.SetActive(type != "s002");
        contentsTr.Find("_AttackPb1").gameObject.SetActive(type != "s002");
        contentsTr.Find("Attack1").gameObject.SetActive(type != "s002");
        rootTr.Find("Labels/Label4-1").gameObject.SetActive(type != "s002");
        rootTr.Find("Background/Bg5").gameObject.SetActive(type != "s002");
        rootTr.Find("Labels/Label4").GetComponent<UILabel>().text = type == "s002" ? "治疗量" : "攻击力 地";
        rootTr.Find("Labels/Label15").GetComponent<UILabel>().text = type == "s002" ? "治疗范围:" : "攻击范围:";


        SetLabel(titleTr, "SoldierName", name);
        SetLabel(titleTr, "Level", level);
        //显示默认颜色，如果升级有增加，则显示出来
        if (hp == hpNext)
        {
            SetLabel(contentsTr, "Hp", string.Format("[00FFFF]{0}[-]", hp));
        }
        else
        {
            SetLabel(contentsTr, "Hp", string.Format("[00FFFF]{0}[-]【[FFFF00]升级[-][00FFFF]+{1}[-]】",
                hp,
                System.Convert.ToInt32(hpNext) - System.Convert.ToInt32(hp)));
        }
        if (def == defNext)
        {
            SetLabel(contentsTr, "Defend", string.Format("[00FFFF]{0}[-]", def));
        }
        else
        {
            SetLabel(contentsTr, "Defend", string.Format("[00FFFF]{0}[-]【[FFFF00]升级[-][00FFFF]+{1}[-]】",
                def,
                System.Convert.ToInt32(defNext) - System.Convert.ToInt32(def)));
        }
        // The label named AttackRange receives the population value. The attack radius goes to the
        // Range label further down.
        SetLabel(contentsTr, "AttackRange", population);

        if (hit == hitNext)
        {
            SetLabel(contentsTr, "Attack", string.Format("[FFFF00]{0}[-]", hit));
        }
        else
        {
            SetLabel(contentsTr, "Attack", string.Format("[FFFF00]{0}[-]【[FFFF00]升级[-][FFFF00]+{1}[-]】",
                hit,
                System.Convert.ToInt32(hitNext) - System.Convert.ToInt32(hit)));
        }
        SetLabel(contentsTr, "Attack1", hit1);
        if (hit1 == hit1Next)
        {
            SetLabel(contentsTr, "Attack1", string.Format("[FFFF00]{0}[-]", hit1));
        }
        else
        {
            SetLabel(contentsTr, "Attack1", string.Format("[FFFF00]{0}[-]【[FFFF00]升级[-][FFFF00]+{1}[-]】",
                hit1,
                System.Convert.ToInt32(hit1Next) - System.Convert.ToInt32(hit1)));
        }
        SetLabel(contentsTr, "MvSpeed", speed);
        SetLabel(contentsTr, "AttackC", attackCd);
        SetLabel(contentsTr, "TimeCost", timeCost);
        SetLabel(contentsTr, "GasCost", gasCost);
        SetLabel(contentsTr, "AddHint", addHint);//需要添加特殊颜色
        SetLabel(markTr, "MarkText", mark);
        SetLabel(contentsTr, "Range", range);
        // Plain-named sliders show the current level and underscore-prefixed sliders show the next
        // level. Both are divided by the max-level stat, so they share one scale. For example, hp
        // 120 against a max-level hp of 400 fills 0.3.
        SetProgressBar(contentsTr, "AttackPb1", GetAirAttackProgressVal(soldierId));
        SetProgressBar(contentsTr, "_AttackPb1", GetAirAttackProgressVal(GetNextLevelSoldierId(soldierId)));
        SetProgressBar(contentsTr, "AttackPb", GetGroundAttackProgressVal(soldierId));
        SetProgressBar(contentsTr, "_AttackPb", GetGroundAttackProgressVal(GetNextLevelSoldierId(soldierId)));
        SetProgressBar(contentsTr, "DefendPb", GetDefendProgressVal(soldierId));
        SetProgressBar(contentsTr, "_DefendPb", GetDefendProgressVal(GetNextLevelSoldierId(soldierId)));
        SetProgressBar(contentsTr, "LifePb", GetLifeProgressVal(soldierId));
        SetProgressBar(contentsTr, "_LifePb", GetLifeProgressVal(GetNextLevelSoldierId(soldierId)));

        // The five values follow the axis order documented on PentagonPersent.SetPersent: attack
        // range, defense, life, speed, assist. They are looked up by type, not by level.
        PentagonPersent pp = contentsTr.Find("Pentagon").GetComponent<PentagonPersent>();
        pp.SetPersent(new float[] { 
			SoldierBuildInfo.GetAttackRange  (type),
			SoldierBuildInfo.GetDefenseRange (type),
			SoldierBuildInfo.GetLifeRange    (type),
			SoldierBuildInfo.GetSpeedRange   (type),
            SoldierBuildInfo.GetAssistRange(type)});

        //初始化一个兵
        Transform modelTr = rootTr.Find("Soldier");
        // The model is kept in a static field so that Close can destroy it.
        soldierModelTr = InitUISoldier(soldierId, modelTr);
    }
    /// <summary>
    /// 初始化一个兵
    /// </summary>
    /// <param name="soldierId"></param>
    /// <param name="itemTr"></param>
    /// <returns></returns>
    private static Transform InitUISoldier(string soldierId, Transform itemTr)
    {
        string type = UtilString.GetTypeFromId(soldierId);
        GameObject prefab = UIManager.GetUIPrefab(string.Format("Role/{0}", type));
        GameObject go = Instantiate(prefab) as GameObject;
        // The layer is set recursively so that every child renderer of the model lands on UI_0.
        UtilUnity.SetLayerRecursive(go.transform, LayerMask.NameToLayer("UI_0"));
        // The parent is assigned before the local position, scale and rotation, so the per-type
        // values are applied relative to the Soldier node.
        go.transform.parent = itemTr;
        go.transform.localPosition = SoldierBuildInfo.GetModelPos(type);
        go.transform.localScale = SoldierBuildInfo.GetModelScale(type);
        go.transform.localRotation = SoldierBuildInfo.GetModelRot(type);
        return go.transform;
    }

    private static void SetLabel(Transform parent, string name, string text)
    {
        // name is resolved with Transform.Find relative to parent, so it may be a child name or a
        // slash path.
        parent.Find(name).GetComponent<UILabel>().text = text;
    }

    private static void SetProgressBar(Transform parent, string name, float val)
    {
        parent.Find(name).GetComponent<UISlider>().value = val;
    }


    private static float GetAirAttackProgressVal(string soldierId)
    {
        float maxVal = ArmyNatureInfo.GetAirAttack(GetMaxSoldierId(soldierId));
        // The maxVal > 0 guard avoids dividing by zero and yields an empty bar. Because maxVal is
        // a float, the division is not integer division: for example, 30 / 120f gives 0.25.
        if (maxVal > 0)
        {
            return ArmyNatureInfo.GetAirAttack(soldierId) / maxVal;
        }
        else
        {
            return 0;
        }
    }

    private static float GetGroundAttackProgressVal(string soldierId)
    {
        float maxVal = ArmyNatureInfo.GetGroundAttack(GetMaxSoldierId(soldierId));
        if (maxVal > 0)
        {
            return ArmyNatureInfo.GetGroundAttack(soldierId) / maxVal;
        }
        else
        {
            return 0;
        }
    }

    private static float GetDefendProgressVal(string soldierId)
    {
        float maxVal = ArmyNatureInfo.GetDefense(GetMaxSoldierId(soldierId));
        if (maxVal > 0)
        {
            return ArmyNatureInfo.GetDefense(soldierId) / maxVal;
        }
        else
        {
            return 0;
        }
    }

    private static float GetLifeProgressVal(string soldierId)
    {
        float maxVal = ArmyNatureInfo.GetHp(GetMaxSoldierId(soldierId));
        if (maxVal > 0)
        {
            return ArmyNatureInfo.GetHp(soldierId) / maxVal;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// 获取某兵种的最大属性状态的兵Id
    /// </summary>
    /// <param name="sId">传入的此兵Id</param>
    /// <returns></returns>
    private static string GetMaxSoldierId(string sId)
    {
        string typeStr = UtilString.GetTypeFromId(sId);
        // Combines the type with SoldierBuildInfo's max level for that type, giving the id whose
        // stats serve as the 100% mark.
        return UtilString.GetIdFromTypeLevel(typeStr, SoldierBuildInfo.GetMaxLevel(typeStr));
    }
    /// <summary>
    /// 获取下一个级别的兵Id,如果已经是最大级别，则返回本级别兵
    /// </summary>
    /// <param name="sId"></param>
    /// <returns></returns>
    private static string GetNextLevelSoldierId(string sId)
    {
        string typeStr = UtilString.GetTypeFromId(sId);
        int nextLevel = 0;
        // At max level the level is reused unchanged. Otherwise it is incremented, so level 3 of a
        // type capped at 5 yields level 4.
        if (SoldierBuildInfo.GetMaxLevel(typeStr) == UtilString.GetLevelFromId(sId))
        {
            nextLevel = UtilString.GetLevelFromId(sId);
        }
        else
        {
            nextLevel = UtilString.GetLevelFromId(sId) + 1;
        }
        return UtilString.GetIdFromTypeLevel(typeStr, nextLevel);
    }
}
