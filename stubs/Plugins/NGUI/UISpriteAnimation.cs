// Stand-in for NGUI's UISpriteAnimation: flips a sprite through numbered frames. No art ships here;
// the code only turns it off.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
}
