/*
 * Silences model effects on layers whose name starts with UI: Self turns off emission of this
 * object's particle system or emitter, and Child deactivates the whole object.
 */
using UnityEngine;

public class ModelEffectCtrl : MonoBehaviour {
	public enum CtrlType
	{
		Child, Self
	};
	
	public CtrlType ctrlType = CtrlType.Child;
	
	void Start()
	{
		string layer = LayerMask.LayerToName(gameObject.layer);
		bool isEnable = !layer.StartsWith("UI");
		
		switch(ctrlType)
		{
		case CtrlType.Self:
			if(particleSystem)
			{
				particleSystem.enableEmission = isEnable;
			}
			if(particleEmitter)
			{
				particleEmitter.emit = isEnable;
			}
			break;
		case CtrlType.Child:
			gameObject.SetActive(isEnable);
			break;
		}
	}
}
