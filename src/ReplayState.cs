/// <summary>
/// State of a soldier or building in a replay key frame, stored as a byte.
/// </summary>
public enum ReplayState : byte
{
	Idle = 0,
	Moving = 1,
	Attacking = 2,
	Dead = 3,
}
