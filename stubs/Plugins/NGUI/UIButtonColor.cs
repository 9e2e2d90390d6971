// Stand-in for NGUI's UIButtonColor: the base of buttons, which tells whether the button takes clicks.
// Turning a button off turns off its collider too, so no touch lands on it.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	bool mIsEnabled = true;

	public virtual bool isEnabled
	{
		get
		{
			Collider col = collider;
			return enabled && mIsEnabled && (col == null || col.enabled);
		}
		set
		{
			mIsEnabled = value;
			Collider col = collider;
			if (col != null) col.enabled = value;
		}
	}
}
