/*
 * Holds string constants that locate the alliance UI nodes under
 * /UIRoot/Camera/Stretch/StretchPanel for three top-level panels, AllianceCreationAndList,
 * AllianceMainPanel and AllianceEventPanel, plus the asset paths of their panel and item prefabs.
 * Each PATH constant is written out in full as its parent's PATH, a slash and the node's NAME, so
 * the constants form a tree whose regions group nodes by depth. The static constructor builds
 * clickEventTable, a Hashtable from the three panels' close-button paths to handlers on
 * AllianceCtrl. Const values are inlined where they are used, so reading them never runs that
 * constructor; only touching clickEventTable does.
 */
using UnityEngine;
using System.Collections;

public class UIAlliance
{
	#region First Level

	/// <summary>
	/// Top node of the creation-and-list panel; every PATH in the next four regions starts with
	/// PATH_ALLIANCE_CREATION_LIST but none is built from it, so renaming this node in the scene
	/// means editing this NAME and each of those literal paths by hand.
	/// </summary>
	public const string NAME_ALLIANCE_CREATION_LIST		= "AllianceCreationAndList";
	/// <summary>
	/// Example: the parent "/UIRoot/Camera/Stretch/StretchPanel" plus "/" plus
	/// "AllianceCreationAndList" gives exactly this value.
	/// </summary>
	public const string PATH_ALLIANCE_CREATION_LIST		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList";

	#endregion First Level

	#region Second Level

	// AllianceCreationAndList
	public const string NAME_ALLIANCE_CREATION_LIST_LEFT_PART	= "LeftPart";
	/// <summary>
	/// LeftPart, MidPart and RightPart recur as the second-level parts of the main and event
	/// panels, so these NAME values alone do not say which panel a node belongs to; only the PATH
	/// does.
	/// </summary>
	public const string PATH_ALLIANCE_CREATION_LIST_LEFT_PART	= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/LeftPart";

	// AllianceCreationAndList
	public const string NAME_ALLIANCE_CREATION_LIST_MID_PART	= "MidPart";
	public const string PATH_ALLIANCE_CREATION_LIST_MID_PART	= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart";

	// AllianceCreationAndList
	public const string NAME_ALLIANCE_CREATION_LIST_RIGHT_PART	= "RightPart";
	public const string PATH_ALLIANCE_CREATION_LIST_RIGHT_PART	= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/RightPart";

	#endregion Second Level

	#region Third Level

	// AllianceCreationAndList
	// LeftPart
	public const string NAME_CREATION_BTN	= "CreationBtn";
	/// <summary>
	/// Unlike its PATH, this NAME lacks the ALLIANCE_CREATION_LIST prefix; its sibling value
	/// "ListBtn" also recurs under Alliance Info/Infos, so that name alone does not single out one
	/// node.
	/// </summary>
	public const string PATH_ALLIANCE_CREATION_LIST_CREATION_BTN	= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/LeftPart/CreationBtn";

	// AllianceCreationAndList
	// LeftPart
	public const string NAME_LIST_BTN		= "ListBtn";
	public const string PATH_ALLIANCE_CREATION_LIST_LIST_BTN		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/LeftPart/ListBtn";


	// AllianceCreationAndList
	// RightPart
	public const string NAME_ALLIANCE_CREATION_LIST_CLOSE_BTN	= "CloseBtn";
	/// <summary>
	/// This exact string, not the NAME, is what the static constructor registers as a key, so it
	/// must match the button's full path character for character; Hashtable's default key
	/// comparison is case-sensitive and treats a trailing slash or an extra space as a different
	/// key.
	/// </summary>
	public const string PATH_ALLIANCE_CREATION_LIST_CLOSE_BTN	= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/RightPart/CloseBtn";

	// Mid
	public const string NAME_ALLIANCE_CREATION_LIST_ALLIANCELIST	= "Alliance List";
	/// <summary>
	/// MidPart node names contain spaces and the deeper paths keep them, so "Alliance List" and
	/// "AllianceList" would name different nodes.
	/// </summary>
	public const string PATH_ALLIANCE_CREATION_LIST_ALLIANCELIST	= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance List";

