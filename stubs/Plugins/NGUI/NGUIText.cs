// Stand-in for NGUI's NGUIText: text helpers. StripSymbols removes NGUI's inline markup: colours
// [rrggbb] and [rrggbbaa], [-] (back to the previous colour), the style tags [b] [i] [u] [s] [c] [sub]
// [sup] and their [/..] ends, and [url=...] / [/url].
using System.Text;

public static class NGUIText
{
	static readonly string[] Tags = { "-", "b", "i", "u", "s", "c", "sub", "sup", "/b", "/i", "/u", "/s", "/c", "/sub", "/sup", "/url" };

	public static string StripSymbols(string text)
	{
		if (text == null) return null;
		StringBuilder sb = new StringBuilder(text.Length);
		int i = 0;
		while (i < text.Length)
		{
			int len = text[i] == '[' ? SymbolLength(text, i) : 0;
			if (len > 0)
			{
				i += len;
			}
			else
			{
				sb.Append(text[i]);
				++i;
			}
		}
		return sb.ToString();
	}

	/// <summary>Length of the markup symbol starting at text[start] (a '['), or 0 if none starts there.</summary>
	static int SymbolLength(string text, int start)
	{
		int close = text.IndexOf(']', start + 1);
		if (close < 0) return 0;
		string inner = text.Substring(start + 1, close - start - 1);
		foreach (string tag in Tags)
		{
			if (inner == tag) return close - start + 1;
		}
		if (inner.StartsWith("url=")) return close - start + 1;
		if ((inner.Length == 6 || inner.Length == 8) && IsHex(inner)) return close - start + 1;
		return 0;
	}

	static bool IsHex(string s)
	{
		foreach (char c in s)
		{
			bool hex = (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
			if (!hex) return false;
		}
		return true;
	}
}
