/*
 * Holds the names and absolute scene paths of the Evp army menu panel and its four buttons, plus
 * the prefab path. It also builds a static Hashtable that maps each button's full path to an
 * EvpArmyMenu handler, so click lookups go by full path.
 */
using UnityEngine; 
using System.Collections;
 
public class UIEvpArmyMenu
{
	// panel name
	public const string NAME_ARMY_MENU 	= "EvpArmyMenu";
	/// <summary>
	/// The button PATH constants below are this path followed by "/" and the matching NAME
	/// constant.
	/// </summary>
	public const string PATH_ARMY_MENU 	= "/UIRoot/Camera/Stretch/StretchPanel/EvpArmyMenu";
	public const string ARMY_MENU_PREFAB = "UI/Panels/ArmyMenu";
	
	// wait command
	public const string NAME_WAIT_COMMAND	= "Btn1/Btn_1_WaitCmd";
	/// <summary>
	/// Full paths, not the NAME values, are the keys in clickEventTable.
	/// </summary>
	public const string PATH_WAIT_COMMAND	= "/UIRoot/Camera/Stretch/StretchPanel/EvpArmyMenu/Btn1/Btn_1_WaitCmd";
	// defense
	public const string NAME_DEFENSE	= "Btn2/Btn_2_Defense";
	public const string PATH_DEFENSE	= "/UIRoot/Camera/Stretch/StretchPanel/EvpArmyMenu/Btn2/Btn_2_Defense";
	// attack
	public const string NAME_ATTACK	= "Btn3/Btn_3_Attack";
	public const string PATH_ATTACK	= "/UIRoot/Camera/Stretch/StretchPanel/EvpArmyMenu/Btn3/Btn_3_Attack";
	// cancel
	public const string NAME_CANCEL	= "Btn4/Btn_4_Cancel";
	public const string PATH_CANCEL	= "/UIRoot/Camera/Stretch/StretchPanel/EvpArmyMenu/Btn4/Btn_4_Cancel";
	
	// 特殊事件 消息响应
	static public Hashtable clickEventTable = new Hashtable ()
	{
		{PATH_WAIT_COMMAND,	new UIStaticEvent.EventHandler (EvpArmyMenu.OnBtnWaitCommand)},
		{PATH_DEFENSE,		new UIStaticEvent.EventHandler (EvpArmyMenu.OnBtnDefense)},
		{PATH_ATTACK,		new UIStaticEvent.EventHandler (EvpArmyMenu.OnBtnAttack)},
		{PATH_CANCEL,		new UIStaticEvent.EventHandler (EvpArmyMenu.OnBtnCancel)},
	};
}
