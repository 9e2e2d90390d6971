/*
 * Names the nodes of the LoginReward, LoginCDKReward, LoginSignedReward and LoginActivityPanel
 * panels, both as leaf names and as full scene paths, and maps the clickable ones to static
 * handlers on LoginReward, LoginCDKReward, LoginSignedReward and LoginActivity.
 * UIStaticEvent.OnStaticEvent receives a clicked node's full path and looks it up in
 * clickEventTable, which is one of the tables in its click list. Each key must therefore match the
 * path the sender reports character for character. The keys are written out again as literals
 * rather than taken from the PATH_ constants, so moving a node means editing both places.
 */
using System;
using System.Collections;
using UnityEngine;

public class UILoginReward : MonoBehaviour
{
    /// <summary>
    /// Leaf names repeat across panels: "CloseBt" is the value of four NAME_ constants and
    /// "RewardBt" and "Grid" of two each, so only the full paths below tell these nodes apart.
    /// </summary>
    public const string NAME_CDKREWARD_CLOSE_BT = "CloseBt";
    public const string NAME_CDKREWARD_INPUT = "CdkInput";
    public const string NAME_CDKREWARD_PANEL = "LoginCDKReward";
    public const string NAME_CDKREWARD_REWARD_BT = "RewardBt";
    public const string NAME_LOGIN_ACTIVITY_CDK_BT = "LoginCDKBt";
    public const string NAME_LOGIN_ACTIVITY_EVP_BT = "EvpBtn";
    public const string NAME_LOGIN_ACTIVITY_PANEL = "LoginActivityPanel";
    public const string NAME_LOGIN_ACTIVITY_PANEL_BG = "Bg";
    public const string NAME_LOGIN_ACTIVITY_PANEL_GRID = "Grid";
    public const string NAME_LOGIN_ACTIVITY_REWARD_BT = "LoginRewardBt";
    public const string NAME_LOGIN_ACTIVITY_SIGNED_BT = "LoginSignedBt";
    public const string NAME_LOGINREWARD_CLOSE_BT = "CloseBt";
    public const string NAME_LOGINREWARD_CNT_LEBEL = "CNT";
    public const string NAME_LOGINREWARD_PANEL = "LoginReward";
    /// <summary>
    /// BaoCang is itself a parent node: the GetItBt button sits one level below it rather than
    /// directly under the LoginReward panel.
    /// </summary>
    public const string NAME_LOGINREWARD_REWARD_BAOCANG = "BaoCang";
    public const string NAME_LOGINREWARD_REWARD_BT = "RewardBt";
    public const string NAME_LOGINREWARD_REWARD_GETBT = "GetItBt";
    public const string NAME_LOGINREWARD_SIGNED_CLOSE_BT = "CloseBt";
    public const string NAME_LOGINREWARD_SIGNED_DETAIL = "Detail";
    public const string NAME_LOGINREWARD_SIGNED_DETAIL_CLOSEBT = "CloseBt";
    public const string NAME_LOGINREWARD_SIGNED_GRID = "Grid";
    /// <summary>
    /// The value is spelled "LoginSignedRwardItem" and must stay identical to the node's name for
    /// the path built from it to match.
    /// </summary>
    public const string NAME_LOGINREWARD_SIGNED_GRID_ITEM = "LoginSignedRwardItem";
    public const string NAME_LOGINREWARD_SIGNED_INFO_BT = "InfoBt";
    public const string NAME_LOGINREWARD_SIGNED_LISTCAMERA = "ListCamera";
    public const string NAME_LOGINREWARD_SIGNED_PANEL = "LoginSignedReward";
    /// <summary>
    /// Each PATH_ value is a root, then the panel name, then the node's NAME_ values joined by '/'.
    /// For example, PATH_LOGIN_ACTIVITY_CDK_BT is ROOT_LOGINREWARD_PATH + "/LoginActivityPanel" +
    /// "/Grid" + "/LoginCDKBt".
    /// </summary>
    public const string PATH_CDKREWARD_CLOSE_BT = "/UIRoot/Camera/Stretch/StretchPanel/LoginCDKReward/CloseBt";
    public const string PATH_CDKREWARD_INPUT = "/UIRoot/Camera/Stretch/StretchPanel/LoginCDKReward/CdkInput";
    public const string PATH_CDKREWARD_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/LoginCDKReward";
    public const string PATH_CDKREWARD_REWARD_BT = "/UIRoot/Camera/Stretch/StretchPanel/LoginCDKReward/RewardBt";
    public const string PATH_LOGIN_ACTIVITY_CDK_BT = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/Grid/LoginCDKBt";
    public const string PATH_LOGIN_ACTIVITY_EVP_BT = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/Grid/EvpBtn";
    public const string PATH_LOGIN_ACTIVITY_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel";
    /// <summary>
    /// Clicks on this background node are routed to LoginActivity.OnCloseClick through
    /// clickEventTable. The panel has no separate close button entry.
    /// </summary>
    public const string PATH_LOGIN_ACTIVITY_PANEL_BG = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/Bg";
    public const string PATH_LOGIN_ACTIVITY_PANEL_GRID = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/Grid";
    public const string PATH_LOGIN_ACTIVITY_REWARD_BT = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/Grid/LoginRewardBt";
    public const string PATH_LOGIN_ACTIVITY_SIGNED_BT = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/Grid/LoginSignedBt";
    /// <summary>
    /// The LoginReward panel and its children live under /NoticeUIRoot rather than under
    /// ROOT_LOGINREWARD_PATH, so a path built from that root would not reach them.
    /// </summary>
    public const string PATH_LOGINREWARD_CLOSE_BT = "/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward/CloseBt";
    public const string PATH_LOGINREWARD_CNT_LEBEL = "/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward/CNT";
    public const string PATH_LOGINREWARD_PANEL = "/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward";
    public const string PATH_LOGINREWARD_REWARD_BAOCANG = "/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward/BaoCang";
    public const string PATH_LOGINREWARD_REWARD_BT = "/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward/RewardBt";
    /// <summary>
    /// Because GetItBt is nested under BaoCang, this path has one more segment than the other
    /// LoginReward buttons, and its click table key must include that segment.
    /// </summary>
    public const string PATH_LOGINREWARD_REWARD_GETBT = "/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward/BaoCang/GetItBt";
    public const string PATH_LOGINREWARD_SIGNED_CLOSE_BT = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/CloseBt";
    public const string PATH_LOGINREWARD_SIGNED_DETAIL = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/Detail";
    public const string PATH_LOGINREWARD_SIGNED_DETAIL_CLOSEBT = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/Detail/CloseBt";
    public const string PATH_LOGINREWARD_SIGNED_GRID = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/Grid";
    public const string PATH_LOGINREWARD_SIGNED_GRID_ITEM = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/Grid/LoginSignedRwardItem";
    public const string PATH_LOGINREWARD_SIGNED_INFO_BT = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/InfoBt";
    public const string PATH_LOGINREWARD_SIGNED_LISTCAMERA = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ListCamera";
    public const string PATH_LOGINREWARD_SIGNED_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward";
    public const string ROOT_LOGINREWARD_PATH = "/UIRoot/Camera/Stretch/StretchPanel";
    /// <summary>
    /// Keys are full paths and values are UIStaticEvent.EventHandler delegates. A key repeated
    /// inside this initializer makes Hashtable.Add throw while the class's static fields are
    /// initialized. A key that also appears in a table listed earlier in UIStaticEvent's click list
    /// would be answered by that earlier entry instead. CNT, BaoCang, the grids, the grid item,
    /// ListCamera, CdkInput and the panels themselves have no entry, so clicks on them find no
    /// handler here.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable { { 
        "/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward/RewardBt", 
        new UIStaticEvent.EventHandler(LoginReward.OnRewardOnClick) }, { 
        "/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward/BaoCang/GetItBt", 
        new UIStaticEvent.EventHandler(LoginReward.OnBaoCangClick) }, { 
        "/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward/CloseBt", 
        new UIStaticEvent.EventHandler(LoginReward.OnCloseClick) }, { 
        "/UIRoot/Camera/Stretch/StretchPanel/LoginCDKReward/RewardBt", 
        new UIStaticEvent.EventHandler(LoginCDKReward.OnRewardClick) }, { 
        "/UIRoot/Camera/Stretch/StretchPanel/LoginCDKReward/CloseBt", 
        new UIStaticEvent.EventHandler(LoginCDKReward.OnCloseClick) }, { 
        "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/CloseBt", 
        new UIStaticEvent.EventHandler(LoginSignedReward.OnCloseClick) }, { 
        "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/Bg", 
        new UIStaticEvent.EventHandler(LoginActivity.OnCloseClick) }, { 
        "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/Detail/CloseBt", 
        new UIStaticEvent.EventHandler(LoginSignedReward.OnDetailCloseClick) }, { 
        "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/InfoBt", 
        new UIStaticEvent.EventHandler(LoginSignedReward.OnShowInfoClick) }, { 
        "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/Grid/LoginRewardBt", 
        new UIStaticEvent.EventHandler(LoginActivity.OnLoginRewardClick) }, { 
        "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/Grid/LoginSignedBt", 
        new UIStaticEvent.EventHandler(LoginActivity.OnLoginSignClick) }, { 
        "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/Grid/LoginCDKBt", 
        new UIStaticEvent.EventHandler(LoginActivity.OnCdkRewardClick) }, { 
        "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/Grid/EvpBtn", 
        new UIStaticEvent.EventHandler(LoginActivity.OnEvpBtnClick) } };
}
