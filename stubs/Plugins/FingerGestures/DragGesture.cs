// Stand-in for FingerGestures' DragGesture: a finger moving on the screen; DeltaMove is the move since
// the last report, in pixels.
using UnityEngine;

public class DragGesture : ContinuousGesture
{
	public Vector2 DeltaMove { get; set; }
}
