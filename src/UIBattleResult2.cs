/*
 * Mirrors UIBattleResult for a panel named BattleResult2, using the same constant names with
 * different values and registering handlers from BattleResult2. The click keys differ from
 * UIBattleResult's because the panel segment differs, and Hashtable matches whole strings, so the
 * "/BattleResult" prefix both share does not make them collide.
 */
using UnityEngine;
using System.Collections;
public class UIBattleResult2 : MonoBehaviour {
	#region result panel
	public const string ROOT_BATTLE_RESULT_PATH			= "/UIRoot/Camera/Stretch/StretchPanel";
	public const string NAME_BATTLE_RESULT_PANEL		= "BattleResult2";
	public const string PATH_BATTLE_RESULT_PANEL		= "/UIRoot/Camera/Stretch/StretchPanel/BattleResult2";

	public const string NAME_BATTLE_RESULT_CLOSE_BT = "BackBt";
	public const string PATH_BATTLE_RESULT_CLOSE_BT = "/UIRoot/Camera/Stretch/StretchPanel/BattleResult2/BackBt";

	public const string NAME_BATTLE_RESULT_CLOSE_BTTRIGGER = "BackBtTrigger";
	public const string PATH_BATTLE_RESULT_CLOSE_BTTRIGGER = "/UIRoot/Camera/Stretch/StretchPanel/BattleResult2/BackBtTrigger";

	/// <summary>
	/// Unlike UIBattleResult, this NAME holds two segments joined by a slash, so the soldier list
	/// sits inside the xiaohao node rather than directly under the panel.
	/// </summary>
	public const string NAME_BATTLE_RESULT_SOLDIERLIST = "xiaohao/SoldierList";
	public const string PATH_BATTLE_RESULT_SOLDIERLIST = "/UIRoot/Camera/Stretch/StretchPanel/BattleResult2/xiaohao/SoldierList";

	public const string NAME_BATTLE_RESULT_SOLDIERLIST_ITEM = "BattleUsedSoldierItem";
	public const string PATH_BATTLE_RESULT_SOLDIERLIST_ITEM = "/UIRoot/Camera/Stretch/StretchPanel/BattleResult2/xiaohao/SoldierList/BattleUsedSoldierItem";
	#endregion
	#region System Path
	public static Hashtable clickEventTable;
	#endregion
	static UIBattleResult2()
	{
		Hashtable table = new Hashtable();
		//result panel
		table.Add(PATH_BATTLE_RESULT_CLOSE_BT, new UIStaticEvent.EventHandler(BattleResult2.OnBackBt));
		table.Add(PATH_BATTLE_RESULT_CLOSE_BTTRIGGER, new UIStaticEvent.EventHandler(BattleResult2.OnClickBackBt));
		clickEventTable = table;
	}
}
