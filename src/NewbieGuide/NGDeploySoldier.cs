/*
 * On Start, deploys amount soldiers of soldierType at position through the newbie fight, one per
 * frame. An empty type deploys nothing. The loop stops early if the fight controller or the newbie
 * fight is gone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace NewbieGuide
{
	/// <summary>
	/// ng deploy soldier.
	/// </summary>
	public class NGDeploySoldier : MonoBehaviour
	{
		public string soldierType = string.Empty;
		public Vector2 position = Vector2.zero;
		public int amount = 1;

		void Start()
		{
			StartCoroutine(WaitDeploy());
		}

		IEnumerator WaitDeploy()
		{
			if (string.IsNullOrEmpty(soldierType))
			{
				yield break;
			}

			for (int i = 0; i < amount; i++)
			{
				if (FightCtrl.instance == null)
				{
					yield break;
				}

				if (NewbieFight.Instance == null)
				{
					yield break;
				}

				NewbieFight.Instance.DeployNewbieSoldier(soldierType, position);
				yield return 0;
			}
		}
	}
}
