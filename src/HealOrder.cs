using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The medic's order on either side: heal a wounded ally in range (AttackSoldierAction heals when
/// the soldier is a doctor and stops at full health), otherwise walk to the nearest wounded ally;
/// with nobody wounded the medic stands.
/// </summary>
public class HealOrder : Order
{
	public HealOrder(Soldier soldier)
	{
		this.soldier = soldier;
		this.orderType = OrderType.Heal;
	}

	public override void SCUpdate()
	{
		if (targetSoldier != null && !IsWounded(targetSoldier))
		{
			targetSoldier = null;
		}

		if (targetSoldier == null || soldier.action == null)
		{
			targetSoldier = SelectWounded(soldier.inAttackRangeMap);
			if (targetSoldier != null)
			{
				target = targetSoldier;
				soldier.action = new AttackSoldierAction(soldier, targetSoldier);
				soldier.moveHandler.Stop();
				return;
			}

			targetSoldier = SelectWounded(SoldierUtil.GetSoldierMap());
			target = targetSoldier;
			if (targetSoldier != null)
			{
				soldier.action = new ChaseSoldierAction(soldier, targetSoldier);
			}
			else if (soldier.action != null)
			{
				soldier.action = null;
				soldier.moveHandler.Stop();
			}
			return;
		}

		if (soldier.action.actionType == ActionType.ChaseSoldier && InAttackRange(targetSoldier))
		{
			soldier.action = new AttackSoldierAction(soldier, targetSoldier);
			soldier.moveHandler.Stop();
		}
	}

	private bool IsWounded(Soldier other)
	{
		// Unity's overloaded == also catches a soldier already destroyed.
		return other != null && other.Hp > 0 && other.Hp < other.MaxHp;
	}

	/// <summary>
	/// The nearest wounded soldier this medic may heal (CanAttack lets a doctor target allies that
	/// are not doctors), or null.
	/// </summary>
	private Soldier SelectWounded(Dictionary<int, Soldier> soldiers)
	{
		Soldier ret = null;
		float nearestSqr = float.MaxValue;
		foreach (Soldier other in soldiers.Values)
		{
			if (!IsWounded(other) || !soldier.CanAttack(other))
			{
				continue;
			}
			float sqr = (other.GetV2Pos() - soldier.GetV2Pos()).sqrMagnitude;
			if (sqr < nearestSqr)
			{
				nearestSqr = sqr;
				ret = other;
			}
		}
		return ret;
	}
}
