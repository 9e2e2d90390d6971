/*
 * On Start, spawns amount defense soldiers of soldierId at one position, one per coroutine step,
 * and orders each to attack; their type, level and hit points all come from soldierId.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace NewbieGuide
{
	/// <summary>
	/// ng add def soldier.
	/// </summary>
	public class NGAddDefSoldier : NGBase
	{
		public string soldierId = "s001_01";
		public Vector2 position = Vector2.zero;
		public int amount = 1;

		/// <summary>
		/// Static, so unique ids keep rising across instances: two components with amount 2 produce
		/// ForceAddSoldier_1 through ForceAddSoldier_4.
		/// </summary>
		static int soldierIndex = 0;

		void Start()
		{
			StartCoroutine(DoAddDefSoldier());
		}

		IEnumerator DoAddDefSoldier()
		{
			for (int i = 0; i < amount; i++)
			{
				++soldierIndex;
				string uniqId = "ForceAddSoldier_" + soldierIndex;
				string type = UtilString.GetTypeFromId(soldierId);
				int level = UtilString.GetLevelFromId(soldierId);
				int hp = ArmyNatureInfo.GetSoldierHp(soldierId);
				Soldier soldier = SoldierUtil.NewDefenseSoldier(uniqId, type, level, hp, position, 1);
				soldier.SetCommandState(SoldierCommandState.Attack);
				yield return 2;
			}
		}
	}
}
