/*
 * On Start, points this object's UIViewport, when present, at the camera from Email.getUICamera().
 */
using UnityEngine;

public class AutoDragSourceCamera : MonoBehaviour
{
    private void Start()
    {
        UIViewport viewport = this.transform.GetComponent<UIViewport>();
        if (viewport != null)
        {
            viewport.sourceCamera = Email.getUICamera();
        }
    }
}
