/*
 * Turns touch gestures into battle commands. While the component is enabled, its handlers are
 * registered with FingerManager under one shared ID. A tap orders the living selected soldiers to
 * attack a building or an enemy soldier, or to move. With no living soldier selected, a tap
 * instead deploys the soldier type picked in FightCommonUI at the tapped ground point. A long
 * press records the finger in longPressFingers and starts a coroutine that keeps deploying under
 * that finger every 0.3 seconds; drag moves update the stored position, and finger-up removes the
 * entry, which ends the coroutine. Every handler returns false at once while FightCtrl.instance is
 * null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class FightGesture : MonoBehaviour {
	/// <summary>
	/// Shared key for registering and unregistering; OnDisable must pass the same value so that the
	/// handlers added in OnEnable are the ones removed.
	/// </summary>
	private const int FightFingerEventID = 3000;

	/// <summary>
	/// Maps a finger index to the latest screen position of each finger in a long press. An entry's
	/// presence keeps that finger's deploy coroutine running: OnLongPress adds it, OnDragMove
	/// updates it and OnFingerUp removes it.
	/// </summary>
	private Dictionary<int,Vector2> longPressFingers = new Dictionary<int, Vector2>();

	public FightGesture() {}

	/// <summary>
	/// Registers the six handlers and is paired with OnDisable, so disabling the component stops
	/// gesture handling.
	/// </summary>
	public void OnEnable() {
		FingerManager.RegisterEvent(FingerManager.GestureType.Tap, FightFingerEventID, new FingerManager.GestureFunc(OnTap));
		FingerManager.RegisterEvent(FingerManager.GestureType.LongPress, FightFingerEventID, new FingerManager.GestureFunc(OnLongPress));
		FingerManager.RegisterEvent(FingerManager.GestureType.FingerUp, FightFingerEventID, new FingerManager.GestureFunc(OnFingerUp));
		FingerManager.RegisterEvent(FingerManager.GestureType.DragBegin, FightFingerEventID, new FingerManager.GestureFunc(OnDragBegin));
		FingerManager.RegisterEvent(FingerManager.GestureType.DragMove, FightFingerEventID, new FingerManager.GestureFunc(OnDragMove));
		FingerManager.RegisterEvent(FingerManager.GestureType.DragEnd, FightFingerEventID, new FingerManager.GestureFunc(OnDragEnd));
	}
	
	public void OnDisable() {
		FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, FightFingerEventID);
		FingerManager.UnregisterEvent(FingerManager.GestureType.LongPress, FightFingerEventID);
		FingerManager.UnregisterEvent(FingerManager.GestureType.FingerUp, FightFingerEventID);
		FingerManager.UnregisterEvent(FingerManager.GestureType.DragBegin, FightFingerEventID);
		FingerManager.UnregisterEvent(FingerManager.GestureType.DragMove, FightFingerEventID);
		FingerManager.UnregisterEvent(FingerManager.GestureType.DragEnd, FightFingerEventID);
	}
	
    /// <summary>
    /// True when the list holds at least one non-null soldier with Hp above 0. Dead entries do not
    /// count as a selection, and a null or empty list gives false.
    /// </summary>
    private bool HasSelectedSoldier(List<Soldier> soldierList) {
        if (soldierList == null || soldierList.Count <= 0) {
            return false;
        }
        foreach(var soldier in soldierList) {
            if (soldier != null && soldier.Hp > 0) {
                return true;
            }
        }
        return false;
    }

	/// <summary>
	/// The param list carries the finger index at [0] and the screen position at [1]. Returns false
	/// only when no fight is running or the tap landed on UI; every other path returns true, even
	/// when nothing is ordered.
	/// </summary>
	public bool OnTap(object param) {
		var ctrl = FightCtrl.instance;
		if (ctrl == null) {
		    return false;
		}
		if (UIManager.IsUITouched()) {
			return false;
		}

		List<object> paramArr = param as List<object>;
		Vector2 tapPos = (Vector2)paramArr[1];
        int tapNum = (int)paramArr[0];
		// The screen point is projected into the world and its x and z are taken as map
		// coordinates. Flooring them picks the grid cell, so (3.7, 5.2) looks up the building at
		// cell (3, 5).
		var v3 = MainCamera.Instance.GetEyesightPos(tapPos);
		Vector2 rayEndV2 = new Vector2(v3.x, v3.z);
        int floorx = UtilMath.FloorToInt(rayEndV2.x);
        int floory = UtilMath.FloorToInt(rayEndV2.y);
		FightBuilding block = FBManager.Instance().GetBuildingByCoor (floorx, floory);
		
		Soldier tappedSoldier = null;
        tappedSoldier = SelectArmy.GetTappedSoldier(tapPos);

        List<Soldier> selectedSoldiers = SelectArmy.GetSelectedSoldiers();
        bool hasSelectedSoldier = HasSelectedSoldier(selectedSoldiers);
        //下指令
        if (block != null && hasSelectedSoldier) {
            foreach(var soldier in selectedSoldiers) {
                if (soldier == null || soldier.Hp <= 0) {
                    continue;
                }

                //如果已经是攻击这个建筑，就跳过
                if (soldier.target == block) {
                    continue;
                }
                soldier.GiveAttackBuildOrder(block);
            }
            FightGuide.OnTargeted();
            TapEffect.ShowTapEffect (tapPos, Color.red);
            return true;
        }
		if(tappedSoldier != null && hasSelectedSoldier)
        {
            foreach (var soldier in selectedSoldiers)
            {
                if (soldier == null || soldier.Hp <= 0)
                {
                    continue;
                }

                //如果已经是攻击这个兵，就跳过
                if (soldier.target == tappedSoldier)
                {
                    continue;
                }
                soldier.GiveChaseAttackSoldierOrder(tappedSoldier);
            }
            FightGuide.OnTargeted();
            TapEffect.ShowTapEffect(tapPos, Color.red);
            return true;
        }
        if(hasSelectedSoldier)
        {
            // The yellow effect is shown before the walkability check, so it also appears when the
            // move is refused.
            TapEffect.ShowTapEffect(tapPos, Color.yellow);
            if (Map.CanSoldierMoveThere(tapPos))
            {
                Soldier lastSoldier = null;
                foreach (var soldier in selectedSoldiers)
                {
                    if (soldier == null || soldier.Hp <= 0)
                    {
                        continue;
                    }
                    soldier.OnTargetChanged(null);
                    soldier.GiveMoveOrder(rayEndV2);
                    lastSoldier = soldier;
                }
                // hasSelectedSoldier guaranteed at least one living soldier, so lastSoldier holds
                // the last living one in the list when passed to the audio call.
                AudioManager.PlayArmyOrderAudio(lastSoldier);
                return true;
            }
            else
            {
                HintMsg.ShowMsg("[FF0000]士兵不能移动到该位置![-]");
                return true;
            }
        }
        // Reached only when no living soldier is selected. The tap then deploys the UI-selected
        // soldier type at the tapped ground point, or does nothing if no type is selected.
        string selectedSoldierType = FightCommonUI.Instance().GetSelectedSoldier ();
        if (string.IsNullOrEmpty(selectedSoldierType))
        {
            return true;
        }
        ctrl.DeploySoldier (selectedSoldierType, rayEndV2);
        return true;
	}

     /// <summary>
     /// Runs once per frame for one long-pressed finger and deploys the selected soldier type at
     /// the finger's current ground point at most every 0.30 seconds of real time. It stops when
     /// FightCtrl.instance becomes null or the finger's entry is removed. lastDeployTime starts at
     /// 0, so the first deploy happens on the first pass. With nothing selected, it waits without
     /// touching lastDeployTime, so a deploy follows as soon as a type is picked.
     /// </summary>
     protected IEnumerator AfterFingerLongPress(int fingerIndex) {
        float lastDeployTime = 0;
        float now = 0;
        while (true) {
            var ctrl = FightCtrl.instance;
            if (ctrl == null) {
                yield break;
            }
            if (!longPressFingers.ContainsKey(fingerIndex)) {
                //已经Up了
                yield break;
            }
            // realtimeSinceStartup is unaffected by Time.timeScale, so the interval holds even
            // when game time is slowed or paused.
            now = Time.realtimeSinceStartup;
            if (now - lastDeployTime >= 0.30f) {
                var ui = FightCommonUI.Instance();
                Vector2 fingerPos = longPressFingers[fingerIndex];
                string selectedSoldierType = ui.GetSelectedSoldier ();
                if(string.IsNullOrEmpty(selectedSoldierType)) {
                    yield return null;
                    continue;
                }

                Vector3 posV3 = MainCamera.Instance.GetEyesightPos(fingerPos);
                Vector2 posV2 = new Vector2(posV3.x, posV3.z);
                FightCtrl.instance.DeploySoldier(selectedSoldierType, posV2);
                
                lastDeployTime = now;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Removing the entry is what ends AfterFingerLongPress for this finger on its next pass.
    /// Returns false in every case.
    /// </summary>
    public bool OnFingerUp(object param) {
		var ctrl = FightCtrl.instance;
		if (ctrl == null) {
			return false;
		}
		
		List<object> paramArr = param as List<object>;
        int fingerIndex = (int)paramArr[0];

        longPressFingers.Remove(fingerIndex);
        return false;
    }

	 /// <summary>
	 /// Takes no action for a drag start and returns false whether or not a fight is running;
	 /// OnDragEnd behaves the same way.
	 /// </summary>
	 public bool OnDragBegin(object param) {
	 	var ctrl = FightCtrl.instance;
		if (ctrl == null) {
			return false;
		}
        return false;
	 }
	
	 /// <summary>
	 /// Keeps a long-pressed finger's stored position current, so continuous deployment follows the
	 /// finger. Returns true only for a finger in a long press, and false for ordinary drags.
	 /// </summary>
	 public bool OnDragMove(object param) {
        List<object> paramArr = param as List<object>;
        var ctrl = FightCtrl.instance;
		if (ctrl == null) {
        	return false;
		}
        int fingerIndex = (int)paramArr[0];
        Vector2 fingerPos = (Vector2)paramArr[1];
        if (longPressFingers.ContainsKey(fingerIndex)) {
            longPressFingers[fingerIndex] = fingerPos;
            return true;
        }
        return false;
	 }

	 public bool OnDragEnd(object param) {
        var ctrl = FightCtrl.instance;
        if (ctrl == null) {
            return false;
        }
        return false;
	 }

     /// <summary>
     /// Ignored over UI. Stores the finger's position before starting the coroutine, because the
     /// coroutine ends at once if the entry is missing.
     /// </summary>
     public bool OnLongPress(object param) {
        var ctrl = FightCtrl.instance;
        if (ctrl == null) {
            return false;
        }
        if (UIManager.IsUITouched()) {
            return false;
        }
		List<object> paramArr = param as List<object>;

        Vector2 fingerPos = (Vector2)paramArr[1];
        int fingerIndex = (int)paramArr[0];

        longPressFingers[fingerIndex] = fingerPos;
        StartCoroutine(AfterFingerLongPress(fingerIndex));
        return true;
    }
}
