/// <summary>
/// Kind of a soldier's Order, set by each order's constructor; Null is the default value.
/// </summary>
public enum OrderType
{
	Null,
	MoveTo,
	MoveToAttackBuild,
	Guard,
	Heal,
	AgressiveDefense,
	GuardDefense,
	PositionDefense,
	ChaseAttackSoldier,
}
