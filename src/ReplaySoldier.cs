/*
 * Drives one soldier during replay playback. Init needs Type, Level, Pos and Side already set. It
 * looks up stats, animation names and effect IDs by type and level, places the unit, and builds
 * its HP bar, selection ring, target point and shot-effect anchors. Callers then push changes
 * through UpdateState, StartMoving, UpdateHp and UpdateRot. Update interpolates movement and,
 * while attacking, turns toward Target and fires on a fixed interval. Each shot either applies
 * damage directly to the target's building or soldier component or spawns a bullet carrying the
 * damage. Shot effects are cached per anchor and removed when attacking ends, at the end state,
 * and on destroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ReplaySoldier : MonoBehaviour {
    public int Id;

    public string Type;

    public float Hp;

    public float NextHp;

    public int MaxHp;

    public bool IsUnderAttack;

    public bool IsAttacking;

    public float[] Rotation;

    /// <summary>
    /// Init reads Pos[0] as world x and Pos[1] as world z; height comes from the move way.
    /// </summary>
    public float[] Pos;

    public float DeltaToNextFrame;

    public ReplayState State;

    // Target attack point.
    public Transform TargetPoint;

    // Enemy soldier.
    public Transform Target;

    // 0--neutral, 1--red, 2--blue
    public byte Side;

    public int Level;

    public int Defense;

    // Record last time attack out.
    public float lastAttackTime = -1.0f;

    public MoveWay MoveWay;

    // Soldier id combined with type and level.
    public string soldierId;
    public UISlider hpBar;

    // Feedback from artist: if no bullet defined for soldier, is okay, but
    // attack need animator play some effect.
    public string runAniName;

    // Attack Animation name.
    public string attack1AniName;

    public string attack2AniName;

    public string standAniName;

    public Animation animationCtrl;

    // Attack interval.
    public float attackInterval;

    public string bulletPrefabPath;

    public BulletMoveWay bulletMoveWay;

    /// <summary>
    /// Position of the anchor picked by the latest PlayAttack, passed to SpawnBullet as the start
    /// point. It keeps its previous value, Vector3.zero at first, when the unit has no anchors.
    /// </summary>
    public Vector3 lastShotPos;

    public List<Transform> shotEffectPosList;

    public string shotEffectId;

    public float bulletSpeed;

    public string shotAudioId;

    /// <summary>
    /// State before the latest UpdateState call.
    /// </summary>
    public ReplayState PreviousState;

    public string selPath;

    public int airAttack;

    public int groundAttack;

    public string hitEffectId;

    #region Mechenism for remote play back

    /// <summary>
    /// Maps an index in shotEffectPosList to the effect spawned at that anchor, so a still-alive
    /// effect is not spawned again on the next shot.
    /// </summary>
    private Dictionary<int, GameObject> shotEffectCache;

    public Vector3 StartPos;

    public Vector3 Destination;

    /// <summary>
    /// Seconds elapsed since StartMoving, not a timestamp; HandleMoving adds Time.deltaTime to it
    /// each frame.
    /// </summary>
    public float startMovingTime;

    public float Duration;

    #endregion

    #region Init/uninit

    public void Init()
    {
        // Every table lookup below is keyed by this id, so it must be computed first.
        soldierId = UtilString.GetIdFromTypeLevel(Type, Level);
        double x = Pos[0];
        double z = Pos[1];
        // Ground units stand at height 0.2. Air units are raised to 4.5 once MoveWay is known.
        transform.position = new Vector3((float)x, 0.2f, (float)z);

        #region fill data from protocol
        attackInterval = ArmyNatureInfo.GetFloat(soldierId, "attackInterval");
        bulletPrefabPath = ArmyNatureInfo.GetString(soldierId, "Bullet");
        bulletMoveWay = (BulletMoveWay)ArmyNatureInfo.GetInt(soldierId, "BulletMoveWay");
        shotEffectId = ArmyNatureInfo.GetShotEffectId(soldierId);
        bulletSpeed = ArmyNatureInfo.GetFloat(soldierId, "CannonSpeed");
        shotAudioId = ArmyNatureInfo.GetShotAudioId(soldierId);
        selPath = (string)ArmyNatureData.GetValueByKey(soldierId, "select_hierarchy");
        Defense = ArmyNatureInfo.GetInt(soldierId, "defense");
        airAttack = ArmyNatureInfo.GetAirAttack(soldierId);
        groundAttack = ArmyNatureInfo.GetGroundAttack(soldierId);
        MoveWay = (MoveWay)ArmyNatureInfo.GetMoveWay(soldierId);
        hitEffectId = HitDataInfo.GetHitEffectId(Type);

        if (MoveWay == global::MoveWay.MoveAir)
        {
            transform.position = new Vector3((float)x, 4.5f, (float)z);
        }

        // These helpers depend on selPath, soldierId and Side, all set above.
        InitSelection();

        InitHpBar();

        InitAnimation();

        InitTargetPoint();

        InitEffectShotList();
        #endregion
        // PlayAttack reads this cache, so attacks only work after Init has run.
        shotEffectCache = new Dictionary<int, GameObject>();
    }

    public void UpdatePos(Vector3 lerpPos)
    {
        transform.position = lerpPos;
    }

    public void StartMoving(Vector3 start, Vector3 destination, float duration)
    {
        // Resets the elapsed time, not a timestamp. Position only advances while State is Moving.
        startMovingTime = 0;
        StartPos = start;
        Destination = destination;
        Duration = duration;
    }

    public void UpdateState(ReplayState state)
    {
        if (PreviousState == ReplayState.Attacking && state != ReplayState.Attacking)
        {
            DeleteShotEffect();
        }
        PreviousState = State;
        State = state;

        // Only Idle and Moving cross-fade an animation here. The attack clip is played once per
        // shot in PlayAttack.
        switch (State)
        {
            case ReplayState.Idle:
                if (animationCtrl && !string.IsNullOrEmpty(standAniName))
                {
                    animationCtrl.CrossFade(standAniName);
                }
                break;
            case ReplayState.Moving:
                if (animationCtrl && !string.IsNullOrEmpty(runAniName))
                {
                    animationCtrl.CrossFade(runAniName);
                }
                break;
        }
    }

    public void UpdateRot(Quaternion lerpRot)
    {
        transform.rotation = lerpRot;
    }

    public void UpdateHp()
    {
        // Float division gives the fill fraction; for example Hp 30 and MaxHp 120 give 0.25.
        hpBar.value = Hp / MaxHp;
    }

    #endregion

    private void Update()
    {
        // Resets the world rotation of the slider's parent every frame, so the bar stays upright
        // whatever the soldier's facing.
        hpBar.transform.parent.rotation = Quaternion.identity;

        switch (State)
        {
            case ReplayState.Moving:
                HandleMoving();

                break;
            case ReplayState.Attacking:
                HandleAttackState();

                break;
        }
    }

    private void HandleMoving()
    {
        startMovingTime += Time.deltaTime;
        // Vector3.Lerp clamps the ratio to 0..1. With a Duration of 2, after 1 second the unit is
        // at the midpoint, and after 2 or more seconds it stays at Destination.
        float ratio = startMovingTime / Duration;
        Vector3 currentPos = Vector3.Lerp(StartPos, Destination, ratio);
        UpdatePos(currentPos);
    }

    private void HandleAttackState()
    {
        if (Target == null)
        {
            return;
        }

        Vector3 attackerPos = transform.position;
        Vector3 enemyPos = Target.position - attackerPos;
        // The direction is flattened to the XZ plane so an air unit at 4.5 does not tilt toward
        // ground targets. A target straight above or below gives a zero vector, which LookRotation
        // cannot use, so the rotation is left unchanged.
        enemyPos = new Vector3(enemyPos.x, 0, enemyPos.z);
        if (enemyPos != Vector3.zero)
        {
            Quaternion rotation = Quaternion.LookRotation(enemyPos);
            UpdateRot(rotation);
        }

        // Rate limit on Time.time. With an interval of 1.5 and a last shot at 10.0, the next shot
        // fires at 11.5 or later.
        if (Time.time - lastAttackTime < attackInterval)
        {
            return;
        }

        lastAttackTime = Time.time;

        // Calculate damage.
        int damage = CalculateAttack();

        PlayAttack();

        // Without a bullet, damage lands at once on whichever of the two components the parent
        // carries; each is checked separately.
        if (string.IsNullOrEmpty(bulletPrefabPath))
        {
            // Actually no bullet, client side display for enemy soldier bleeding.
            ReplayBuilding building = Target.parent.GetComponent<ReplayBuilding>();
            if (building != null)
            {
                building.PlayHitEffect(hitEffectId);
                building.Hp -= damage;
                building.UpdateHp();
            }
            ReplaySoldier soldier = Target.parent.GetComponent<ReplaySoldier>();
            if (soldier != null)
            {
                soldier.Hp -= damage;
                soldier.UpdateHp();
            }
        }
        else
        {
            // With a bullet, the damage value and lastShotPos are handed over, and applying the
            // damage is left to the bullet.
            ReplayBulletUnit.SpawnBullet(
                bulletPrefabPath, bulletMoveWay, damage, Target,
                hitEffectId, lastShotPos, bulletSpeed, this
            );
        }
    }

    /// <summary>
    /// Building targets take groundAttack with no defense or restraint applied. Soldier targets
    /// take airAttack or groundAttack, chosen by the target's move way, passed through the damage
    /// formula. Any other target yields 0.
    /// </summary>
    private int CalculateAttack()
    {
        ReplayBuilding building = Target.parent.GetComponent<ReplayBuilding>();
        if (building != null)
        {
            return groundAttack;
        }

        ReplaySoldier soldier = Target.parent.GetComponent<ReplaySoldier>();
        if (soldier != null)
        {
            int attack = soldier.MoveWay == global::MoveWay.MoveAir ? airAttack : groundAttack;
            attack = GetSoldier2SoldierAttack(Type, attack, soldier);
            return attack;
        }
        return 0;
    }

    private int GetSoldier2SoldierAttack(string attackType, int attack, ReplaySoldier underAttacker)
    {
        // Ensure two soldier hit each other.
        string underAttackType = underAttacker.Type;
        // The restraint factor is looked up by attacker type and target type, and the returned
        // object is converted to a number.
        float restrainFactor = (float)Convert.ToDouble(
            ArmyRestrainData.GetValueByKey(attackType, underAttackType)
        );

        return DamageFormula(attack, underAttacker.Defense, restrainFactor);
    }

    /// <summary>
    /// Example: attack 100 and defense 25 give 100 / 1.25 = 80, floored to 80. A factor of 1.5
    /// makes 120, and Mathf.Max keeps that, so the result is 120. A factor of 0.001 gives 0.08,
    /// which the Max raises to 1, so soldier damage is never below 1.
    /// </summary>
    private int DamageFormula(int attack, int defense, float restrainFactor)
    {
        return UtilMath.FloorToInt(
            Mathf.Max(
                1f,
                UtilMath.FloorToInt(attack / (1 + 0.01f * defense))
                * restrainFactor
            )
        );
    }

    private void PlayAttack()
    {
        if (animationCtrl && !string.IsNullOrEmpty(attack1AniName))
        {
            animationCtrl.CrossFade(attack1AniName);
        }

        if (shotEffectPosList == null || shotEffectPosList.Count == 0)
        {
            return;
        }

        // The int overload's upper bound is exclusive, so the index always lands inside the list,
        // which holds 0, 1 or 2 anchors.
        int randIndex = UnityEngine.Random.Range(0, shotEffectPosList.Count);
        Transform shotPos = shotEffectPosList[randIndex];
        lastShotPos = shotPos.position;
        // Shot audio still plays when no shot effect is configured, but not when the unit has no
        // anchors, since that case returned above.
        PlayShotAudio();

        // Ignore shot effect set by designer who doesn't want any shot effect.
        if (string.IsNullOrEmpty(shotEffectId))
        {
            return;
        }

        // Unity objects that have been destroyed compare equal to null, so a finished effect is
        // spawned again while a live one is not.
        if (shotEffectCache.ContainsKey(randIndex)
            && shotEffectCache[randIndex] != null)
        {
            return;
        }

        GameObject effect;
        // The final EffectManager.Play argument is true only for the type "s004".
        if (Type != "s004")
        {
            effect = EffectManager.Play(
                shotEffectId, shotPos,
                Vector3.zero, Quaternion.identity, Vector3.one,
                false
            );
        }
        else
        {
            effect = EffectManager.Play(
                shotEffectId, shotPos,
                Vector3.zero, Quaternion.identity, Vector3.one,
                true
            );
        }

        // Inserts the effect, or overwrites an entry whose object has already been destroyed.
        if (shotEffectCache.ContainsKey(randIndex))
        {
            shotEffectCache[randIndex] = effect;
        }
        else
        {
            shotEffectCache.Add(randIndex, effect);
        }
    }

    private void PlayShotAudio()
    {
        if (!string.IsNullOrEmpty(shotAudioId))
        {
            AudioManager.PlayOnceLimited(shotAudioId);
        }
    }

    public void DestroySoldier()
    {
        // Other types need both a die effect and a die audio. If either is missing, neither plays
        // and the object is destroyed at once. Type "s004" instead replays its shot audio and shot
        // effect.
        if (Type != "s004")
        {
            string effectId = ArmyNatureInfo.GetString(soldierId, "DieEffect");
            string audioId = ArmyNatureInfo.GetString(soldierId, "DieAudio");
            if (string.IsNullOrEmpty(effectId) || string.IsNullOrEmpty(audioId))
            {
                Destroy(gameObject);
                return;
            }

            EffectManager.Play(
                effectId, gameObject.transform,
                Vector3.zero, Quaternion.identity, Vector3.one, true
            );
            AudioManager.PlayOnce(audioId);
        }
        else
        {
            PlayShotAudio();
            EffectManager.Play(
                shotEffectId, gameObject.transform,
                Vector3.zero, Quaternion.identity, Vector3.one, true);
        }

        Destroy(gameObject);
    }

    private void InitHpBar()
    {
        // The format string has no placeholders, so the path passes through unchanged.
        string hpBarName = string.Format("Effect/SoldierHPBar.prefab");

        UnityEngine.Object asset = AssetManager.GetAsset(hpBarName);
        // The bar is parented to the soldier, named after it, and offset by a per-soldier position
        // from the table.
        GameObject hpBarEffect = (GameObject)GameObject.Instantiate(asset);
        hpBarEffect.transform.parent = transform;
        hpBarEffect.name = string.Format("Hp {0}", transform.name);
        hpBarEffect.transform.localPosition = ArmyNatureInfo.GetHpBarPos(soldierId);

        hpBar = hpBarEffect.GetComponentInChildren<UISlider>();
    }

    private void InitAnimation()
    {
        // Get the "run" animation name for current soldier.
        runAniName = ArmyNatureInfo.GetString(soldierId, "ani_run");

        attack1AniName = ArmyNatureInfo.GetString(soldierId, "ani_attack1");

        attack2AniName = ArmyNatureInfo.GetString(soldierId, "ani_attack2");

        standAniName = ArmyNatureInfo.GetString(soldierId, "ani_stand");
        // Uses the Animation on this object if present; otherwise GetComponentInChildren returns
        // the first Animation it finds in the hierarchy.
        if (base.animation != null)
        {
            animationCtrl = base.animation;
        }
        else
        {
            animationCtrl = transform.GetComponentInChildren<Animation>();
        }
    }

    private void InitTargetPoint()
    {
        // When another soldier's Target is this point, that soldier reaches this unit through
        // Target.parent. The "hitpos" table value sets its local offset.
        GameObject point = new GameObject("TargetPoint");
        point.transform.parent = transform;
        TargetPoint = point.transform;
        Vector3 pos = ArmyNatureInfo.GetVector3(soldierId, "hitpos");
        point.transform.localPosition = pos;
    }

    /// <summary>
    /// Looks for two anchors, "ShotEffectPos" and "ShotEffectPos_1". Each is tried first as a
    /// direct child, then under each first-level child in turn, checking its children and then its
    /// grandchildren; the first match wins. Index 0 is whichever anchor is found first, so if only
    /// "ShotEffectPos_1" exists it becomes index 0.
    /// </summary>
    private void InitEffectShotList()
    {
        shotEffectPosList = new List<Transform>();

        Transform shotEffectPos = transform.Find("ShotEffectPos");
        if (shotEffectPos == null)
        {
            foreach (Transform firstLevelTr in transform)
            {
                // Shot down from second level.
                shotEffectPos = firstLevelTr.Find("ShotEffectPos");
                if (shotEffectPos != null)
                {
                    break;
                }

                foreach (Transform secondLevelTr in firstLevelTr)
                {
                    // Shot down from third level.
                    shotEffectPos = secondLevelTr.Find("ShotEffectPos");
                    if (shotEffectPos != null)
                    {
                        break;
                    }
                }
                // The inner break only leaves the second-level loop, so this check ends the outer
                // loop as well.
                if (shotEffectPos != null)
                {
                    break;
                }
            }
        }
        if (shotEffectPos != null)
        {
            shotEffectPosList.Add(shotEffectPos);
        }

        shotEffectPos = transform.Find("ShotEffectPos_1");
        if (shotEffectPos == null)
        {
            foreach (Transform firstLevelTr in transform)
            {
                // Shot down from second level.
                shotEffectPos = firstLevelTr.Find("ShotEffectPos_1");
                if (shotEffectPos != null)
                {
                    break;
                }

                foreach (Transform secondLevelTr in firstLevelTr)
                {
                    // Shot down from third level.
                    shotEffectPos = secondLevelTr.Find("ShotEffectPos_1");
                    if (shotEffectPos != null)
                    {
                        break;
                    }
                }
                if (shotEffectPos != null)
                {
                    break;
                }
            }
        }
        if (shotEffectPos != null)
        {
            shotEffectPosList.Add(shotEffectPos);
        }
    }

    /// <summary>
    /// Destroys every child under each anchor, not only the entries in shotEffectCache. The cache
    /// is left as is, and its destroyed entries then compare equal to null.
    /// </summary>
    private void DeleteShotEffect()
    {
        if (shotEffectPosList == null || shotEffectPosList.Count == 0)
        {
            return;
        }

        foreach (Transform shotEffectPos in shotEffectPosList)
        {
            if (shotEffectPos == null)
            {
                continue;
            }
            foreach (Transform effect in shotEffectPos)
            {
                if (effect != null)
                {
                    Destroy(effect.gameObject);
                }
            }
        }
    }

    private void InitSelection()
    {
        if (string.IsNullOrEmpty(selPath))
        {
            return;
        }

        // selPath is a hierarchy path from the soldier data. When it is empty or not found, no
        // ring is shown.
        Transform selection = transform.Find(selPath);
        if (selection == null)
        {
            return;
        }
        selection.gameObject.SetActive(true);
        // Side 1 gets red, 2 gets blue, and any other value gets green.
        selection.gameObject.renderer.material.SetColor(
            "_Color",
            Side == 1 ? Color.red : Side == 2 ? Color.blue : Color.green
        );
        if (Side == 0)
        {
            // Side 0 units also play effect "e050" at the world position just above the unit, with
            // a null parent so it does not follow the unit.
            EffectManager.Play(
                "e050", null,
                transform.position + new Vector3(0, 0.1f, 0),
                Quaternion.identity, Vector3.one, false
            );
        }
    }

    private void OnDestroy()
    {
        if (hpBar != null && hpBar.transform != null
            && hpBar.transform.parent != null)
        {
            // Destroys the object above the slider in the hierarchy, then clears shot effects.
            Destroy(hpBar.transform.parent.gameObject);
        }
        DeleteShotEffect();
    }

    public void SetEndState()
    {
        // Shows the idle animation and removes shot effects directly, without relying on
        // UpdateState's previous-state check.
        UpdateState(ReplayState.Idle);
        DeleteShotEffect();
    }
}
