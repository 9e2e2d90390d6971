/*
 * Carries a prefab's click param and layout size; setting the param sends "Do" to the object's
 * components, with no receiver required.
 */
using UnityEngine;

public class RichTextParam : MonoBehaviour {
	
	private string clickParam = string.Empty;
	private string message = string.Empty;
	
	public Vector3 size = Vector3.one;
	public string GetClickParam() {
		return clickParam;
	}

	public void SetClickParam(string ckParam) {
		clickParam = ckParam;
		gameObject.SendMessage("Do", SendMessageOptions.DontRequireReceiver);
	}
}
