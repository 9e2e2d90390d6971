/*
 * Holds the scene paths of the building HUD, building menu and building info panel, each made by
 * joining node names with "/" under UIHierarchy.PATH_STRETCH_PANEL, and a table that pairs five of
 * those button paths with static handlers of CityBuildingCtrl and BuildingInfoCtrl. Every PATH
 * constant is a compile-time string, so a node renamed in the scene needs its NAME constant
 * changed here too, and every path built on it then follows.
 */
using UnityEngine;
using System.Collections;

public class UIBuilding
{
    public const string NAME_BUILDING_HUD = "BuildingHud";
    /// <summary>
    /// Expands to "/UIRoot/Camera/Stretch/StretchPanel/BuildingHud"; the Create and Cancel paths
    /// below add one more segment to it.
    /// </summary>
    public const string PATH_BUILDING_HUD = UIHierarchy.PATH_STRETCH_PANEL + "/" + NAME_BUILDING_HUD;
    public const string NAME_CREATE_BTN = "Create";
    public const string PATH_CREATE_BTN = PATH_BUILDING_HUD + "/" + NAME_CREATE_BTN;
    public const string NAME_CANCEL_BTN = "Cancel";
    public const string PATH_CANCEL_BTN = PATH_BUILDING_HUD + "/" + NAME_CANCEL_BTN;

    public const string NAME_BUILDING_MENU = "BuildingMenu";
    public const string PATH_BUILDING_MENU = UIHierarchy.PATH_STRETCH_PANEL + "/" + NAME_BUILDING_MENU;
    public const string NAME_BUILDING_MENU_CONTAINER = "Container";

    public const string NAME_BUILDING_BUTTONS = "BuildingButton";

    public const string NAME_BUILDING_INFO_PANEL = "BuildingInfoPanel";
    public const string PATH_BUILDING_INFO_PANEL = UIHierarchy.PATH_STRETCH_PANEL + "/" + NAME_BUILDING_INFO_PANEL;
    /// <summary>
    /// Unlike the other paths, this one has no leading "/" and does not start from the stretch
    /// panel, so it is not a node path in the scene but the plain string
    /// "UI/Panels/BuildingInfoPanel".
    /// </summary>
    public const string BUILDING_INFO_PANEL_PREFABE_PATH = "UI/Panels/" + NAME_BUILDING_INFO_PANEL;
	
	public const string NAME_MODEL_CONTAINER = "Model";
	public const string PATH_MODEL_CONTAINER = PATH_BUILDING_INFO_PANEL + "/" + NAME_MODEL_CONTAINER;
	
	public const string NAME_INFO_CLOSE_BUTTON = "CloseBtn";
	public const string PATH_INFO_CLOSE_BUTTON = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_CLOSE_BUTTON;
	
	/// <summary>
	/// A second close button under the same panel; the table below wires it to
	/// BuildingInfoCtrl.Close2, not to Close.
	/// </summary>
	public const string NAME_INFO_CLOSE_BUTTON2 = "CloseBtn2";
	public const string PATH_INFO_CLOSE_BUTTON2 = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_CLOSE_BUTTON2;

    public const string NAME_INFO_UPGRADE_BUTTON = "UpgradeBtn";
    public const string PATH_INFO_UPGRADE_BUTTON = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_UPGRADE_BUTTON;
	
	/// <summary>
	/// This is only a name: each of the eleven paths below writes the InfoValues segment in
	/// directly instead of building on a PATH constant, so changing this value moves all of them at
	/// once.
	/// </summary>
	public const string NAME_INFO_VALUES = "InfoValues";
	
	public const string NAME_INFO_LEVEL = "Level";
	public const string LEVEL_INFO_LEVEL = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_VALUES + "/" + NAME_INFO_LEVEL;
	
	public const string NAME_INFO_NAME = "Name";
	/// <summary>
	/// For example, this gives
	/// "/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/Name".
	/// </summary>
	public const string PATH_INFO_NAME = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_VALUES + "/" + NAME_INFO_NAME;
	
	public const string NAME_INFO_DESC = "Desc";
	public const string PATH_INFO_DESC = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_VALUES + "/" + NAME_INFO_DESC;
	
	public const string NAME_INFO_EXPENSE_SPRITE = "ExpenseSprite";
	public const string PATH_INFO_EXPENSE_SPRITE = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_VALUES + "/" + NAME_INFO_EXPENSE_SPRITE;
	
	public const string NAME_INFO_DARK_EXPENSE_SPRITE = "DarkExpenseSprite";
	public const string PATH_INFO_DARK_EXPENSE_SPRITE = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_VALUES + "/" + NAME_INFO_DARK_EXPENSE_SPRITE;
	
