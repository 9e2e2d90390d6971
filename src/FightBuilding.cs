/*
 * Sets up and runs a defence building in a fight. Init reads stats from FightBuildingDataInfo and
 * places the building on the grid. It then builds shot points, the HP bar, the weapon with its
 * trigger sensor, the obstacle and the target point, each step relying on values set before it.
 * FixedUpdate drives SCUpdate, which removes the building once Hp reaches zero and otherwise ticks
 * the weapon. OnTargetChanged records a replay state and notifies the fight logic only when the
 * target actually changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightBuilding : FightUnit
{
    public string BldType; // without level info
    public int Size { get; set; }
    public Int2 Coor { get; set; } // in original building file
    /// <summary>
    /// Init sets this to the same (x, y) as Coor; IsSoldierInside and the world placement read this
    /// one.
    /// </summary>
    public Int2 WorldCoor { get; set; }

    public GameObject attackRotatePart; // 攻击的机械部件，如旋风车轮盘 用于朝向攻击目标
    private Transform shotEffectPosT;
    private Transform shotEffectPosT1;
    public List<Vector3> hitEffectPosList;
    public List<Transform> shotEffectTList;
    public int Defense { get; set; }
    /// <summary>
    /// Last hit effect played at each index of hitEffectPosList, so one slot never shows two
    /// effects at once.
    /// </summary>
    public Dictionary<int, GameObject> effectCache = new Dictionary<int, GameObject>();
    public Obstacle obstacle = null;

    public FightUnit Target;

    private string destroyEffectId = "e003";
    private string destroyAudioId = "m091";

    public ReplayState ReplayState { get; set; }

    protected void InitWeapon()
    {
        // With no attack value there is no weapon and no sensor; weapon stays null and SCUpdate
        // skips it.
        if (GroundAttack == 0 && AirAttack == 0)
        {
            return;
        }
        weapon = Weapon.SpawnWeapon(this);
        InitWeaponSensor();
    }

    protected void InitWeaponSensor()
    {
        string sensorPath = string.Format("{0}.prefab", "Building/WeaponSensor");
        Object asset = AssetManager.GetAsset(sensorPath);
        GameObject gObj = (GameObject)Instantiate(asset);
        WeaponSensor pWeaponSensor = gObj.GetComponent<WeaponSensor>();
        pWeaponSensor.weapon = weapon;
        pWeaponSensor.transform.parent = this.transform;
        pWeaponSensor.transform.localPosition = Vector3.zero;
        SphereCollider sphereCollider = (SphereCollider)pWeaponSensor.collider;
        // The sensor sphere radius equals AttackRadius, so Init must set AttackRadius before this
        // runs.
        sphereCollider.radius = AttackRadius;
        pWeaponSensor.gameObject.layer = LayerMask.NameToLayer("BuildingSensor");
    }

    protected void InitHpBar()
    {
        string sensorPath = string.Format("{0}.prefab", "Effect/HPBar");
        Object asset = AssetManager.GetAsset(sensorPath);
        GameObject gObj = (GameObject)Instantiate(asset);
        gObj.transform.parent = BuildingUtil.UIPanel3d;
        gObj.name = string.Format("Building Hp {0}", transform.name);
        Vector3 hpbarPos = FightBuildingDataInfo.GetHpBarPos(BldType, Level);
        // The bar sits under the 3D UI panel rather than the building, and starts hidden.
        gObj.transform.localPosition = this.transform.position + hpbarPos;
        HpBar = gObj.GetComponentInChildren<UISlider>();
        hpBarTr = gObj.transform;
        hpBarTr.gameObject.SetActive(false);
    }

    public bool IsSoldierInside(Soldier soldier)
    {
        Vector2 v2Pos = soldier.GetV2Pos();
        // Position is rounded before the half-cell bounds test. With WorldCoor (10,10) and Size 3,
        // x must satisfy 9.5 ≤ x < 13.5, so rounded x values 10 to 13 pass: a soldier at 13.4 is
        // inside and one at 13.6 is not.
        int x = Mathf.RoundToInt(v2Pos.x);
        int y = Mathf.RoundToInt(v2Pos.y);
        bool inSide = x >= WorldCoor.x - 0.5f && x < WorldCoor.x + Size + 0.5f && y >= WorldCoor.y - 0.5f && y < WorldCoor.y + Size + 0.5f;
        return inSide;
    }
    public override void PlayHitEffect(string hitEffectId)
    {
        if (this.hitEffectPosList == null || this.hitEffectPosList.Count == 0)
        {
            return;
        }
        if (hitEffectId == null || hitEffectId.Length == 0)
        {
            return;
        }
        int r_index = Random.Range(0, this.hitEffectPosList.Count);
        // If the randomly picked slot still holds a live effect, nothing is played this time and
        // no other slot is tried.
        if (this.effectCache.ContainsKey(r_index) && this.effectCache[r_index] != null)
        {
            return;
        }
        Vector3 effectPos = transform.position + this.hitEffectPosList[r_index];
        if (hitEffectId != null && hitEffectId.Length > 0)
        {
            GameObject effectGObj = EffectManager.Play(hitEffectId, null, effectPos, Quaternion.identity, Vector3.one, false);
            if (this.effectCache.ContainsKey(r_index))
            {
                this.effectCache[r_index] = effectGObj;
            }
            else
            {
                this.effectCache.Add(r_index, effectGObj);
            }
        }
    }

    public override void PlayShotEffect()
    {
        if (this.shotEffectTList == null)
        {
            return;
        }
        int index = Random.Range(0, this.shotEffectTList.Count);
        // A random shot point by default, replaced for b1009 by the point nearest Target; Target
        // is dereferenced, so it must be set before this call.
        Transform shotEffectT = this.shotEffectTList[Random.Range(0, this.shotEffectTList.Count)];
        
        if (this.BldType == "b1009")
        {
            float distance = 10000f;
            foreach (Transform effectT in this.shotEffectTList)
            {
                float d = Vector3.Distance(effectT.position, this.Target.transform.position);
                if (d < distance)
                {
                    distance = d;
                    shotEffectT = effectT;
                }
            }
        }
        shotEffectT.LookAt(this.Target.transform);
        this.lastShotPos = shotEffectT.position;
        if (shotEffectId != null && shotEffectId.Length > 0)
        {
            EffectManager.Play(shotEffectId, shotEffectT, Vector3.zero, Quaternion.identity, Vector3.one, false);
        }
    }

    #region event
    protected override void OnHpChange(int oldHp)
    {
        FightCtrl.OnBuildHpChange(this, oldHp);
    }

    #endregion

    private void InitObstacle()
    {
        this.obstacle = Obstacle.AddBuildObstacle(this.transform, this.Size);
    }

    protected override void InitShotPosParentT()
    {
        string rotatePartPath = FightBuildingDataInfo.GetRotatePartPath(this.StrId);
        base.InitShotPosParentT();
        // The base call sets shotPosParentT first. A configured rotate part then replaces it, so
        // shot points created later turn with that part. A missing child only logs and keeps the
        // base parent.
        if (rotatePartPath != null && rotatePartPath.Length > 0)
        {
            Transform t = this.transform.Find(rotatePartPath);
            if (t == null)
            {
                UtilLog.LogNormal("rotatePartPath:" + rotatePartPath);
                return;
            }
            this.attackRotatePart = t.gameObject;
            this.shotPosParentT = t;
        }
    }

    protected void InitShotPosList(List<Vector3> shotEffectPosList)
    {
        this.InitShotPosParentT();

        // With no configured positions, shotEffectTList stays null and PlayShotEffect returns
        // early.
        if (shotEffectPosList != null && shotEffectPosList.Count > 0)
        {
            this.shotEffectTList = new List<Transform>();
            foreach (Vector3 pos in shotEffectPosList)
            {
                GameObject gObj = new GameObject("shotPos");
                gObj.transform.parent = this.shotPosParentT;
                gObj.transform.position = transform.position + pos;
                this.shotEffectTList.Add(gObj.transform);
            }
        }
    }

    public void Init(string bldType, int level, int x, int y)
    {
        UnitType = FightUnitType.Build;
        StrId = UtilString.GetIdFromTypeLevel(bldType, level);
        BldType = bldType;
        // Points at the building itself until InitTargetPoint replaces it with the hitpos child at
        // the end of Init.
        targetPointT = this.transform;

        Level = level;
        Coor = new Int2(x, y);
        Defense = 0;
        Size = BuildingInfo.GetSize(StrId);
        int hp = FightBuildingDataInfo.GetHp(bldType, level);
        this.hp = MaxHp = hp;
        side = Side.defenseSide;

        AirAttack = FightBuildingDataInfo.GetAirAttack(bldType, level);
        GroundAttack = FightBuildingDataInfo.GetGroundAttack(bldType, level);
        float attackIntervalSecond = FightBuildingDataInfo.GetAttackInterval(StrId);
        // Seconds are converted to fixed-step frames and truncated: 1.5 s at a 0.02 s step gives
        // 75 frames, and 0.05 s gives 2.
        this.attackIntervalFrame = (int)(attackIntervalSecond / Time.fixedDeltaTime);

        this.shotEffectId = FightBuildingDataInfo.GetShotEffectId(StrId);
        this.shotAudioId = FightBuildingDataInfo.GetString(StrId, "ShotAudio");
        this.hitEffectPosList = FightBuildingDataInfo.GetHitEffectPosList(StrId);
        this.AttackRadius = FightBuildingDataInfo.GetFloat(StrId, "range");
        this.bulletSpeed = FightBuildingDataInfo.GetFloat(StrId, "CannonSpeed");

        // The building is centred on its footprint: Size 3 at (10, 20) puts it at (11.5, 0.2,
        // 21.5) with Radius 1.5.
        float centroid = Size / 2f;
        Int2 worldCoor = new Int2(x, y);
        WorldCoor = worldCoor;
        Vector3 worldPos = new Vector3(worldCoor.x + centroid, 0.2f, worldCoor.y + centroid);
        transform.position = worldPos;
        Radius = centroid;

        destroyAudioId = FightBuildingDataInfo.GetString(StrId, "DamageAudio");

        List<Vector3> shotPosList = FightBuildingDataInfo.GetShotPosList(StrId);

        // Shot points need shotPosParentT, the weapon sensor needs AttackRadius, and the HP bar
        // reads BldType and Level, all set above.
        InitShotPosList(shotPosList);
        InitHpBar();
        InitWeapon();
        InitObstacle();

        InitTargetPoint();
        Destroy(animation);
    }

    protected void InitTargetPoint()
    {
        GameObject go = new GameObject("TargetPoint");
        go.transform.parent = this.transform;
        this.targetPointT = go.transform;
        this.targetPointT.localPosition = FightBuildingDataInfo.GetVector3(StrId, "hitpos");
    }

    public void AttackPartLookAt(Vector2 targetPos)
    {
        if (this.attackRotatePart == null)
        {
            return;
        }
        Vector2 v2Pos = this.GetV2Pos();
        // Mirror of the target through the building centre: centre (5, 5) and target (8, 5) give
        // (2, 5), so LookAt turns the part's forward axis away from the target.
        Vector2 templarPos = v2Pos + v2Pos - targetPos;
        float y = this.attackRotatePart.transform.position.y;
        Vector3 lookAP = new Vector3(templarPos.x, y, templarPos.y);
        attackRotatePart.transform.LookAt(lookAP);
    }

    /// <summary>
    /// Ticking from FixedUpdate keeps the weapon on the same fixed-step frames that
    /// attackIntervalFrame was converted to.
    /// </summary>
    public void FixedUpdate()
    {
        this.SCUpdate();
    }

    #region Update,逻辑处理

    public override void SCUpdate()
    {
        if (FightCtrl.instance == null || FightCtrl.instance.fightLogic == null
            || FightCtrl.instance.fightLogic.stage == FightStage.end)
        {
            return;
        }
        // Unity defers Destroy to the end of the frame, so transform.position is still valid for
        // the effect played after it.
        if (Hp <= 0)
        {
            FBManager.Instance().Remove(Id);
            Destroy(gameObject);
            EffectManager.Play(destroyEffectId, null, transform.position, Quaternion.identity, Vector3.one, false);
            AudioManager.PlayOnce(destroyAudioId);
            return;
        }
        if (weapon != null)
        {
            weapon.SCUpdate();
        }
    }


    void OnDestroy()
    {
        // The HP bar lives under the UI panel rather than this building, so it has to be destroyed
        // separately.
        if (HpBar)
            Destroy(HpBar.transform.parent.gameObject);
    }

    public void Init()
    {

    }


    #endregion

    public void OnTargetChanged(FightUnit newTarget)
    {
        if (FightCtrl.instance == null)
        {
            return;
        }
        // same is true when the new target differs from the current one, so replay state and
        // KeyState are updated only on a change; a null new target means Idle.
        bool same = newTarget != Target;
        Target = newTarget;
        if (same)
        {
            if (newTarget == null)
            {
                this.ReplayState = ReplayState.Idle;
            }
            else
            {
                this.ReplayState = ReplayState.Attacking;
            }
            FightCtrl.instance.fightLogic.KeyState(this, null);
        }
    }
}
