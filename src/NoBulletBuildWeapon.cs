/*
 * A building weapon that deals its damage at once by lowering the target's Hp instead of spawning
 * a projectile.
 */
using UnityEngine;

public class NoBulletBuildWeapon : BuildWeapon
{
    public NoBulletBuildWeapon(FightUnit owner, string shotEffectId)
    {
        this.owner = owner;
        this.shotEffectId = shotEffectId;
        GroundAttack = owner.GroundAttack;
        AirAttack = owner.AirAttack;
    }

    protected override void PlayShotEffect() { }
    protected override void PlayTrajectoryEffect(FightUnit target) { }

    public override void AttackTarget(FightUnit fightUnit)
    {
        // Uses air attack unless the target moves on the ground. The subtraction is not clamped,
        // so Hp can fall below zero here.
        int attack = AirAttack;        
        Soldier soldier = (Soldier)fightUnit;
        if (soldier.moveHandler.moveWay == MoveWay.MoveGround)
        {
            attack = GroundAttack;
        }

        fightUnit.Hp = fightUnit.Hp - attack;
        PlayShotEffect();
        owner.PlayShotAudio();
        PlayTrajectoryEffect(fightUnit);
        FightBuilding fb = (FightBuilding)owner;
        fb.AttackPartLookAt(fightUnit.GetV2Pos());
    }
}
