/*
 * Per-frame target logic for a soldier guarding its original position. It keeps or drops a target
 * soldier, attacks anything already in range, otherwise chases a target chosen from the radar's
 * soldier map, and walks back home when nothing is left to fight. State lives in the inherited
 * target and targetSoldier fields and in the soldier's current action, which this order replaces
 * as conditions change.
 */
using UnityEngine;

public class GuardDefenseOrder : Order      //兵的守卫防守指令（和守卫进攻同一个逻辑）
{
    public GuardDefenseOrder(Soldier soldier)       //构造方法：需要知道兵
    {
        this.soldier = soldier;         //拥有该指令的兵
        orderType = OrderType.GuardDefense;     //设置指令操作类型

    }

    public override void SCUpdate()                 //指令更新
    {
        float dist = Vector3.Distance(soldier.transform.position, soldier.originalPos);     //计算兵和其原始位置的距离
        if (targetSoldier != null && targetSoldier.Hp <= 0)       //攻击目标（兵）已经死亡，置空
        {
            targetSoldier = null;
        }
        // Full re-evaluation happens only without a target or without an action; with both
        // present, only a ChaseSoldier action is checked further below.
        if (targetSoldier == null || soldier.action == null)    //没有持有攻击目标，或行为为空
        {
            target = GetInAttackRangeTarget();      //获取兵的攻击距离内的目标（建筑），如果有则执行攻击建筑的行为
            if (target != null && target.Hp > 0)
            {
                targetSoldier = ((Soldier)target);      //不在攻击范围内则选择攻击对象立马转移为目标兵

                soldier.action = new AttackSoldierAction(soldier, (Soldier)target);     //攻击兵的行为

                soldier.moveHandler.Stop();         //中断兵的移动

                return;
            }

            if (targetSoldier == null || targetSoldier.Hp <= 0)     //没有目标兵，则在当前兵势力地图层根据兵类型获取其可攻击的目标单位中的距离最近的一个赋值给position（士兵or建筑）
            {
                targetSoldier = FightUtil.SelectTarget(soldier, FightRadar.GetSoldierMap());
            }

            if (targetSoldier != null && targetSoldier.Hp > 0)      //如果有目标兵目不越界则执行追踪兵的行为
            {
                soldier.action = new ChaseSoldierAction(soldier, targetSoldier);
            }
            else    //没兵可打返回处理
            {
                if (dist > 0.01f)       //没兵可打则将其定义为移动到原始位置
                {
                    // An existing MoveTo action is kept rather than rebuilt, so the walk home is
                    // not restarted every frame.
                    if (soldier.action == null || soldier.action.actionType != ActionType.MoveTo)
                        soldier.action = new MoveToAction(soldier, new Vector2(soldier.originalPos.x, soldier.originalPos.z));
                }

                if (soldier.action != null && soldier.action.actionType == ActionType.MoveTo && dist < 0.01f)   //没兵可打且已经返回原始位置则清空禁止并终止移动
                {
                    soldier.action = null;
                    soldier.moveHandler.Stop();
                }
            }
            return;
        }

        if (soldier.action.actionType == ActionType.ChaseSoldier)      //自己有攻击目标在行为攻击兵的范畴中则
        {
            target = GetInAttackRangeTarget();      //兵的攻击距离内有可攻击目标执行相应逻辑
            if (target == null)     //不在攻击距离则
            {
                // Losing the target from radar range sends the guard home; while it stays in
                // range, the existing chase continues unchanged.
                if (!FightRadar.InRange(targetSoldier)) //不再勘探距离内则丢失该兵追踪，尝试原路返回
                {
                    targetSoldier = null;
                    soldier.action = new MoveToAction(soldier, new Vector2(soldier.originalPos.x, soldier.originalPos.z));
                }
                return;
            }
            if (target.Hp > 0)                      //如果进入攻击距离则去攻击
            {
                // Whatever is in range replaces the chased target, and movement stops so the
                // attack starts in place.
                targetSoldier = (Soldier)target;

                soldier.action = new AttackSoldierAction(soldier, (Soldier)target);

                soldier.moveHandler.Stop();          //停止移动
                return;
            }
        }
    }
}
