/*
 * Holds the strategy panel's names and hierarchy paths, plus a click table mapping the close
 * button's path to Strategy.OnCloseBtnClicked.
 */
using UnityEngine;
using System.Collections;

public class UIStrategy
{
	public const string NAME_STRATEGY_PANEL = "StrategyPanel";
	public const string PATH_STRATEGY_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/StrategyPanel";

	public const string NAME_STRATEGY_CLOSE_BTN = "CloseBtn";
	public const string PATH_STRATEGY_CLOSE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/StrategyPanel/CloseBtn";

	public static Hashtable clickEventTable;

	/// <summary>
	/// The static constructor fills the table once, before UIStrategy is first used.
	/// </summary>
	static UIStrategy()
	{
		Hashtable clickEvents = new Hashtable();
		clickEvents.Add(PATH_STRATEGY_CLOSE_BTN, (UIStaticEvent.EventHandler)Strategy.OnCloseBtnClicked);

		clickEventTable = clickEvents;
	}
}
