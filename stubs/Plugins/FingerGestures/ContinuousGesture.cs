// Stand-in for FingerGestures' ContinuousGesture: a gesture that lasts over several frames (drag,
// pinch), reported once per phase.
public class ContinuousGesture : Gesture
{
	public ContinuousGesturePhase Phase { get; set; }
}