	public const string NAME_INFO_MINERAL_EXPENSE_SPRITE = "MineralExpenseSprite";
	public const string PATH_INFO_MINERAL_EXPENSE_SPRITE = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_VALUES + "/" + NAME_INFO_MINERAL_EXPENSE_SPRITE;
	
	public const string NAME_INFO_EXPENSE_LABEL = "ExpenseLabel";
	public const string PATH_INFO_EXPENSE_LABEL = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_VALUES + "/" + NAME_INFO_EXPENSE_LABEL;
	
	public const string NAME_INFO_DARK_EXPENSE_LABEL = "DarkExpenseLabel";
	public const string PATH_INFO_DARK_EXPENSE_LABEL = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_VALUES + "/" + NAME_INFO_DARK_EXPENSE_LABEL;
	
	public const string NAME_INFO_MINERAL_EXPENSE_LABEL = "MineralExpenseLabel";
	public const string PATH_INFO_MINERAL_EXPENSE_LABEL = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_VALUES + "/" + NAME_INFO_MINERAL_EXPENSE_LABEL;
	
	public const string NAME_INFO_REQUIRELEVEL = "RequireLevel";
	public const string PATH_INFO_REQUIRELEVEL = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_VALUES + "/" + NAME_INFO_REQUIRELEVEL;     

	public const string NAME_INFO_REQUIRETIME = "RequireTime";
	public const string PATH_INFO_REQUIRETIME = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_VALUES + "/" + NAME_INFO_REQUIRETIME;
	
	/// <summary>
	/// The child paths below spell out PATH_BUILDING_INFO_PANEL plus NAME_INFOS rather than
	/// building on PATH_INFOS, but both give the same prefix.
	/// </summary>
	public const string NAME_INFOS = "Infos";
	public const string PATH_INFOS = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFOS;
	
	/// <summary>
	/// The node names do not follow the constant names: the ground attack row is the node "Attack1"
	/// and the air attack row is "Attack2", so search the scene by these string values.
	/// </summary>
	public const string NAME_ATTACK_GROUND_TR = "Attack1";
	public const string PATH_ATTACK_GROUND_TR = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFOS + "/" + NAME_ATTACK_GROUND_TR;
	
	public const string NAME_ATTACK_AIR_TR = "Attack2";
	public const string PATH_ATTACK_AIR_TR = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFOS + "/" + NAME_ATTACK_AIR_TR;
	
	public const string NAME_ATTACK_RANGE_TR = "AttackRange";
	public const string PATH_ATTACK_RANGE_TR = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFOS + "/" + NAME_ATTACK_RANGE_TR;
	
	public const string NAME_CAPACITY_TR = "Capacity";
	public const string PATH_CAPACITY_TR = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFOS + "/" + NAME_CAPACITY_TR;
	
	public const string NAME_TOTALCAPACITY_TR = "TotalCapacity";
	public const string PATH_TOTALCAPACITY_TR = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFOS + "/" + NAME_TOTALCAPACITY_TR;
	
	public const string NAME_HP_TR = "Hp";
	public const string PATH_HP_TR = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFOS + "/" + NAME_HP_TR;
	
	public const string NAME_POPULATION_TR = "Population";
	public const string PATH_POPULATION_TR = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFOS + "/" + NAME_POPULATION_TR;
	
	public const string NAME_PRODUCITY_TR = "Producity";
	public const string PATH_PRODUCITY_TR = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFOS + "/" + NAME_PRODUCITY_TR;
	
	public const string NAME_TEMPREPOSITORY_TR = "TempRepository";
	public const string PATH_TEMPREPOSITORY_TR = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFOS + "/" + NAME_TEMPREPOSITORY_TR;

    /// <summary>
    /// Keys are the full path strings built above, and values wrap static methods; Hashtable
    /// compares string keys by whole value, so a key that differs from a node's path by one
    /// segment, or by a leading "/", will never match it.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable { // full path, callback
        {PATH_CREATE_BTN, new UIStaticEvent.EventHandler(CityBuildingCtrl.ConfirmCreateBuilding)},
        {PATH_CANCEL_BTN, new UIStaticEvent.EventHandler(CityBuildingCtrl.CancelCreateBuilding)},
		{PATH_INFO_CLOSE_BUTTON, new UIStaticEvent.EventHandler(BuildingInfoCtrl.Close)},
		{PATH_INFO_CLOSE_BUTTON2, new UIStaticEvent.EventHandler(BuildingInfoCtrl.Close2)},
        {PATH_INFO_UPGRADE_BUTTON, new UIStaticEvent.EventHandler(BuildingInfoCtrl.Upgrade)}
	};    
}
