// Stand-in for FingerGestures' FingerEvent: something that happened to one finger, and where.
using UnityEngine;

public class FingerEvent
{
	public FingerGestures.Finger Finger { get; set; }
	public Vector2 Position { get; set; }
}
