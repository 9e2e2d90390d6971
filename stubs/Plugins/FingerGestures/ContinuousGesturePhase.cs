// Stand-in for FingerGestures' ContinuousGesturePhase: where a drawn-out gesture (drag, pinch) stands.
public enum ContinuousGesturePhase
{
	None,
	Started,
	Updated,
	Ended,
}
