/*
 * Defines the scene paths of the soldier info panel. SoldierInfoCtrl.Init names its instance
 * NAME_SOLDIER_INFO_PANEL and then resolves the title, contents and mark through these paths, so
 * the name and the paths must agree.
 */
using System.Collections;
using UnityEngine;

public class UISoldierInfo
{
    /// <summary>
    /// 兵种详情介绍界面
    /// </summary>
	public const string NAME_SOLDIER_INFO_PANEL = "SoldierInfoPanel";
	public const string PATH_SOLDIER_INFO_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_SOLDIER_INFO_PANEL;

    public const string NAME_SOLDIER_INFO_CLOSE_BTN = "CloseBtn";
    public const string PATH_SOLDIER_INFO_CLOSE_BTN = PATH_SOLDIER_INFO_PANEL + "/" + NAME_SOLDIER_INFO_CLOSE_BTN;

    public const string NAME_SOLDIER_INFO_TITLE = "Title";
    public const string PATH_SOLDIER_INFO_TITLE = PATH_SOLDIER_INFO_PANEL + "/" + NAME_SOLDIER_INFO_TITLE;

    public const string NAME_SOLDIER_INFO_CONTENT = "Contents";
    public const string PATH_SOLDIER_INFO_CONTENT = PATH_SOLDIER_INFO_PANEL + "/" + NAME_SOLDIER_INFO_CONTENT;

    public const string NAME_SOLDIER_INFO_MARK = "Mark";
    public const string PATH_SOLDIER_INFO_MARK = PATH_SOLDIER_INFO_PANEL + "/" + NAME_SOLDIER_INFO_MARK;
	

    /// <summary>
    /// Routes clicks on the close button's full path to SoldierInfoCtrl.OnCloseBtnClicked.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable
    {
        {PATH_SOLDIER_INFO_CLOSE_BTN,new UIStaticEvent.EventHandler(SoldierInfoCtrl.OnCloseBtnClicked)}
    };
}
