/// <summary>
/// Animation states a soldier can be in: idle, running and two attacks.
/// </summary>
public enum SoldierAnimationState
{
	Idle,
	Run,
	Atk1,
	Atk2,
}
