/// <summary>
/// Stage of a fight logic; none (the default) is before the fight starts, end after the server
/// ends it.
/// </summary>
public enum FightStage
{
	none,
	init,
	preparing,
	ready,
	started,
	end,
}
