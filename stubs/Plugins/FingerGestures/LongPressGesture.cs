// Stand-in for FingerGestures' LongPressGesture: a finger held still on the screen for a while.
public class LongPressGesture : Gesture
{
}
