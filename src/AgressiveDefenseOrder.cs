/*
 * Each tick this order picks a defending soldier's next action. When the soldier is idle, a live
 * remembered target is chased. Failing that, a live unit from GetInAttackRangeTarget is attacked
 * and movement stops. Failing both, a target is chosen from the radar's entered-soldier map and
 * chased. While chasing, it switches to attacking as soon as GetInAttackRangeTarget yields a live
 * unit.
 */
using UnityEngine;

public class AgressiveDefenseOrder : Order
{
    public AgressiveDefenseOrder(Soldier soldier)
    {
        this.soldier = soldier;
        this.orderType = OrderType.AgressiveDefense;
    }

    public override void SCUpdate()
    {
        // A dead remembered target is dropped first, so neither branch below chases it again.
        if (targetSoldier != null && targetSoldier.Hp <= 0)
        {
            targetSoldier = null;
        }
        if (soldier.action == null)
        {
            if (targetSoldier != null && targetSoldier.Hp > 0)
            {
                soldier.action = new ChaseSoldierAction(soldier, targetSoldier);
                return;
            }
            target = GetInAttackRangeTarget();
            if (target != null && target.Hp > 0)
            {
                this.targetSoldier = (Soldier)target;
                soldier.action = new AttackSoldierAction(soldier, (Soldier)target);
                soldier.moveHandler.Stop();
            }
            else
            {
                targetSoldier = FightUtil.SelectTarget(soldier, FightRadar.GetEnteredSoldierMap());
                if (targetSoldier != null && targetSoldier.Hp > 0)
                    soldier.action = new ChaseSoldierAction(soldier, targetSoldier);
            }
        }
        else if (soldier.action.actionType == ActionType.ChaseSoldier)
        {
            target = GetInAttackRangeTarget();
            if (target != null && target.Hp > 0)
            {
                this.targetSoldier = (Soldier)target;
                soldier.action = new AttackSoldierAction(soldier, (Soldier)target);
                soldier.moveHandler.Stop();
            }
        }
    }
}
