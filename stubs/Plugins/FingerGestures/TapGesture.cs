// Stand-in for FingerGestures' TapGesture: a finger touching and lifting quickly (a tap or a double tap).
public class TapGesture : Gesture
{
}
