/*
 * Holds the hierarchy names and absolute paths of the alert dialog's parts under the top UI root,
 * and a table binding its two buttons to click handlers on AlertDialog. Each PATH constant is the
 * stretch panel path followed by the chain of NAME constants, so a renamed object needs both its
 * name and every path below it updated.
 */
using System.Collections;

public class UIAlertDialog
{
	public const string PATH_ALERT_STRETCH_PANEL = "/TopUIRoot/Camera/Stretch/StretchPanel";

	public const string PATH_ALERT_ROOT = "/TopUIRoot";

	public const string NAME_ALERTDIALOG_PANEL = "AlertDialog";

	public const string PATH_ALERTDIALOG_PANEL = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog";

	public const string NAME_ALERTDIALOG_MAIN = "Main";

	public const string PATH_ALERTDIALOG_MAIN = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main";

	public const string NAME_ALERTDIALOG_CONTENT = "Content";

	public const string PATH_ALERTDIALOG_CONTENT = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content";

	public const string NAME_ALERT_SPRITE = "Sprite";

	public const string PATH_ALERT_SPRITE = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Sprite";

	public const string NAME_ALERT_CANCEL_BUTTON = "BtCancel";

	public const string PATH_ALERT_CANCEL_BUTTON = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtCancel";

	public const string NAME_ALERT_SURE_BUTTON = "BtSure";

	public const string PATH_ALERT_SURE_BUTTON = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtSure";

	public const string NAME_CANCEL_LABEL = "Label";

	public const string PATH_CANCEL_LABEL = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtCancel/Label";

	public const string NAME_SURE_LABEL = "Label";

	public const string PATH_SURE_LABEL = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtSure/Label";

	public const string NAME_ALERTDIALOG_MSG = "Msg";

	public const string PATH_ALERTDIALOG_MSG = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/Msg";

	public const string NAME_ALERTDIALOG_TITLE = "Title";

	public const string PATH_ALERTDIALOG_TITLE = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/Title";

	/// <summary>
	/// Keyed by each button's full hierarchy path, valued with the handler to call for a click on
	/// it; the keys are literals equal to the cancel and sure button paths above, not references to
	/// them.
	/// </summary>
	public static Hashtable clickEventTable;

	/// <summary>
	/// Built once in the static constructor, before the first use of any member of the class.
	/// </summary>
	static UIAlertDialog()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtCancel", new UIStaticEvent.EventHandler(AlertDialog.OnCancelBtClick));
		hashtable.Add("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtSure", new UIStaticEvent.EventHandler(AlertDialog.OnSureBtClick));
		clickEventTable = hashtable;
	}
}
