/*
 * Maps the PvP selection panel's widgets to hierarchy paths and click handlers. Each widget has a
 * NAME constant, relative to its parent, and a PATH constant, the absolute path under UIRoot. The
 * PATH strings match the literal paths PvpFightChoose uses with UIManager. The static constructor
 * builds clickEventTable, keyed by absolute button path, whose values are EventHandler delegates
 * into PvpFightChoose's static handlers. Only PATH constants go into the table, and not every
 * widget has an entry.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIPvpFightChoose : MonoBehaviour {

	/// <summary>
	/// A path must match the live hierarchy exactly, because the paths act as lookup keys. Renaming
	/// a panel node means updating both the NAME and PATH constants and the matching literals in
	/// PvpFightChoose.
	/// </summary>
	public const string NAME_PVP_PANEL = "PvpFightChoose";
	public const string PATH_PVP_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose";

    public const string NAME_PVP_MIDDLE = "Middle";
    public const string PATH_PVP_MIDDLE = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle";
    
    public const string NAME_PVP_CLOSE_BTN = "CloseBtn";
    public const string PATH_PVP_CLOSE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/CloseBtn";
	
    public const string NAME_PVP_CLASSES_BTNS = "ClassesBtns";
    public const string PATH_PVP_CLASSES_BTNS = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/ClassesBtns";

    public const string NAME_PVP_ALLPLAYERBTN = "AllPlayerBtn";
    public const string PATH_PVP_ALLPLAYERBTN = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/ClassesBtns/AllPlayerBtn";

    public const string NAME_PVP_RANDOMPLAYERBTN = "RandomPlayerBtn";
    public const string PATH_PVP_RANDOMPLAYERBTN = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/ClassesBtns/RandomPlayerBtn";

    public const string NAME_PVP_YANXIBTN = "YanXiBtn";
    public const string PATH_PVP_YANXIBTN = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/ClassesBtns/YanXiBtn";

    public const string NAME_PVP_MAIN = "Main";
    public const string PATH_PVP_MAIN = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main";

    public const string NAME_PVP_LOADING = "Loading";
    public const string PATH_PVP_LOADING = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Loading";

    public const string NAME_PVP_CAMERA = "ScrollViewCamera";
    public const string PATH_PVP_CAMERA = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/ScrollViewCamera";

    public const string NAME_PVP_REFLESHBTN = "RefleshBtn";
    public const string PATH_PVP_REFLESHBTN = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/RefleshBtn";

    /// <summary>
    /// The NAME value here spans two levels, Move then MoveUp, relative to Main, rather than a
    /// single node name.
    /// </summary>
    public const string NAME_PVP_MOVEUP = "Move/MoveUp";
    public const string PATH_PVP_MOVEUP = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Move/MoveUp";

    public const string NAME_PVP_MOVEDOWN = "Move/MoveDown";
    public const string PATH_PVP_MOVEDOWN = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Move/MoveDown";

    /// <summary>
    /// Declared for path lookup but not given a click handler in the table below.
    /// </summary>
    public const string NAME_PVP_PAIHANGBANGBTN = "PaiHangBangBtn";
    public const string PATH_PVP_PAIHANGBANGBTN = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/PaiHangBangBtn";

    public const string NAME_PVP_JUNGONGNUM = "JunGong/Num";
    public const string PATH_PVP_JUNGONGNUM = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/JunGong/Num";

    public const string NAME_PVP_CONTENT = "Content";
    public const string PATH_PVP_CONTENT = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Content";

    /// <summary>
    /// Ten identical row buttons, player1 through player10. The count matches the ten rows
    /// PvpFightChoose hides and fills.
    /// </summary>
    public const string NAME_PVP_FIGHT_P1 = "player1/FightBtn";
    public const string PATH_PVP_FIGHT_P1 = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Content/player1/FightBtn";

    public const string NAME_PVP_FIGHT_P2 = "player2/FightBtn";
    public const string PATH_PVP_FIGHT_P2 = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Content/player2/FightBtn";
    
    public const string NAME_PVP_FIGHT_P3 = "player3/FightBtn";
    public const string PATH_PVP_FIGHT_P3 = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Content/player3/FightBtn";
    
    public const string NAME_PVP_FIGHT_P4 = "player4/FightBtn";
    public const string PATH_PVP_FIGHT_P4 = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Content/player4/FightBtn";
    
    public const string NAME_PVP_FIGHT_P5 = "player5/FightBtn";
    public const string PATH_PVP_FIGHT_P5 = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Content/player5/FightBtn";
    
    public const string NAME_PVP_FIGHT_P6 = "player6/FightBtn";
    public const string PATH_PVP_FIGHT_P6 = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Content/player6/FightBtn";
    
    public const string NAME_PVP_FIGHT_P7 = "player7/FightBtn";
    public const string PATH_PVP_FIGHT_P7 = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Content/player7/FightBtn";
    
    public const string NAME_PVP_FIGHT_P8 = "player8/FightBtn";
    public const string PATH_PVP_FIGHT_P8 = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Content/player8/FightBtn";
    
    public const string NAME_PVP_FIGHT_P9 = "player9/FightBtn";
    public const string PATH_PVP_FIGHT_P9 = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Content/player9/FightBtn";
    
    public const string NAME_PVP_FIGHT_P10 = "player10/FightBtn";
    public const string PATH_PVP_FIGHT_P10 = "/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Content/player10/FightBtn";

    /// <summary>
    /// Built once and assigned only after every entry has been added, so readers never see a partly
    /// filled table.
    /// </summary>
    public static Hashtable clickEventTable;

    /// <summary>
    /// C# const fields are inlined, so reading the NAME or PATH constants does not run this
    /// constructor. It runs before clickEventTable is first read.
    /// </summary>
    static UIPvpFightChoose()
    {
        Hashtable m_clickEventTable = new Hashtable();

        // Hashtable.Add throws on a duplicate key, so two equal PATH values would make this
        // constructor fail and the type unusable.
        m_clickEventTable.Add(PATH_PVP_CLOSE_BTN, new UIStaticEvent.EventHandler(PvpFightChoose.OnCloseBtnClicked));
        m_clickEventTable.Add(PATH_PVP_ALLPLAYERBTN, new UIStaticEvent.EventHandler(PvpFightChoose.OnAllPlayerBtnClicked));
        m_clickEventTable.Add(PATH_PVP_RANDOMPLAYERBTN, new UIStaticEvent.EventHandler(PvpFightChoose.OnRandomPlayerBtnClicked));
        m_clickEventTable.Add(PATH_PVP_YANXIBTN, new UIStaticEvent.EventHandler(PvpFightChoose.OnYanXiBtnClicked));
        m_clickEventTable.Add(PATH_PVP_REFLESHBTN, new UIStaticEvent.EventHandler(PvpFightChoose.OnRefleshBtnClicked));

        // All ten fight buttons share one handler. It tells the rows apart by reading the sibling
        // ID label under the clicked button's parent.
        m_clickEventTable.Add(PATH_PVP_FIGHT_P1, new UIStaticEvent.EventHandler(PvpFightChoose.OnFightBtnClicked));
        m_clickEventTable.Add(PATH_PVP_FIGHT_P2, new UIStaticEvent.EventHandler(PvpFightChoose.OnFightBtnClicked));
        m_clickEventTable.Add(PATH_PVP_FIGHT_P3, new UIStaticEvent.EventHandler(PvpFightChoose.OnFightBtnClicked));
        m_clickEventTable.Add(PATH_PVP_FIGHT_P4, new UIStaticEvent.EventHandler(PvpFightChoose.OnFightBtnClicked));
        m_clickEventTable.Add(PATH_PVP_FIGHT_P5, new UIStaticEvent.EventHandler(PvpFightChoose.OnFightBtnClicked));
        m_clickEventTable.Add(PATH_PVP_FIGHT_P6, new UIStaticEvent.EventHandler(PvpFightChoose.OnFightBtnClicked));
        m_clickEventTable.Add(PATH_PVP_FIGHT_P7, new UIStaticEvent.EventHandler(PvpFightChoose.OnFightBtnClicked));
        m_clickEventTable.Add(PATH_PVP_FIGHT_P8, new UIStaticEvent.EventHandler(PvpFightChoose.OnFightBtnClicked));
        m_clickEventTable.Add(PATH_PVP_FIGHT_P9, new UIStaticEvent.EventHandler(PvpFightChoose.OnFightBtnClicked));
        m_clickEventTable.Add(PATH_PVP_FIGHT_P10, new UIStaticEvent.EventHandler(PvpFightChoose.OnFightBtnClicked));

        // Assigned last, after the ten fight-button entries, giving sixteen registered paths.
        clickEventTable = m_clickEventTable;
    }

}