	// Mid
	public const string NAME_ALLIANCE_CREATION_LIST_CREATEALLIANCE	= "Create Alliance";
	public const string PATH_ALLIANCE_CREATION_LIST_CREATEALLIANCE	= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Create Alliance";
	
	// Mid
	public const string NAME_ALLIANCE_CREATION_LIST_ALLIANCEINFO	= "Alliance Info";
	public const string PATH_ALLIANCE_CREATION_LIST_ALLIANCEINFO	= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance Info";

	#endregion Third Level

	#region Fouth Level

	// AllianceCreationAndList
	// Mid
	// CreateAlliance
	public const string NAME_ALLIANCE_CREATION_LIST_INPUTS		= "Inputs";
	/// <summary>
	/// Inputs groups the four fields Name, Announcement, Limitation and JungongLimit declared in
	/// the fifth-level region, while ResetBtn and CreateBtn sit beside Inputs as direct children of
	/// Create Alliance, not inside it.
	/// </summary>
	public const string PATH_ALLIANCE_CREATION_LIST_INPUTS		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Create Alliance/Inputs";

	// AllianceCreationAndList
	// Mid
	// CreateAlliance
	public const string NAME_ALLIANCE_CREATION_LIST_RESET_BTN	= "ResetBtn";
	public const string PATH_ALLIANCE_CREATION_LIST_RESET_BTN	= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Create Alliance/ResetBtn";

	// AllianceCreationAndList
	// Mid
	// CreateAlliance
	public const string NAME_ALLIANCE_CREATION_LIST_CREATE_BTN	= "CreateBtn";
	public const string PATH_ALLIANCE_CREATION_LIST_CREATE_BTN	= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Create Alliance/CreateBtn";

	// AllianceCreationAndList
	// Mid
	// AllianceList
	public const string NAME_ALLIANCE_CREATION_LIST_LIST		= "List";
	/// <summary>
	/// This List node holds DraggableCam and Loading; the main panel's Member List and Request List
	/// each have their own List node with children of the same two names.
	/// </summary>
	public const string PATH_ALLIANCE_CREATION_LIST_LIST		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance List/List";

	// AllianceCreationAndList
	// Mid
	public const string NAME_ALLIANCE_CREATION_LIST_SEARCH_INPUT		= "Search";
	/// <summary>
	/// Search sits beside List under Alliance List; its child Search Name holds SearchBtn, so the
	/// search button is two levels below this node.
	/// </summary>
	public const string PATH_ALLIANCE_CREATION_LIST_SEARCH_INPUT		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance List/Search";

	// AllianceCreationAndList
	// Mid
	public const string NAME_ALLIANCE_CREATION_LIST_REFRESH_BTN		= "RefreshBtn";
	public const string PATH_ALLIANCE_CREATION_LIST_REFRESH_BTN		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance List/RefreshBtn";

	// AllianceCreationAndList
	// Mid
	public const string NAME_ALLIANCE_CREATION_LIST_INFOS		= "Infos";
	public const string PATH_ALLIANCE_CREATION_LIST_INFOS		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance Info/Infos";

	#endregion Fouth Level

	#region Fifth Level

	// AllianceCreationAndList
	// Mid
	// CreateAlliance
	// Inputs
	public const string NAME_ALLIANCE_CREATION_LIST_NAME		= "Name";
	/// <summary>
	/// The Inputs children reuse the names Name, Announcement, Limitation and JungongLimit that the
	/// Infos children also use, so a lookup has to start from the right parent path to reach the
	/// Inputs node rather than the Infos node of the same name.
	/// </summary>
	public const string PATH_ALLIANCE_CREATION_LIST_NAME		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Create Alliance/Inputs/Name";

	// AllianceCreationAndList
	// Mid
	// CreateAlliance
	// Inputs
	public const string NAME_ALLIANCE_CREATION_LIST_ANNOUNCEMENT		= "Announcement";
	public const string PATH_ALLIANCE_CREATION_LIST_ANNOUNCEMENT		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Create Alliance/Inputs/Announcement";

