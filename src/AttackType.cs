/// <summary>
/// Read from the army table's attack_type column (Soldier.Init); 1 is close combat, whose attack
/// radius is lengthened by the body radius. A missing cell reads as 0, which names no attack type.
/// </summary>
public enum AttackType
{
	attackNear = 1,
}
