// Stand-in for NGUI's UIDragCamera: put on a scroll view's items, it hands their drags to the
// draggable camera of the view.
using UnityEngine;

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}
