// Stand-in for NGUI's EventDelegate: a callback kept in the widgets' event lists (UITweener.onFinished,
// UIPlayTween.onFinished, UIInput.onChange, UIPopupList.onChange). It holds either a delegate or a target
// script and a method name; the name is looked up through reflection when the event runs.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;
	MonoBehaviour mTarget;
	string mMethodName;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	/// <summary>
	/// Runs the callback. A callback whose script has been destroyed, or whose method name names no
	/// parameterless method of the target, does nothing and returns false.
	/// </summary>
	public bool Execute()
	{
		if (mCallback != null)
		{
			Object owner = mCallback.Target as Object;
			if (mCallback.Target is Object && owner == null) return false;
			mCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		for (System.Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo mi = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public |
				BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			if (mi != null)
			{
				mi.Invoke(mi.IsStatic ? null : mTarget, null);
				return true;
			}
		}
		Debug.LogWarning("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + "()");
		return false;
	}

	/// <summary>
	/// Runs every callback of the list in order. A callback may change the list while it runs (Clear,
	/// Add); the loop reads the list again at each step.
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate del = list[i];
			if (del != null) del.Execute();
		}
	}
}
