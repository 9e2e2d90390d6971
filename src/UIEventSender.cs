/*
 * Forwards click, input-change, submit and check messages to UIEventManager.OnEvent with the
 * matching event type; isEnableClickSender gates every one of them and the cleanup in OnDestroy.
 */
using UnityEngine;

/// <summary>
/// Script Event Interface. Call UIEventManager to deal with event
/// </summary>
public class UIEventSender : MonoBehaviour
{
    public bool isEnableClickSender = true;
    
	public string GetEventFullName() {
		return UtilUnity.GetFullPath(transform);
	}

	public void OnClick () {
        if (isEnableClickSender)
        {
            UIEventManager.OnEvent(this, UIEventManager.EVENT_CLICK);
        }
	}

	public void OnInputChanged(UIInput input) {
        if (isEnableClickSender)
        {
            UIEventManager.OnEvent(this, UIEventManager.EVENT_INPUT_CHANGE);
        }
	}

	public void OnSubmit(string text) {
        if (isEnableClickSender)
        {
            UIEventManager.OnEvent(this, UIEventManager.EVENT_SUBMIT);
        }
	}

	void OnActivate(bool ischecked) {
        if (isEnableClickSender)
        {
            UIEventManager.OnEvent(this, UIEventManager.EVENT_CHECK);
        }
	}

	void OnDestroy() {
        if (isEnableClickSender)
        {
		    // Callbacks are stored by path, not by object, so this drops them before another
		    // object at the same path could receive them.
		    UIEventManager.UnregisterAllEvent(GetEventFullName());
        }
	}
}
