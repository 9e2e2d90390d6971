// Stand-in for NGUI's UITextList: a scrolling list of text paragraphs, such as a chat or mail body. It
// keeps the paragraphs added to it.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
	List<string> mParagraphs = new List<string>();

	public void Add(string text)
	{
		mParagraphs.Add(text);
	}

	public void Clear()
	{
		mParagraphs.Clear();
	}
}