	// AllianceCreationAndList
	// Mid
	// CreateAlliance
	// Inputs
	public const string NAME_ALLIANCE_CREATION_LIST_LIMITATION		= "Limitation";
	public const string PATH_ALLIANCE_CREATION_LIST_LIMITATION		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Create Alliance/Inputs/Limitation";

	// AllianceCreationAndList
	// Mid
	// CreateAlliance
	// Inputs
	public const string NAME_ALLIANCE_CREATION_LIST_JUNGONGLIMIT		= "JungongLimit";
	public const string PATH_ALLIANCE_CREATION_LIST_JUNGONGLIMIT		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Create Alliance/Inputs/JungongLimit";

	// AllianceCreationAndList
	// Mid
	// AllianceList
	// List
	public const string NAME_ALLIANCE_CREATION_LIST_DRAGGABLECAM		= "DraggableCam";
	public const string PATH_ALLIANCE_CREATION_LIST_DRAGGABLECAM		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance List/List/DraggableCam";

	// AllianceCreationAndList
	// Mid
	// AllianceList
	// List
	public const string NAME_ALLIANCE_CREATION_LIST_LOADING			= "Loading";
	public const string PATH_ALLIANCE_CREATION_LIST_LOADING			= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance List/List/Loading";

	// AllianceCreationAndList
	// Mid
	// AllianceList
	// Search
	public const string NAME_ALLIANCE_CREATION_LIST_SEARCH_INPUT_NAME		= "Search Name";
	public const string PATH_ALLIANCE_CREATION_LIST_SEARCH_INPUT_NAME		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance List/Search/Search Name";

	// AllianceCreationAndList
	// Mid
	// AllianceList
	// Search
	// SearchName
	public const string NAME_ALLIANCE_CREATION_LIST_SEARCH_INPUT_BTN		= "SearchBtn";
	/// <summary>
	/// Example: PATH_ALLIANCE_CREATION_LIST_SEARCH_INPUT_NAME plus "/" plus "SearchBtn" gives this
	/// value, six segments below StretchPanel and the deepest node in the creation-and-list tree.
	/// </summary>
	public const string PATH_ALLIANCE_CREATION_LIST_SEARCH_INPUT_BTN		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance List/Search/Search Name/SearchBtn";

	// AllianceCreationAndList
	// Mid
	// AllianceInfo
	// Infos
	public const string NAME_ALLIANCE_CREATION_LIST_INFOS_ANNOUNCE	= "Announcement";
	public const string PATH_ALLIANCE_CREATION_LIST_INFOS_ANNOUNCE	= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance Info/Infos/Announcement";
	
	// AllianceCreationAndList
	// Mid
	// AllianceInfo
	// Infos
	public const string NAME_ALLIANCE_CREATION_LIST_INFOS_EXP			= "Exp";
	public const string PATH_ALLIANCE_CREATION_LIST_INFOS_EXP			= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance Info/Infos/Exp";
	
	// AllianceCreationAndList
	// Mid
	// AllianceInfo
	// Infos
	public const string NAME_ALLIANCE_CREATION_LIST_INFOS_LIMItATION	= "Limitation";
	public const string PATH_ALLIANCE_CREATION_LIST_INFOS_LIMItATION	= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance Info/Infos/Limitation";
	
	// AllianceCreationAndList
	// Mid
	// AllianceInfo
	// Infos
	public const string NAME_ALLIANCE_CREATION_LIST_INFOS_JUNGONGLIMIT	= "JungongLimit";
	public const string PATH_ALLIANCE_CREATION_LIST_INFOS_JUNGONGLIMIT	= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance Info/Infos/JungongLimit";
	
	// AllianceCreationAndList
	// Mid
	// AllianceInfo
	// Infos
	public const string NAME_ALLIANCE_CREATION_LIST_INFOS_MEMBERS		= "Members";
	public const string PATH_ALLIANCE_CREATION_LIST_INFOS_MEMBERS		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance Info/Infos/Members";
	
	// AllianceCreationAndList
	// Mid
	// AllianceInfo
	// Infos
	public const string NAME_ALLIANCE_CREATION_LIST_INFOS_NAME 		= "Name";
	public const string PATH_ALLIANCE_CREATION_LIST_INFOS_NAME 		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance Info/Infos/Name";

