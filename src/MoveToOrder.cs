using UnityEngine;

/// <summary>
/// The player's move order: walk to a point, then hold there and fight whatever comes into attack
/// range. The order stays until another replaces it, so stopped neighbours with the same point make
/// late arrivals stop beside them (the move handlers check OrderType.MoveTo).
/// </summary>
public class MoveToOrder : Order
{
	private Vector2 targetPos;

	public MoveToOrder(Soldier soldier, Vector2 targetPos)
	{
		this.orderType = OrderType.MoveTo;
		this.soldier = soldier;
		this.targetPos = targetPos;
		this.soldier.action = new MoveToAction(this.soldier, this.targetPos);
	}

	public override void SCUpdate()
	{
		if (soldier.action != null)
		{
			// The walk is over once the move handler has stopped.
			if (soldier.action.actionType == ActionType.MoveTo && soldier.moveHandler.moveStatus == MoveStatus.STOPPED)
			{
				soldier.action = null;
			}
			return;
		}

		// At the point: fight from where the soldier stands, without chasing.
		target = GetInAttackRangeTarget();
		if (target != null && target.Hp > 0)
		{
			targetSoldier = (Soldier)target;
			soldier.action = new AttackSoldierAction(soldier, targetSoldier);
			soldier.moveHandler.Stop();
		}
	}
}
