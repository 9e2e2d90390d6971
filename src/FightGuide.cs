/*
 * Drives the scripted tutorial for the first five battle chapters as a static state machine keyed
 * by the chapter id and a step counter. Call SetFubenId first, then StartGuide, which runs the
 * chapter's opening step. After that, the public On… handlers are fed game events; each one
 * forwards to a chapter handler that acts only at its expected step, moves the hint hand, tips and
 * camera, and advances the step. Chapters 1–4 share one flow (select, deploy, auto-battle), and
 * chapter 5 starts with the support button. StopGuide resets all shared state and UI hints.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightGuide
{
	/// <summary>
	/// Chapter id set by SetFubenId. Ids 1–5 have scripted flows and 0 means no guide; StopGuide
	/// sets it back to 0.
	/// </summary>
	private static int fubenId;

	/// <summary>
	/// Counts deployments made during the guide and picks the next handPos1 entry for the hand
	/// hint.
	/// </summary>
	private static int soldierDeployed;

	/// <summary>
	/// Progress within the current chapter. Each handler checks for one exact value and then
	/// increments it, so the events must arrive in the scripted order. Starting steps increment it
	/// instead of assigning it, so it has to be 0 when a guide starts.
	/// </summary>
	private static int step;

	private static bool isGuideStarted;

	/// <summary>
	/// Five ground points at the same height where the hand hint is placed for successive
	/// deployments. Indexes wrap with % 5, so the 7th deployment uses entry 2.
	/// </summary>
	private static List<Vector3> handPos1;

	/// <summary>
	/// These public switches are all false by default. A chapter's opening step sets some of them
	/// to true, and StopGuide sets every one back to false.
	/// </summary>
	public static bool DisableSigngleSelectSoldier;

	public static bool DisableDoubleSelectSoldier;

	public static bool ForceSupportSoldier;

	public static bool DisableSelectAllBtnSoldier;

	public static bool DisableDeselectBtnSoldier;

	public static bool DisableAutoAiBtn;

	public static bool DisableSupportSoldier;

	public static bool IsGuideStarted
	{
		get
		{
			return FightGuide.isGuideStarted;
		}
	}

	static FightGuide()
	{
		FightGuide.fubenId = 0;
		FightGuide.soldierDeployed = 0;
		FightGuide.step = 0;
		FightGuide.isGuideStarted = false;
		FightGuide.handPos1 = new List<Vector3>
		{
			new Vector3(41.93744f, 4.097043f, -6.940769f),
			new Vector3(39.74404f, 4.097043f, -8.875064f),
			new Vector3(35.28811f, 4.097043f, -7.801664f),
			new Vector3(46.029f, 4.097043f, -7.887238f),
			new Vector3(40.2276f, 4.097043f, -4.596453f)
		};
		FightGuide.DisableSigngleSelectSoldier = false;
		FightGuide.DisableDoubleSelectSoldier = false;
		FightGuide.ForceSupportSoldier = false;
		FightGuide.DisableSelectAllBtnSoldier = false;
		FightGuide.DisableDeselectBtnSoldier = false;
		FightGuide.DisableAutoAiBtn = false;
		FightGuide.DisableSupportSoldier = false;
	}

	/// <summary>
	/// StartGuide and all dispatchers read this value, so set it before starting.
	/// </summary>
	public static void SetFubenId(int id)
	{
		FightGuide.fubenId = id;
	}

	public static void StartGuide()
	{
		// Only ids 1 through 5 have a flow; id 0 means no guide is pending.
		if (FightGuide.fubenId > 5 || FightGuide.fubenId == 0)
		{
			return;
		}
		// Ids 1–4 all run the chapter 1 opening; only id 5 starts differently, at the support
		// button.
		int num = FightGuide.fubenId;
		switch (num)
		{
		case 1:
			FightGuide.StartFirstStep1();
			break;
		case 2:
			FightGuide.StartFirstStep1();
			break;
		case 3:
			FightGuide.StartFirstStep1();
			break;
		case 4:
			FightGuide.StartFirstStep1();
			break;
		case 5:
			FightGuide.StartFirstStep5();
			break;
		}
		// Set after the opening step runs, so the chapter handlers ignore events until StartGuide
		// has finished.
		FightGuide.isGuideStarted = true;
	}

	/// <summary>
	/// Restores every field to its static-constructor value and removes the tips, the hand and any
	/// GuideUtil markers. Handlers call it when a button they need to highlight cannot be found.
	/// </summary>
	public static void StopGuide()
	{
		FightGuide.step = 0;
		FightGuide.fubenId = 0;
		FightGuide.soldierDeployed = 0;
		FightGuide.isGuideStarted = false;
		FightGuide.DisableSigngleSelectSoldier = false;
		FightGuide.DisableDoubleSelectSoldier = false;
		FightGuide.ForceSupportSoldier = false;
		FightGuide.DisableSelectAllBtnSoldier = false;
		FightGuide.DisableDeselectBtnSoldier = false;
		FightGuide.DisableAutoAiBtn = false;
		FightGuide.DisableSupportSoldier = false;
		FightCommonUI.Instance().ShowTips(false, string.Empty);
		FightCommonUI.Instance().ShowHand(false);
		GuideUtil.Clear();
	}

	/// <summary>
	/// Ids 1–4 share the chapter 1 deployment handler; id 5 uses its own handler.
	/// </summary>
	public static void OnSoldierDeployed(Soldier soldier)
	{
		if (!FightGuide.isGuideStarted)
		{
			return;
		}
		int num = FightGuide.fubenId;
		switch (num)
		{
		case 1:
			FightGuide.OnSoldierDeployed1(soldier);
			break;
		case 2:
			FightGuide.OnSoldierDeployed1(soldier);
			break;
		case 3:
			FightGuide.OnSoldierDeployed1(soldier);
			break;
		case 4:
			FightGuide.OnSoldierDeployed1(soldier);
			break;
		case 5:
			FightGuide.OnSoldierDeployed5(soldier);
			break;
		}
	}

	public static void OnEnemyDead(Soldier soldier)
	{
	}

	public static void OnSelectAllSoldier()
	{
	}

	/// <summary>
	/// Picking a target ends the guide outright.
	/// </summary>
	public static void OnTargeted()
	{
		if (!FightGuide.isGuideStarted)
		{
			return;
		}
		FightGuide.StopGuide();
	}

	/// <summary>
	/// Has no started check, so clicking auto-battle always resets the guide state, even when no
	/// guide is running.
	/// </summary>
	public static void OnAutoAiClicked()
	{
		FightGuide.StopGuide();
	}

	/// <summary>
	/// Only chapter 5 reacts to the support button; other ids do nothing.
	/// </summary>
	public static void OnSupportSoldierClick()
	{
		if (!FightGuide.isGuideStarted)
		{
			return;
		}
		int num = FightGuide.fubenId;
		if (num != 5)
		{
		}
		else
		{
			FightGuide.OnSupportSoldierClick5();
		}
	}

	public static void OnSelectSoldier()
	{
	}

	public static void OnSelectAllBtnClick()
	{
	}

	/// <summary>
	/// All five ids route to the same handler, which only acts while step is 1.
	/// </summary>
	public static void OnSoldierSelected()
	{
		if (!FightGuide.isGuideStarted)
		{
			return;
		}
		int num = FightGuide.fubenId;
		switch (num)
		{
		case 1:
			FightGuide.OnSoldierSelected1();
			break;
		case 2:
			FightGuide.OnSoldierSelected1();
			break;
		case 3:
			FightGuide.OnSoldierSelected1();
			break;
		case 4:
			FightGuide.OnSoldierSelected1();
			break;
		case 5:
			FightGuide.OnSoldierSelected1();
			break;
		}
	}

	/// <summary>
	/// The handler it routes to has no step check, so running out of soldiers jumps to the
	/// auto-battle prompt from any step.
	/// </summary>
	public static void OnNoSoldierForDeploy(Soldier soldier)
	{
		if (!FightGuide.isGuideStarted)
		{
			return;
		}
		int num = FightGuide.fubenId;
		switch (num)
		{
		case 1:
			FightGuide.OnNoSoldierForDeploy1();
			break;
		case 2:
			FightGuide.OnNoSoldierForDeploy1();
			break;
		case 3:
			FightGuide.OnNoSoldierForDeploy1();
			break;
		case 4:
			FightGuide.OnNoSoldierForDeploy1();
			break;
		case 5:
			FightGuide.OnNoSoldierForDeploy1();
			break;
		}
	}

	private static void StartFirstStep1()
	{
		Debug.LogWarning("Chapter 1");
		// Moves step from 0 to 1, which lets OnSoldierSelected1 accept the next selection.
		FightGuide.step++;
		MainCamera.Instance.StartEaseOutMove(new Vector3(3.617887f, 61.00001f, -43.01886f), 1f);
		FightCommonUI.Instance().ShowHand(true);
		FightCommonUI.Instance().ShowTips(true, "点击选择兵种");
	}

	private static void OnSoldierSelected1()
	{
		// Only the first selection after the opening step counts; later selections are ignored.
		if (FightGuide.step != 1)
		{
			return;
		}
		FightGuide.step++;
		FightCommonUI.Instance().ShowHand(false);
		MainCamera.Instance.StartEaseOutMove(new Vector3(3.617887f, 61.00001f, -43.01886f), 1f);
		// Preselects soldier type "s001" so the next tap on the ground deploys it.
		FightCommonUI.Instance().setSelectedSoldier("s001");
		FightCommonUI.Instance().ShowTips(true, "点击红线外的空白位置开始投兵");
		GuideUtil.PutHandGuideAtPos(FightGuide.handPos1[0], "once");
	}

	/// <summary>
	/// Deploys the currently selected soldier at a fixed ground point and clears the selection. It
	/// does nothing once the guide has stopped.
	/// </summary>
	private static void AutoDeploySoldier(object param)
	{
		if (!FightGuide.isGuideStarted)
		{
			return;
		}
		FightCtrl.instance.DeploySoldier(FightCommonUI.Instance().GetSelectedSoldier(), new Vector2(41.20889f, -5.63094f));
		FightCommonUI.Instance().SetSelectSoldierToNull();
	}

	private static void OnSoldierDeployed1(Soldier soldier)
	{
		if (FightGuide.step != 2)
		{
			return;
		}
		// Example: with soldiers left after the 3rd deployment, the count is 3 and the hand moves
		// to handPos1[3]; the step stays at 2 until the deploy manager reports none left.
		FightGuide.soldierDeployed++;
		if (!FightCtrl.instance.fightLogic.deployManager.HasNoMoreSoldier())
		{
			GuideUtil.PutHandGuideAtPos(FightGuide.handPos1[FightGuide.soldierDeployed % 5], "once");
			return;
		}
		// Once no soldiers remain, the flow moves to step 3 and points at the auto-battle button.
		FightGuide.step++;
		Transform autoAiButton = FightCommonUI.Instance().GetAutoAiButton();
		if (autoAiButton == null)
		{
			// Without the button there is nothing to point at, so the guide ends.
			FightGuide.StopGuide();
			return;
		}
		GuideUtil.PutGuideOnUi(autoAiButton);
		FightCommonUI.Instance().HideSelectFrame();
		FightCommonUI.Instance().ShowTips(true, "点击自动战斗开始自动攻击");
		GuideUtil.HideHand();
	}

	private static void OnSelectSoldier1()
	{
		if (FightGuide.step != 2)
		{
			return;
		}
		FightGuide.step++;
		// The step is consumed before the empty check, so the prompt is not retried when no
		// defender exists.
		if (SoldierUtil.defenseSoldierMap.Count == 0)
		{
			FightGuide.StopGuide();
			return;
		}
		// Uses whichever defender comes first when the map's values are enumerated.
		Soldier soldier = new List<Soldier>(SoldierUtil.defenseSoldierMap.Values)[0];
		FightCommonUI.Instance().ShowTips(true, "点击选择目标，进攻吧。");
		// The hand sits one unit above the soldier's HP bar so it does not cover the unit.
		GuideUtil.PutHandGuideAtPos(new Vector3(soldier.transform.position.x, soldier.HpBar.transform.position.y + 1f, soldier.transform.position.z), "once");
		MainCamera.Instance.StartEaseOutMove(new Vector3(-3.275255f, 61f, -15.5852f), 1f);
	}

	private static void OnNoSoldierForDeploy1()
	{
		// No step check here; the prompt replaces whatever hint is showing.
		Transform autoAiButton = FightCommonUI.Instance().GetAutoAiButton();
		if (autoAiButton == null)
		{
			FightGuide.StopGuide();
			return;
		}
		FightCommonUI.Instance().ShowHand(false);
		GuideUtil.PutGuideOnUi(autoAiButton);
		FightCommonUI.Instance().HideSelectFrame();
		FightCommonUI.Instance().ShowTips(true, "点击自动战斗开始自动攻击");
		GuideUtil.HideHand();
	}

	private static void OnEnemyDead1(Soldier soldier)
	{
		// With no buildings left there is nothing to point at, so no hint is placed.
		if (FBManager.Instance().fightBuildingMap.Count == 0)
		{
			return;
		}
		FightBuilding fightBuilding = new List<FightBuilding>(FBManager.Instance().fightBuildingMap.Values)[0];
		Vector3 vector = new Vector3(fightBuilding.transform.position.x, fightBuilding.HpBar.transform.position.y + 1f, fightBuilding.transform.position.z);
		GuideUtil.PutHandGuideAtPos(vector, "once");
		// Both the hand and the camera center use the same point above the building's HP bar.
		MainCamera.Instance.FocusAtCenterSmoothMove(vector, 1f);
	}

	private static void StartFirstStep2()
	{
		Debug.LogWarning("Chapter 2");
		// Unlike chapter 1, the soldier is preselected right away, so deployment starts at step 1
		// with no selection step.
		FightGuide.step++;
		FightCommonUI.Instance().HideElementsForChapter2();
		MainCamera.Instance.StartEaseOutMove(new Vector3(3.617887f, 61.00001f, -43.01886f), 1f);
		FightCommonUI.Instance().setSelectedSoldier("s001");
		FightCommonUI.Instance().ShowTips(true, "点击红线外的空白位置开始投兵");
		GuideUtil.PutHandGuideAtPos(FightGuide.handPos1[0], "once");
		// Locks single and double selection during deployment; double selection is unlocked again
		// once deployment ends.
		FightGuide.DisableSigngleSelectSoldier = true;
		FightGuide.DisableDoubleSelectSoldier = true;
	}

	private static void OnSoldierDeployed2(Soldier soldier)
	{
		if (FightGuide.step != 1)
		{
			return;
		}
		FightGuide.soldierDeployed++;
		// The < 5 test keeps the index within handPos1 without wrapping. Example: on the 5th
		// deployment the count reaches 5, the test fails, and the flow advances even if soldiers
		// remain.
		if (FightGuide.soldierDeployed < 5 && !FightCtrl.instance.fightLogic.deployManager.HasNoMoreSoldier())
		{
			GuideUtil.PutHandGuideAtPos(FightGuide.handPos1[FightGuide.soldierDeployed], "once");
			return;
		}
		FightGuide.DisableDoubleSelectSoldier = false;
		FightGuide.step++;
		FightCommonUI.Instance().SetSelectSoldierToNull();
		FightCommonUI.Instance().HideSoldierList();
		FightCommonUI.Instance().HideSelectFrame();
		FightCommonUI.Instance().ShowTips(true, "双击选中所有机枪兵");
		// Shows a double-tap hint on the last soldier deployed, placed one unit above its HP bar.
		GuideUtil.PutHandGuideAtPos(new Vector3(soldier.transform.position.x, soldier.HpBar.transform.position.y + 1f, soldier.transform.position.z), "double");
	}

	private static void OnSelectAllSoldier2()
	{
		if (FightGuide.step != 2)
		{
			return;
		}
		FightGuide.step++;
		// The step is consumed before the empty check, as in the other targeting prompts.
		if (SoldierUtil.defenseSoldierMap.Count == 0)
		{
			FightGuide.StopGuide();
			return;
		}
		Soldier soldier = new List<Soldier>(SoldierUtil.defenseSoldierMap.Values)[0];
		FightCommonUI.Instance().ShowTips(true, "点击选择目标，进攻吧。");
		GuideUtil.PutHandGuideAtPos(new Vector3(soldier.transform.position.x, soldier.HpBar.transform.position.y + 1f, soldier.transform.position.z), "once");
		MainCamera.Instance.StartEaseOutMove(new Vector3(-3.275255f, 61f, -15.5852f), 1f);
	}

	private static void StartFirstStep3()
	{
		Debug.LogWarning("Chapter 3");
		FightGuide.step++;
		// The chapter 3 opening also locks the select-all and deselect buttons; only select-all is
		// unlocked after deployment.
		FightCommonUI.Instance().HideElementsForChapter3();
		MainCamera.Instance.StartEaseOutMove(new Vector3(3.617887f, 61.00001f, -43.01886f), 1f);
		FightCommonUI.Instance().setSelectedSoldier("s001");
		FightCommonUI.Instance().ShowTips(true, "点击红线外的空白位置开始投兵");
		GuideUtil.PutHandGuideAtPos(FightGuide.handPos1[0], "once");
		FightGuide.DisableSigngleSelectSoldier = true;
		FightGuide.DisableDoubleSelectSoldier = true;
		FightGuide.DisableSelectAllBtnSoldier = true;
		FightGuide.DisableDeselectBtnSoldier = true;
	}

	private static void OnSoldierDeployed3(Soldier soldier)
	{
		if (FightGuide.step != 1)
		{
			return;
		}
		FightGuide.soldierDeployed++;
		// Deployment keeps cycling through handPos1 with wraparound until no soldiers remain.
		if (!FightCtrl.instance.fightLogic.deployManager.HasNoMoreSoldier())
		{
			GuideUtil.PutHandGuideAtPos(FightGuide.handPos1[FightGuide.soldierDeployed % 5], "once");
			return;
		}
		FightGuide.step++;
		// Unlocks select-all before highlighting it, so the highlighted button can be used.
		FightGuide.DisableSelectAllBtnSoldier = false;
		Transform selectAllButton = FightCommonUI.Instance().GetSelectAllButton();
		if (selectAllButton == null)
		{
			FightGuide.StopGuide();
			return;
		}
		GuideUtil.PutGuideOnUi(selectAllButton);
		FightCommonUI.Instance().HideSelectFrame();
		FightCommonUI.Instance().HideSoldierList();
		FightCommonUI.Instance().ShowTips(true, "点击全选按钮选中所有士兵");
		GuideUtil.HideHand();
	}

	private static void OnSelectAllBtnClick3()
	{
		if (FightGuide.step != 2)
		{
			return;
		}
		// Removes the 2D marker placed on the select-all button before the hand moves to a
		// defender.
		GuideUtil.Hide2D();
		FightGuide.step++;
		if (SoldierUtil.defenseSoldierMap.Count == 0)
		{
			FightGuide.StopGuide();
			return;
		}
		Soldier soldier = new List<Soldier>(SoldierUtil.defenseSoldierMap.Values)[0];
		FightCommonUI.Instance().ShowTips(true, "点击选择目标，进攻吧。");
		GuideUtil.PutHandGuideAtPos(new Vector3(soldier.transform.position.x, soldier.HpBar.transform.position.y + 1f, soldier.transform.position.z), "once");
		MainCamera.Instance.StartEaseOutMove(new Vector3(-3.275255f, 61f, -15.5852f), 1f);
	}

	private static void StartFirstStep4()
	{
		Debug.LogWarning("Chapter 4");
		FightGuide.step++;
		// No soldier is preselected in chapter 4; the auto-battle button is also locked until
		// deployment ends.
		FightCommonUI.Instance().HideElementsForChapter4();
		MainCamera.Instance.StartEaseOutMove(new Vector3(3.617887f, 61.00001f, -43.01886f), 1f);
		FightCommonUI.Instance().ShowTips(true, "点击红线外的空白位置开始投兵");
		GuideUtil.PutHandGuideAtPos(FightGuide.handPos1[0], "once");
		FightGuide.DisableSigngleSelectSoldier = true;
		FightGuide.DisableDoubleSelectSoldier = true;
		FightGuide.DisableSelectAllBtnSoldier = true;
		FightGuide.DisableDeselectBtnSoldier = true;
		FightGuide.DisableAutoAiBtn = true;
	}

	private static void OnSoldierDeployed4(Soldier soldier)
	{
		if (FightGuide.step != 1)
		{
			return;
		}
		FightGuide.soldierDeployed++;
		if (!FightCtrl.instance.fightLogic.deployManager.HasNoMoreSoldier())
		{
			GuideUtil.PutHandGuideAtPos(FightGuide.handPos1[FightGuide.soldierDeployed % 5], "once");
			return;
		}
		FightGuide.step++;
		// Unlocks auto-battle just before it is highlighted as the next action.
		FightGuide.DisableAutoAiBtn = false;
		Transform autoAiButton = FightCommonUI.Instance().GetAutoAiButton();
		if (autoAiButton == null)
		{
			FightGuide.StopGuide();
			return;
		}
		GuideUtil.PutGuideOnUi(autoAiButton);
		FightCommonUI.Instance().HideSelectFrame();
		FightCommonUI.Instance().HideSoldierList();
		FightCommonUI.Instance().ShowTips(true, "点击自动战斗开始自动攻击");
		GuideUtil.HideHand();
	}

	private static void OnAutoAiClicked4()
	{
		// Locks the auto-battle button again once it has been used.
		FightGuide.DisableAutoAiBtn = true;
	}

	private static void StartFirstStep5()
	{
		Debug.LogWarning("Chapter 5");
		FightGuide.step++;
		FightCommonUI.Instance().HideSelectFrame();
		// Flags that the support soldier is required at the start of chapter 5.
		FightGuide.ForceSupportSoldier = true;
		MainCamera.Instance.StartEaseOutMove(new Vector3(3.617887f, 61.00001f, -43.01886f), 1f);
		FightCommonUI.Instance().ShowHand(false);
		Transform yuanBingButton = FightCommonUI.Instance().GetYuanBingButton();
		// The guide ends if the support button is missing or inactive in the hierarchy.
		if (yuanBingButton == null || !yuanBingButton.gameObject.activeInHierarchy)
		{
			FightGuide.StopGuide();
			return;
		}
		GuideUtil.PutGuideOnUi(yuanBingButton);
		FightCommonUI.Instance().ShowTips(true, "您可以呼叫援军进入战场协助您作战！");
		GuideUtil.HideHand();
	}

	private static void OnSoldierDeployed5(Soldier soldier)
	{
		if (FightGuide.step != 2)
		{
			return;
		}
		// This handler leaves soldierDeployed unchanged, so each hand hint here uses handPos1 at
		// the current count modulo 5.
		if (!FightCtrl.instance.fightLogic.deployManager.HasNoMoreSoldier())
		{
			GuideUtil.PutHandGuideAtPos(FightGuide.handPos1[FightGuide.soldierDeployed % 5], "once");
			return;
		}
		FightGuide.step++;
		Transform autoAiButton = FightCommonUI.Instance().GetAutoAiButton();
		if (autoAiButton == null)
		{
			FightGuide.StopGuide();
			return;
		}
		GuideUtil.PutGuideOnUi(autoAiButton);
		FightCommonUI.Instance().HideSelectFrame();
		FightCommonUI.Instance().ShowTips(true, "点击自动战斗开始自动攻击");
		GuideUtil.HideHand();
	}

	private static void OnSupportSoldierClick5()
	{
		if (FightGuide.step != 1)
		{
			return;
		}
		// Locks the support button after its first use, then moves to step 2 so that deployments
		// are handled by OnSoldierDeployed5.
		FightGuide.DisableSupportSoldier = true;
		FightGuide.step++;
		FightCommonUI.Instance().ShowTips(true, "点击红线外的空白位置开始投兵!");
		MainCamera.Instance.StartEaseOutMove(new Vector3(3.617887f, 61.00001f, -43.01886f), 1f);
		GuideUtil.PutHandGuideAtPos(FightGuide.handPos1[0], "once");
	}

	private static void OnAutoAiClicked5()
	{
		// Locks the auto-battle button once it has been clicked.
		FightGuide.DisableAutoAiBtn = true;
	}
}
