// Stand-in for NGUI's NGUITools: general UI helpers. StripSymbols is NGUIText.StripSymbols.
public static class NGUITools
{
	public static string StripSymbols(string text)
	{
		return NGUIText.StripSymbols(text);
	}
}
