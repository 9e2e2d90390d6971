using UnityEngine;

/// <summary>
/// Walk up to a fight building and attack it until it falls. The attack starts when the building
/// enters the soldier's attack range (Soldier.OnAttackRangeEnter gives the AttackBuildAction), or
/// when the walk ends in range. The order ends with the building, so the AI picks the next one.
/// </summary>
public class MoveToAttackBuild : Order
{
	public MoveToAttackBuild(Soldier soldier, FightBuilding building)
	{
		this.orderType = OrderType.MoveToAttackBuild;
		this.soldier = soldier;
		this.target = building;
	}

	public override void SCUpdate()
	{
		// Unity's overloaded == also catches a building already destroyed.
		if (target == null || target.Hp <= 0)
		{
			soldier.order = null;
			soldier.action = null;
			if (IsWalking())
			{
				soldier.moveHandler.Stop();
			}
			return;
		}

		if (soldier.action == null)
		{
			soldier.action = new MoveToAction(soldier, GetApproachPoint());
			return;
		}

		if (soldier.action.actionType == ActionType.AttackBuild)
		{
			// The sensor hands over the attack while the soldier is still walking; a shuffle aside
			// is left to finish.
			if (IsWalking())
			{
				soldier.moveHandler.Stop();
			}
			return;
		}

		if (soldier.action.actionType == ActionType.MoveTo && soldier.moveHandler.moveStatus == MoveStatus.STOPPED)
		{
			// The walk is over: attack when in range (no sensor event comes for a building that
			// was already in range), otherwise walk again.
			Vector2 offset = target.GetV2Pos() - soldier.GetV2Pos();
			if (offset.magnitude <= soldier.AttackRadius + target.Radius)
			{
				soldier.action = new AttackBuildAction(soldier, target);
			}
			else
			{
				soldier.action = new MoveToAction(soldier, GetApproachPoint());
			}
		}
	}

	private bool IsWalking()
	{
		MoveStatus status = soldier.moveHandler.moveStatus;
		return status == MoveStatus.INACTIVE || status == MoveStatus.NAVIGATE || status == MoveStatus.POINT2POINT;
	}

	/// <summary>
	/// The centre of the building's edge cell nearest the soldier; the edge ring is walkable, the
	/// cells inside it are not (SimplePathFinder).
	/// </summary>
	private Vector2 GetApproachPoint()
	{
		FightBuilding building = (FightBuilding)target;
		Vector2 pos = soldier.GetV2Pos();
		Int2 coor = new Int2(Mathf.FloorToInt(pos.x), Mathf.FloorToInt(pos.y));
		Int2 edge = new PathFindBuilding(building.WorldCoor, building.Size).FindNearestEdgeCoor(coor);
		return SimplePathFinder.GetPathPoint(edge.x, edge.y);
	}
}
