/*
 * Holds the scene names and absolute paths of the army research panel's nodes under StretchPanel,
 * the asset paths of the panel and item prefabs, and a click table. Each PATH is its parent PATH
 * plus a slash and the NAME. The static constructor maps the close button's full path to
 * ArmyResearchCtrl.OnCloseBtnClicked, the table's only entry.
 */
using UnityEngine;
using System.Collections;

public class UIArmyResearch
{
	#region First Level
	
	public const string NAME_ARMY_RESEARCH_PANEL		= "ArmyResearchPanel";
	public const string PATH_ARMY_RESEARCH_PANEL		= "/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel";
	
	#endregion First Level
	
	#region Second level
	
	public const string NAME_LEFT_CONTENT		= "LeftContent";
	public const string PATH_LEFT_CONTENT		= "/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent";
	
	
	#endregion Second level

	#region Third level
	
	// ArmyResearchPanel
	// LeftContent
	public const string NAME_CONTENT	= "Content";
	public const string PATH_CONTENT	= "/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content";
	
	#endregion Third level

	#region Fourth level

	// ArmyResearchPanel
	// Content
	public const string NAME_LISTS	= "Lists";
	public const string PATH_LISTS	= "/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists";
	
	// ArmyResearchPanel
	// Content
	public const string NAME_SCROLLCAMERA	= "ScrollCamera";
	public const string PATH_SCROLLCAMERA	= "/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/ScrollCamera";

	// ArmyResearchPanel
	public const string NAME_CLOSE_BUTTON	= "CloseBtn";
	/// <summary>
	/// CloseBtn hangs directly under ArmyResearchPanel, beside LeftContent, and this path is the
	/// only key in clickEventTable.
	/// </summary>
	public const string PATH_CLOSE_BUTTON	= "/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/CloseBtn";

	#endregion Fourth level

	#region prefabe path
	/// <summary>
	/// The panel prefab lives under UI/Panels while the item prefab lives under UI/ArmyResearch.
	/// </summary>
	public const string ARMY_RESEARCH_PANEL_PREFABE_PATH	= "UI/Panels/ArmyResearchPanel";
	public const string ARMY_RESEARCH_ITEM_PREFABE_PATH		= "UI/ArmyResearch/ArmyResearchItem";
	#endregion
	#region System Path
	public static Hashtable clickEventTable;
	#endregion
	
	static UIArmyResearch()
	{
		Hashtable table = new Hashtable();
		table.Add(PATH_CLOSE_BUTTON			, new UIStaticEvent.EventHandler(ArmyResearchCtrl.OnCloseBtnClicked));
		
		clickEventTable = table;
	}
	
}
