/// <summary>
/// Tells whether a fight unit is a soldier or a building.
/// </summary>
public enum FightUnitType
{
	Soldier,
	Build,
}
