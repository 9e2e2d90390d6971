/*
 * Names the nodes of the main info panel in the UI scene tree, each as a pair: a NAME constant
 * with the node name or relative path, and a PATH constant with the full path from the UI root.
 * Each PATH is its parent's PATH plus the NAME, so moving or renaming a node means editing that
 * pair and every path nested below it. clickEventTable then ties selected full paths to click
 * handlers on MainInfo.
 */
using UnityEngine;
using System.Collections;

public class UIMainInfo
{
    /// <summary>
    /// Root of the panel; every other path here starts with this one.
    /// </summary>
    public const string NAME_MAIN_INFO_PANEL = "InfoPanel";
    public const string PATH_MAIN_INFO_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel";

    public const string NAME_MAIN_CHAT_BTN = "ChatBtn";
    public const string PATH_MAIN_CHAT_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/ChatBtn";

    public const string NAME_MAIN_CREATE_BTN = "CreateBtn";
    public const string PATH_MAIN_CREATE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/CreateBtn";

    /// <summary>
    /// A child of CreateBtn, so its path extends the create button's path and not the panel's.
    /// </summary>
    public const string NAME_MAIN_CREATE_BTN_COUNT = "NewCount";
    public const string PATH_MAIN_CREATE_BTN_COUNT = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/CreateBtn/NewCount";

    public const string NAME_MAIN_STARSYS_BTN = "StarSysBtn";
    public const string PATH_MAIN_STARSYS_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/StarSysBtn";
    
    /// <summary>
    /// A container node; FightBtn and ReviewBtn sit inside it, so their paths pass through
    /// HidePart.
    /// </summary>
    public const string NAME_MAIN_HIDE_PART = "HidePart";
    public const string PATH_MAIN_HIDE_PART = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/HidePart";

    public const string NAME_MAIN_FIGHT_BTN = "FightBtn";
    public const string PATH_MAIN_FIGHT_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/HidePart/FightBtn";
    public const string NAME_MAIN_REVIEW_BTN = "ReviewBtn";
    public const string PATH_MAIN_REVIEW_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/HidePart/ReviewBtn";

    public const string NAME_MAIN_SHOP_BTN = "ShopBtn";
    public const string PATH_MAIN_SHOP_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/ShopBtn";

    /// <summary>
    /// A grouping node whose children are the setting, rank, strategy and news buttons below.
    /// </summary>
    public const string NAME_MAIN_HORIZONTAL = "Horizontal";
    public const string PATH_MAIN_HORIZONTAL = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal";

    public const string NAME_MAIN_SETTING_BTN = "SettingBtn";
    public const string PATH_MAIN_SETTING_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal/SettingBtn";

    public const string NAME_MAIN_RANK_BTN = "RankBtn";
    public const string PATH_MAIN_RANK_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal/RankBtn";

    public const string NAME_MAIN_STRATEGY_BTN = "StrategyBtn";
    public const string PATH_MAIN_STRATEGY_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal/StrategyBtn";

    public const string NAME_MAIN_NEWS_BTN = "NewsBtn";
    public const string PATH_MAIN_NEWS_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal/NewsBtn";

    /// <summary>
    /// Sits directly under InfoPanel, not under Horizontal or Vertical.
    /// </summary>
    public const string NAME_MAIN_HUODONG_BTN = "HuodongBtn";
    public const string PATH_MAIN_HUODONG_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/HuodongBtn";

    public const string NAME_MAIN_CTRL_BTN = "MainCtrlBtn";
    public const string PATH_MAIN_CTRL_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/MainCtrlBtn";

    public const string NAME_MAIN_RENWU_BTN = "RenwuBtn";
    public const string PATH_MAIN_RENWU_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/RenwuBtn";

    /// <summary>
    /// A child of RenwuBtn, with no click handler of its own in the table.
    /// </summary>
    public const string NAME_NEW_MISSION_AMOUNT = "NewMissionAmount";
    public const string PATH_NEW_MISSION_AMOUNT = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/RenwuBtn/NewMissionAmount";

    /// <summary>
    /// Parent of ExpInfo, Bg1 and Rank, whose paths all pass through UserInfo.
    /// </summary>
    public const string NAME_MAIN_USER_INFO = "UserInfo";
    public const string PATH_MAIN_USER_INFO = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserInfo";

