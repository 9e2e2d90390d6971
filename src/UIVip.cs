/*
 * Holds the VIP panel's node paths under the stretch panel and maps its four buttons to VipCtrl's
 * handlers. Close, charge, previous and next take clicks. Level, Charge, ShowLevel and Perks are
 * display nodes with no entry in the table.
 */
using System.Collections;

/// <summary>
/// Paths of the VIP panel and its click table.
/// </summary>
public class UIVip
{
	/// <summary>
	/// Same root as the chat panel, unlike the notice panel, which has a root of its own.
	/// </summary>
	public const string ROOT_VIP_PATH = UIHierarchy.PATH_STRETCH_PANEL;

	public const string NAME_VIP_PANEL = "VipPanel";
	public const string PATH_VIP_PANEL = ROOT_VIP_PATH + "/" + NAME_VIP_PANEL;

	public const string NAME_VIP_CLOSE_BTN = "CloseBtn";
	public const string PATH_VIP_CLOSE_BTN = PATH_VIP_PANEL + "/" + NAME_VIP_CLOSE_BTN;

	public const string NAME_VIP_CHARGE_BTN = "ChargeBtn";
	public const string PATH_VIP_CHARGE_BTN = PATH_VIP_PANEL + "/" + NAME_VIP_CHARGE_BTN;

	public const string NAME_VIP_PREV_BTN = "PrevBtn";
	public const string PATH_VIP_PREV_BTN = PATH_VIP_PANEL + "/" + NAME_VIP_PREV_BTN;

	public const string NAME_VIP_NEXT_BTN = "NextBtn";
	public const string PATH_VIP_NEXT_BTN = PATH_VIP_PANEL + "/" + NAME_VIP_NEXT_BTN;

	public const string NAME_VIP_LEVEL = "Level";
	/// <summary>
	/// Level and Charge are shown values, not buttons, so they have no handler in the table below.
	/// </summary>
	public const string PATH_VIP_LEVEL = PATH_VIP_PANEL + "/" + NAME_VIP_LEVEL;

	public const string NAME_VIP_CHARGE = "Charge";
	public const string PATH_VIP_CHARGE = PATH_VIP_PANEL + "/" + NAME_VIP_CHARGE;

	/// <summary>
	/// The perks page: its title and a UITextList of the perks of the level shown.
	/// </summary>
	public const string NAME_VIP_SHOW_LEVEL = "ShowLevel";
	public const string PATH_VIP_SHOW_LEVEL = PATH_VIP_PANEL + "/" + NAME_VIP_SHOW_LEVEL;

	public const string NAME_VIP_PERKS = "Perks";
	public const string PATH_VIP_PERKS = PATH_VIP_PANEL + "/" + NAME_VIP_PERKS;

	/// <summary>
	/// Keys are full paths, for example PATH_STRETCH_PANEL + "/VipPanel/PrevBtn". A duplicate key
	/// would throw when the class initialises.
	/// </summary>
	public static Hashtable clickEventTable = new Hashtable
	{
		{PATH_VIP_CLOSE_BTN, new UIStaticEvent.EventHandler(VipCtrl.OnCloseBtnClicked)},
		{PATH_VIP_CHARGE_BTN, new UIStaticEvent.EventHandler(VipCtrl.OnChargeBtnClicked)},
		{PATH_VIP_PREV_BTN, new UIStaticEvent.EventHandler(VipCtrl.OnPrevBtnClicked)},
		{PATH_VIP_NEXT_BTN, new UIStaticEvent.EventHandler(VipCtrl.OnNextBtnClicked)}
	};
}
