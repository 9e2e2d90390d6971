/*
 * Attacks a building target on a fixed cooldown. Each tick checks the frame gap and, when an
 * attack is due, plays the ground attack. It then either fires a bullet, which deals GroundAttack
 * on arrival, or applies the hit effect and damage at once.
 */
using UnityEngine;

public class AttackBuildAction : Action
{
    public AttackBuildAction(Soldier soldier, FightUnit target)
    {
        this.actionType = ActionType.AttackBuild;
        this.soldier = soldier;
        this.target = target;
        this.soldier.ChangeFaceDirection(this.target.GetV2Pos() - this.soldier.GetV2Pos());
        this.soldier.OnTargetChanged(target);
    }

    private void AttackTarget()
    {
        this.soldier.lastAttackFrame = FightCtrl.instance.Frame;
        this.soldier.PlayGroundAttack();

        //自爆兵，攻击后自杀
        if (soldier.Type == "s004")
        {
            soldier.Hp = -1;
        }

        if (this.soldier.bulletPrefabPath != null && this.soldier.bulletPrefabPath.Length > 0)
        {
            BulletUnit.SpawnBullet(this.soldier.bulletPrefabPath, this.soldier.bulletMoveWay, this.soldier.GroundAttack, this.target,
                this.soldier.HitEffectId, this.soldier.GetLastShotPos(), this.soldier.bulletSpeed);
            return;
        }
        this.target.PlayHitEffect(this.soldier.HitEffectId);
        this.target.Hp -= this.soldier.GroundAttack;
    }

    public override void SCUpdate()
    {
        // Cooldown in frames: with lastAttackFrame 100 and attackIntervalFrame 30, the next attack
        // fires at frame 130 or later.
        if (FightCtrl.instance.Frame - this.soldier.lastAttackFrame >= this.soldier.attackIntervalFrame)
        {
            this.AttackTarget();
        }
    }
}
