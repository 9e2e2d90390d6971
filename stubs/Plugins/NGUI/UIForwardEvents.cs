// Stand-in for NGUI's UIForwardEvents: passes the clicks its GameObject gets on to another GameObject.
using UnityEngine;

public class UIForwardEvents : MonoBehaviour
{
	public GameObject target;

	public void OnClick()
	{
		if (target != null) target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}
