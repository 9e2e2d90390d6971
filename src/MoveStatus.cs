/// <summary>
/// MoveHandler state: INVALID until a target is set, INACTIVE while a path is wanted, NAVIGATE
/// picking the next control point, POINT2POINT walking to it, SHUFFLE stepping aside, STOPPED.
/// </summary>
public enum MoveStatus
{
	INVALID,
	INACTIVE,
	NAVIGATE,
	POINT2POINT,
	SHUFFLE,
	STOPPED,
}
