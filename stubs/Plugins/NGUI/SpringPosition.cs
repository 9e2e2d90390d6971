// Stand-in for NGUI's SpringPosition: eases an object toward a target position. NGUI's scroll views
// add it after a drag lets go; with no input here none is ever added, and the code only turns it off.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
}
