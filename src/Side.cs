/// <summary>
/// Stored as a byte in replays, where 2 marks a reinforcement of the attack side (ReplayManager).
/// </summary>
public enum Side : byte
{
	attackSide = 0,
	defenseSide = 1,
}
