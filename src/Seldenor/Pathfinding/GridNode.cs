namespace Seldenor.Pathfinding {
	/// <summary>
	/// One cell of the fight map's grid; Index counts the cells row by row from the map's lowest
	/// corner (Map.SizeMin, Map.SizeMin), the order of AstarPath.renderer.Grids.
	/// </summary>
	public class GridNode {
		public int Index;

		public GridNode(int index) {
			Index = index;
		}
	}
}
