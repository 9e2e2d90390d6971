using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grid path finder of the fight (A*). The grid is the whole fight map, cells Map.SizeMin to
/// Map.SizeMax on both axes, one world unit each, cell (x, y) covering world x..x+1 and z..z+1. The
/// fight's buildings are the ones FBManager places (FBManager.NewFightBuilding marks their cells);
/// a building blocks only the cells inside its edge ring, the ring itself is walkable (see
/// PathFindBuilding, whose paths run along it), and DeleteBuilding frees a destroyed building's
/// cells.
/// </summary>
public class SimplePathFinder
{
	private const int GridLength = Map.SizeMax - Map.SizeMin + 1;
	private const float DiagonalCost = 1.4142136f;

	private static SimplePathFinder instance;

	/// <summary>
	/// The fight whose buildings the grid holds, and the last building id taken from it
	/// (FBManager.fightBldIncrId only rises, so a newer building has a larger id).
	/// </summary>
	private FBManager fbManager;
	private int lastBuildingId;
	private List<PathFindBuilding> buildings = new List<PathFindBuilding>();
	private bool[,] blocked = new bool[GridLength, GridLength];

	// Search state, kept between searches; a cell's entries count only when its stamp is the
	// current search's.
	private int searchStamp;
	private int[] stamp = new int[GridLength * GridLength];
	private float[] cost = new float[GridLength * GridLength];
	private int[] parent = new int[GridLength * GridLength];
	private bool[] closed = new bool[GridLength * GridLength];

	public static SimplePathFinder Instance()
	{
		if (instance == null)
		{
			instance = new SimplePathFinder();
		}
		return instance;
	}

	/// <summary>
	/// World point (x and z as a Vector2) at the centre of cell (x, y).
	/// </summary>
	public static Vector2 GetPathPoint(int x, int y)
	{
		return new Vector2(x + 0.5f, y + 0.5f);
	}

	/// <summary>
	/// The points to walk from start to target, one per grid cell after the start cell (the move
	/// handler merges straight runs into one control point), ending with the target itself; null
	/// when no path exists. A start inside a building first steps out to its nearest edge cell; a
	/// target inside a building is reached at the building's edge cell nearest the start.
	/// </summary>
	public List<Vector2> FindPath(Vector2 start, Vector2 target)
	{
		SyncBuildings();
		Int2 from = ToCoor(start);
		Int2 to = ToCoor(target);
		List<Vector2> ret = new List<Vector2>();

		PathFindBuilding startBuilding = GetBuildingInside(from);
		if (startBuilding != null)
		{
			Int2 edge = startBuilding.FindNearestEdgeCoor(from);
			ret.AddRange(startBuilding.FindPath(from, edge));
			from = edge;
		}

		Vector2 end = target;
		PathFindBuilding targetBuilding = GetBuildingInside(to);
		if (targetBuilding != null)
		{
			to = targetBuilding.FindNearestEdgeCoor(from);
			end = GetPathPoint(to.x, to.y);
		}

		List<Int2> cells = Search(from, to);
		if (cells == null)
		{
			return null;
		}
		foreach (Int2 cell in cells)
		{
			ret.Add(GetPathPoint(cell.x, cell.y));
		}
		// The target's own cell is walked to the target point, not to the cell centre.
		if (cells.Count > 0)
		{
			ret.RemoveAt(ret.Count - 1);
		}
		ret.Add(end);
		return ret;
	}

	/// <summary>
	/// Frees the cells of the building at coor with this size (FightLogic.OnBuildingDestroy).
	/// </summary>
	public void DeleteBuilding(Int2 coor, int size)
	{
		SyncBuildings();
		PathFindBuilding deleted = new PathFindBuilding(coor, size);
		buildings.RemoveAll(b => b.Equals(deleted));
		RefreshGrid();
	}

	/// <summary>
	/// Takes in the buildings FBManager has placed since the last call; a new FBManager (a new
	/// fight) starts an empty grid.
	/// </summary>
	private void SyncBuildings()
	{
		FBManager manager = FBManager.Instance();
		if (manager != fbManager)
		{
			fbManager = manager;
			buildings.Clear();
			RefreshGrid();
		}
		if (lastBuildingId == FBManager.fightBldIncrId)
		{
			return;
		}
		foreach (FightBuilding fb in manager.fightBuildingMap.Values)
		{
			if (fb == null || fb.Id <= lastBuildingId || fb.Hp <= 0)
			{
				continue;
			}
			buildings.Add(new PathFindBuilding(fb.WorldCoor, fb.Size));
		}
		lastBuildingId = FBManager.fightBldIncrId;
		RefreshGrid();
	}

