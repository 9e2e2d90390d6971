/*
 * Returns its parent, the pooled label root, to ResourceTopupEffect's label pool.
 */
using UnityEngine;

public class ResourceTopup : MonoBehaviour
{
    public void OnAnimationStop()
    {
        ResourceTopupEffect.RecycleTr(transform.parent);
    }
}
