/*
 * Carries a projectile's damage. SpawnBullet instantiates the prefab from the Bullets folder at
 * startPos and stores attack, target, hit effect and owner on a new ReplayBulletUnit. It then
 * attaches the mover chosen by BulletMoveWay and subscribes OnHitTarget to that mover's callback.
 * On a hit, OnHitTarget applies the attack to the building or soldier that owns the target
 * transform and destroys the bullet.
 */
using UnityEngine;


public class ReplayBulletUnit : MonoBehaviour {
	
	public ReplaySoldier soldier;
	public int attack;
	public Transform target;
	public string hitEffectId;
	
	public static void SpawnBullet(string bulletPrefabPath, BulletMoveWay bulletMoveWay, int attack, Transform target,string hitEffectId, Vector3 startPos, float speed = 15f,ReplaySoldier owner = null)
	{
		GameObject go = (GameObject)GameObject.Instantiate(AssetManager.GetAsset(string.Format("Bullets/{0}", bulletPrefabPath)));
		go.transform.position = startPos;
		var bulletUnit = go.AddComponent<ReplayBulletUnit>();
		bulletUnit.attack = attack;
		bulletUnit.target = target;
		bulletUnit.hitEffectId = hitEffectId;
		bulletUnit.soldier = owner;
		ReplayBulletUnit.AddBulletMoveComponent(go, target, bulletUnit, bulletMoveWay, speed);
	}
	
	private static void AddBulletMoveComponent(GameObject bulletGObj, Transform target, ReplayBulletUnit bulletUnit,BulletMoveWay bulletMoveWay, float speed)
	{
		// A BulletMoveWay other than these three adds no mover, so nothing moves the bullet or
		// calls OnHitTarget.
		if(bulletMoveWay == BulletMoveWay.Laser)
		{
			ReplayLaser laserCS = bulletGObj.AddComponent<ReplayLaser>();
			laserCS.Init(target, speed);
			laserCS.HitTargetCallBack += bulletUnit.OnHitTarget;
		}
		else if(bulletMoveWay == BulletMoveWay.StraightLine)
		{
			ReplayBulletFlyStraight cs = bulletGObj.AddComponent<ReplayBulletFlyStraight>();
			cs.Init(target, speed);
			cs.HitTargetCallBack += bulletUnit.OnHitTarget;
		}
		else if(bulletMoveWay == BulletMoveWay.CurveLine)
		{
			ReplayBulletFlyCurve cs = bulletGObj.AddComponent<ReplayBulletFlyCurve>();
			cs.Init(target, speed);
			cs.HitTargetCallBack += bulletUnit.OnHitTarget;
		}
	}
	
	public void OnHitTarget(Transform targetT)
	{
		if(target == null || targetT == null)
		{
			Destroy(gameObject);
			return;
		}
		
		// The target is a child transform, such as a building's TargetPoint; its owner is looked
		// up on the parent, buildings first.
		ReplayBuilding bInfo = target.parent.GetComponent<ReplayBuilding>();
		// 攻击的对象是建筑
		// Check if hit a building or soldier
		if(bInfo != null)
		{
			bInfo.PlayHitEffect(hitEffectId);
			bInfo.Hp -= attack;
			bInfo.UpdateHp();
			Destroy(gameObject);
			return;
		}
		//没打到建筑的话 就打到士兵了
		ReplaySoldier script = target.parent.GetComponent<ReplaySoldier>();
		// s002攻击的对象是士兵，加血
		if(script != null)
		{
			if(soldier != null && soldier.Type.Equals("s002"))
			{
				// With attack 20 and a soldier at Hp 100, an s002 owner leaves the soldier at 120,
				// and any other owner leaves it at 80.
				script.Hp += attack;
			}else
			{
				script.Hp -= attack;
			}
			
			script.UpdateHp();
			Destroy(gameObject);
		}
		
	}
}
