using System.Collections.Generic;

namespace Seldenor.Pathfinding {
	/// <summary>
	/// A path found by AstarPath.StartPath: the grid cells from the start to the end, under the id
	/// the caller gave (PathPool keys paths by it).
	/// </summary>
	public class Path {
		public int PathId;
		public List<GridNode> Nodes = new List<GridNode>();

		public Path(int pathId) {
			PathId = pathId;
		}
	}
}