	// AllianceCreationAndList
	// Mid
	// AllianceInfo
	// Infos
	public const string NAME_ALLIANCE_CREATION_LIST_INFOS_APPLY_BTN		= "ApplyBtn";
	public const string PATH_ALLIANCE_CREATION_LIST_INFOS_APPLY_BTN		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance Info/Infos/ApplyBtn";

	// AllianceCreationAndList
	// Mid
	// AllianceInfo
	// Infos
	public const string NAME_ALLIANCE_CREATION_LIST_INFOS_LIST_BTN		= "ListBtn";
	public const string PATH_ALLIANCE_CREATION_LIST_INFOS_LIST_BTN		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance Info/Infos/ListBtn";

	#endregion Fifth Level
	
	#region First Level
	
	/// <summary>
	/// Second top-level panel, a sibling of AllianceCreationAndList under StretchPanel; its
	/// constants follow the same literal-path scheme, starting again at a First Level region.
	/// </summary>
	public const string NAME_ALLIANCE_MAIN_PANEL		= "AllianceMainPanel";
	public const string PATH_ALLIANCE_MAIN_PANEL		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel";
	
	#endregion First Level
	
	#region Second Level
	
	// AllianceMainPanel
	public const string PATH_ALLIANCE_MAIN_PANEL_MID_PART = "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart";

	// AllianceMainPanel
	public const string PATH_ALLIANCE_MAIN_PANEL_LEFT_PART = "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart";

	// AllianceMainPanel
	public const string PATH_ALLIANCE_MAIN_PANEL_RIGHT_PART = "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/RightPart";

	#endregion Second Level
	
	#region Third Level

	// AllianceMainPanel
	// MidPart
	public const string NAME_ALLIANCE_MAIN_PANEL_ALLIANCE_INFO		= "Alliance Info";
	/// <summary>
	/// MidPart holds four views, Alliance Info, Member List, Request List and Update Alliance; the
	/// LeftPart buttons below are separate nodes, and nothing in this class ties a button to a
	/// view.
	/// </summary>
	public const string PATH_ALLIANCE_MAIN_PANEL_ALLIANCE_INFO		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Alliance Info";
	
	// AllianceMainPanel
	// MidPart
	public const string NAME_ALLIANCE_MAIN_PANEL_MEMBER_LIST		= "Member List";
	public const string PATH_ALLIANCE_MAIN_PANEL_MEMBER_LIST		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Member List";
	
	// AllianceMainPanel
	// MidPart
	public const string NAME_ALLIANCE_MAIN_PANEL_REQUEST_LIST		= "Request List";
	public const string PATH_ALLIANCE_MAIN_PANEL_REQUEST_LIST		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Request List";

	// AllianceMainPanel
	// MidPart
	public const string NAME_ALLIANCE_MAIN_PANEL_UPDATE_ALLIANCE	= "Update Alliance";
	public const string PATH_ALLIANCE_MAIN_PANEL_UPDATE_ALLIANCE	= "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Update Alliance";

	// AllianceMainPanel
	// LeftPart
	public const string NAME_ALLIANCE_MAIN_PANEL_DISMISS_BTN		= "DismissBtn";
	/// <summary>
	/// None of the five LeftPart buttons, DismissBtn, EventBtn, InfoBtn, MemberBtn and RequestBtn,
	/// is registered in clickEventTable; of this panel's buttons, only CloseBtn on RightPart is.
	/// </summary>
	public const string PATH_ALLIANCE_MAIN_PANEL_DISMISS_BTN		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/DismissBtn";

	// AllianceMainPanel
	// LeftPart
	public const string NAME_ALLIANCE_MAIN_PANEL_EVENT_BTN			= "EventBtn";
	public const string PATH_ALLIANCE_MAIN_PANEL_EVENT_BTN			= "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/EventBtn";

	// AllianceMainPanel
	// LeftPart
	public const string NAME_ALLIANCE_MAIN_PANEL_INFO_BTN			= "InfoBtn";
	public const string PATH_ALLIANCE_MAIN_PANEL_INFO_BTN			= "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/InfoBtn";

