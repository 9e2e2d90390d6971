/*
 * A building weapon that fires a bullet object at each target instead of dealing damage itself.
 * The constructor copies the owner's attack values and needs the owner to be a FightBuilding.
 * AttackTarget, called from BuildWeapon's update loop, spawns the bullet, gives it the damage and
 * the target, and attaches its movement.
 */
using System;
using UnityEngine;

public class BuildBulletWeapon : BuildWeapon
{
    private float bulletSpeed;
    private string hitEffectId = string.Empty;

    public BuildBulletWeapon(FightUnit owner, string bulletPath, string shotEffectId)
    {
        this.owner = owner;
        BulletPrefabPath = bulletPath;
        this.shotEffectId = shotEffectId;
        GroundAttack = owner.GroundAttack;
        AirAttack = owner.AirAttack;
        FightBuilding building = (FightBuilding)owner;
        bulletSpeed = building.bulletSpeed;
    }

    public string BulletPrefabPath { get; set; }

    public string BulletId { get; set; }

    public override void AttackTarget(FightUnit fightUnit)
    {
        if (fightUnit.Hp <= 0)
        {
            return;
        }
        FightBuilding building = (FightBuilding)owner;
        building.AttackPartLookAt(fightUnit.GetV2Pos());
        owner.PlayShotEffect();
        owner.PlayShotAudio();

        // The prefab is looked up under the Bullets folder, so a BulletPrefabPath of "x" loads
        // "Bullets/x". The bullet starts at the owner's last shot position.
        GameObject bulletObj = (GameObject)UnityEngine.Object.Instantiate(AssetManager.GetAsset(string.Format("Bullets/{0}", BulletPrefabPath)));
        bulletObj.transform.position = owner.GetLastShotPos();
        BulletUnit bullet = bulletObj.AddComponent<BulletUnit>();
        bullet.attack = GroundAttack;
        bullet.target = fightUnit;
        // Ground attack is the default, and only a target whose moveWay is MoveAir gets AirAttack
        // instead; the cast means every target must be a Soldier.
        Soldier soldier = (Soldier)fightUnit;
        if (soldier.moveWay == MoveWay.MoveAir)
        {
            bullet.attack = AirAttack;
        }
        // The building's configured integer is narrowed to a byte before it becomes the enum, and
        // the speed is read from the building when the shot is fired.
        BulletMoveWay moveWay = (BulletMoveWay)(byte)FightBuildingDataInfo.GetInt(building.StrId, "BulletMoveWay");
        BulletUnit.AddBulletMoveComponent(bulletObj, soldier.targetPointT, bullet, moveWay, building.bulletSpeed);
    }
}
