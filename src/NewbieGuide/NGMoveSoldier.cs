/*
 * After delayTime, waits frame by frame until more than amount soldiers of soldierType exist, then
 * orders all of them to move to position once.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace NewbieGuide
{
	/// <summary>
	/// ng move soldier.
	/// </summary>
	public class NGMoveSoldier : MonoBehaviour
	{
		public float delayTime = 0.0f;
		public string soldierType = "s018";
		int amount = 2;
		public Vector3 position = Vector3.zero;

		void Start()
		{
			StartCoroutine(WaitMove());
		}

		IEnumerator WaitMove()
		{
			yield return new WaitForSeconds(delayTime);
			while (true)
			{
				List<Soldier> soldiers = SoldierUtil.GetSoldiersByType(soldierType);

				// Strictly more than amount is required: with the fixed amount of 2, the third
				// soldier triggers the move.
				if (soldiers.Count <= amount)
				{
					yield return 0;
					continue;
				}

				// The 2D move target takes the ground x and z of position; position.y is ignored.
				Vector2 toPos = new Vector3(position.x, position.z);
				foreach (Soldier soldier in soldiers)
				{
					soldier.GiveMoveOrder(toPos);
				}
				break;
			}
		}
	}
}