    public const string NAME_MAIN_EXP_INFO = "ExpInfo";
    public const string PATH_MAIN_EXP_INFO = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserInfo/ExpInfo";

    /// <summary>
    /// Parent of the three resource nodes, each of which has its own TipBg child.
    /// </summary>
    public const string NAME_MAIN_USER_RES = "UserRes";
    public const string PATH_MAIN_USER_RES = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserRes";

    public const string NAME_MAIN_USER_RES_DARKMATTER = "DarkMatter";
    public const string PATH_MAIN_USER_RES_DARKMATTER = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserRes/DarkMatter";

    /// <summary>
    /// The same name TipBg appears under DarkMatter, Gas and Mineral, so only the PATH constants
    /// tell these three nodes apart.
    /// </summary>
    public const string NAME_MAIN_USER_RES_DARKMATTER_TIPBG = "TipBg";
    public const string PATH_MAIN_USER_RES_DARKMATTER_TIPBG = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserRes/DarkMatter/TipBg";

    public const string NAME_MAIN_USER_RES_GAS = "Gas";
    public const string PATH_MAIN_USER_RES_GAS = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserRes/Gas";

    public const string NAME_MAIN_USER_RES_GAS_TIPBG = "TipBg";
    public const string PATH_MAIN_USER_RES_GAS_TIPBG = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserRes/Gas/TipBg";

    public const string NAME_MAIN_USER_RES_MINERAL = "Mineral";
    public const string PATH_MAIN_USER_RES_MINERAL = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserRes/Mineral";

    public const string NAME_MAIN_USER_RES_MINERAL_TIPBG = "TipBg";
    public const string PATH_MAIN_USER_RES_MINERAL_TIPBG = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserRes/Mineral/TipBg";
    
    /// <summary>
    /// A grouping node holding the alliance, fight square, junqing and mail buttons.
    /// </summary>
    public const string NAME_MAIN_VERTICAL = "Vertical";
    public const string PATH_MAIN_VERTICAL = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Vertical";

    public const string NAME_MAIN_ALLIANCE_BTN = "AllianceBtn";
    public const string PATH_MAIN_ALLIANCE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Vertical/AllianceBtn";

    public const string NAME_MAIN_FIGHT_SQUARE_BTN = "FightSquareBtn";
    public const string PATH_MAIN_FIGHT_SQUARE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Vertical/FightSquareBtn";

    public const string NAME_MAIN_JUN_QING_BTN = "JunqingBtn";
    public const string PATH_MAIN_JUN_QING_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Vertical/JunqingBtn";

    public const string NAME_MAIN_MAIL_BTN = "MailBtn";
    public const string PATH_MAIN_MAIL_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Vertical/MailBtn";

    /// <summary>
    /// Lives directly under InfoPanel even though its name pairs with UserInfo, so its path skips
    /// UserInfo.
    /// </summary>
    public const string NAME_MAIN_PLAYER_INFO_BTN = "PlayerInfoBtn";
    public const string PATH_MAIN_PLAYER_INFO_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/PlayerInfoBtn";

    public const string NAME_MAIN_USER_INFO_BG1 = "Bg1";
    public const string PATH_MAIN_USER_INFO_BG1 = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserInfo/Bg1";

    /// <summary>
    /// Unlike the other NAME constants, this one and the next two hold a slash-separated path
    /// relative to InfoPanel rather than a single node name.
    /// </summary>
    public const string NAME_MAIN_LABA_CAMERA = "Laba/LabaScrollParent/ScrollCamera";
    public const string PATH_MAIN_LABA_CAMERA = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Laba/LabaScrollParent/ScrollCamera";

    public const string NAME_MAIN_LABA_CONTENT = "Laba/LabaScrollParent/Content";
    public const string PATH_MAIN_LABA_CONTENT = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Laba/LabaScrollParent/Content";

    public const string NAME_MAIN_LABA_LABEL = "Laba/LabaScrollParent/Content/Label";
    public const string PATH_MAIN_LABA_LABEL = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Laba/LabaScrollParent/Content/Label";
    
    /// <summary>
    /// A node under UserInfo that has its own click handler, separate from the RankBtn under
    /// Horizontal.
    /// </summary>
    public const string NAME_MAIN_RANK = "Rank";
    public const string PATH_MAIN_RANK = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserInfo/Rank";

