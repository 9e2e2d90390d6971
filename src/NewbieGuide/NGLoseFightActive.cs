/*
 * Polls every half second until the newbie fight exists, an attacker death is recorded and no
 * attacking-side soldiers remain. It then turns one object on and another off once and stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace NewbieGuide
{
	/// <summary>
	/// ng lose fight active.
	/// add odds to win for lose fight
	/// </summary>
	public class NGLoseFightActive : NGBase
	{
		public GameObject toActive;
		public GameObject toUnactive;

		void Start()
		{
			StartCoroutine(CheckWin());
		}

		IEnumerator CheckWin()
		{
			while (true)
			{
				if (NewbieFight.Instance == null)
				{
					yield return new WaitForSeconds(0.5f);
					continue;
				}

				if (!NewbieFight.Instance.HaveAttDead())
				{
					yield return new WaitForSeconds(0.5f);
					continue;
				}

				// all of troop, eg.s101
				List<Soldier> soldiers = SoldierUtil.GetSoldiersBySide(Side.attackSide);
				// Both conditions are needed: an empty attacking side with no recorded attacker
				// death keeps polling.
				if (soldiers.Count > 0)
				{
					yield return new WaitForSeconds(0.5f);
					continue;
				}

				UtilUnity.ActiveObject(toActive, true);
				UtilUnity.ActiveObject(toUnactive, false);
				break;
			}
		}
	}
}
