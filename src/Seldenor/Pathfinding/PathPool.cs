#pragma warning disable
using System.Collections.Generic;
using UnityEngine;

namespace Seldenor.Pathfinding {
	/** Stores Unused Paths.
	 * Used for internal pooling of path objects to avoid unnecessary garbage collections.
	 */
	public class PathPool <T> where T : Path {
		
		public PathPool(){}
		/** Pool of pooled objects.
		 * Paths are keyed by path ID.
		 * This is a custom pooling system entierly to avoid unneccesary memory allocations every time a path is created.
		 */
		public static Dictionary<int,T> Pool { get; private set; }
		
		static PathPool()
		{
			Pool = new Dictionary<int,T>();
		}
		
		/** Add a path to the pool */
		public static void Add (T path) {
			
			lock (Pool) {
				// Path IDs must be unique within the pool; adding a second path with an ID already
				// present throws from Dictionary.Add.
				Pool.Add(path.PathId,path);
			}
		}
		
		/** Tries to get a path from the pool, returns null if there are no matching paths */
		public static T GetPath (int id) {
			
			lock (Pool) {
				// The lookup leaves the path in the pool, so two callers asking for the same ID
				// get the same instance.
				if (Pool.ContainsKey(id)) {
					T path = Pool[id];
					return path;
				} else {
					return null ;
				}
			}

		}
		
		/** Release all path copies from memory */
		public static void Clear () {
			// Unlike Add and GetPath, this does not lock the pool, and callers already holding the
			// old dictionary keep a reference to that emptied instance.
			Pool.Clear();
			Pool = new Dictionary<int,T>();
		}
	}
}
