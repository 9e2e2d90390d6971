/*
 * Holds the names and absolute paths of the BattleResult panel's nodes, and a click table built by
 * the static constructor. ROOT_BATTLE_RESULT_PATH is the panel's parent, so each PATH is that
 * root, the panel NAME and the child NAME joined by slashes. Two entries map the BackBt and
 * BackBtTrigger paths to separate handlers on BattleResult.
 */
using UnityEngine;
using System.Collections;
public class UIBattleResult : MonoBehaviour {
	#region result panel
	public const string ROOT_BATTLE_RESULT_PATH			= "/UIRoot/Camera/Stretch/StretchPanel";
	public const string NAME_BATTLE_RESULT_PANEL		= "BattleResult";
	public const string PATH_BATTLE_RESULT_PANEL		= "/UIRoot/Camera/Stretch/StretchPanel/BattleResult";

	public const string NAME_BATTLE_RESULT_CLOSE_BT = "BackBt";
	public const string PATH_BATTLE_RESULT_CLOSE_BT = "/UIRoot/Camera/Stretch/StretchPanel/BattleResult/BackBt";

	public const string NAME_BATTLE_RESULT_CLOSE_BTTRIGGER = "BackBtTrigger";
	public const string PATH_BATTLE_RESULT_CLOSE_BTTRIGGER = "/UIRoot/Camera/Stretch/StretchPanel/BattleResult/BackBtTrigger";

	public const string NAME_BATTLE_RESULT_SOLDIERLIST = "SoldierList";
	public const string PATH_BATTLE_RESULT_SOLDIERLIST = "/UIRoot/Camera/Stretch/StretchPanel/BattleResult/SoldierList";

	public const string NAME_BATTLE_RESULT_SOLDIERLIST_ITEM = "BattleUsedSoldierItem";
	/// <summary>
	/// Example: PATH_BATTLE_RESULT_SOLDIERLIST plus "/" plus "BattleUsedSoldierItem" gives this
	/// path, one level below the list.
	/// </summary>
	public const string PATH_BATTLE_RESULT_SOLDIERLIST_ITEM = "/UIRoot/Camera/Stretch/StretchPanel/BattleResult/SoldierList/BattleUsedSoldierItem";
	#endregion
	#region System Path
	public static Hashtable clickEventTable;
	#endregion
	static UIBattleResult()
	{
		Hashtable table = new Hashtable();
		//result panel
		table.Add(PATH_BATTLE_RESULT_CLOSE_BT, new UIStaticEvent.EventHandler(BattleResult.OnBackBt));
		table.Add(PATH_BATTLE_RESULT_CLOSE_BTTRIGGER, new UIStaticEvent.EventHandler(BattleResult.OnClickBackBt));
		clickEventTable = table;
	}
}
