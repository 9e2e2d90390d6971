/*
 * Holds the hierarchy names and absolute scene paths of the ranking panel's widgets. It also holds
 * a static table that maps button paths to click handlers on Ranking.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIRanking : MonoBehaviour
{
	/// <summary>
	/// Each NAME_ constant is the last segment of its matching PATH_ constant, so renaming a node
	/// in the hierarchy means changing both strings.
	/// </summary>
	public const string NAME_RANKING_PANEL = "RankingPanel";
	public const string PATH_RANKING_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel";
	public const string NAME_RANKING_RIGHT_PART = "RightPart";
	public const string PATH_RANKING_RIGHT_PART = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/RightPart";
	public const string NAME_RANKING_CLOSE_BTN = "CloseBtn";
	public const string PATH_RANKING_CLOSE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/RightPart/CloseBtn";
	public const string NAME_RANKING_MID_PART = "MidPart";
	public const string PATH_RANKING_MID_PART = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart";
	public const string NAME_RANKING_MILITARY_LIST = "MilitaryList";
	public const string PATH_RANKING_MILITARY_LIST = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/MilitaryList";
	/// <summary>
	/// The military, alliance, consume and charge lists share one layout: a ScrollCamera, a
	/// ScrollParent and a SelfInfo node directly under the list node.
	/// </summary>
	public const string PATH_RANKING_MILITARY_CAMERA = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/MilitaryList/ScrollCamera";
	public const string PATH_RANKING_MILITARY_PARENT = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/MilitaryList/ScrollParent";
	public const string PATH_RANKING_MILITARY_SELT_INFO = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/MilitaryList/SelfInfo";
	public const string NAME_RANKING_ALLIANCE_LIST = "AllianceList";
	public const string PATH_RANKING_ALLIANCE_LIST = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/AllianceList";
	public const string NAME_RANKING_ALLIANCE_INFO = "Alliance Info";
	/// <summary>
	/// Alliance Info sits directly under MidPart beside the lists rather than inside AllianceList.
	/// Its name contains a space, which both strings must keep.
	/// </summary>
	public const string PATH_RANKING_ALLIANCE_INFO = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/Alliance Info";
	public const string PATH_RANKING_ALLIANCE_CAMERA = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/AllianceList/ScrollCamera";
	public const string PATH_RANKING_ALLIANCE_PARENT = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/AllianceList/ScrollParent";
	public const string PATH_RANKING_ALLIANCE_SELT_INFO = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/AllianceList/SelfInfo";
	public const string NAME_RANKING_CONSUME_LIST = "ConsumeList";
	public const string PATH_RANKING_CONSUME_LIST = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ConsumeList";
	public const string PATH_RANKING_CONSUME_CAMERA = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ConsumeList/ScrollCamera";
	public const string PATH_RANKING_CONSUME_PARENT = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ConsumeList/ScrollParent";
	public const string PATH_RANKING_CONSUME_SELT_INFO = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ConsumeList/SelfInfo";
	public const string NAME_RANKING_CHARGE_LIST = "ChargeList";
	public const string PATH_RANKING_CHARGE_LIST = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ChargeList";
	public const string PATH_RANKING_CHARGE_CAMERA = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ChargeList/ScrollCamera";
	public const string PATH_RANKING_CHARGE_PARENT = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ChargeList/ScrollParent";
	public const string PATH_RANKING_CHARGE_SELT_INFO = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ChargeList/SelfInfo";

	public const string NAME_RANKING_NEXT_PAGE_BTN = "NextPageBtn";
	/// <summary>
	/// The page buttons are children of MidPart itself, outside every list node.
	/// </summary>
	public const string PATH_RANKING_NEXT_PAGE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/NextPageBtn";
	public const string NAME_RANKING_FRONT_PAGE_BTN = "FrontPageBtn";
	public const string PATH_RANKING_FRONT_PAGE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/FrontPageBtn";

	public const string NAME_RANKING_LOADING_HINT = "LoadingHint";
	/// <summary>
	/// The loading and no-data hints are also direct MidPart children, beside the list nodes.
	/// </summary>
	public const string PATH_RANKING_LOADING_HINT = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/LoadingHint";

	public const string NAME_RANKING_NO_DATA_HINT = "NoDataHint";
	public const string PATH_RANKING_NO_DATA_HINT = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/NoDataHint";

	public const string NAME_RANKING_LEFT_PART = "LeftPart";
	public const string PATH_RANKING_LEFT_PART = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart";
	public const string NAME_RANKING_CONSUME_BTN = "ConsumeBtn";
	/// <summary>
	/// The four tab buttons sit under LeftPart, and each has an entry in clickEventTable keyed by
	/// its path.
	/// </summary>
	public const string PATH_RANKING_CONSUME_BTN = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart/ConsumeBtn";
	public const string NAME_RANKING_MILITARY_BTN = "MilitaryBtn";
	public const string PATH_RANKING_MILITARY_BTN = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart/MilitaryBtn";
	public const string NAME_RANKING_ALLIANCE_BTN = "AllianceBtn";
	public const string PATH_RANKING_ALLIANCE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart/AllianceBtn";
	public const string NAME_RANKING_CHARGE_BTN = "ChargeBtn";
	public const string PATH_RANKING_CHARGE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart/ChargeBtn";
	
	
	public const string NAME_RANKING_LASTWEEK = "lastweek";
	/// <summary>
	/// These names are lowercase and must match the hierarchy exactly, because Transform lookups by
	/// path are case-sensitive.
	/// </summary>
	public const string PATH_RANKING_LASTWEEK = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/lastweek";
	public const string NAME_RANKING_TIP = "tip";
	public const string PATH_RANKING_TIP = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/tip";

	/// <summary>
	/// Keys are full paths, so a lookup must use the exact PATH_ string. The four LeftPart tabs and
	/// the close button are the only entries, so the page buttons and hints get no handler from
	/// this table. Hashtable is non-generic, so values come back as object and need a cast to
	/// UIStaticEvent.EventHandler before being invoked.
	/// </summary>
	public static Hashtable clickEventTable = new Hashtable{
		{PATH_RANKING_CONSUME_BTN,new UIStaticEvent.EventHandler(Ranking.OnConsumeBtnClicked)},
		{PATH_RANKING_MILITARY_BTN,new UIStaticEvent.EventHandler(Ranking.OnMilitaryBtnClicked)},
		{PATH_RANKING_ALLIANCE_BTN,new UIStaticEvent.EventHandler(Ranking.OnAllianceBtnClicked)},
		{PATH_RANKING_CHARGE_BTN,new UIStaticEvent.EventHandler(Ranking.OnChargeBtnClicked)},
		{PATH_RANKING_CLOSE_BTN,new UIStaticEvent.EventHandler(Ranking.OnCloseBtnClicked)},
	};
}
