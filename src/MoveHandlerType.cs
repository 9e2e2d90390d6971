/// <summary>
/// Kind of move handler; None is the only kind named here.
/// </summary>
public enum MoveHandlerType
{
	None,
}