	private void RefreshGrid()
	{
		System.Array.Clear(blocked, 0, blocked.Length);
		foreach (PathFindBuilding b in buildings)
		{
			for (int x = b.leftDown.x; x <= b.rightUp.x; ++x)
			{
				for (int y = b.leftDown.y; y <= b.rightUp.y; ++y)
				{
					if (IsInGrid(x, y) && b.InInside(new Int2(x, y)))
					{
						blocked[x - Map.SizeMin, y - Map.SizeMin] = true;
					}
				}
			}
		}
	}

	private PathFindBuilding GetBuildingInside(Int2 coor)
	{
		if (!IsBlocked(coor.x, coor.y))
		{
			return null;
		}
		foreach (PathFindBuilding b in buildings)
		{
			if (b.InInside(coor))
			{
				return b;
			}
		}
		return null;
	}

	/// <summary>
	/// The cell a world point lies in, kept on the grid.
	/// </summary>
	private static Int2 ToCoor(Vector2 point)
	{
		int x = Mathf.Clamp(Mathf.FloorToInt(point.x), Map.SizeMin, Map.SizeMax);
		int y = Mathf.Clamp(Mathf.FloorToInt(point.y), Map.SizeMin, Map.SizeMax);
		return new Int2(x, y);
	}

	private static bool IsInGrid(int x, int y)
	{
		return Map.IsCoorValidInWholeMap(new Int2(x, y));
	}

	private bool IsBlocked(int x, int y)
	{
		return blocked[x - Map.SizeMin, y - Map.SizeMin];
	}

	private static int ToIndex(int x, int y)
	{
		return (y - Map.SizeMin) * GridLength + (x - Map.SizeMin);
	}

	/// <summary>
	/// Octile distance, the least cost between two cells on an open grid.
	/// </summary>
	private static float Heuristic(int x, int y, Int2 to)
	{
		int dx = Mathf.Abs(x - to.x);
		int dy = Mathf.Abs(y - to.y);
		return dx + dy + (DiagonalCost - 2f) * Mathf.Min(dx, dy);
	}

	/// <summary>
	/// A* over the eight neighbours of each cell (Map.GetNeighborCoors); a diagonal step may not
	/// cut the corner of a blocked cell. Returns the cells after from up to and including to, or
	/// null when to cannot be reached.
	/// </summary>
	private List<Int2> Search(Int2 from, Int2 to)
	{
		if (from.Equals(to))
		{
			return new List<Int2>();
		}
		if (IsBlocked(to.x, to.y))
		{
			return null;
		}

		searchStamp++;
		int startIndex = ToIndex(from.x, from.y);
		int goalIndex = ToIndex(to.x, to.y);
		Open(startIndex, 0f, -1);

		// Among equal estimates, cells nearer the straight line from start to goal come first, so
		// straight runs stay straight.
		float lineX = to.x - from.x;
		float lineY = to.y - from.y;
		float lineLen = Mathf.Sqrt(lineX * lineX + lineY * lineY);

		PriorityQueue<int, float> open = new PriorityQueue<int, float>();
		open.Enqueue(startIndex, Heuristic(from.x, from.y, to));
		List<Int2> neighbors = Map.GetNeighborCoors();
		while (open.Count > 0)
		{
			int current = open.Dequeue();
			if (closed[current])
			{
				continue;
			}
			if (current == goalIndex)
			{
				return BuildPath(startIndex, goalIndex);
			}
			closed[current] = true;
			int cx = current % GridLength + Map.SizeMin;
			int cy = current / GridLength + Map.SizeMin;
			foreach (Int2 n in neighbors)
			{
				int nx = cx + n.x;
				int ny = cy + n.y;
				if (!IsInGrid(nx, ny) || IsBlocked(nx, ny))
				{
					continue;
				}
				bool diagonal = n.x != 0 && n.y != 0;
				if (diagonal && (IsBlocked(cx + n.x, cy) || IsBlocked(cx, cy + n.y)))
				{
					continue;
				}
				int next = ToIndex(nx, ny);
				float nextCost = cost[current] + (diagonal ? DiagonalCost : 1f);
				if (stamp[next] == searchStamp && (closed[next] || cost[next] <= nextCost))
				{
					continue;
				}
				Open(next, nextCost, current);
				float offLine = Mathf.Abs((nx - from.x) * lineY - (ny - from.y) * lineX) / lineLen;
				open.Enqueue(next, nextCost + Heuristic(nx, ny, to) + offLine * 0.001f);
			}
		}
		return null;
	}

	private void Open(int index, float pathCost, int parentIndex)
	{
		stamp[index] = searchStamp;
		cost[index] = pathCost;
		parent[index] = parentIndex;
		closed[index] = false;
	}

	private List<Int2> BuildPath(int startIndex, int goalIndex)
	{
		List<Int2> path = new List<Int2>();
		for (int index = goalIndex; index != startIndex; index = parent[index])
		{
			path.Add(new Int2(index % GridLength + Map.SizeMin, index / GridLength + Map.SizeMin));
		}
		path.Reverse();
		return path;
	}
}
