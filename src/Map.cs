/*
 * Holds the fixed grid sizes and coordinate checks: a build grid of 50 cells per side indexed 0 to
 * 49, a wider whole-map range from -35 to 85 inclusive, and the eight neighbour offsets built once
 * in the static constructor.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Map
{
	public const int Size = 50;
	public const int SizeMax = 85;
	public const int SizeMin = -35;
	public const float YAxis = 0.2f;

	public static Vector3 Center = Vector3.zero;
	public static Int2 CenterCoor = new Int2(Map.Size / 2, Map.Size / 2);

	public static List<Int2> neighborCoors;

	static Map()
	{        
		InitNeighborCoors();	
	}
	
	private static void InitNeighborCoors()
	{
		neighborCoors = new List<Int2>();
		neighborCoors.Add(new Int2(-1, -1));
		neighborCoors.Add(new Int2(-1, 0));
		neighborCoors.Add(new Int2(-1, 1));
		neighborCoors.Add(new Int2(0, -1));
		neighborCoors.Add(new Int2(0, 1));
		neighborCoors.Add(new Int2(1, -1));
		neighborCoors.Add(new Int2(1, 0));
		neighborCoors.Add(new Int2(1, 1));
	}

	public static bool IsCoorValid(Int2 coor)
	{
		if (coor.x >= 0 && coor.x < Map.Size
			&& coor.y >= 0 && coor.y < Map.Size)
		{
			return true;
		}
		return false;
	}

    /// <summary>
    /// Floors the world x and z of the hit point to cells, so 85.9 gives 85 and passes, while 86.0
    /// gives 86 and fails.
    /// </summary>
    public static bool CanSoldierMoveThere(Vector2 fingerpos)
    {
        Vector3 worldPos = MainCamera.Instance.GetEyesightPos(fingerpos);

        int x = Mathf.FloorToInt(worldPos.x);
        int y = Mathf.FloorToInt(worldPos.z);

        if (x <= SizeMax && x >= SizeMin && y <= SizeMax && y >= SizeMin)
        {
            return true;
        }

        return false;
    }

    public static bool IsCoorValidInWholeMap(Int2 coor)
    {
        if (coor.x >= SizeMin && coor.x <= SizeMax
            && coor.y >= SizeMin && coor.y <= SizeMax)
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// Returns the shared list itself, so a caller that changes it changes it for every other
	/// caller.
	/// </summary>
	public static List<Int2> GetNeighborCoors()
	{
		return neighborCoors;
	}
}
