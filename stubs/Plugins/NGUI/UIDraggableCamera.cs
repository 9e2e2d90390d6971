// Stand-in for NGUI's UIDraggableCamera: a camera over a scroll view that drags move. scale weights the
// drag on each axis ((0, 1) scrolls vertically only, zero locks it).
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
	public Vector2 scale = new Vector2(1f, 1f);

	/// <summary>
	/// Moves the camera against the drag: content dragged by delta comes along with the finger, so the
	/// camera goes the other way. A camera at y = -300 dragged by (0, -300) ends at y = 0.
	/// </summary>
	public void Drag(Vector2 delta)
	{
		Vector3 pos = transform.localPosition;
		pos.x -= delta.x * scale.x;
		pos.y -= delta.y * scale.y;
		transform.localPosition = pos;
	}

	/// <summary>A scroll wheel step: moves the camera by delta along the axes it scrolls on.</summary>
	public void Scroll(float delta)
	{
		Vector3 pos = transform.localPosition;
		pos.x += delta * scale.x;
		pos.y += delta * scale.y;
		transform.localPosition = pos;
	}
}
