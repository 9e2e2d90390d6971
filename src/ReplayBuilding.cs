/*
 * Plays back one building in a battle replay. Init turns the building's type and level into stats
 * from FightBuildingDataInfo, builds a floating hp bar, a hit-point child and shot-origin
 * children, and sets up per-slot effect caches. Callers set Target and call UpdateState. While
 * State is Attacking, Update fires at most once per attackInterval: it turns the turret, plays
 * audio and a muzzle effect, then either damages the soldier directly or spawns a ReplayBulletUnit
 * from the chosen muzzle. Bullets that hit call PlayHitEffect, change Hp and call UpdateHp; a Dead
 * state destroys the object, and OnDestroy removes the bar.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReplayBuilding : MonoBehaviour 
{
	public int Id;
	public string Type;
	public float Hp;
	public float NextHp;
	public int Level;
	public int MaxHp;
	public bool IsUnderAttack;
	public bool IsAttacking;
	public float[] Rotation;
	public float[] Pos;
	public float DeltaToNextFrame;

	public Transform TargetPoint;
	public Transform Target;
	public ReplayState State;

	public UISlider hpBar;

	/// <summary>
	/// Starting at -1 lets the first shot fire once Time.time + 1 reaches attackInterval; with an
	/// interval of 1.5, the first shot waits until Time.time is 0.5.
	/// </summary>
	public float lastAttackTime=-1;

	//附近范围内光效
	public List<Vector3> hitEffectPosList;
	/// <summary>
	/// Maps a slot index in hitEffectPosList to the effect last played there, so PlayHitEffect
	/// keeps at most one live effect per slot.
	/// </summary>
	public Dictionary<int,GameObject> effectCache;
	
	//攻击特效
	private Dictionary<int,GameObject> shotEffectCache;
	public string buildingId;
	public GameObject attackRotatePart;	//炮塔 会旋转
	public Transform shotPosParentT;          //炮弹发射位置
	public string shotAudioId;
	public string bullet;
	public List<Transform> shotEffectTList;
	public string shotEffectId;	//射击特效
	public float attackInterval;//攻击间隔
	public float bulletSpeed;	//射击速度

	public int airAttack;   //攻击空军伤害
	public int groundAttack;	//攻击陆军伤害
	public BulletMoveWay moveWay;	//子弹移动轨迹
	/// <summary>
	/// PlayShotEffect sets this to the chosen muzzle's world position, and it is used as the
	/// bullet's start. It keeps its previous value, initially the origin, when there are no shot
	/// points.
	/// </summary>
	public Vector3 lastShotPos;



	// Init building info
	public void Init()
	{
		// buildingId is computed first because most lookups below are keyed on it. Position is set
		// before InitHpBar and InitShotPosList because both place objects relative to it.
		buildingId = UtilString.GetIdFromTypeLevel(Type, Level);
		transform.position = new Vector3(Pos[0],Pos[1],Pos[2]); // 不需要加偏移，设置的时候已经发过了
		InitHpBar();
		InitTargetPoint();
		hitEffectPosList = FightBuildingDataInfo.GetHitEffectPosList(buildingId);
		effectCache = new Dictionary<int,GameObject>();
		shotEffectCache = new Dictionary<int,GameObject>();

		Hp = MaxHp = FightBuildingDataInfo.GetHp(Type, Level);

		shotAudioId = FightBuildingDataInfo.GetString(buildingId, "ShotAudio");
		bullet = FightBuildingDataInfo.GetBullet(buildingId);
		shotEffectId = FightBuildingDataInfo.GetShotEffectId(buildingId);
		attackInterval = FightBuildingDataInfo.GetAttackInterval(buildingId);
		bulletSpeed = FightBuildingDataInfo.GetFloat(buildingId, "CannonSpeed");

		airAttack = FightBuildingDataInfo.GetAirAttack(Type, Level);
		groundAttack = FightBuildingDataInfo.GetGroundAttack(Type, Level);
		moveWay = (BulletMoveWay)FightBuildingDataInfo.GetInt(buildingId, "BulletMoveWay");

		List<Vector3> shotPosList = FightBuildingDataInfo.GetShotPosList(buildingId);
		InitShotPosList(shotPosList);

		Destroy(animation);
	}

	//拿到目标后  进入攻击状态后的update
	//按照间隔多久播放一次特效 攻击 再在上一帧服务器传回攻击命令的时候 进行攻击
	//播放特效的时候  判断是分散播放还是集中播放
	private void HandleAttackState()
	{
		if(Target == null)
			return;

		if(Time.time - lastAttackTime < attackInterval )
		{
			return;
		}
		lastAttackTime = Time.time;

		int attack = CalculateAttack();
		// 炮塔看一下
		AttackPartLookAt();
		// PlayAttack must run before SpawnBullet, because it picks the muzzle and records
		// lastShotPos.
		PlayAttack();

		// With no bullet prefab the hit is instant: the soldier owning Target loses the attack Hp
		// at once, and a non-soldier target takes nothing.
		if(string.IsNullOrEmpty(bullet))
		{
			ReplaySoldier script = Target.parent.GetComponent<ReplaySoldier>();
			if(script != null)
			{
				script.Hp -= attack;
				script.UpdateHp();
			}
			return;
		}

		ReplayBulletUnit.SpawnBullet(bullet,moveWay,attack, Target, string.Empty, lastShotPos,bulletSpeed);
	}
	
	#region Attack related
	private void PlayAttack()
	{
		// Play attack sound effect
		PlayShotAudio();
		// Play shot effect
		PlayShotEffect();
	}
	
	private int CalculateAttack()
	{
		ReplaySoldier script = Target.parent.GetComponent<ReplaySoldier>();
		if(script != null)
		{
			// Air units take airAttack and all others take groundAttack; a target whose parent has
			// no ReplaySoldier gets 0.
			return script.MoveWay == MoveWay.MoveAir?airAttack:groundAttack;
		}
		return 0;
	}

	#endregion
	
	#region Init related
	private void InitHpBar()
	{
		var hpBarPrefabPath = string.Format("Effect/HPBar.prefab");
		var cs = AssetManager.GetAsset(hpBarPrefabPath);
		var go = (GameObject)Instantiate(cs);

		go.transform.parent = BuildingUtil.UIPanel3d;
		go.name = string.Format ("Building Hp {0}",name);
		// The offset is always looked up at level 1, whatever this building's Level is.
		var offset = FightBuildingDataInfo.GetHpBarPos(Type, 1);
		// The bar sits under the shared 3D UI panel rather than under the building, so its local
		// position there is the building's world position plus the offset.
		go.transform.localPosition = transform.position + offset;
		hpBar = go.GetComponentInChildren<UISlider>();
	}

	private void InitTargetPoint()
	{
		GameObject go = new GameObject("TargetPoint");
		go.transform.parent = transform;
		TargetPoint = go.transform;
		// Bullets aimed at this point find the building through its parent, as
		// ReplayBulletUnit.OnHitTarget does.
		go.transform.localPosition = FightBuildingDataInfo.GetVector3(buildingId, "hitpos");
	}
	
	private void DestroyBuilding()
	{
		//Play destroy effect
		Destroy(gameObject);

		// Destroy is deferred to the end of the frame, so transform.position is still valid for
		// the explosion effect.
		EffectManager.Play("e003", null, transform.position, Quaternion.identity, Vector3.one);
		AudioManager.PlayOnce("m091");
	}
	#endregion
	
	#region Related with hp bar
	private void OnDestroy()
	{
		if(hpBar != null && hpBar.transform!=null && hpBar.transform.parent!=null)
		{
			// The bar root was parented to the UI panel, so it would outlive the building unless
			// it is removed here.
			Destroy(hpBar.transform.parent.gameObject);
		}
	}

	//init 或者服务器发回信息 更新Hp的时候调用
	public void UpdateHp()
	{
		// Hp 350 of MaxHp 1000 gives 0.35; Hp is a float, so the division isn't truncated.
		hpBar.value = Hp/MaxHp;
	}

	public void PlayHitEffect(string hitEffectId)
	{
		if(hitEffectPosList == null || hitEffectPosList.Count == 0)
			return;
		if(string.IsNullOrEmpty(hitEffectId)) return;
		// Range excludes its upper bound, so with 3 positions the index is 0 to 2. A destroyed
		// effect compares equal to null, which frees its slot.
		int index = UnityEngine.Random.Range(0,hitEffectPosList.Count);
		if(effectCache.ContainsKey(index) && effectCache[index]!=null)
			return;
		Vector3 pos = transform.position + hitEffectPosList[index];
		GameObject eft = EffectManager.Play(hitEffectId, null, pos, Quaternion.identity, Vector3.one);
		if(effectCache.ContainsKey(index))
		{
			effectCache[index] = eft;
		}else
		{
			effectCache.Add(index,eft);
		}
	}
	#endregion

	#region ShotEffect
	private void PlayShotEffect()
	{
		//非法检测
		if(shotEffectTList == null) return;

		// The list is either null or non-empty, because InitShotPosList only creates it with at
		// least one entry.
		int index = UnityEngine.Random.Range(0, shotEffectTList.Count);
		// For b1009 the muzzle nearest the target replaces the random one, provided it is closer
		// than 10000 units.
		if(Type == "b1009")
		{
			//一条线
			float value = 10000f;
			for (int i = 0; i < shotEffectTList.Count; i++) {
				float d = Vector3.Distance(shotEffectTList[i].position,Target.position);
				if(d < value){
					value = d;
					index = i;
				}
			}
		}


		Transform effectOrigin = shotEffectTList[index];

		// lastShotPos is recorded before the effect checks, so the bullet start follows the muzzle
		// even when no effect plays.
		lastShotPos = effectOrigin.position;
		
		if(string.IsNullOrEmpty(shotEffectId)) return;
		//检测该特效是不是已经存在
		if(shotEffectCache.ContainsKey(index) && shotEffectCache[index]!=null)
			return;
		// The effect is parented to the muzzle at zero offset, so turning the muzzle toward Target
		// also turns the effect.
		GameObject eft = EffectManager.Play(shotEffectId, effectOrigin, Vector3.zero, Quaternion.identity, Vector3.one);
	
		effectOrigin.LookAt(Target);
		if(shotEffectCache.ContainsKey(index))
		{
			shotEffectCache[index] = eft;
		}else
		{
			shotEffectCache.Add(index,eft);
		}
	}

	
	private void PlayShotAudio()
	{
		if(string.IsNullOrEmpty(shotAudioId))
			return;
		AudioManager.PlayOnceLimited(shotAudioId);
	}
	
	//旋转攻击部分
	private void AttackPartLookAt()
	{
		if(attackRotatePart == null)
			return;
		
		// The direction runs from the target to the building and is flattened so the part only
		// yaws. When both share x and z, the current rotation is kept.
		Vector3 dir = transform.position - Target.position;
		dir = new Vector3(dir.x ,0,dir.z);
		Quaternion rotation = attackRotatePart.transform.rotation;
		if(Vector3.zero != dir)
		{
			rotation = Quaternion.LookRotation(dir);
		}
		attackRotatePart.transform.rotation = rotation;
	}
	
	//初始化攻击部分信息 建筑根节点->指定节点
	private void InitShotPosParentT()
	{
		string rotatePartPath = FightBuildingDataInfo.GetRotatePartPath(buildingId);
		// This defaults to the root. If the configured path isn't found, shot points stay on the
		// root and attackRotatePart isn't assigned.
		shotPosParentT = transform;
		//如果有配置子节点
		if(!string.IsNullOrEmpty(rotatePartPath))
		{
			Transform rotatePartT = transform.Find(rotatePartPath);
			if(rotatePartT == null)
				return;
			attackRotatePart = rotatePartT.gameObject;
			shotPosParentT = rotatePartT;
		}		
	}
	
	//初始化发射位置信息
	private void InitShotPosList(List<Vector3> shotEffectPosList)
	{
		InitShotPosParentT();
		
		if(shotEffectPosList != null && shotEffectPosList.Count > 0)
		{
			shotEffectTList = new List<Transform>();
			foreach (Vector3 pos in shotEffectPosList)
			{
				GameObject go = new GameObject("shotPos");
				go.transform.parent = shotPosParentT;
				// Offsets are added in world space and assigned as a world position, so the
				// parent's rotation at creation doesn't shift them.
				go.transform.position = transform.position + pos;
				shotEffectTList.Add(go.transform);
			}
		}
	}
	
	#endregion

	public void UpdateState(ReplayState replayState)
	{
		State =replayState;
		// Only Dead acts at once; Attacking is stored here and picked up by Update.
		switch (replayState) 
		{
		case ReplayState.Dead:
			DestroyBuilding();break;
		case ReplayState.Idle:break;
		}
	}

	public void SetEndState()
	{
		State = ReplayState.Idle;
	}

	private void Update() 
	{
		if(State == ReplayState.Attacking )
		{
			HandleAttackState();
		}
	}
}
