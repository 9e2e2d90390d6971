/// <summary>
/// Grid helpers of the city map.
/// </summary>
public static class UtilMap
{
	/// <summary>
	/// One int key per grid cell: x in the high 16 bits, y in the low 16 bits. Every pair with x
	/// and y in -32768..32767 gets its own key (the city grid is 0..49, the guard ring one cell
	/// more), and the cell can be read back as x = key &gt;&gt; 16, y = (short)(key &amp; 0xFFFF).
	/// </summary>
	public static int MakeGridKey(int x, int y)
	{
		return (x << 16) | (y & 0xFFFF);
	}
}
