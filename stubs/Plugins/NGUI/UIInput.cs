// Stand-in for NGUI's UIInput: a text field. Its label shows the value; setting a different value runs
// the onChange callbacks, as typing does.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	/// <summary>The label showing the text; taken from the children when not set.</summary>
	public UILabel label;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			if (value == null) value = "";
			if (mValue == value) return;
			mValue = value;
			if (label == null) label = GetComponentInChildren<UILabel>();
			if (label != null) label.text = mValue;
			EventDelegate.Execute(onChange);
		}
	}

	/// <summary>The older name of value.</summary>
	public string text
	{
		get { return value; }
		set { this.value = value; }
	}
}
