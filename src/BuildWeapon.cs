/*
 * Shared targeting for building weapons: trigger enter and exit events keep a map of enemy
 * soldiers this weapon can hit, keyed by soldier Id, and each update picks one of them and attacks
 * it once the owner's cooldown allows. SCUpdate drives the flow: it advances the frame count,
 * checks the interval, runs SelectTarget, notifies a FightBuilding owner, then calls the
 * subclass's AttackTarget. The frame counter belongs to the weapon, while the last attack frame
 * and the interval are stored on the owner.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class BuildWeapon : Weapon
{
    protected Dictionary<int, Soldier> inRangeSoldierMap = new Dictionary<int, Soldier>();
    protected BuildWeapon() { }

    /// <summary>
    /// A soldier is rejected only when its move way's matching attack value is zero or less; any
    /// other move way passes.
    /// </summary>
    protected bool CheckCanAttackByMoveWay(Soldier soldier)
    {
        if (soldier.moveHandler.moveWay == MoveWay.MoveAir && AirAttack <= 0)
        {
            return false;
        }
        if (soldier.moveHandler.moveWay == MoveWay.MoveGround && GroundAttack <= 0)
        {
            return false;
        }
        return true;
    }

    protected bool IsFightUnitAttackable(FightUnit fightUnit)
    {
        // Accepts only non-null units of the Soldier type on a side other than the owner's, and
        // then applies the move-way check.
        if (fightUnit == null || fightUnit.side == owner.side || fightUnit.UnitType != FightUnitType.Soldier)
        {
            return false;
        }
        Soldier soldier = (Soldier)fightUnit;
        bool canAttack = CheckCanAttackByMoveWay(soldier);
        return canAttack;
    }

    public override void OnColliderEnter(Collider col)
    {
        FightUnit fightUnit = FightUnit.GetGObjFightUnit(col);
        if (!IsFightUnitAttackable(fightUnit))
        {
            return;
        }
        Soldier soldier = (Soldier)fightUnit;
        // Indexing by Id means a soldier that enters twice stays a single entry.
        inRangeSoldierMap[soldier.Id] = soldier;

    }

    public override void OnColliderExit(Collider col)
    {
        FightUnit fightUnit = FightUnit.GetGObjFightUnit(col);
        if (!IsFightUnitAttackable(fightUnit))
        {
            return;
        }
        Soldier soldier = (Soldier)fightUnit;
        inRangeSoldierMap.Remove(soldier.Id);
    }

    protected bool InAttackRange(FightUnit fightUnit)
    {
        Soldier soldier = (Soldier)fightUnit;
        return inRangeSoldierMap.ContainsKey(soldier.Id);
    }

    //计算选择权重
    protected float CalcSoldierSelectWeight(Soldier soldier)
    {
        float hpFactor = soldier.Hp * 0.3f;

        return (soldier.GetV2Pos() - owner.GetV2Pos()).sqrMagnitude * hpFactor;
    }

    protected override void SelectTarget()
    {
        // The current target is kept as long as it is alive and still in the range map; otherwise
        // a new one is searched for.
        if (target != null)
        {
            if (target.Hp <= 0 || !InAttackRange(target))
            {
                target = null;
            }
        }
        if (target != null)
        {
            //目标没有死亡
            return;
        }
        // The start value acts as a cap: a soldier whose weight is 100000000 or more is never
        // chosen, and an empty map leaves target null.
        float minWeight = 100000000;
        float tmpWeight = 0;
        foreach (var iter in inRangeSoldierMap)
        {
            Soldier soldier = iter.Value;
            if (soldier == null)
            {
                continue;
            }
            if (soldier.Hp <= 0)
            {
                continue;
            }
            tmpWeight = CalcSoldierSelectWeight(soldier);
            if (tmpWeight < minWeight)
            {
                target = soldier;
                minWeight = tmpWeight;
            }
        }
    }

    public override void SCUpdate()
    {
        frame += 1;

        // Cooldown example: with attackIntervalFrame 45 and lastAttackFrame 100, frames 101 to 144
        // return here and frame 145 goes on to attack.
        if (GetFrameCnt() - owner.lastAttackFrame < owner.attackIntervalFrame)
        {
            return;
        }

        SelectTarget();
        // The owner is told after every selection, including when the target has become null.
        if (owner is FightBuilding)
        {
            ((FightBuilding)owner).OnTargetChanged(target);
        }
        if (target == null)
        {
            return;
        }
        if (target.Hp <= 0)
        {
            return;
        }

        AttackTarget(target);
        owner.lastAttackFrame = frame;
    }
}
