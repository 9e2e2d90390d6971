using UnityEngine;

/// <summary>
/// The attack side's guard order, the same logic as GuardDefenseOrder without a post to return to:
/// attack an enemy in range, otherwise chase the enemy soldier it would pick; with no enemy soldier
/// left the order ends and the AI gives the next one.
/// </summary>
public class GuardOrder : Order
{
	public GuardOrder(Soldier soldier)
	{
		this.soldier = soldier;
		this.orderType = OrderType.Guard;
	}

	public override void SCUpdate()
	{
		if (targetSoldier != null && targetSoldier.Hp <= 0)
		{
			targetSoldier = null;
		}

		if (targetSoldier == null || soldier.action == null)
		{
			target = GetInAttackRangeTarget();
			if (target != null && target.Hp > 0)
			{
				targetSoldier = (Soldier)target;
				soldier.action = new AttackSoldierAction(soldier, targetSoldier);
				soldier.moveHandler.Stop();
				return;
			}

			if (targetSoldier == null)
			{
				// Every soldier on the field; SelectTarget keeps only those this one can attack.
				targetSoldier = FightUtil.SelectTarget(soldier, SoldierUtil.GetSoldierMap());
			}

			if (targetSoldier != null)
			{
				soldier.action = new ChaseSoldierAction(soldier, targetSoldier);
			}
			else
			{
				soldier.action = null;
				soldier.order = null;
			}
			return;
		}

		if (soldier.action.actionType == ActionType.ChaseSoldier)
		{
			target = GetInAttackRangeTarget();
			if (target != null && target.Hp > 0)
			{
				targetSoldier = (Soldier)target;
				soldier.action = new AttackSoldierAction(soldier, targetSoldier);
				soldier.moveHandler.Stop();
			}
		}
	}
}
