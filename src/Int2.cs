using UnityEngine;

/// <summary>
/// Integer cell coordinate on the building grid (x along world x, y along world z). A class, so a
/// coordinate can be null; two coordinates are equal when their cells are, which List.Contains,
/// Dictionary.ContainsValue and the Equals calls rely on. == still compares references.
/// </summary>
public class Int2
{
	public int x;
	public int y;

	public Int2(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	public Int2(Int2 other)
	{
		this.x = other.x;
		this.y = other.y;
	}

	/// <summary>
	/// A new (0,0) on every read, since callers change the result in place.
	/// </summary>
	public static Int2 zero
	{
		get { return new Int2(0, 0); }
	}

	/// <summary>
	/// Straight-line distance in cells from coor to the map centre, Map.CenterCoor.
	/// </summary>
	public static float DistanceToCenter(Int2 coor)
	{
		int dx = coor.x - Map.CenterCoor.x;
		int dy = coor.y - Map.CenterCoor.y;
		return Mathf.Sqrt(dx * dx + dy * dy);
	}

	public int Dot(Int2 other)
	{
		return this.x * other.x + this.y * other.y;
	}

	public override bool Equals(object obj)
	{
		Int2 other = obj as Int2;
		if (other == null)
		{
			return false;
		}
		return this.x == other.x && this.y == other.y;
	}

	public override int GetHashCode()
	{
		return this.x * 397 ^ this.y;
	}

	public override string ToString()
	{
		return string.Format("({0},{1})", this.x, this.y);
	}
}
