/*
 * Shows and hides the four-button army menu in the main city and turns its buttons into server
 * commands. Open creates the panel on first use and reuses it after that. The isopen flag makes
 * Close work in two steps: a call while the menu is open runs each button's DePlayEffect, and a
 * later call deactivates the panel. The three state buttons read SelectArmy's current selection,
 * map each soldier's ServerId to the chosen state, send that map over TcpRpc and show a green
 * hint. UIArmyMenu holds the panel's UI paths and the table that links each button path to its
 * handler.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 部队菜单
/// </summary>
public class ArmyMenu : MonoBehaviour
{
    // 动画参数
    private static Vector3 tweenFromPos = new Vector3(0, -250f, 0);
    private static Vector3 tweenToPos = new Vector3(0, 0f, 0);
    private static float tweenDuation = 0.2f;
    /// <summary>
    /// Cached panel root. After Clear destroys its GameObject, Unity's overloaded null check makes
    /// it compare equal to null, so the next Open builds a new panel.
    /// </summary>
    private static Transform menuTransform;
    /// <summary>
    /// Set by Open and cleared by the first Close; decides whether Close runs the button effects or
    /// just deactivates the panel.
    /// </summary>
    private static bool isopen = false;

    /// <summary>
    /// 打开排兵菜单
    /// </summary>
    public static void Open()
    {
        // In any other scene, both the menu and the main controls are left as they are.
        if (Main.GetSceneType() != SceneType.MainCity)
        {
            return;
        }

        MainInfo.HideMainCtrl();

        // 没有打开之前部队菜单就要提前创建出来
        if (menuTransform == null)
        {
            menuTransform = UIManager.GetOrCreateUI(UIHierarchy.PATH_STRETCH_PANEL, UIArmyMenu.NAME_ARMY_MENU, UIArmyMenu.ARMY_MENU_PREFAB);
        }
        menuTransform.gameObject.SetActive(true);
        // Puts the panel back at its resting position each time it opens.
        menuTransform.localPosition = tweenToPos;

        // Each button gets a rising first argument (0.05, 0.1, 0.15, 0.2) and its index 1 to 4.
        // The children must be named Btn1 to Btn4, since Find returns null for a missing name.
        menuTransform.Find("Btn1").gameObject.GetComponent<ArmyButton>().PlayEffect(0.05f, 1);
        menuTransform.Find("Btn2").gameObject.GetComponent<ArmyButton>().PlayEffect(0.1f, 2);
        menuTransform.Find("Btn3").gameObject.GetComponent<ArmyButton>().PlayEffect(0.15f, 3);
        menuTransform.Find("Btn4").gameObject.GetComponent<ArmyButton>().PlayEffect(0.2f, 4);
        isopen = true;
    }

    /// <summary>
    /// 关闭部队界面
    /// </summary>
    public static void Close()
    {
        if (menuTransform == null)
        {
            return;
        }
        // Reached on a second Close, or a Close without an Open, and hides the panel at once.
        // Example: Open, then Close runs the effects, then a later Close ends up here.
        if (isopen == false)
        {
            menuTransform.gameObject.SetActive(false);
            return;
        }

        isopen = false;

        menuTransform.Find("Btn1").gameObject.GetComponent<ArmyButton>().DePlayEffect();
        menuTransform.Find("Btn2").gameObject.GetComponent<ArmyButton>().DePlayEffect();
        menuTransform.Find("Btn3").gameObject.GetComponent<ArmyButton>().DePlayEffect();
        menuTransform.Find("Btn4").gameObject.GetComponent<ArmyButton>().DePlayEffect();
    }

    /// <summary>
    /// Maps every currently selected soldier's ServerId to the state's int value. It changes
    /// nothing on the soldiers themselves, and an empty selection gives an empty map, not null.
    /// </summary>
    private static Dictionary<string, int> SetSelectedState(SoldierCommandState state)
    {
        List<Soldier> selectedSoldiers = SelectArmy.GetSelectedSoldiers();
        Dictionary<string, int> stateMap = new Dictionary<string, int>();
        foreach (Soldier soldier in selectedSoldiers)
        {
            stateMap[soldier.ServerId] = (int)state;
        }
        return stateMap;
    }

    private static void ShowSetStateMsg(string stateName)
    {
        string stateNameColored = UtilString.FormatGreen(stateName);
        string changeStatePrintMsg = string.Format("战斗单位设置为{0}", stateNameColored);
        HintMsg.ShowMsg(changeStatePrintMsg);
    }

    public static void OnBtnWaitCommand(object args)
    {
        // Standby uses SoldierCommandState.Null as its value.
        Dictionary<string, int> stateMap = SetSelectedState(SoldierCommandState.Null);
        C2SSetArmyState(stateMap);

        ShowSetStateMsg("待命状态，部队原位置小范围内防御并反击。");
    }

    public static void OnBtnDefense(object args)
    {
        Dictionary<string, int> stateMap = SetSelectedState(SoldierCommandState.Defense);
        C2SSetArmyState(stateMap);
        ShowSetStateMsg("防御状态，部队对入侵目标不会追出警戒圈。");
    }

    public static void OnBtnAttack(object args)
    {
        Dictionary<string, int> stateMap = SetSelectedState(SoldierCommandState.Attack);
        C2SSetArmyState(stateMap);
        ShowSetStateMsg("攻击状态，部队对入侵目标追击到杀死为止。");
    }

    public static void OnBtnCancel(object args)
    {
        SelectArmy.UnselectAllSoldiers();
        Close();
    }

    /// <summary>
    /// A null map is logged and dropped, but an empty map is still sent. The map goes as the only
    /// element of the parameter list for RPC 1035.
    /// </summary>
    public static void C2SSetArmyState(Dictionary<string, int> stateMap)
    {
        if (stateMap == null)
        {
            UtilLog.LogError("passed empty soldier state map when c2s");
            return; 
        }
        List<object> sendParams = new List<object>();
        sendParams.Add(stateMap);
        TcpRpc.Call(1035, sendParams);
    }



    public static void Clear()
    {
        if (menuTransform != null)
        {
            Destroy(menuTransform.gameObject);
        }
    }


    public static void OnUIButtonClicked(UIEventSender evtSender)
    {
        // A click on anything under the info panel path closes the menu.
        if (evtSender.GetEventFullName().StartsWith("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel"))
        {
            Close();
        }
    }
}

/// <summary>
/// Name, prefab and full-path constants for the menu. The button paths sit under the Btn1 to Btn4
/// children that ArmyMenu looks up by name.
/// </summary>
public class UIArmyMenu
{
    public const string NAME_ARMY_MENU = "ArmyMenu";
    public const string PATH_ARMY_MENU = UIHierarchy.PATH_STRETCH_PANEL + "/" + NAME_ARMY_MENU;
    public const string ARMY_MENU_PREFAB = "UI/Panels/" + NAME_ARMY_MENU;

    public const string NAME_WAIT_COMMAND = "Btn1/Btn_1_WaitCmd";
    public const string PATH_WAIT_COMMAND = PATH_ARMY_MENU + "/" + NAME_WAIT_COMMAND;

    public const string NAME_DEFENSE = "Btn2/Btn_2_Defense";
    public const string PATH_DEFENSE = PATH_ARMY_MENU + "/" + NAME_DEFENSE;

    public const string NAME_ATTACK = "Btn3/Btn_3_Attack";
    public const string PATH_ATTACK = PATH_ARMY_MENU + "/" + NAME_ATTACK;

    public const string NAME_CANCEL = "Btn4/Btn_4_Cancel";
    public const string PATH_CANCEL = PATH_ARMY_MENU + "/" + NAME_CANCEL;

    public static System.Collections.Hashtable clickEventTable;

    /// <summary>
    /// Fills clickEventTable once, keyed by each button's full path; Hashtable.Add would throw if
    /// two paths were equal.
    /// </summary>
    static UIArmyMenu()
    {
        System.Collections.Hashtable eventTable = new System.Collections.Hashtable();

        eventTable.Add(PATH_WAIT_COMMAND, new UIStaticEvent.EventHandler(ArmyMenu.OnBtnWaitCommand));
        eventTable.Add(PATH_DEFENSE, new UIStaticEvent.EventHandler(ArmyMenu.OnBtnDefense));
        eventTable.Add(PATH_ATTACK, new UIStaticEvent.EventHandler(ArmyMenu.OnBtnAttack));
        eventTable.Add(PATH_CANCEL, new UIStaticEvent.EventHandler(ArmyMenu.OnBtnCancel));

        clickEventTable = eventTable;
    }
}
