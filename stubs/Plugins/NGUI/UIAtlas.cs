// Stand-in for NGUI's UIAtlas: the component of an atlas prefab that UISprite.atlas points at. No art
// ships here, so it holds no images.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
