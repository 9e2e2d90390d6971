/*
 * Models a square building footprint of size by size grid cells and builds waypoint lists that
 * route a unit around its border. FindPath checks the request, moves an interior start to its
 * nearest border cell with FindNearestEdgeCoor, then hands off to FindEdgePath. FindEdgePath
 * either moves straight along a shared side, crosses whichever connecting side is shorter, or
 * passes through the corner that joins two adjacent sides. FindNearestVertex scores each corner by
 * its border path length plus its straight distance to a target, and InBuilding, InEdge and
 * InInside test cells against the inclusive leftDown to rightUp bounds.
 */
#pragma warning disable
using System;
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 描述一个占3x3个地表格子的建筑物
/// </summary>
public class PathFindBuilding 
{
    /// <summary>
    /// Lower-left cell of the footprint; together with rightUp it forms the inclusive bounds used
    /// by every containment test.
    /// </summary>
    public Int2 leftDown;
    public int size;
    /// <summary>
    /// Derived upper-right cell; it is set only in the constructor, so it does not follow later
    /// changes to the public leftDown or size fields.
    /// </summary>
    public Int2 rightUp;

    public PathFindBuilding(Int2 leftDown, int size)
    {
        // Example: leftDown (2,3) with size 3 gives rightUp (4,5), so the footprint covers x 2 to
        // 4 and y 3 to 5.
        this.rightUp = new Int2(leftDown.x + size - 1, leftDown.y + size - 1);
        this.size = size;
        this.leftDown = new Int2(leftDown);
    }

    /// <summary>
    /// 根据起点和终点，寻找认路
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <returns></returns>
    public List<Vector2> FindPath(Int2 start, Int2 end) 
    {
        /*
         * 实现：
         * 1. 处理简单情况：  空路径、无法寻找路径
         * 2. 起点啊位于建筑物边缘：  判断[起点，终点]是否属于邻接点
                   邻接点：  在x轴或y轴上投影长度为 建筑物的长度-1
                                           邻接点之间的距离为1
         *                               如果[起点，终点]是邻接点，返回路径{终点}
         *                               如果[起点，终点]不是邻接点，返回以{终点}结尾的三角路径
         * 3. 起点位于建筑物内部：找到最近的邻边，返回  【（邻边起点，邻边终点）。。。。。。】
         */
        List<Vector2> ret = new List<Vector2>();
        // Each of these early exits returns an empty list, not null, so callers can rely on Count.
        if (start.Equals(end))
        {
            //没必要寻找路径，起点和终点两个的路径为空
            UtilLog.LogNormal("Build FindPath start equals end " + start.ToString());
            return ret;
        }

        if (!this.InBuilding(start) || !this.InBuilding(end) )
        {
			UtilLog.LogNormal("Build FindPath start or end not in");
            return ret;
        }

        // An interior end cannot be reached by walking the border, so no route is produced.
        if (this.InInside(end))
        {
            UtilLog.LogNormal(string.Format("end:{0} inside building", end.ToString()));
            return ret;
        }

        if (this.InEdge(start))
        {
            //返回边缘上的限位路径：
            return this.FindEdgePath(start, end);
        }

        //处理起点位于内部 （没有判断区域是否重合）
        Int2 nearestEdgeCoorInternal = this.FindNearestEdgeCoor(start);
        // For an interior start, the first waypoint is the closest border cell. If that cell is
        // the end, the route stops there; otherwise the border path from it is appended. This
        // equality test also keeps FindEdgePath away from its equal-points case, which returns
        // null.
        ret.Add(SimplePathFinder.GetPathPoint(nearestEdgeCoorInternal.x, nearestEdgeCoorInternal.y));
        if (nearestEdgeCoorInternal.Equals(end))
        {
            return ret;
        }

	
        List<Vector2> edgeRet = this.FindEdgePath(nearestEdgeCoorInternal, end);
        ret.AddRange(edgeRet);

        return ret;
    }
	