	// AllianceMainPanel
	// LeftPart
	public const string NAME_ALLIANCE_MAIN_PANEL_MEMBER_BTN			= "MemberBtn";
	public const string PATH_ALLIANCE_MAIN_PANEL_MEMBER_BTN			= "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/MemberBtn";

	// AllianceMainPanel
	// LeftPart
	public const string NAME_ALLIANCE_MAIN_PANEL_REQUEST_BTN		= "RequestBtn";
	public const string PATH_ALLIANCE_MAIN_PANEL_REQUEST_BTN		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/RequestBtn";

	// AllianceMainPanel
	// RightPart
	public const string NAME_ALLIANCE_MAIN_PANEL_CLOSE_BTN			= "CloseBtn";
	/// <summary>
	/// Its NAME "CloseBtn" equals NAME_ALLIANCE_CREATION_LIST_CLOSE_BTN, but the two PATH values
	/// differ in their panel segment, which is what lets both be separate keys in clickEventTable.
	/// </summary>
	public const string PATH_ALLIANCE_MAIN_PANEL_CLOSE_BTN			= "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/RightPart/CloseBtn";

	#endregion Third Level

	#region Fouth Level

	// Alliancemainpanel
	// midpart
	// memberlist
	public const string PATH_ALLIANCE_MAIN_PANEL_MEMBER_LIST_LIST			= "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Member List/List";

	// Alliancemainpanel
	// midpart
	// memberlist
	// list
	public const string NAME_ALLIANCE_MAIN_PANEL_MEMBER_LIST_DRAGGABLE_CAM	= "DraggableCam";
	/// <summary>
	/// Same NAME value as NAME_ALLIANCE_MAIN_PANEL_REQUEST_LIST_DRAGGABLE_CAM and
	/// NAME_ALLIANCE_CREATION_LIST_DRAGGABLECAM, so only the PATH tells which list's camera is
	/// meant.
	/// </summary>
	public const string PATH_ALLIANCE_MAIN_PANEL_MEMBER_LIST_DRAGGABLE_CAM	= "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Member List/List/DraggableCam";
	
	public const string PATH_ALLIANCE_MAIN_PANEL_MEMBER_LIST_LOADING		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Member List/List/Loading";
	
	// Alliancemainpanel
	// midpart
	// RequestList
	public const string PATH_ALLIANCE_MAIN_PANEL_REQUEST_LIST_LIST			= "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Request List/List";
	
	// Alliancemainpanel
	// midpart
	// RequestList
	// List
	public const string NAME_ALLIANCE_MAIN_PANEL_REQUEST_LIST_DRAGGABLE_CAM	= "DraggableCam";
	public const string PATH_ALLIANCE_MAIN_PANEL_REQUEST_LIST_DRAGGABLE_CAM	= "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Request List/List/DraggableCam";
	
	public const string PATH_ALLIANCE_MAIN_PANEL_REQUEST_LIST_LOADING	= "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Request List/List/Loading";
	
	#endregion Fouth Level
	
	#region First Level
	
	public const string NAME_ALLIANCE_EVENT_PANEL		= "AllianceEventPanel";
	public const string PATH_ALLIANCE_EVENT_PANEL		= "/UIRoot/Camera/Stretch/StretchPanel/AllianceEventPanel";
	
	#endregion First Level
	
	#region Second Level
	
	// AllianceEventPanel
	public const string PATH_ALLIANCE_EVENT_PANEL_LEFT_PART = "/UIRoot/Camera/Stretch/StretchPanel/AllianceEventPanel/LeftPart";
	
	// AllianceEventPanel
	public const string PATH_ALLIANCE_EVENT_PANEL_MID_PART = "/UIRoot/Camera/Stretch/StretchPanel/AllianceEventPanel/MidPart";
	
	// AllianceEventPanel
	public const string PATH_ALLIANCE_EVENT_PANEL_RIGHT_PART = "/UIRoot/Camera/Stretch/StretchPanel/AllianceEventPanel/RightPart";
	
	#endregion Second Level
	
	
	#region Fourth Level
	
	// AllianceEventPanel
	// RightPart
	public const string PATH_ALLIANCE_EVENT_PANEL_CLOSE_BTN	= "/UIRoot/Camera/Stretch/StretchPanel/AllianceEventPanel/RightPart/CloseBtn";
	
