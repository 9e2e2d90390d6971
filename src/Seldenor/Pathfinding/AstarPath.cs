using System.Collections.Generic;
using UnityEngine;

namespace Seldenor.Pathfinding {
	/// <summary>
	/// The scene's path service (one per scene, reached through Instance): finds grid paths for
	/// Seekers with SimplePathFinder, and holds the prefab and container the fight's soldier
	/// selection strip (FightUi) builds on.
	/// </summary>
	public class AstarPath : MonoBehaviour {
		public delegate void OnPathDelegate(Path p);

		/// <summary>
		/// The cells of the grid drawn in the scene, one object per cell in GridNode.Index order.
		/// </summary>
		public class GridRenderer {
			public GameObject[] Grids;
		}

		public static AstarPath Instance;

		public GameObject SoldierSelection;
		public Transform SoldierSelectionContainer;
		public new GridRenderer renderer = new GridRenderer();

		void Awake() {
			Instance = this;
		}

		void OnDestroy() {
			if (Instance == this) {
				Instance = null;
			}
		}

		/// <summary>
		/// Finds the path from start to end on the ground plane (x and z) and hands it to callback at
		/// once, under pathId; a path that cannot be found has no nodes.
		/// </summary>
		public void StartPath(Vector3 start, Vector3 end, int pathId, OnPathDelegate callback) {
			Path path = new Path(pathId);
			List<Vector2> points = SimplePathFinder.Instance().FindPath(new Vector2(start.x, start.z), new Vector2(end.x, end.z));
			if (points != null) {
				int width = Map.SizeMax - Map.SizeMin + 1;
				foreach (Vector2 point in points) {
					int x = Mathf.Clamp(Mathf.FloorToInt(point.x), Map.SizeMin, Map.SizeMax) - Map.SizeMin;
					int y = Mathf.Clamp(Mathf.FloorToInt(point.y), Map.SizeMin, Map.SizeMax) - Map.SizeMin;
					path.Nodes.Add(new GridNode(y * width + x));
				}
			}
			if (callback != null) {
				callback(path);
			}
		}
	}
}
