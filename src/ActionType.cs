/// <summary>
/// What a soldier's current Action does; Soldier.OnActionChanged maps it onto the replay state.
/// </summary>
public enum ActionType
{
	Null,
	MoveTo,
	ChaseSoldier,
	AttackBuild,
	AttackSoldier,
}
