// Stand-in for FingerGestures' Gesture: a recognised gesture, with the fingers that made it and its
// screen position.
using UnityEngine;

public class Gesture
{
	public FingerGestures.IFingerList Fingers { get; set; }
	public Vector2 Position { get; set; }
}
