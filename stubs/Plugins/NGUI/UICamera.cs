// Stand-in for NGUI's UICamera: the UI camera's input handler. It sends the UI events as messages to the
// GameObject the touch lands on: OnPress(bool), OnClick, and so on. hoveredObject / selectedObject are
// the objects under and last pressed by the touch; with no touch they stay null.
//
// There is no screen to touch here, so a caller (a test, the host) says where a touch landed through
// Notify: UICamera.Notify(button, "OnClick", null) delivers a click the way NGUI does, to every script
// on the button: UIEventSender.OnClick, UIEventListener.onClick, UIForwardEvents, ...
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;

	public static GameObject selectedObject { get; set; }

	/// <summary>
	/// Sends the UI event funcName (with obj as its argument, or none if obj is null) to go, if go is
	/// active in the scene. While the event runs, go is the hovered object.
	/// </summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		GameObject before = hoveredObject;
		hoveredObject = go;
		try
		{
			if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
			else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
		finally
		{
			hoveredObject = before;
		}
	}
}
