/*
 * Attacks one soldier, or heals it when the attacker is a doctor, on a frame cooldown. SCUpdate
 * first ends the action by nulling soldier.action when the target is dead, out of range, or at
 * full Hp under a doctor, and only then checks the cooldown. The amount uses AirAttack or
 * GroundAttack by the target's move way and passes through FightUtil's soldier-versus-soldier
 * adjustment. It reaches the target either directly or by bullet.
 */
using UnityEngine;

public class AttackSoldierAction : Action
{
    public AttackSoldierAction(Soldier soldier, Soldier target)
    {
        this.soldier = soldier;
        this.actionType = ActionType.AttackSoldier;
        this.target = target;
        this.soldier.ChangeFaceDirection(this.target.GetV2Pos() - this.soldier.GetV2Pos());
        this.soldier.OnTargetChanged(target);
    }

    private void AttackTarget()
    {
        // Heals do not mark the target as recently attacked.
        if (!this.soldier.IsDoctor())
        {
            ((Soldier)this.target).lastAttackedFrame = FightCtrl.instance.Frame;
        }
        this.soldier.ChangeFaceDirection(this.target.GetV2Pos() - this.soldier.GetV2Pos());
        this.soldier.lastAttackFrame = FightCtrl.instance.Frame;

        if (((Soldier)this.target).moveWay == MoveWay.MoveAir)
        {
            this.soldier.PlayAirAttack();
        }
        else
        {
            this.soldier.PlayGroundAttack();
        }

        int attack = this.soldier.GroundAttack;
        if (((Soldier)this.target).moveWay == MoveWay.MoveAir)
        {
            attack = this.soldier.AirAttack;
        }

        attack = FightUtil.GetSoldier2SoldierAttack(this.soldier.Type, attack,(Soldier)this.target);

        // Negating turns the Hp subtraction into healing: an adjusted value of 20 becomes -20, so
        // the target gains 20 Hp.
        if (this.soldier.IsDoctor())
        {
            attack = -attack;
        }

        //自爆兵，攻击后自杀
        if (soldier.Type == "s004")
        {
            soldier.Hp = -1;
        }

        // With a bullet prefab, the amount is applied on impact by BulletUnit, not here.
        if (this.soldier.bulletPrefabPath != null && this.soldier.bulletPrefabPath.Length > 0)
        {
            BulletUnit.SpawnBullet(this.soldier.bulletPrefabPath, this.soldier.bulletMoveWay, attack, this.target,
            this.soldier.HitEffectId, this.soldier.GetLastShotPos(), this.soldier.bulletSpeed);
            return;
        }

        this.target.Hp -= attack;
    }

    public override void SCUpdate()
    {
        if (this.target.Hp <= 0)
        {
            this.soldier.action = null;
            return;
        }

        if (!this.soldier.InAttackRange((Soldier)this.target))
        {
            this.soldier.action = null;
            return;
        }

        if (this.target.Hp >= this.target.MaxHp && this.soldier.IsDoctor())
        {
            this.soldier.action = null;
            return;
        }
        if (FightCtrl.instance.Frame - this.soldier.lastAttackFrame >= this.soldier.attackIntervalFrame)
        {
            this.AttackTarget();
        }
    }
}
