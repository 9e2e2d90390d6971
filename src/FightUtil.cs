/*
 * Static fight helpers for choosing targets, computing damage and classifying unit ids. Both
 * SelectTarget overloads scan a map of candidates, skip null, dead or unattackable ones, and keep
 * the lowest weight from CalcSoldierSelectWeight. GetSoldier2SoldierAttack looks up a restrain
 * factor by attacker and target type and feeds it to DamageFormula.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FightUtil
{
	public FightUtil()
	{
	}

	protected static float CalcSoldierSelectWeight(Soldier selector, Soldier soldier)
	{
		// Weight is squared distance times 30% of hp, so nearer and weaker targets win. Distance
		// 10 with hp 100 gives 100 × 30 = 3000, which beats distance 5 with hp 500 (25 × 150 =
		// 3750).
		var hpWeight = soldier.Hp * 0.3f;
		return  (soldier.GetV2Pos() - selector.GetV2Pos()).sqrMagnitude * hpWeight;
	}
	
	/// <summary>
	/// 通用选择攻击目标算法
	/// </summary>
	/// <returns>The target.</returns>
	/// <param name="selector">Selector.</param>
	/// <param name="inRangeSoldierMap">In range soldier map.</param>
	public static Soldier SelectTarget(Soldier selector, Dictionary<int, FightUnit> inRangeSoldierMap)
	{
		// Starting limit of 1e8: a candidate whose weight is not below it is never chosen. If
		// nothing qualifies, the result is null.
		float minSelectWeight = 100000000;
		float tempSelectWeight;
		Soldier target = null;
		
		foreach(var kv in inRangeSoldierMap)
		{
			// This is a direct cast, so a FightUnit that is not a Soldier throws. The other
			// overload uses as and skips such a value instead.
			var soldier = (Soldier)kv.Value;
			if(soldier ==  null)
			{
				continue;
			}
			if(soldier.Hp <= 0)
			{
				continue;
			}
			if(!selector.CanAttack(soldier))
			{
				continue;
			}
			tempSelectWeight = CalcSoldierSelectWeight(selector, soldier);
			// Strict less-than keeps the first candidate met in dictionary order when weights tie.
			if (tempSelectWeight < minSelectWeight)
			{
				target = soldier;
				minSelectWeight = tempSelectWeight;
			}
		}
		
		return target;
	}

	public static Soldier SelectTarget(Soldier selector, Dictionary<int, Soldier> inRangeSoldierMap)
	{
		float minSelectWeight = 100000000;
		float tempSelectWeight;
		Soldier target = null;
		
		foreach(var kv in inRangeSoldierMap)
		{
			
			var soldier = kv.Value as Soldier;
			if(soldier ==  null)
			{
				continue;
			}
			if(soldier.Hp <= 0)
			{
				continue;
			}
			if(!selector.CanAttack(soldier))
			{
				continue;
			}
			tempSelectWeight = CalcSoldierSelectWeight(selector, soldier);
			if (tempSelectWeight < minSelectWeight)
			{
				target = soldier;
				minSelectWeight = tempSelectWeight;
			}
		}
		
		return target;
	}


	/// <summary>
	/// 伤害公式
	/// </summary>
	/// <returns>The formula.</returns>
	/// <param name="attack">Attack.</param>
	/// <param name="defense">Defense.</param>
	/// <param name="restrainFactor">Restrain factor.</param>
	public static int DamageFormula(int attack, int defense, float restrainFactor)
    {
        // Attack is divided by 1 + defense/100, floored, scaled by the factor, raised to at least
        // 1, then floored. Attack 200, defense 100 and factor 1.5 give 200 / 2 = 100, then × 1.5 =
        // 150; a factor of 0 still yields 1.
        return UtilMath.FloorToInt(Mathf.Max(1f, UtilMath.FloorToInt(attack / (1 + 0.01f * defense)) * restrainFactor));
    }
    
	/// <summary>
	/// 士兵对士兵伤害值
	/// </summary>
	/// <returns>The soldier2 soldier attack.</returns>
	/// <param name="attackType">Attack type.</param>
	/// <param name="attack">Attack.</param>
	/// <param name="underAttacker">Under attack soldier.</param>
	public static int GetSoldier2SoldierAttack(string attackType, int attack, Soldier underAttacker)
    {
		 
		string undertype = underAttacker.Type;
		float restrainRate = (float)Convert.ToDouble(ArmyRestrainData.GetValueByKey(attackType, undertype));
	
        return DamageFormula(attack, underAttacker.Defense, restrainRate);
    }

    public static void MakeAllSoldierIdle()
    {
    }
    
    public static void DestroyAllBullets()
    {
    }

    public static bool IsSoldierId(int fightUnitId)
    {
        // Soldier ids occupy 10000 to 19999 and building ids start at 20000; ids below 10000 match
        // neither check.
        return fightUnitId >= 10000 && fightUnitId < 20000;
    }

    public static bool IsFightBuildingId(int fightUnitId)
    {
        return fightUnitId >= 20000;
    }
}   
