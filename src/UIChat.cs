/*
 * Holds the chat panel's node paths and maps the clickable ones to Chat's handlers. Each path is
 * its parent's path plus "/" and the node name, so the panel sits under
 * UIHierarchy.PATH_STRETCH_PANEL and its controls hang under two groups, ClassesBtns and Middle.
 * clickEventTable is keyed by the full path string, so renaming a node means changing its NAME
 * constant so that both the path and the handler entry follow it.
 */
using System.Collections;

/// <summary>
/// Paths of the chat panel's buttons (as Chat.cs finds them) and its click table.
/// </summary>
public class UIChat
{
	public const string NAME_CHAT_PANEL = "Chat";
	public const string PATH_CHAT_PANEL = UIHierarchy.PATH_STRETCH_PANEL + "/" + NAME_CHAT_PANEL;

	public const string NAME_CHAT_CLOSE_BTN = "CloseBtn";
	public const string PATH_CHAT_CLOSE_BTN = PATH_CHAT_PANEL + "/" + NAME_CHAT_CLOSE_BTN;

	//频道按钮
	public const string NAME_CHAT_CLASSES = "ClassesBtns";
	/// <summary>
	/// Parent of the channel buttons; it has no entry of its own in the click table.
	/// </summary>
	public const string PATH_CHAT_CLASSES = PATH_CHAT_PANEL + "/" + NAME_CHAT_CLASSES;

	public const string NAME_CHAT_WORLD_BTN = "WorldBtn";
	public const string PATH_CHAT_WORLD_BTN = PATH_CHAT_CLASSES + "/" + NAME_CHAT_WORLD_BTN;

	public const string NAME_CHAT_LIANMENG_BTN = "LianmengBtn";
	public const string PATH_CHAT_LIANMENG_BTN = PATH_CHAT_CLASSES + "/" + NAME_CHAT_LIANMENG_BTN;

	//喇叭
	public const string NAME_CHAT_LABA_BTN = "LabaBtn";
	/// <summary>
	/// The horn button sits in the channel group beside the world, alliance and system buttons, so
	/// its path runs through ClassesBtns.
	/// </summary>
	public const string PATH_CHAT_LABA_BTN = PATH_CHAT_CLASSES + "/" + NAME_CHAT_LABA_BTN;

	public const string NAME_CHAT_SYSTEM_BTN = "SystemBtn";
	public const string PATH_CHAT_SYSTEM_BTN = PATH_CHAT_CLASSES + "/" + NAME_CHAT_SYSTEM_BTN;

	public const string NAME_CHAT_MIDDLE = "Middle";
	/// <summary>
	/// Parent of the input field, the send button and the three request buttons; only its children
	/// take clicks.
	/// </summary>
	public const string PATH_CHAT_MIDDLE = PATH_CHAT_PANEL + "/" + NAME_CHAT_MIDDLE;

	//输入框、发送
	public const string NAME_CHAT_INPUT = "inputkuang";
	public const string PATH_CHAT_INPUT = PATH_CHAT_MIDDLE + "/" + NAME_CHAT_INPUT;

	public const string NAME_CHAT_SEND_BTN = "SendBtn";
	public const string PATH_CHAT_SEND_BTN = PATH_CHAT_MIDDLE + "/" + NAME_CHAT_SEND_BTN;

	//联盟邀请、参观申请、约战
	public const string NAME_CHAT_ALLIANCE_BTN = "lianmengshenqing";
	public const string PATH_CHAT_ALLIANCE_BTN = PATH_CHAT_MIDDLE + "/" + NAME_CHAT_ALLIANCE_BTN;

	public const string NAME_CHAT_VISIT_BTN = "visitshenqing";
	public const string PATH_CHAT_VISIT_BTN = PATH_CHAT_MIDDLE + "/" + NAME_CHAT_VISIT_BTN;

	public const string NAME_CHAT_FIGHT_BTN = "youzhan";
	public const string PATH_CHAT_FIGHT_BTN = PATH_CHAT_MIDDLE + "/" + NAME_CHAT_FIGHT_BTN;

	/// <summary>
	/// Keyed by full path, for example PATH_STRETCH_PANEL + "/Chat/ClassesBtns/WorldBtn" for the
	/// world button. The initializer adds each pair in turn, so two equal paths would throw when
	/// the class is first used.
	/// </summary>
	public static Hashtable clickEventTable = new Hashtable
	{
		{PATH_CHAT_CLOSE_BTN, new UIStaticEvent.EventHandler(Chat.OnCloseBtnClicked)},
		{PATH_CHAT_WORLD_BTN, new UIStaticEvent.EventHandler(Chat.OnWorldBtnClicked)},
		{PATH_CHAT_LIANMENG_BTN, new UIStaticEvent.EventHandler(Chat.OnLianmengBtnClicked)},
		{PATH_CHAT_LABA_BTN, new UIStaticEvent.EventHandler(Chat.OnLabaBtnClicked)},
		{PATH_CHAT_SYSTEM_BTN, new UIStaticEvent.EventHandler(Chat.OnSystemBtnClicked)},
		{PATH_CHAT_INPUT, new UIStaticEvent.EventHandler(Chat.OnInputClick)},
		{PATH_CHAT_SEND_BTN, new UIStaticEvent.EventHandler(Chat.OnSubmitBtnClicked)},
		{PATH_CHAT_ALLIANCE_BTN, new UIStaticEvent.EventHandler(Chat.OnAllianceClicked)},
		{PATH_CHAT_VISIT_BTN, new UIStaticEvent.EventHandler(Chat.OnVisitClicked)},
		{PATH_CHAT_FIGHT_BTN, new UIStaticEvent.EventHandler(Chat.OnFightClicked)}
	};
}
