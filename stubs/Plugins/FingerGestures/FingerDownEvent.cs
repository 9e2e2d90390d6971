// Stand-in for FingerGestures' FingerDownEvent: a finger touching the screen.
public class FingerDownEvent : FingerEvent
{
}
