/*
 * Names the nodes of the StarSystem panel and its StarUserInfo popup, as leaf names and as full
 * scene paths, and maps the buttons to static handlers on StarSystem and StarUserInfo.
 * UIStaticEvent.OnStaticEvent looks up a clicked node's full path in clickEventTable, which is one
 * of its registered click tables, so each key must equal the path the sender reports. Several
 * nodes sit deeper than their NAME_ constants suggest, so the full paths, not the names, show the
 * nesting.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIStarSystem : MonoBehaviour
{
    public const string NAME_SSYS_CITYS_1BT = "City1";
    public const string NAME_SSYS_CITYS_2BT = "City2";
    public const string NAME_SSYS_CITYS_3BT = "City3";
    public const string NAME_SSYS_CITYS_4BT = "City4";
    public const string NAME_SSYS_CITYS_MAP = "Map";
    public const string NAME_SSYS_CITYS_NODE = "Citys";
    /// <summary>
    /// CloseBtn sits inside Citys, as PATH_SSYS_CLOSE_BT shows, and not directly under the
    /// StarSystem panel. BackBtn, by contrast, sits under Map.
    /// </summary>
    public const string NAME_SSYS_CLOSE_BT = "CloseBtn";
    public const string NAME_SSYS_PANEL = "StarSystem";
    public const string NAME_SSYS_STARS_BACKBT = "BackBtn";
    public const string NAME_SSYS_STARS_BT = "StarsBt";
    public const string NAME_SSYS_STARS_ITEM = "StarSystemItem";
    /// <summary>
    /// Unlike the other NAME_ values, this one has two segments, a SeachBt node inside another
    /// SeachBt, so it is a relative path rather than a single node name.
    /// </summary>
    public const string NAME_SSYS_STARS_SEACHBT = "SeachBt/SeachBt";
    public const string NAME_SSYS_STARS_SEACHER = "Seacher";
    public const string NAME_SSYS_USER_INFO = "StarUserInfo";
    /// <summary>
    /// AttackBt and Icon are children of Type, so their paths run through StarUserInfo/Type rather
    /// than ending directly under StarUserInfo.
    /// </summary>
    public const string NAME_SSYS_USER_INFO_ATTACKBT = "AttackBt";
    public const string NAME_SSYS_USER_INFO_CLOSE = "CloseBt";
    public const string NAME_SSYS_USER_INFO_ICON = "Icon";
    public const string NAME_SSYS_USER_INFO_TYPE = "Type";
    /// <summary>
    /// Each city button has its own handler in clickEventTable, OnCity1Click through OnCity4Click,
    /// matched one to one by number.
    /// </summary>
    public const string PATH_SSYS_CITYS_1BT = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys/City1";
    public const string PATH_SSYS_CITYS_2BT = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys/City2";
    public const string PATH_SSYS_CITYS_3BT = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys/City3";
    public const string PATH_SSYS_CITYS_4BT = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys/City4";
    public const string PATH_SSYS_CITYS_MAP = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map";
    public const string PATH_SSYS_CITYS_NODE = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys";
    public const string PATH_SSYS_CLOSE_BT = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys/CloseBtn";
    public const string PATH_SSYS_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem";
    public const string PATH_SSYS_STARS_BACKBT = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map/BackBtn";
    public const string PATH_SSYS_STARS_BT = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys/StarsBt";
    public const string PATH_SSYS_STARS_ITEM = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map/Seacher/StarSystemItem";
    public const string PATH_SSYS_STARS_SEACHBT = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map/SeachBt/SeachBt";
    public const string PATH_SSYS_STARS_SEACHER = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map/Seacher";
    public const string PATH_SSYS_USER_INFO = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/StarUserInfo";
    public const string PATH_SSYS_USER_INFO_ATTACKBT = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/StarUserInfo/Type/AttackBt";
    public const string PATH_SSYS_USER_INFO_CLOSE = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/StarUserInfo/CloseBt";
    public const string PATH_SSYS_USER_INFO_ICON = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/StarUserInfo/Type/Icon";
    public const string PATH_SSYS_USER_INFO_TYPE = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/StarUserInfo/Type";
    /// <summary>
    /// Matches the first four segments of every PATH_SSYS_ value; each of those paths is this root
    /// followed by "/StarSystem" and the node's own segments.
    /// </summary>
    public const string ROOT_SSYS_PATH = "/UIRoot/Camera/Stretch/StretchPanel";
    /// <summary>
    /// Keys must be unique within this initializer, or Hashtable.Add throws during static
    /// initialization. The popup's CloseBt maps to StarUserInfo.OnClick. Map, Citys, Seacher,
    /// StarSystemItem, Icon, Type and the panels have no entry, so clicks on them find no handler
    /// here.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable { { 
        "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys/CloseBtn", 
        new UIStaticEvent.EventHandler(StarSystem.OnCloseBtOnClick) }, { 
        "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys/StarsBt", 
        new UIStaticEvent.EventHandler(StarSystem.OnStarsBtOnClick) }, { 
        "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map/BackBtn", 
        new UIStaticEvent.EventHandler(StarSystem.OnStarsBackBtOnClick) }, { 
        "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys/City1", 
        new UIStaticEvent.EventHandler(StarSystem.OnCity1Click) }, { 
        "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys/City2", 
        new UIStaticEvent.EventHandler(StarSystem.OnCity2Click) }, { 
        "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys/City3", 
        new UIStaticEvent.EventHandler(StarSystem.OnCity3Click) }, { 
        "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys/City4", 
        new UIStaticEvent.EventHandler(StarSystem.OnCity4Click) }, { 
        "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map/SeachBt/SeachBt", 
        new UIStaticEvent.EventHandler(StarSystem.OnSeachClick) }, { 
        "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/StarUserInfo/Type/AttackBt", 
        new UIStaticEvent.EventHandler(StarUserInfo.AttackBtOnClick) }, { 
        "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/StarUserInfo/CloseBt", 
        new UIStaticEvent.EventHandler(StarUserInfo.OnClick) } };
}
