// Stand-in for FingerGestures' PinchGesture: two fingers moving apart or together; Delta is the change
// of their distance since the last report, in pixels.
public class PinchGesture : ContinuousGesture
{
	public float Delta { get; set; }
}
