/*
 * Drives one soldier on each update as a leashed guard around its originalPos. The first phase
 * maintains an existing target according to the current action. An attack is dropped when the
 * target dies or leaves range, and a chase is abandoned, with a move back home, once the soldier
 * or the target strays more than 1.5 times AttackRadius from originalPos. When no target remains,
 * the second phase acquires one: defenders chase nearby targets inside the leash or walk home and
 * stop, while attackers only open fire on targets already within AttackRadius.
 */
#pragma warning disable
using UnityEngine;

public class PositionDefenseOrder : Order
{
    public PositionDefenseOrder(Soldier soldier)
    {
        this.orderType = OrderType.PositionDefense;
        this.soldier = soldier;
    }

    public override void SCUpdate ()
    {
        // This distance is measured once per update and reused by both phases, even after an
        // action changes.
        float distanceToOrigin = UnityEngine.Vector3.Distance(this.soldier.transform.position, this.soldier.originalPos);
        
        
        
        
        //以下行为只用于防守方
        if (this.targetSoldier != null && soldier.action !=null)
        {
                if (soldier.action.actionType == ActionType.AttackSoldier)
            {
                //流程： 1. 如果当前的target已经死去，寻找下一个目标
                //       2. 如果target当前不在攻击范围内，寻找下一个目标
                if (this.targetSoldier.Hp <= 0 || !this.InAttackRange(this.targetSoldier))
                {
                    targetSoldier = null;
                    soldier.action = null;
                }
            }
            else if (soldier.action.actionType == ActionType.ChaseSoldier)
            {
                //流程： 1. 如果当前位置与原地相距大于攻击范围的1.5倍，认输，退回原地，听天由命
                //       2. 如果当前位置与target距离小于自己攻击范围，原地攻击，退出追击
                //       3. 如果当前位置与原地距离大于自己攻击范围的1.5倍，认输，退回原地，听天由命
                if (distanceToOrigin > soldier.AttackRadius * 1.5f)
                {
                
                    //认输
                    targetSoldier = null;
                    // MoveToAction takes a ground-plane Vector2, so the x and z of originalPos are
                    // passed. Example: AttackRadius 4 gives a leash of 6 units.
                    soldier.action = new MoveToAction(soldier, new UnityEngine.Vector2(soldier.originalPos.x, soldier.originalPos.z));
                }
                else
                {
                    float distanceToTarget = UnityEngine.Vector3.Distance(this.soldier.transform.position, this.targetSoldier.transform.position);
                    if (distanceToTarget <= soldier.AttackRadius)
                    {
                        soldier.action = new AttackSoldierAction(soldier, targetSoldier);
                        soldier.moveHandler.Stop();
                    }

                    //被攻击方当前位置与原地距离大于 1.5 倍攻击范围，认输
                    float distanceTargetToOrigin = UnityEngine.Vector3.Distance(this.soldier.originalPos, this.targetSoldier.transform.position);
                    // This check runs even when the soldier has just switched to attacking above,
                    // so within the same update it can replace that attack with the walk home.
                    if (distanceTargetToOrigin > soldier.AttackRadius * 1.5f)
                    {
                        targetSoldier = null;
                        soldier.action = new MoveToAction(soldier, new UnityEngine.Vector2(soldier.originalPos.x, soldier.originalPos.z));
                    }
                }
            }
        }

        //如果没有目标
        if (this.targetSoldier == null)
        {
            if (this.soldier.side == Side.defenseSide)
            {
                // A defender already outside its leash neither acquires a target nor starts
                // walking home in this phase.
                if (distanceToOrigin > this.soldier.AttackRadius * 1.5f)
                {
                    return;
                }

                this.target = this.GetInAttackRangeTarget();
                if (target != null && this.target.Hp >=0)
                {
                    // A found target farther than the leash from originalPos is ignored. Because
                    // the else below pairs with the outer test, the soldier also gets no walk-home
                    // action this update.
                    if (Vector3.Distance(this.target.transform.position, this.soldier.originalPos) <= soldier.AttackRadius * 1.5f)
                    {
                        this.targetSoldier = (Soldier)target;
                        this.soldier.action = new ChaseSoldierAction(soldier, targetSoldier);
                    }
                }
                else
                {
                
                    //当没有追击目标，且自己离家还有段距离，向家走
                    if (distanceToOrigin  > 0.01f)
                    {
                        if (soldier.action==null || soldier.action.actionType != ActionType.MoveTo)
                        {
                            this.soldier.action = new MoveToAction(soldier, new UnityEngine.Vector2(soldier.originalPos.x, soldier.originalPos.z));
                        }
                    }
                
                    //防守方在家，准备睡觉
                    if (this.soldier.action != null && this.soldier.action.actionType == ActionType.MoveTo && distanceToOrigin < 0.01f)
                    {
                        // 0.01 is the arrival tolerance; within it the move is cancelled and the
                        // action cleared, so the soldier stays idle until a new target appears.
                        this.soldier.action = null;
                        this.soldier.moveHandler.Stop();
                    }
                }
            }
            else //if it is attack side
            {  
                // Attackers never chase or return home here; they only attack a target already
                // within AttackRadius of their current position, and they stop moving to do so.
                this.target = this.GetInAttackRangeTarget();
                if (target != null && this.target.Hp >=0 && Vector3.Distance(this.target.transform.position, this.soldier.transform.position) <= soldier.AttackRadius)
                {
                    this.targetSoldier = (Soldier)target;
                    soldier.action = new AttackSoldierAction(soldier, targetSoldier);
                    this.soldier.moveHandler.Stop();
                } 
            }
        }
    }
}
