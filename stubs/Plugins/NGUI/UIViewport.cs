// Stand-in for NGUI's UIViewport: fits a camera's view to a screen area, measured with the source
// (UI) camera.
using UnityEngine;

public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
}
