/*
 * Holds the names and full scene paths of the first-charge panel and its children, each path built
 * from the panel path and the child name. It also holds the click table that links the close
 * button's path to FirstCharge's close handler.
 */
using UnityEngine;
using System.Collections;

public class UIFirstCharge
{
	public const string NAME_FIRST_CHARGE_PANEL = "FirstChargePanel";
	public const string PATH_FIRST_CHARGE_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/FirstChargePanel";

    public const string NAME_FIRST_CHARGE_CLOSE_BTN = "CloseBtn";
    public const string PATH_FIRST_CHARGE_CLOSE_BTN = PATH_FIRST_CHARGE_PANEL + "/CloseBtn";

    public const string NAME_FIRST_CHARGE_FUNCS_BTN = "FunctionBtn";
    public const string PATH_FIRST_CHARGE_FUNCS_BTN = PATH_FIRST_CHARGE_PANEL + "/FunctionBtn";

    public const string NAME_FIRST_CHARGE_PRIZE_ROOT = "PrizeList";
    public const string PATH_FIRST_CHARGE_PRIZE_ROOT = PATH_FIRST_CHARGE_PANEL + "/PrizeList";

    /// <summary>
    /// Keyed by the full scene path, so the panel must sit at PATH_FIRST_CHARGE_PANEL for this
    /// entry to match the close button.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable()
    {
        {UIFirstCharge.PATH_FIRST_CHARGE_CLOSE_BTN, new UIStaticEvent.EventHandler(FirstCharge.OnCloseBtnClicked)},
    };
}