	#endregion Fourth Level
	
	#region Third Level
	
	// AllianceEventPanel
	// MidPart
	public const string NAME_ALLIANCE_CHECK_IN_PANEL = "Checkin Panel";
	/// <summary>
	/// Checkin Panel sits directly under MidPart, and its list nests as Checkedin List/List, so the
	/// deepest event-panel path here ends five segments below StretchPanel.
	/// </summary>
	public const string PATH_ALLIANCE_CHECK_IN_PANEL	= "/UIRoot/Camera/Stretch/StretchPanel/AllianceEventPanel/MidPart/Checkin Panel";
	
	#endregion Third Level
	
	
	#region Fourth Level
	
	// AllianceEventPanel
	// MidPart
	// CheckinPanel
	public const string NAME_ALLIANCE_CHECK_IN_LIST = "Checkedin List";
	public const string PATH_ALLIANCE_CHECK_IN_LIST	= "/UIRoot/Camera/Stretch/StretchPanel/AllianceEventPanel/MidPart/Checkin Panel/Checkedin List";
	
	#endregion Fourth Level
	
	
	#region Fifth Level
	
	// AllianceEventPanel
	// MidPart
	// CheckinPanel
	// CheckedinList
	public const string PATH_ALLIANCE_CHECK_IN_LIST_LIST	= "/UIRoot/Camera/Stretch/StretchPanel/AllianceEventPanel/MidPart/Checkin Panel/Checkedin List/List";
	
	#endregion Fifth Level

	#region Prefabe Path 
	/// <summary>
	/// Prefab locations are relative asset paths with no leading slash or file extension, a
	/// different form from the scene paths above, which start at /UIRoot; the panel asset's name
	/// AllianceList also differs from the scene NAME AllianceCreationAndList, so neither value can
	/// be derived from the other.
	/// </summary>
	public const string ALLIANCE_CREATION_LIST_PREFABE_PATH			= "UI/Alliance/AllianceList";
	public const string ALLIANCE_MAIN_PANEL_PREFABE_PATH			= "UI/Alliance/AllianceMainPanel";
	
	public const string ALLIANCE_EVENT_PANEL_PREFABE_PATH			= "UI/Alliance/AllianceEventPanel";
	
	public const string ALLIANCE_ITEM_PREFABE_PATH					= "UI/Alliance/AllianceItem";
	public const string ALLIANCE_MEMBER_ITEM_PREFABE_PATH			= "UI/Alliance/AllianceMemberItem";
	public const string ALLIANCE_REQUEST_ITEM_PREFABE_PATH			= "UI/Alliance/AllianceRequestItem";
	public const string ALLIANCE_CHECKITEM_ITEM_PREFABE_PATH		= "UI/Alliance/AllianceCheckinItem";
	#endregion
	#region System Path
	/// <summary>
	/// Maps a full scene path string to a UIStaticEvent.EventHandler delegate; it holds exactly
	/// three entries, the close button of each top-level panel.
	/// </summary>
	public static Hashtable clickEventTable;
	#endregion
	
	static UIAlliance()
	{
		// The table is built in a local and assigned to the field last, so the field is either
		// unset or holds all three entries. Hashtable.Add throws on a duplicate key, so the three
		// paths must stay distinct; an exception here makes every later use of the type throw
		// TypeInitializationException.
		Hashtable table = new Hashtable();
		// Each handler is a static AllianceCtrl method wrapped as UIStaticEvent.EventHandler; the
		// method must match that delegate's signature or the line does not compile.
		table.Add(PATH_ALLIANCE_CREATION_LIST_CLOSE_BTN			, new UIStaticEvent.EventHandler(AllianceCtrl.CloseCreationAndList));
		table.Add(PATH_ALLIANCE_MAIN_PANEL_CLOSE_BTN			, new UIStaticEvent.EventHandler(AllianceCtrl.CloseMainPanel));
		table.Add(PATH_ALLIANCE_EVENT_PANEL_CLOSE_BTN			, new UIStaticEvent.EventHandler(AllianceCtrl.CLoseEventPanel));
		
		clickEventTable = table;
	}
	
}