    public const string NAME_MAIN_FIRST_CHARGE_BTN = "FirstChargeBtn";
    public const string PATH_MAIN_FIRST_CHARGE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/FirstChargeBtn";

    public const string NAME_MAIN_CHARGE_BTN = "ChargeBtn";
    public const string PATH_MAIN_CHARGE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/ChargeBtn";

    /// <summary>
    /// Keys are full PATH constants and values are MainInfo handlers, so a lookup only finds a
    /// handler when given the exact full path string. The table has 21 entries, including a
    /// separate one for Rank beside RankBtn; grouping and label nodes such as Horizontal, UserRes
    /// or the TipBg nodes have none. Hashtable.Add in this initializer throws on a repeated key, so
    /// adding the same path twice would fail when the class is first used.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable{
        {UIMainInfo.PATH_MAIN_RENWU_BTN, new UIStaticEvent.EventHandler(MainInfo.OnRenwuBtnClicked)},
        {UIMainInfo.PATH_MAIN_CHAT_BTN, new UIStaticEvent.EventHandler(MainInfo.OnChatBtnClicked)},
        {UIMainInfo.PATH_MAIN_FIGHT_BTN, new UIStaticEvent.EventHandler(MainInfo.OnFightBtnClicked)},
        {UIMainInfo.PATH_MAIN_ALLIANCE_BTN, new UIStaticEvent.EventHandler(MainInfo.OnAllianceBtnClicked)},
        {UIMainInfo.PATH_MAIN_CREATE_BTN, new UIStaticEvent.EventHandler(MainInfo.OnCreateBtnClicked)},
        {UIMainInfo.PATH_MAIN_HUODONG_BTN, new UIStaticEvent.EventHandler(MainInfo.OnHuodongBtnClicked)},
        {UIMainInfo.PATH_MAIN_CTRL_BTN, new UIStaticEvent.EventHandler(MainInfo.OnMainCtrlBtnClicked)},
        {UIMainInfo.PATH_MAIN_FIGHT_SQUARE_BTN, new UIStaticEvent.EventHandler(MainInfo.OnFightSquareBtnClicked)},
        {UIMainInfo.PATH_MAIN_JUN_QING_BTN, new UIStaticEvent.EventHandler(MainInfo.OnJunqingBtnClicked)},
        {UIMainInfo.PATH_MAIN_MAIL_BTN, new UIStaticEvent.EventHandler(MainInfo.OnMailBtnClicked)},
        {UIMainInfo.PATH_MAIN_SETTING_BTN, new UIStaticEvent.EventHandler(MainInfo.OnSettingBtnClicked)},
        {UIMainInfo.PATH_MAIN_RANK_BTN, new UIStaticEvent.EventHandler(MainInfo.OnRankBtnClicked)},
        {UIMainInfo.PATH_MAIN_SHOP_BTN, new UIStaticEvent.EventHandler(MainInfo.OnShopBtnClicked)},
        {UIMainInfo.PATH_MAIN_STRATEGY_BTN, new UIStaticEvent.EventHandler(MainInfo.OnStrategyBtnClicked)},
        {UIMainInfo.PATH_MAIN_PLAYER_INFO_BTN, new UIStaticEvent.EventHandler(MainInfo.OnPlayerInfoBtnClicked)},
        {UIMainInfo.PATH_MAIN_STARSYS_BTN, new UIStaticEvent.EventHandler(MainInfo.OnStarSystemClicked)},
        {UIMainInfo.PATH_MAIN_REVIEW_BTN, new UIStaticEvent.EventHandler(MainInfo.OnReviewClicked)},
        {UIMainInfo.PATH_MAIN_NEWS_BTN,new UIStaticEvent.EventHandler(MainInfo.OnNewsBtnClicked)},
        {UIMainInfo.PATH_MAIN_RANK,new UIStaticEvent.EventHandler(MainInfo.OnRankClicked)},
        {UIMainInfo.PATH_MAIN_FIRST_CHARGE_BTN,new UIStaticEvent.EventHandler(MainInfo.OnFirstChargeClicked)},
        {UIMainInfo.PATH_MAIN_CHARGE_BTN, new UIStaticEvent.EventHandler(MainInfo.OnChargeClicked)}
    };

}
