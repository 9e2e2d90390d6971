using System.Collections;

/// <summary>
/// Paths of the announcement panel and its click table.
/// </summary>
public class UINotice
{
	/// <summary>
	/// The notice has its own UI root (UIHierarchy's NoticeUIRoot), above the game's UIRoot.
	/// </summary>
	public const string ROOT_NOTICE_PATH = UIHierarchy.PATH_NOTICE_STRETCH_PANEL;

	public const string NAME_NOTICE_PANEL = "NoticePanel";
	public const string PATH_NOTICE_PANEL = ROOT_NOTICE_PATH + "/" + NAME_NOTICE_PANEL;

	public const string NAME_NOTICE_CLOSE_BTN = "CloseBtn";
	public const string PATH_NOTICE_CLOSE_BTN = PATH_NOTICE_PANEL + "/" + NAME_NOTICE_CLOSE_BTN;

	/// <summary>
	/// A UITextList: each notice adds its title and its text.
	/// </summary>
	public const string NAME_NOTICE_CONTENT = "Content";

	public static Hashtable clickEventTable = new Hashtable
	{
		{PATH_NOTICE_CLOSE_BTN, new UIStaticEvent.EventHandler(Notice.OnCloseBtnClicked)}
	};
}
