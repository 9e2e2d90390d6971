using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Routes NGUI events to the fixed per-screen handler tables through UIStaticEvent, then to
/// callbacks registered at runtime and keyed by full scene path and event type.
/// </summary>
public class UIEventManager
{
	/// <summary>
	/// These values are the keys of the per-path tables. EVENT_CHECK is not in the list that
	/// UnregisterAllEvent clears.
	/// </summary>
	public readonly static int EVENT_CLICK = 1;
	public readonly static int EVENT_INPUT_CHANGE = 2;
	public readonly static int EVENT_SUBMIT = 3;
	public readonly static int EVENT_CHECK = 4;

	public static void OnEvent(UIEventSender evtSender, int evtType)
	{
        // The mission guide can block a click before any handler runs, whether fixed or registered
        // at runtime.
        if (!BaseMissionGuide.ShouldClickResponse(evtSender.transform))
        {
            return;
        }
        
        string evtFullName = evtSender.GetEventFullName();
		// A sender with no resolvable path is dropped before any handler lookup.
		if (String.IsNullOrEmpty(evtFullName)) {
			return;
		}

        // first, call static event
        UIStaticEvent.OnStaticEvent(evtFullName, evtType, evtSender);

		// The fixed handler has already run at this point, so an empty runtime table only skips
		// the registered callbacks.
		if (callbackTable == null) {
			return;
		}

		// call prepared event
		Hashtable eventTypeTable = callbackTable[evtFullName] as Hashtable;
		if (eventTypeTable == null) {
			return;
		}
		
		ArrayList callbackInfo = eventTypeTable[evtType] as ArrayList;
		if (callbackInfo == null) {
			return; 
		}

		UIEventCallback callback = callbackInfo[0] as UIEventCallback;
		object args = callbackInfo[1];
		// Entries stored by RegisterEvent always hold three items: callback, args and call count.
		int callCnt = (int)callbackInfo[2];

		// A non-positive count is not decremented, so a stored count of 0 or below never reaches
		// zero here. Such an entry stays registered.
		if (callCnt > 0) {
			callCnt --;
			callbackInfo[2] = callCnt;
		}

		// this event invoked too many times then unregister
		if (callCnt == 0 || callback == null) {
			eventTypeTable.Remove(evtType);
		}

		callback(args);
    
        // Runs only when a registered callback was found. Clicks handled only by the fixed tables
        // never reach this hook.
        EventHook.OnUIButtonClicked(evtSender);
    }

	// callback := struct{func(args), args, callCnt}
	private static void RegisterEvent(string fullName, int evtType,
	                                  UIEventCallback callback, object args, int callCnt)
	{
		if (callbackTable == null) {
			// The table is created lazily, because ClearAll sets it to null.
			callbackTable = new Hashtable();
		}

		Hashtable table = callbackTable[fullName] as Hashtable;
		if (table == null) {
			table = new Hashtable();
			callbackTable[fullName] = table;
		}
		
		table[evtType] = new ArrayList(){ callback, args, callCnt };
	}

	public static void UnregisterEvent(string fullName, int evtType)
	{
		if (callbackTable == null) {
			return;
		}

		// A direct cast is used here, so a non-Hashtable value stored under this key would throw
		// instead of being skipped.
		Hashtable table = (Hashtable)callbackTable[fullName];
		if (table == null) {
			return;
		}
		
		table.Remove(evtType);
	}

	public static void ClearAll()
	{
		// Drops every runtime registration at once. The fixed tables in the UI path classes are
		// not affected.
		callbackTable = null;
	}

	public static void UnregisterAllEvent(string fullName) {
		// Only click, input change and submit entries are removed. Any EVENT_CHECK entry for the
		// path is left in place.
		ArrayList evtTypes = new ArrayList();
		evtTypes.Add(EVENT_CLICK);
		evtTypes.Add(EVENT_INPUT_CHANGE);
		evtTypes.Add(EVENT_SUBMIT);

		foreach (int evtType in evtTypes) {
			UnregisterEvent(fullName, evtType);
		}
	}

	public delegate void UIEventCallback(object args);

	/// <summary>
	/// Register click event with event sender's fullname 
	/// CAUTION: we do not check whether event sender's fullname is exist anymore
	/// </summary>
	public static void RegisterClickEvent(string fullName, UIEventCallback callback, object args = null, int callCnt = -1)
	{
		RegisterEvent(fullName, EVENT_CLICK, callback, args, callCnt);
	}
	
	public static void UnRegistClickEvent(string fullName)
    {
        UnregisterEvent(fullName, EVENT_CLICK);
	}

	public static void RegisterInputChangeEvent(string fullName, UIEventCallback callback, object args, int callCnt)
	{
		RegisterEvent(fullName, EVENT_INPUT_CHANGE, callback, args, callCnt);
	}
	
	public static void UnregisterInputChangeEvent(string fullName)
    {
		UnregisterEvent(fullName, EVENT_INPUT_CHANGE);
	}

	public static void RegisterSubmitEvent(string fullName, UIEventCallback callback, object args, int callCnt)
	{
		RegisterEvent(fullName, EVENT_SUBMIT, callback, args, callCnt);
	}
	
	public static void UnregisterSubmitEvent(string fullName)
    {
		UnregisterEvent(fullName, EVENT_SUBMIT);
	}
	
	// register callback to be called when triggered the event. we do not want to
	// handle it since we need event's sender to determine the status
	// so we implement a hashmap to be more reusable
	// - key -> fullname of event sender
	// - value -> hashmap of event type and corresponds callbacks
	static Hashtable callbackTable;
}
