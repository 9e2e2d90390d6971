/*
 * Keeps a soldier on one target soldier, switching between chasing and attacking as the target
 * leaves or enters attack range. The constructor starts the right action at once, and SCUpdate
 * re-checks on every tick. When the target dies and chaseRange is false, the order ends. Otherwise
 * it takes the first attackable soldier within 5 units of the target's last known position, and
 * ends only if none is found.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChaseAttackSoldierOrder : Order
{
    /// <summary>
    /// Last known target position, refreshed each tick and used as the search centre once the
    /// target dies.
    /// </summary>
    private Vector2 targetPos;
    private bool chaseRange = true;
    private float newTargetRange = 6f;
    public ChaseAttackSoldierOrder(Soldier soldier, Soldier targetSoldier, bool chaseRange = true)
    {
        this.chaseRange = chaseRange;
        this.orderType = OrderType.ChaseAttackSoldier;
        this.soldier = soldier;
        this.targetSoldier = targetSoldier;

        if (targetSoldier != null && targetSoldier.Hp > 0)
        {
            this.targetPos = this.targetSoldier.GetV2Pos();
            newTargetRange += targetSoldier.BodyRadius;
            if (!this.soldier.InAttackRange(this.targetSoldier))
            {
                this.soldier.action = new ChaseSoldierAction(this.soldier, this.targetSoldier);
            }
            else
            {
                this.soldier.action = new AttackSoldierAction(this.soldier, this.targetSoldier);
            }
        }
    }

    public void SetTargetRange(float range)
    {
        newTargetRange = range;
    }

    private Soldier GetNewTarget()
    {
        // Returns the first soldier in list order that CanAttack accepts, not the nearest one.
        List<Soldier> soldiers = SelectArmy.GetSoldiersInArea(this.targetPos, 5f);
        foreach (Soldier soldier in soldiers)
        {
            if (this.soldier.CanAttack(soldier))
            {
                return soldier;
            }
        }
        return null;
    }

    public override void SCUpdate()
    {
        // A null or dead target is handled first, so the range checks below always work on a
        // non-null target.
        if (this.targetSoldier == null || targetSoldier.Hp <= 0)
        {
            this.targetSoldier = null;
            if (!this.chaseRange)
            {
                this.soldier.order = null;
                this.soldier.action = null;
                return;
            }
            // The old action is cleared so the block below starts a fresh chase or attack on the
            // new target.
            this.soldier.action = null;
            this.targetSoldier = GetNewTarget();
            if(this.targetSoldier == null)
            {
                this.soldier.order = null;
                return;
            }
            newTargetRange += targetSoldier.BodyRadius;
        }
        this.targetPos = this.targetSoldier.GetV2Pos();
        if (soldier.action == null)
        {
            if (!soldier.InAttackRange(this.targetSoldier))
            {
                this.soldier.action = new ChaseSoldierAction(this.soldier, targetSoldier);
            }
            else
            {
                this.soldier.action = new AttackSoldierAction(this.soldier, this.targetSoldier);
            }
        }
        else if (soldier.action.actionType == ActionType.ChaseSoldier)
        {
            if (soldier.InAttackRange(this.targetSoldier))
            {
                soldier.moveHandler.Stop();
                this.soldier.action = new AttackSoldierAction(this.soldier, this.targetSoldier);
            }
        }
        else if (soldier.action.actionType == ActionType.AttackSoldier)
        {
            // An attack whose target has stepped out of range is replaced by a chase.
            if (!soldier.InAttackRange(this.targetSoldier))
            {
                soldier.action = new ChaseSoldierAction(this.soldier, targetSoldier);
            }
        }
    }
}
