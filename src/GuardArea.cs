using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the map cells guarded around buildings, keyed by grid key and clamped to the map bounds.
/// </summary>
public class GuardArea
{
	public GuardArea()
	{
		MinX = 0;
		MaxX = Map.Size - 1;
		MinY = 0;
		MaxY = Map.Size - 1;
		
		Area = new Dictionary<int, Int2>();
	}

	public Dictionary<int, Int2> Area { get; private set; }

	public int MinX { get; private set; }
	public int MaxX { get; private set; }
	public int MinY { get; private set; }
	public int MaxY { get; private set; }

	/// <summary>
	/// Covers a size-by-size footprint plus a ring one cell wide. For example, size 2 at (5,5)
	/// spans x and y from 4 to 7, which is 16 cells. Cells outside the map are skipped. A cell
	/// already in Area is kept once, so overlapping buildings can both be added.
	/// </summary>
	public void AddBuildingGuard(Int2 coordinate, int size)
	{
		for (int i = -1; i <= size; i++)
		{
			for (int j = -1; j <= size; j++)
			{
				int x = coordinate.x + i;
				int y = coordinate.y + j;

				if (x < MinX || x > MaxX || y < MinY || y > MaxY)
					continue;

				int gridKey = UtilMap.MakeGridKey(x, y);

				Area[gridKey] = new Int2(x, y);
			}
		}
	}

	public Int2 GetRandomGuardPos()
	{
		// An empty area returns (0,0). Callers cannot tell this apart from a real guarded cell at
		// (0,0).
		if(Area.Keys.Count == 0)
		{
			return Int2.zero;
		}
		int randomNum = Random.Range(0, Area.Keys.Count);
		
		List<Int2> pos = new List<Int2>();
		foreach(Int2 value in Area.Values)
		{
			pos.Add(value);
		}
		return pos.ToArray()[randomNum];
	}

	public bool IsInGuardArea(Int2 pos)
	{
		return Area.ContainsValue(pos);
	}

	public void Show()
	{
		GuardAreaRenderer.Instance.Show(Area);
	}

	public void Hide()
	{
		GuardAreaRenderer.Instance.Hide();
	}
}
