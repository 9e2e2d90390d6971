// Stand-in for NGUI's UILabel: a text widget. It keeps its text and works out the printed size of that
// text from its length (no font is rendered here: an ASCII character is half the font size wide, any
// other character a full font size, a line is one font size high; markup such as [ff0000] takes no room).
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Overflow
	{
		ShrinkContent,
		ResizeFreely,
	}

	const int FontSize = 16;

	string mText = "";
	Overflow mOverflow = Overflow.ShrinkContent;

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			UpdateNGUIText();
		}
	}

	/// <summary>With ResizeFreely the label takes the size of its printed text.</summary>
	public Overflow overflowMethod
	{
		get { return mOverflow; }
		set
		{
			mOverflow = value;
			UpdateNGUIText();
		}
	}

	/// <summary>Width and height in pixels of the text as printed.</summary>
	public Vector2 printedSize
	{
		get
		{
			string[] lines = NGUIText.StripSymbols(mText).Split('\n');
			int widest = 0;
			foreach (string line in lines)
			{
				int w = 0;
				foreach (char c in line) w += c < 128 ? FontSize / 2 : FontSize;
				if (w > widest) widest = w;
			}
			return new Vector2(widest, mText.Length == 0 ? 0 : lines.Length * FontSize);
		}
	}

	/// <summary>Lays the current text out again: a label that resizes freely takes its printed size.</summary>
	public void UpdateNGUIText()
	{
		if (mOverflow != Overflow.ResizeFreely) return;
		Vector2 size = printedSize;
		width = (int)size.x;
		height = (int)size.y;
	}
}
