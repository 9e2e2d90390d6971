/*
 * Defines the node names and absolute scene paths of the cash shop panel, together with its button
 * click routing. Each PATH is built from its parent's PATH plus "/" plus its NAME, so changing one
 * NAME updates every path below it. These constants are separate from UIBuildingShop's constants
 * of the same name because each is qualified by its class. clickEventTable maps full button paths
 * to CashShop handlers, so the keys must match the scene hierarchy exactly.
 */
using System.Collections;
using UnityEngine;
public class UICashShop
{
    //模型商店根节点
    public const string NAME_CASH_SHOP_PANEL = "CashShopPanel";
    /// <summary>
    /// Expands to "/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel".
    /// </summary>
    public const string PATH_CASH_SHOP_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_CASH_SHOP_PANEL;

    //模型商店右侧
    public const string NAME_CASH_RIGHT_PART = "RightPart";
    public const string PATH_CASH_RIGHT_PART = PATH_CASH_SHOP_PANEL + "/" + NAME_CASH_RIGHT_PART;

    //模型商店右侧---关闭按钮
    public const string NAME_CASH_SHOP_CLOSE_BTN = "CloseBtn";
    public const string PATH_CASH_SHOP_CLOSE_BTN = PATH_CASH_RIGHT_PART + "/" + NAME_CASH_SHOP_CLOSE_BTN;

    //模型商店中部
    public const string NAME_CASH_MID_PART = "MidPart";
    public const string PATH_CASH_MID_PART = PATH_CASH_SHOP_PANEL + "/" + NAME_CASH_MID_PART;

    //模型商店根节点---内容列表
    public const string NAME_SHOP_CONTENT = "ContentLists";
    public const string PATH_SHOP_CONTENT = PATH_CASH_MID_PART + "/" + NAME_SHOP_CONTENT;

    //模型商店根节点---内容列表---滚动项父节点
    public const string NAME_SHOP_ITEMS_PARENT = "ScrollParent";
    public const string PATH_SHOP_ITEMS_PARENT = PATH_SHOP_CONTENT + "/" + NAME_SHOP_ITEMS_PARENT;

    //模型商店根节点---内容列表---滚动项小摄像机
    public const string NAME_SHOP_ITEMS_CAMERA = "ScrollCamera";
    public const string PATH_SHOP_ITEMS_CAMERA = PATH_SHOP_CONTENT + "/" + NAME_SHOP_ITEMS_CAMERA;

    //模型商店中的摄像机显示---正在加载中提示
    public const string NAME_CASH_LOADING_HINT = "LoadingHint";
    /// <summary>
    /// Nested under the scroll camera, this expands to
    /// ".../CashShopPanel/MidPart/ContentLists/ScrollCamera/LoadingHint".
    /// </summary>
    public const string PATH_CASH_LOADING_HINT = PATH_SHOP_ITEMS_CAMERA + "/" + NAME_CASH_LOADING_HINT;

    //模型商店中部---资源显示
    public const string NAME_CASH_SHOP_USER_RES = "UserRes";
    public const string PATH_CASH_SHOP_USER_RES = PATH_CASH_MID_PART + "/" + NAME_CASH_SHOP_USER_RES;

    //玩家道具商店界面左侧
    public const string NAME_CASH_LEFT_PART = "LeftPart";
    public const string PATH_CASH_LEFT_PART = PATH_CASH_SHOP_PANEL + "/" + NAME_CASH_LEFT_PART;

    //玩家道具商店界面左侧---资源选项按钮
    public const string NAME_CASH_RES_BTN = "ResBtn";
    public const string PATH_CASH_RES_BTN = PATH_CASH_LEFT_PART + "/" + NAME_CASH_RES_BTN;

    //玩家道具商店界面左侧---保护选项按钮
    public const string NAME_CASH_PROTECT_BTN = "ProtectBtn";
    public const string PATH_CASH_PROTECT_BTN = PATH_CASH_LEFT_PART + "/" + NAME_CASH_PROTECT_BTN;

    //玩家道具商店界面左侧---军备选项按钮
    public const string NAME_CASH_ARMYFEE_BTN = "ArmyFeeBtn";
    public const string PATH_CASH_ARMYFEE_BTN = PATH_CASH_LEFT_PART + "/" + NAME_CASH_ARMYFEE_BTN;

    //玩家道具商店界面左侧---VIP选项按钮
    public const string NAME_CASH_VIP_BTN = "VIPBtn";
    /// <summary>
    /// Expands to ".../CashShopPanel/LeftPart/VIPBtn".
    /// </summary>
    public const string PATH_CASH_VIP_BTN = PATH_CASH_LEFT_PART + "/" + NAME_CASH_VIP_BTN;

    /// <summary>
    /// Holds five path-keyed entries. The VIP button's path dispatches to
    /// CashShop.OnTimeBtnClicked. A repeated key would make the initializer's Add throw.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable
        {
            {PATH_CASH_RES_BTN,new UIStaticEvent.EventHandler(CashShop.OnResBtnClicked)},
            {PATH_CASH_PROTECT_BTN,new UIStaticEvent.EventHandler(CashShop.OnProtectBtnClicked)},
            {PATH_CASH_ARMYFEE_BTN,new UIStaticEvent.EventHandler(CashShop.OnArmyFeeBtnClicked)},
            {PATH_CASH_VIP_BTN,new UIStaticEvent.EventHandler(CashShop.OnTimeBtnClicked)},
            {PATH_CASH_SHOP_CLOSE_BTN,new UIStaticEvent.EventHandler(CashShop.OnCloseBtnClicked)}
        };
}
