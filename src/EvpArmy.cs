/*
 * Turns finger gestures into selection of, and orders for, the player's soldiers. A tap, a still
 * two-finger press or a double tap fills the static selectedSoldiers list, highlights those
 * soldiers and opens EvpArmyMenu. A later tap sends the selection to chase the tapped soldier or
 * to move to the tapped ground point. Static helpers share that list with outside callers, and
 * OnSoldierDead drops a soldier when told it died.
 */
using UnityEngine;
using System.Collections.Generic;
using NewbieGuide;

/// <summary>
/// 军队操作类
/// </summary>
public class EvpArmy  : MonoBehaviour{
	#region 事件处理
    void OnEnable(){
		// Two Tap handlers are registered, selection at 1000 and the move or attack order at 2000;
		// OnDisable unregisters by the same type and number pairs, so both methods must change
		// together.
		FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 1000, OnTap);
		FingerManager.RegisterEvent(FingerManager.GestureType.TwoFingersUp, 1000, OnTwoFingersUp);
		FingerManager.RegisterEvent(FingerManager.GestureType.DoubleTap, 1000, OnDoubleTap);
		FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 2000, OnTapMoveArmy);
	}

	void OnDisable(){
		FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 1000);
		FingerManager.UnregisterEvent(FingerManager.GestureType.TwoFingersUp, 1000);
		FingerManager.UnregisterEvent(FingerManager.GestureType.DoubleTap, 1000);
		FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 2000);
	}
	#endregion 事件处理
	#region 变量声明
	/// <summary>
	/// OnDoubleTap replaces this list object, so references taken earlier through
	/// GetSelectedSoldiers keep pointing at the old list.
	/// </summary>
	static List<Soldier> selectedSoldiers = new List<Soldier>();
	#endregion 变量声明
	#region 选中军队
	/// <summary>
	/// 取消所有军队选中状态
	/// </summary>
	public static void UnselectAllSoldiers()
	{
		foreach(Soldier soldier in selectedSoldiers)
		{
			if(soldier == null)
			{
				continue;
			}		
			soldier.ShowSelection(false);
		}
		selectedSoldiers.Clear();
		
	}
	
	public static bool CanSelect(Soldier soldier)
	{
		if(soldier == null)
		{
			return false;
		}
		
		//这里判断，攻方不可选：要塞里玩家是守方，来袭的波次是攻方
		if(soldier.side == Side.attackSide)
		{
			return false;
		}
		
		//刚生成不久的，不能选中
		if((Time.realtimeSinceStartup - soldier.createTime) < 2)
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// 获取点击的军队对象，需要筛选
	/// </summary>
	/// <returns>The clicked soldier.</returns>
	/// <param name="fingerPos">Finger position.</param>
	static Soldier GetClickedSoldier(Vector2 fingerPos)
	{
		Vector3 eyePos = MainCamera.Instance.GetEyesightPos(fingerPos);
		
		Soldier soldier = null;
		// Picking is done by SelectArmy.GetTappedSoldier; the CanSelect filter turns an enemy or a
		// new soldier into null, which the tap handlers treat as a miss.
		soldier = SelectArmy.GetTappedSoldier(fingerPos);
		
		if(!CanSelect(soldier))
		{
			return null;
		}
		
		return soldier;
	}

	/// <summary>
	/// 单指触击屏幕，选中军队
	/// </summary>
	/// <returns><c>true</c>, if tap was oned, <c>false</c> otherwise.</returns>
	/// <param name="param">Parameter.</param>
	bool OnTap(object param)
	{
		// The gesture parameter is a List<object> whose element 1 holds the finger's screen
		// position.
		var dynParam = (List<object>)param;
		var fingerPos = (Vector2)dynParam[1];

		Soldier soldier = GetClickedSoldier(fingerPos);
		if(soldier == null)
		{
			return false;
		}
		// A single tap replaces the whole selection with this one soldier before the guides are
		// told.
		UnselectAllSoldiers();
		soldier.ShowSelection(true);
		selectedSoldiers.Add(soldier);
		EvpArmyMenu.Open();
        
        NewbieGuide.NewbieGuideCtrl.OnSelectSoldier();
		FightGuide.OnSelectSoldier();

		return true;
	}

	/// <summary>
	/// 双指一起放下屏幕，框选军队
	/// </summary>
	/// <returns><c>true</c>, if two fingers up was oned, <c>false</c> otherwise.</returns>
	/// <param name="param">Parameter.</param>
	bool OnTwoFingersUp(object param)
	{
		var dynParam = (List<object>)param;
        // Layout: elements 0 and 2 are finger indices, 1 and 3 their screen positions, 4 the move
        // distance; above 0.2 the gesture counts as a drag and selects nothing.
        float moveDistance = (float)dynParam[4];
        if (moveDistance > 0.2f)
        {
            return false;
        }
        
		int fingerIndex1 = (int)dynParam[0];
		Vector2 fingerPos1 = (Vector2)dynParam[1];
		int fingerIndex2 = (int)dynParam[2];
		Vector2 fingerPos2 = (Vector2)dynParam[3];
		
		// The frame is shown and the old selection cleared even when the rectangle turns out
		// empty; the menu opens only if something was selected.
		SelectArmy.ShowSelectFrame(fingerPos1, fingerPos2);

		UnselectAllSoldiers();
		
		SelectSoldierInRect(fingerPos1, fingerPos2);
		if(selectedSoldiers.Count > 0)
			EvpArmyMenu.Open();

		return true;
	}
	
	public static void SelectSoldierInRect(Vector2 fingerPos1, Vector2 fingerPos2)
	{
		//框选和战斗区域使用屏幕坐标
		var x0 = Mathf.Min(fingerPos1.x,fingerPos2.x);
		var y0 = Mathf.Min(fingerPos1.y,fingerPos2.y);
		
		var x1 = Mathf.Max(fingerPos1.x,fingerPos2.x);
		var y1 = Mathf.Max(fingerPos1.y,fingerPos2.y);
		
		// Min and max make the rectangle independent of finger order: (300,100) and (100,250) give
		// x 100..300 and y 100..250. Soldiers are appended without clearing, so callers clear
		// first.
		Rect dr = Rect.MinMaxRect(x0, y0, x1, y1);
		List<Soldier> soldierList = GetSoldiersInScreenRect(dr);
		foreach(Soldier soldier in soldierList)
		{
			if(!CanSelect(soldier))
			{
				continue;
			}
			soldier.ShowSelection(true);
			selectedSoldiers.Add(soldier);
		}
	}

	/// <summary>
	/// 获取屏幕地图区域内的所有兵
	/// </summary>
	/// <returns>The soldiers in combat area.</returns>
	public static List<Soldier> GetSoldiersInScreenRect(Rect rc)
	{
		// A null map gives an empty list; each soldier's localPosition is projected through
		// MainCamera.GetScreenPos and tested against the screen rectangle.
		var soldiers = GetSoldierMap();
		var sds = new List<Soldier>();
		
		if(null == soldiers)
			return sds;
		
		foreach(Soldier soldier in soldiers.Values)
		{
			if(soldier == null)
			{
				continue;
			}
			Vector2 testFingerPos = MainCamera.Instance.GetScreenPos(soldier.transform.localPosition);
			if(rc.Contains(testFingerPos))
			{
				sds.Add(soldier);
			}
		}
		return sds;
	}
	#endregion 选中军队
	
	/// <summary>
	/// 双击，选中整排军队
	/// </summary>
	/// <returns><c>true</c>, if double tap was oned, <c>false</c> otherwise.</returns>
	/// <param name="param">Parameter.</param>
	bool OnDoubleTap(object param)
	{
		var dynParam = (List<object>)param;
		var fingerPos = (Vector2)dynParam[1];
		Soldier soldier = GetClickedSoldier(fingerPos);
		if(soldier == null)
		{
			return false;
		}

		UnselectAllSoldiers();
		
		// The list is replaced rather than filled, so it holds every soldier of that type and
		// side, including ones CanSelect rejects; only the highlight below is filtered.
		var soldiers = GetSoldiersByTypeAndSide(soldier.Type, soldier.side);
		
		selectedSoldiers = soldiers;
		
		ShowAllSoldiersSelection(true);
		EvpArmyMenu.Open();

		return true;
	}
	
	/// <summary>
	/// 点击，让军队移动到该点；如果该点在单位上，则下达对该单位攻击操作
	/// </summary>
	bool OnTapMoveArmy(object param){
		
		if(UIManager.IsUITouched())
		{
			return false;
		}
		
		var dynParam = (List<object>)param;
		var fingerPos = (Vector2)dynParam[1];

		var targetSoldier = SelectArmy.GetTappedSoldier(fingerPos);

		// When something is selected, a tapped soldier of any side becomes the chase target,
		// skipping dead selected soldiers and those already on it. Otherwise the selection moves
		// to the ground point, and true is returned even with nothing selected.
		if(selectedSoldiers.Count > 0 && targetSoldier != null)
		{
			foreach(var soldier in selectedSoldiers)
			{
				if(soldier == null || soldier.Hp <= 0)
				{
					continue;
				}
				if(soldier.target == targetSoldier)
				{
					continue;
				}
				soldier.GiveChaseAttackSoldierOrder(targetSoldier);
			}
			TapEffect.ShowTapEffect(fingerPos, Color.red);

			return true;
		}

		MoveSoldiersToScreenPos(fingerPos);

		TapEffect.ShowTapEffect(fingerPos, Color.yellow);
        return true;
	}
	#region 辅助

	static Dictionary<int, Soldier> GetSoldierMap()
	{
		return SoldierUtil.GetSoldierMap();
	}
	
	/// <summary>
	/// 获取指定类型和阵营的军队
	/// </summary>
	/// <returns>The soldiers by type and side.</returns>
	/// <param name="type">Type.</param>
	/// <param name="side">Side.</param>
	List<Soldier> GetSoldiersByTypeAndSide(string type, Side side)
	{
		var sm = GetSoldierMap();
		List<Soldier> listSoldier = new List<Soldier>();

		if(null == sm)
			return listSoldier;

		foreach(Soldier soldier in sm.Values)
		{
			if(soldier.side == side && soldier.Type == type)
			{
				listSoldier.Add(soldier);
			}
		}

		return listSoldier;
	}

	/// <summary>
	/// 更新所有被选中军队的显示
	/// </summary>
	public static void ShowAllSoldiersSelection(bool show)
	{
		if(selectedSoldiers == null)
		{
			return;
		}

		foreach(Soldier soldier in selectedSoldiers)
		{
			if(!CanSelect(soldier))
			{
				continue;
			}
			soldier.ShowSelection(show);
		}
	}

	/// <summary>
	/// 根据屏幕坐标移动兵
	/// </summary>
	/// <param name="screenPos">Screen position.</param>
	public static void MoveSoldiersToScreenPos(Vector2 screenPos)
	{
		// GetEyesightPos gives a world point for the screen position; its x and z become the 2D
		// ground target.
		Vector3 targetPos = MainCamera.Instance.GetEyesightPos(screenPos);
		Vector2 targetPos2 = new Vector2(targetPos.x, targetPos.z);
		MoveSoldiersTo(targetPos2);
	}
	public static void MoveSoldiersTo(Vector2 targetPos)
	{
		// Targets are clamped to -35..85 on both axes, e.g. (100, -50) becomes (85, -35).
		targetPos.x = Mathf.Clamp(targetPos.x, -35, 85);
		targetPos.y = Mathf.Clamp(targetPos.y, -35, 85);
		var allsoldier = new Dictionary<string, object>();
		var gotargetpos = new Vector3(targetPos.x, 0.2f, targetPos.y);
		var gointtarget = MassPointCtrl.Pos2ScaledInt2(gotargetpos);
		
		Soldier playsoldier = null;
		foreach(Soldier soldier in selectedSoldiers)
		{
			if(soldier == null)
			{
				continue;
			}
			
           	soldier.GiveMoveOrder(targetPos);
			var l = new List<object>();
			l.Add(gointtarget.x);
			l.Add(gointtarget.y);
			allsoldier[soldier.ServerId] = l;
			// The last non-null selected soldier voices the order; with none, null goes to
			// AudioManager.
			playsoldier = soldier;
		}
		AudioManager.PlayArmyOrderAudio(playsoldier);
	}
	#endregion 辅助

	/// <summary>
	/// 获取被选中的军队
	/// </summary>
	/// <returns>The selected soldiers.</returns>
	public static List<Soldier> GetSelectedSoldiers()
	{
		// Returns the live list, not a copy, so changes made by callers change the selection.
		return selectedSoldiers;
	}
	
	/// <summary>
	/// 外界通知军队死亡
	/// </summary>
	/// <param name="soldier">Soldier.</param>
	public static void OnSoldierDead(Soldier soldier)
	{
		foreach(Soldier sl in selectedSoldiers)
		{
			if(soldier == sl)
			{
				// The break right after Remove is required, because continuing a foreach over a
				// modified List throws.
				selectedSoldiers.Remove(soldier);
				break;
			}
		}
	}
	
	/// <summary>
	/// 选中全场防守方Soldier
	/// </summary>
	public static void SelectAllDefendSoldier()
	{
		UnselectAllSoldiers();
		
		// Draws from SoldierUtil.defenseSoldierMap and skips soldiers CanSelect rejects; the menu
		// opens even if none qualify.
		foreach(Soldier soldier in SoldierUtil.defenseSoldierMap.Values)
		{
			if(!CanSelect(soldier))
			{
				continue;
			}
			soldier.ShowSelection(true);
			selectedSoldiers.Add(soldier);
		}
		EvpArmyMenu.Open();
	}

}