	//区别于FindPath是：起点必须为建筑物的边
	public List<Vector2> FindEdgePath (Int2 start, Int2 end)
	{
			// Unlike FindPath, equal points yield null rather than an empty list; GetEdgePathLeng
			// counts that null as length zero.
			if (start.Equals(end))
			{
			//没必要寻找路径，起点和终点两个的路径为空
			return null;
			}
			
			List<Vector2> ret = new List<Vector2>();
			// Sharing a boundary row or column means a straight move along one side
			// reaches the end.
			if ((start.x == end.x && (start.x == this.leftDown.x || start.x == this.rightUp.x))
				|| (start.y == end.y && (start.y == this.leftDown.y || start.y == this.rightUp.y)))
			{
			
				//end处于两边投影的中间
				ret.Add(SimplePathFinder.GetPathPoint(end.x, end.y));
				return ret;
			}
		
			//处理起点位于边缘： [location：直角 | 三角]
			if (Mathf.Abs(start.x - end.x) == (this.size -1))
			{
				 //计算路径选择： rightup OR leftDown
				int diff1 = (this.rightUp.y - start.y) + (this.rightUp.y - end.y);
				int diff2 = (start.y - this.leftDown.y) + (end.y - this.leftDown.y);
				// Start and end lie in opposite columns, so the route must cross the top row or
				// the bottom row, and diff1 and diff2 are the summed vertical distances to each.
				// Example with leftDown (0,0) and size 3: start (0,1) and end (2,2) give diff1 1
				// and diff2 3, so the route is (0,2) then (2,2), without repeating the end. A tie
				// goes to the bottom row.
				if (diff1 < diff2)
				{
					ret.Add(SimplePathFinder.GetPathPoint(start.x, this.rightUp.y));
					ret.Add(SimplePathFinder.GetPathPoint(end.x, this.rightUp.y));
				
					if (end.y != this.rightUp.y)
					{
						ret.Add(SimplePathFinder.GetPathPoint(end.x, end.y));
					}
				}
				else
				{
					ret.Add(SimplePathFinder.GetPathPoint(start.x, this.leftDown.y));
					ret.Add(SimplePathFinder.GetPathPoint(end.x, this.leftDown.y));
				
					if (end.y != this.leftDown.y)
					{
						ret.Add(SimplePathFinder.GetPathPoint(end.x, end.y));
					}
				
				}
				return ret;
			}

			// This is the same choice with the axes swapped: start and end lie in opposite rows,
			// and the right or left column is chosen by summed horizontal distance, with a tie
			// going to the left column.
			if (Mathf.Abs(start.y - end.y) == (this.size - 1))
			{
				 //计算路径选择： rightUp OR leftDown
				int diff1 = (this.rightUp.x - start.x) + (this.rightUp.x - end.x);
				int diff2 = (start.x - leftDown.x) + (end.x - leftDown.x);
				if (diff1 < diff2)
				{
					ret.Add(SimplePathFinder.GetPathPoint(this.rightUp.x, start.y));
					ret.Add(SimplePathFinder.GetPathPoint(this.rightUp.x, end.y));
				
					if (end.x != this.rightUp.x)
					{
						ret.Add(SimplePathFinder.GetPathPoint(end.x, end.y));
					}
			
				}
				else
				{
					ret.Add(SimplePathFinder.GetPathPoint(this.leftDown.x, start.y));
					ret.Add(SimplePathFinder.GetPathPoint(this.leftDown.x, end.y));
				
					if (end.x != this.leftDown.x)
					{
						ret.Add(SimplePathFinder.GetPathPoint(end.x, end.y));
					}
				
				}
				return ret;
			}


			// In the remaining case, start and end lie on adjacent sides. A zero dot product of
			// the corner-to-start and corner-to-end vectors marks the corner joining those sides.
			// Example with leftDown (0,0) and size 3: start (1,0) and end (2,1) give zero only at
			// corner (2,0), so the route is (2,0) then (2,1). A zero vector, when start or end is
			// itself a corner, also passes this test.
			for (int I = 0; I <=1; ++I)
			{
				for (int j = 0; j <= 1; ++j)
				{
					Int2 singleOne = new Int2(this.leftDown.x + I * (this.size-1), this.leftDown.y + j * (this.size - 1));
					Int2 vsc = new Int2(start.x - singleOne.x, start.y - singleOne.y);
					Int2 vec = new Int2(end.x - singleOne.x, end.y - singleOne.y);
					if (vsc.Dot(vec) == 0)
					{
						ret.Add(SimplePathFinder.GetPathPoint(singleOne.x, singleOne.y));
						// break leaves only the inner j loop, so the outer loop still tests the
						// remaining column of corners.
						break;
					}
					
				}
			}
			
			ret.Add(SimplePathFinder.GetPathPoint(end.x, end.y));
			return ret;
	}

	
	/// <summary>
	/// Sums straight segment lengths from start through each waypoint in order; a null or empty
	/// path counts as zero.
	/// </summary>
	float GetEdgePathLeng (Vector2 start, List<Vector2> edgePath)
	{
		if (edgePath == null || edgePath.Count == 0)
		{
			return 0.0f;
		}
		
		Vector2 prePoint = start;
		float ret = 0.0f;
		for (int i = 0;i < edgePath.Count;++i)
		{
			Vector2 nowPoint = edgePath[i];
			Vector2 offset = nowPoint - prePoint;
			ret += offset.magnitude;
			prePoint = nowPoint;
		}
		return ret;
	}
	
	
	///找到从起点到终点，经过建筑物最近的角点
	public Int2 FindNearestVertex(Int2 start, Int2 target)
	{
		float minDistange = 100000f;       //起始点到终点的最近距离变量的初始值
		Int2 ret = new Int2(0,0);       //最近角点的初始值
		float dist = 0f; //start到target的距离中间变量
              
		float startlen = 0f;
		float endlen = 0f; //target到顶点的距离中间变量
		
		// Start is shifted by half a cell before measuring, and the corner-to-target vector also
		// gets 0.5 added on each axis; each corner's score is its border path length plus that
		// straight distance.
		Vector2 vectorToStart = new Vector2(start.x + 0.5f, start.y + 0.5f);
		// Corners are visited as leftDown, top-left, bottom-right and rightUp, and because the
		// comparison is <=, a later corner wins a tie. With the 100000 starting value, ret stays
		// (0,0) only if every score exceeds it.
		for (int i = 0; i <= 1; ++i)
		{
			for (int j = 0; j <= 1; ++j)
			{
				Int2 singleOne = new Int2(this.leftDown.x + i * (this.size - 1), this.leftDown.y + j * (this.size - 1));
				
				
				//起始点到角点的边缘路径长度
				
				List<Vector2> edgePath = this.FindEdgePath(start, singleOne);
				float edgePathLeng = this.GetEdgePathLeng(vectorToStart, edgePath);
				
			
				//角点到终点的距离                         
				endlen = new Vector2(target.x - singleOne.x + 0.5f, target.y - singleOne.y + 0.5f).magnitude;
			
				//经过该角点的总距离
				dist = endlen + edgePathLeng;
				
				//若算出来的距离不大于当前最短距离
				if (dist <= minDistange)
				{
					ret.x = singleOne.x;
					ret.y = singleOne.y;
					minDistange = dist;
				}
				
			}
		}
		
		return ret;
	}
	
    
    
