// Stand-in for FingerGestures' FingerUpEvent: a finger leaving the screen.
public class FingerUpEvent : FingerEvent
{
}
