/*
 * Defines the node names and absolute scene paths of the building shop panel, together with its
 * button click routing. Each PATH is its parent's PATH plus "/" plus its NAME, so renaming a node
 * in one NAME constant updates every path below it. clickEventTable maps the full path string of
 * each button to a BuildingShop handler, so these keys must match the scene hierarchy exactly.
 */
using System.Collections;
using UnityEngine;

public class UIBuildingShop
{
    //模型商店根节点
    public const string NAME_BUILDING_SHOP_PANEL = "BuildingShopPanel";
    /// <summary>
    /// Expands to "/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel". Every other path in this
    /// class starts from it.
    /// </summary>
    public const string PATH_BUILDING_SHOP_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_BUILDING_SHOP_PANEL;

    //模型商店右侧
    public const string NAME_BUILDING_RIGHT_PART = "RightPart";
    public const string PATH_BUILDING_RIGHT_PART = PATH_BUILDING_SHOP_PANEL + "/" + NAME_BUILDING_RIGHT_PART;

    //模型商店右侧---关闭按钮
    public const string NAME_BUILDING_SHOP_CLOSE_BTN = "CloseBtn";
    /// <summary>
    /// Expands to ".../BuildingShopPanel/RightPart/CloseBtn".
    /// </summary>
    public const string PATH_BUILDING_SHOP_CLOSE_BTN = PATH_BUILDING_RIGHT_PART + "/" + NAME_BUILDING_SHOP_CLOSE_BTN;

    //模型商店中部
    public const string NAME_BUILDING_MID_PART = "MidPart";
    public const string PATH_BUILDING_MID_PART = PATH_BUILDING_SHOP_PANEL + "/" + NAME_BUILDING_MID_PART;

    //模型商店根节点---内容列表
    public const string NAME_SHOP_CONTENT = "ContentLists";
    public const string PATH_SHOP_CONTENT = PATH_BUILDING_MID_PART + "/" + NAME_SHOP_CONTENT;

    //模型商店根节点---内容列表---滚动项父节点
    public const string NAME_SHOP_ITEMS_PARENT = "ScrollParent";
    /// <summary>
    /// Expands to ".../BuildingShopPanel/MidPart/ContentLists/ScrollParent".
    /// </summary>
    public const string PATH_SHOP_ITEMS_PARENT = PATH_SHOP_CONTENT + "/" + NAME_SHOP_ITEMS_PARENT;

    //模型商店根节点---内容列表---滚动项小摄像机
    public const string NAME_SHOP_ITEMS_CAMERA = "ScrollCamera";
    public const string PATH_SHOP_ITEMS_CAMERA = PATH_SHOP_CONTENT + "/" + NAME_SHOP_ITEMS_CAMERA;

    //模型商店中部---资源显示
    public const string NAME_BUILDING_SHOP_USER_RES = "UserRes";
    public const string PATH_BUILDING_SHOP_USER_RES = PATH_BUILDING_MID_PART + "/" + NAME_BUILDING_SHOP_USER_RES;

    //模型商店左侧
    public const string NAME_BUILDING_LEFT_PART = "LeftPart";
    public const string PATH_BUILDING_LEFT_PART = PATH_BUILDING_SHOP_PANEL + "/" + NAME_BUILDING_LEFT_PART;

    //模型商店左侧---资源按钮
    public const string NAME_BUILDING_RES_BTN = "ResBtn";
    public const string PATH_BUILDING_RES_BTN = PATH_BUILDING_LEFT_PART + "/" + NAME_BUILDING_RES_BTN;

    //模型商店左侧---防御按钮
    public const string NAME_BUILDING_DEFEND_BTN = "DefendBtn";
    public const string PATH_BUILDING_DEFEND_BTN = PATH_BUILDING_LEFT_PART + "/" + NAME_BUILDING_DEFEND_BTN;

    //模型商店左侧---军事按钮
    public const string NAME_BUILDING_ARMY_BTN = "ArmyBtn";
    public const string PATH_BUILDING_ARMY_BTN = PATH_BUILDING_LEFT_PART + "/" + NAME_BUILDING_ARMY_BTN;

    /// <summary>
    /// Holds four entries, keyed by full path, whose values are UIStaticEvent.EventHandler
    /// delegates. Each path may appear only once, because the initializer calls Add, which throws
    /// on a repeated key.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable
        {
            {PATH_BUILDING_RES_BTN,new UIStaticEvent.EventHandler(BuildingShop.OnResBtnClicked)},
            {PATH_BUILDING_DEFEND_BTN,new UIStaticEvent.EventHandler(BuildingShop.OnDefendBtnClicked)},
            {PATH_BUILDING_ARMY_BTN,new UIStaticEvent.EventHandler(BuildingShop.OnArmyBtnClicked)},
            {PATH_BUILDING_SHOP_CLOSE_BTN,new UIStaticEvent.EventHandler(BuildingShop.OnCloseBtnClicked)}
        };
}