    /// <summary>
    /// 找到最近的边缘点
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public Int2 FindNearestEdgeCoor(Int2 target)
    {
        // Scans every border cell by squared integer distance: the bottom row, then the top row,
        // then the left and right columns without their corners, which the rows already cover.
        // Because of <=, the last cell scanned wins a tie. Example with leftDown (0,0), size 3 and
        // target (1,1): (1,0), (1,2), (0,1) and (2,1) all score 1, so (2,1) is returned.
        int minDistance = 100000;
        Int2 ret = new Int2(0, 0);

        int distance = 0;
        int tempDistanceX = 0;
        int tempDistanceY = 0;

        //bottom
        for (int x = this.leftDown.x; x <= this.rightUp.x; ++x)
        {
            tempDistanceX = x - target.x;
            tempDistanceY = this.leftDown.y - target.y;

            distance = tempDistanceX * tempDistanceX + tempDistanceY * tempDistanceY;
            if (distance <= minDistance)
            {
                ret.x = x;
                ret.y = this.leftDown.y;
                minDistance = distance;
            }
        }

        //up
        for (int x = this.leftDown.x; x <= this.rightUp.x; ++x)
        {
            tempDistanceX = x - target.x;
            tempDistanceY = this.rightUp.y - target.y;

            distance = tempDistanceX * tempDistanceX + tempDistanceY * tempDistanceY;
            if (distance <= minDistance)
            {
                ret.x = x;
                ret.y = this.rightUp.y;
                minDistance = distance;
            }
        }

        //left
        for (int y = this.leftDown.y + 1; y <= this.rightUp.y - 1; ++y)
        {
            tempDistanceX = this.leftDown.x - target.x;
            tempDistanceY = y - target.y;

            distance = tempDistanceX * tempDistanceX + tempDistanceY * tempDistanceY;
            if (distance <= minDistance)
            {
                ret.x = this.leftDown.x;
                ret.y = y;
                minDistance = distance;
            }
        }

        //right
        for (int y = this.leftDown.y + 1; y <= this.rightUp.y - 1; ++y)
        {
            tempDistanceX = this.rightUp.x - target.x;
            tempDistanceY = y - target.y;

            distance = tempDistanceX * tempDistanceX + tempDistanceY * tempDistanceY;
            if (distance <= minDistance)
            {
                ret.x = this.rightUp.x;
                ret.y = y;
                minDistance = distance;
            }
        }
        return ret;
    }

    /// <summary>
    /// A cell is on the edge when it is within the bounds and lies on any of the four boundary
    /// lines. For size 1 or 2 every cell qualifies, so InInside is false for all cells.
    /// </summary>
    public bool InEdge(Int2 coor)
    {
        if (!this.InBuilding(coor))
        {
            return false;
        }

        return (coor.x == this.leftDown.x || coor.y == this.leftDown.y
                   || coor.x == this.rightUp.x || coor.y == this.rightUp.y);
    }

    public bool InInside(Int2 coor)
    {
        return (this.InBuilding(coor) && !this.InEdge(coor));
    }
    public bool InBuilding(Int2 coor)
    {
        return (coor.x >= this.leftDown.x && coor.x <= this.rightUp.x
                   && coor.y >= this.leftDown.y && coor.y <= this.rightUp.y);
    }

    /// <summary>
    /// Two buildings match when leftDown and size match; rightUp is derived from those and is not
    /// compared. This overload takes a PathFindBuilding, so it does not replace object.Equals.
    /// </summary>
    public bool Equals(PathFindBuilding other)
    {
        if (other == null)
        {
            return false;
        }

        return (this.leftDown.x == other.leftDown.x && this.leftDown.y == other.leftDown.y && this.size == other.size);
    }
}
