/// <summary>
/// Read from the army table's move_type column (Soldier.Init, ReplaySoldier.Init). A missing cell
/// reads as 0, NotFixed, which Soldier.Init treats as a ground mover.
/// </summary>
public enum MoveWay
{
	NotFixed = 0,
	MoveGround = 1,
	MoveAir = 2,
}
