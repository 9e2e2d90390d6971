// Stand-in for NGUI's UITextList: a scrolling list of text paragraphs, such as a chat or mail body. It
// keeps the paragraphs added to it and shows them, one a line, in its textLabel.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
	public UILabel textLabel;

	List<string> mParagraphs = new List<string>();

	public void Add(string text)
	{
		mParagraphs.Add(text);
		Rebuild();
	}

	public void Clear()
	{
		mParagraphs.Clear();
		Rebuild();
	}

	void Rebuild()
	{
		if (textLabel != null)
			textLabel.text = string.Join("\n", mParagraphs);
	}
}
