using UnityEngine;

/// <summary>
/// A soldier's standing order. Soldier.OrderUpdate calls SCUpdate every fight frame, before the
/// soldier's Action runs; an order works by giving the soldier actions (Action.cs is the sibling
/// base for those) and ends by setting soldier.order to null, after which the AI gives a new one.
/// </summary>
public class Order
{
	public OrderType orderType;
	public Soldier soldier;
	public FightUnit target;
	public Soldier targetSoldier;

	public Order() {}

	public virtual void SCUpdate()
	{
	}

	/// <summary>
	/// The living unit in the soldier's attack range it would pick (FightUtil.SelectTarget: near and
	/// weak first), or null.
	/// </summary>
	public FightUnit GetInAttackRangeTarget()
	{
		return FightUtil.SelectTarget(soldier, soldier.inAttackRangeMap);
	}

	public bool InAttackRange(Soldier other)
	{
		return soldier.InAttackRange(other);
	}
}
