/*
 * Holds the hierarchy names and absolute paths of the troop review panel and its controls, and a
 * table binding its six buttons to the static click handlers in TroopReview. TroopReview itself
 * looks up the panel, scroll camera, scroll parent and tab buttons with its own string literals
 * equal to these paths, so a change to the panel hierarchy must be made in both places.
 */
using System.Collections;

public class UITroopReview
{
	public const string NAME_TROOP_REVIEW_PANEL = "TroopReviewPanel";

	public const string PATH_TROOP_REVIEW_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel";

	public const string NAME_REVIEW_CLOSE_BTN = "CloseBtn";

	public const string PATH_REVIEW_CLOSE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/CloseBtn";

	public const string NAME_REVIEW_FIGHT_TROOP_BTN = "FightTroopBtn";

	public const string PATH_REVIEW_FIGHT_TROOP_BTN = "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/FightTroopBtn";

	public const string NAME_REVIEW_DEFEND_TROOP_BTN = "DefendTroopBtn";

	public const string PATH_REVIEW_DEFEND_TROOP_BTN = "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/DefendTroopBtn";

	public const string NAME_REVIEW_RESEARCH_BTN = "ResearchBtn";

	public const string PATH_REVIEW_RESEARCH_BTN = "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/ResearchBtn";

	public const string NAME_REVIEW_CREATE_BTN = "CreateBtn";

	public const string PATH_REVIEW_CREATE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/CreateBtn";

	public const string NAME_REVIEW_EXERCISE_BTN = "FightExerciseBtn";

	public const string PATH_REVIEW_EXERCISE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/FightExerciseBtn";

	public const string NAME_REVIEW_SOLDIER_LIST = "SoldierList";

	public const string PATH_REVIEW_SOLDIER_LIST = "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/SoldierList";

	/// <summary>
	/// These two paths have no matching NAME constant; TroopReview.Init uses the same paths to find
	/// the list camera and the parent that rows are created under.
	/// </summary>
	public const string PATH_REVIEW_SCROLL_CAMERA = "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/SoldierList/ScrollCamera";

	public const string PATH_REVIEW_SCROLL_PARENT = "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/SoldierList/ScrollParent";

	/// <summary>
	/// Maps each button's full hierarchy path to its handler; a key that no longer matches the real
	/// hierarchy path leaves that button without a handler.
	/// </summary>
	public static Hashtable clickEventTable;

	/// <summary>
	/// Built once on first use of the class; adding a button means adding both its path constant
	/// and an entry here.
	/// </summary>
	static UITroopReview()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/CloseBtn", new UIStaticEvent.EventHandler(TroopReview.OnCloseBtnClicked));
		hashtable.Add("/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/FightTroopBtn", new UIStaticEvent.EventHandler(TroopReview.OnFightTroopBtnClicked));
		hashtable.Add("/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/DefendTroopBtn", new UIStaticEvent.EventHandler(TroopReview.OnDefendTroopBtnClicked));
		hashtable.Add("/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/ResearchBtn", new UIStaticEvent.EventHandler(TroopReview.OnResearchBtnClicked));
		hashtable.Add("/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/CreateBtn", new UIStaticEvent.EventHandler(TroopReview.OnCreateBtnClicked));
		hashtable.Add("/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/FightExerciseBtn", new UIStaticEvent.EventHandler(TroopReview.OnFightExerciseBtnClicked));
		clickEventTable = hashtable;
	}
}
