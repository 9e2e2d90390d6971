/*
 * When a map drag ends, logs the view center and requests exploration of the visible area.
 */
using UnityEngine;

public class StarMapDrag : MonoBehaviour
{
    void OnDragEnd()
    {
        UtilLog.LogNormal(StarSystem.getNowScreenCenterPos());
        StarSystem.SeachArea();
    }
}
