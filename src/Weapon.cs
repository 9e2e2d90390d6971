/*
 * Base class for unit weapons. It holds the attack values, owner, current target and a frame
 * counter, and declares the collider, targeting and attack hooks that subclasses override. The
 * static spawners pick the concrete weapon from the owner's building data.
 */
using UnityEngine;

public abstract class Weapon
{
    protected float attackIntervalTime = 2f;
    protected int attackIntervalFrame = 45;
    public int GroundAttack;
    public int AirAttack;
    protected float range;//索敌范围
    protected FightUnit target = null; //攻击目标
    /// <summary>
    /// A frame counter that BuildWeapon.SCUpdate advances and GetFrameCnt reads.
    /// </summary>
    protected int frame;
    protected string shotEffectId;
    public FightUnit owner;
    protected Weapon() { }

    /// <summary>
    /// 生成武器
    /// </summary>
    public static Weapon SpawnWeapon(FightUnit owner)
    {
        // Only building owners get a weapon; every other unit type gets null.
        if (owner.UnitType == FightUnitType.Build)
        {
            return SpawnBuildingWeapon(owner);
        }

        return null;
    }

    /// <summary>
    /// 生成building武器
    /// </summary>
    public static Weapon SpawnBuildingWeapon(FightUnit owner)
    {
        FightBuilding building = (FightBuilding)owner;
        string shotEffectId = FightBuildingDataInfo.GetShotEffectId(building.StrId);

        string bulletPath = FightBuildingDataInfo.GetBullet(building.StrId);
        // A null or empty bullet path means the building hits directly; any other path selects the
        // bullet-firing weapon.
        if (bulletPath == null || bulletPath.Length == 0)
        {
            NoBulletBuildWeapon noBulletWe = new NoBulletBuildWeapon(owner, shotEffectId);
            UtilLog.LogNormal("SpawnNoBulletWeapon");
            return noBulletWe;
        }
        else
        {
            UtilLog.LogNormal("SpawnBulletWeapon"+((FightBuilding)owner).BldType);
            return new BuildBulletWeapon(owner, bulletPath, shotEffectId);
        }

    }


    protected int GetFrameCnt()
    {
        return frame;
    }

    protected virtual void PlayShotEffect() { }

    /// <summary>
    /// 开炮后弹道特效
    /// </summary>
    /// <param name="target"></param>
    protected virtual void PlayTrajectoryEffect(FightUnit target) { }

    /// <summary>
    /// 进入攻击范围
    /// </summary>
    /// <param name="col"></param>
    public virtual void OnColliderEnter(Collider col)
    {

    }

    /// <summary>
    /// 退出攻击范围
    /// </summary>
    /// <param name="col"></param>
    public virtual void OnColliderExit(Collider col)
    {

    }

    /// <summary>
    /// 计算攻击值
    /// </summary>
    /// <param name="defense"></param>
    /// <returns></returns>
    public int GetActualAttack(int defense)
    {
        // Both overloads ignore their argument and return GroundAttack.
        return GroundAttack;
    }

    public int GetActualAttack(FightUnit fightUnit)
    {
        return GroundAttack;
    }

    protected bool InAttackRange(FightUnit target)
    {
        // Always false at this level; BuildWeapon declares its own check against its range map.
        return false;
    }

    /// <summary>
    /// 选择目标
    /// </summary>
    protected virtual void SelectTarget()
    {

    }

    public virtual void AttackTarget(FightUnit target)
    {

    }

    public virtual void SCUpdate()
    {

    }
}
