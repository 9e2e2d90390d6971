/*
 * Holds the names and hierarchy paths of the training panel and its parts, which
 * TrainArmyCtrl.Init uses to find the population, countdown, queue, finish button and soldier list
 * transforms. clickEventTable maps the close and finish button paths to the static TrainArmyCtrl
 * handlers, so each path has to match the hierarchy that Init instantiates.
 */
using UnityEngine;
using System.Collections;

public class UITrainArmyCtrl
{
	public const string NAME_ARMY_TRAIN_PANEL = "TrainPanel";
	public const string PATH_ARMY_TRAIN_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/TrainPanel";

	public const string NAME_ARMY_TRAIN_CLOSE_BTN = "CloseBtn";
	public const string PATH_ARMY_TRAIN_CLOSE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/TrainPanel/CloseBtn";

	public const string NAME_TRAIN_LIST = "TrainList";
	public const string PATH_TRAIN_LIST = "/UIRoot/Camera/Stretch/StretchPanel/TrainPanel/TrainList";

	public const string NAME_SOLDIER_LIST = "SoldierList";
	public const string PATH_SOLDIER_LIST = "/UIRoot/Camera/Stretch/StretchPanel/TrainPanel/SoldierList";

	public const string NAME_FINISH_TRAIN_BTN = "FinishBtn";
	public const string PATH_FINISH_TRAIN_BTN = "/UIRoot/Camera/Stretch/StretchPanel/TrainPanel/FinishBtn";

	public const string NAME_POPULATION_HINT = "Population";
	public const string PATH_POPULATION_HINT = "/UIRoot/Camera/Stretch/StretchPanel/TrainPanel/Population";

	public const string NAME_TIME_COUNT = "TimeCount";
	public const string PATH_TIME_COUNT = "/UIRoot/Camera/Stretch/StretchPanel/TrainPanel/TimeCount";

	//静态点击事件映射
	public static Hashtable clickEventTable = new Hashtable() {
		{ PATH_ARMY_TRAIN_CLOSE_BTN, new UIStaticEvent.EventHandler(TrainArmyCtrl.OnCloseBtnClicked) },
		{ PATH_FINISH_TRAIN_BTN, new UIStaticEvent.EventHandler(TrainArmyCtrl.OnFinishBtnClicked) },
	};
}
