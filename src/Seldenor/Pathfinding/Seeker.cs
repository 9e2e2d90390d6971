/*
 * At the end of its first frame, requests a path from this object's position to the fixed point
 * (0, 0.5, 3) and tints each returned node's grid cell blue.
 */
#pragma warning disable
using System;
using System.Collections;
using UnityEngine;

namespace Seldenor.Pathfinding {
	public class Seeker : MonoBehaviour {
		public GameObject Target;
		IEnumerator Start()
		{
			yield return new WaitForEndOfFrame();
		AstarPath.Instance.StartPath(transform.position, new Vector3(0, 0.5f, 3),5,OnPathComplete);
		}
		
		void OnPathComplete(Path p){
			foreach (GridNode item in p.Nodes) {
				var tmp = AstarPath.Instance.renderer.Grids[item.Index];
				tmp.renderer.material.color=Color.blue;
			}
		}
	}
}
