/*
 * Spawns a projectile from a prefab and adds a mover component chosen by BulletMoveWay. The
 * mover's HitTargetCallBack is wired to OnHitTarget. That method applies the stored attack only
 * when the hit transform belongs to the FightUnit the bullet was aimed at, and destroys the bullet
 * either way.
 */
using UnityEngine;

public class BulletUnit : MonoBehaviour
{
    public int attack;
    public FightUnit target;
    public string hitEffectId;
    public int ownerId;

    public static void AddBulletMoveComponent(GameObject bulletGObj, Transform target,
        BulletUnit bulletUnit, BulletMoveWay moveWay, float speed = 15f)
    {
        // A move way other than these three adds no mover, so no hit callback is ever wired for
        // that bullet.
        if (moveWay == BulletMoveWay.Laser)
        {
            Laser laser = bulletGObj.AddComponent<Laser>();
            laser.Init(target, speed);
            laser.HitTargetCallBack = bulletUnit.OnHitTarget;
            return;
        }
        if (moveWay == BulletMoveWay.StraightLine)
        {
            BulletFlyStraight bullet = bulletGObj.AddComponent<BulletFlyStraight>();
            bullet.Init(target, speed);
            bullet.HitTargetCallBack = bulletUnit.OnHitTarget;
            return;
        }
        if (moveWay == BulletMoveWay.CurveLine)
        {
            BulletFlyCurve bullet = bulletGObj.AddComponent<BulletFlyCurve>();
            bullet.Init(target, speed);
            bullet.HitTargetCallBack = bulletUnit.OnHitTarget;
        }
    }

    public static void SpawnBullet(string bulletPrefabPath, BulletMoveWay bulletMoveWay, int attack,
        FightUnit target, string hitEffectId, Vector3 startPos, float speed = 15f)
    {
        Object asset = AssetManager.GetAsset(string.Format("Bullets/{0}", bulletPrefabPath));
        GameObject gObj = (GameObject)Instantiate(asset);
        gObj.transform.position = startPos;


        BulletUnit bulletCom = gObj.AddComponent<BulletUnit>();
        bulletCom.attack = attack;
        bulletCom.target = target;
        bulletCom.hitEffectId = hitEffectId;

        // The mover homes on the target's targetPointT rather than its root transform.
        AddBulletMoveComponent(gObj, target.targetPointT, bulletCom, bulletMoveWay, speed);
    }

    public void OnTriggerEnter(Collider col)
    {
    }

    public void OnHitTarget(Transform targetT)
    {
        // A null hit transform leaves the bullet in place.
        if (targetT == null)
        {
            return;
        }

        // A target already destroyed fails Unity's object check, so no damage is dealt and the
        // bullet is just removed.
        if (!target)
        {
            Destroy(gameObject);
            return;
        }

        FightUnitComponent pFUComponent;
        // The FightUnitComponent is looked up on the hit transform's parent when it has one, else
        // on the transform itself.
        if (targetT.parent != null)
        {
            pFUComponent = targetT.parent.GetComponent<FightUnitComponent>();
        }
        else
        {
            pFUComponent = targetT.GetComponent<FightUnitComponent>();
        }

        if (target != pFUComponent.fightUnit)
        {
            Destroy(gameObject);
            return;
        }

        target.PlayHitEffect(hitEffectId);
        target.Hp -= attack;
        Destroy(gameObject);
    }
}
