/*
 * Relays Unity trigger enter and exit events for this object to whichever handlers have been
 * assigned, skipping any event whose callback is null.
 */
#pragma warning disable
using UnityEngine;


public class Sensor : MonoBehaviour
{
    public delegate void TriggerHandler(Collider col);
    public TriggerHandler OnTriggerEnterCB;
    public TriggerHandler OnTriggerStayCB;
    public TriggerHandler OnTriggerExitCB;

    public void OnTriggerEnter(Collider col)
    {      
        if( OnTriggerEnterCB != null )
        {
            OnTriggerEnterCB(col);
        }
    }

    public void OnTriggerExit(Collider col)
    {  
        if( OnTriggerExitCB != null )
        {
            OnTriggerExitCB(col);
        }
    }
}
