/*
 * Drives one soldier unit in a fight: Init reads its stats, animation names, effects and audio
 * from config tables keyed by type and level, then builds its trigger collider, hp bar, target
 * point, obstacle detector, move handler and muzzle list. Each tick SCUpdate removes dead units
 * from the attack-range map, lets the AI pick or replace an Order, then runs that order, its
 * current Action and the move handler, in that order. The body collider's trigger callbacks pass
 * nearby obstacles and soldiers to the move handler, and a separate sensor sphere built by
 * InitSensor fills inAttackRangeMap, filtered by CanAttack. Player commands replace the order and
 * start a 0.5 s window in which the attack-side AI leaves it alone. The order and action setters
 * copy their types into public fields, and the action setter reports each change for replay.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 士兵相关
/// </summary>
public class Soldier : FightUnit {

    public Soldier() {
    }

    #region 显示

    /// <summary>
    /// Only ground movers record obstacle contacts; every soldier records neighbouring soldiers,
    /// whatever it moves by.
    /// </summary>
    public void OnTriggerEnter(Collider col) {
        if (moveWay == MoveWay.MoveGround) {
            AddContactObstacle(col);
        }
        AddCloseNeighbor(col);
    }

    /// <summary>
    /// An obstacle is recognised only by its GameObject name being exactly "obstacle"; any other
    /// collider is ignored here.
    /// </summary>
    private void AddContactObstacle(Collider col) {
        if (col.gameObject.name == "obstacle") {
            moveHandler.AddContactObstacle(col.GetComponent<Obstacle>());
        }
    }

    private void RemoveContactObstacle(Collider col) {
        if (col.gameObject.name == "obstacle") {
            moveHandler.RemoveContactObstacle(col.GetComponent<Obstacle>());
        }
    }

    public void RemoveCloseObstacle(Collider col) {
        if (col.gameObject.name == "obstacle") {
            moveHandler.RemoveCloseObstacle(col.GetComponent<Obstacle>());
        }
    }

    /// <summary>
    /// Colliders without a Soldier component are ignored, as is everything that arrives before Init
    /// has created moveHandler.
    /// </summary>
    public void RemoveCloseNeighbor(Collider col) {
        Soldier soldier = col.transform.GetComponent<Soldier>();
        if (soldier != null && moveHandler != null) {
            moveHandler.RemoveCloseNeighbor(soldier);
        }
    }
    public void OnTriggerExit(Collider col) {
        if (moveWay == MoveWay.MoveGround) {
            RemoveContactObstacle(col);
        }
        RemoveCloseNeighbor(col);
    }

    /// <summary>
    /// Must run after StrId is set in Init. A name missing from the table leaves the matching
    /// Play*Ani call doing nothing.
    /// </summary>
    private void InitAnimation() {
        runAniName = ArmyNatureInfo.GetString(StrId, "ani_run");
        attack1AniName = ArmyNatureInfo.GetString(StrId, "ani_attack1");
        attack2AniName = ArmyNatureInfo.GetString(StrId, "ani_attack2");
        standAniName = ArmyNatureInfo.GetString(StrId, "ani_stand");
    }

    public void AddCloseObstacle(Collider col) {
        if (col.gameObject.name == "obstacle") {
            moveHandler.AddCloseObstacle(col.GetComponent<Obstacle>());
        }
    }

    public void AddCloseNeighbor(Collider col) {
        Soldier soldier = col.transform.GetComponent<Soldier>();
        if (soldier != null && moveHandler != null) {
            moveHandler.AddCloseNeighbor(soldier);
        }

    }

    #endregion


    #region AI拥有的行为

    /// <summary>
    /// 寻找最近的战斗建筑
    /// </summary>
    /// <returns></returns>
    private FightBuilding FindNearestFightBuilding() {
        // Starting threshold on squared distance. A building farther than about 316 units (sqrt of
        // 100000) is never chosen, and the result is null when no building is in reach or the map
        // is empty.
        float nearestSqrt = 100000f;
        FightBuilding target = null;
        FightBuilding tarB = null;
        foreach (KeyValuePair<int, FightBuilding> pair in FBManager.Instance().fightBuildingMap) {
            tarB = pair.Value;
            Vector2 offset = GetV2Pos() - tarB.GetV2Pos();
            // With "<=", a tie goes to the building that comes later in the dictionary
            // enumeration.
            if (offset.sqrMagnitude <= nearestSqrt) {
                nearestSqrt = offset.sqrMagnitude;
                target = tarB;
            }
        }
        return target;
    }

    #endregion


    /// <summary>
    /// 队长换变方向
    /// </summary>
    /// <param name="direction"></param>
    public void ChangeFaceDirection(Vector2 direction) {
        // The 2D direction lies in the world XZ plane (y becomes z), so (1, 0) faces +X and (0, 1)
        // faces +Z. The height of the rotation is kept at zero, so the soldier never tilts.
        detectorDirection = direction;
        Quaternion quaternion = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.y));
        cachedTr.rotation = quaternion;
    }

    public void OldChangeDetectorDirection(Vector2 direction) {
        if (obstDetector == null)
            return;
        detectorDirection = direction.normalized;
        obstDetector.transform.position = transform.position + new Vector3(detectorDirection.x * detectorOffsetLen, transform.position.y, detectorDirection.y * detectorOffsetLen);

    }
    /// <summary>
    /// Air units have no detector, so this does nothing for them. The look target is one direction
    /// step away at the detector's own height, which keeps it level. For example (0, 0.8) from
    /// InitObstDetector turns it toward +Z, and the stored direction is normalised to (0, 1).
    /// </summary>
    public void ChangeDetectorDirection(Vector2 direction) {
        if (obstDetector == null)
            return;
        detectorDirection = direction.normalized;
        Vector3 pos = obstDetector.transform.position;
        Vector3 tar = new Vector3(pos.x + direction.x, pos.y, pos.z + direction.y);
        obstDetector.transform.LookAt(tar);
    }



    /// <summary>
    /// Runs only on frames divisible by 7. Keys of dead soldiers are collected first because
    /// removing from a Dictionary while enumerating it throws InvalidOperationException.
    /// </summary>
    private void AttackRangeMapUpdate() {
        if (FightCtrl.instance.Frame % 7 != 0)
            return;
        LinkedList<int> nodeList = new LinkedList<int>();
        foreach (KeyValuePair<int, Soldier> pair in inAttackRangeMap) {
            Soldier soldier = pair.Value;
            if (soldier.Hp <= 0) {
                nodeList.AddLast(pair.Key);
            }
        }
        LinkedListNode<int> node = nodeList.First;
        while (node != null) {          
            inAttackRangeMap.Remove(node.Value);
            node = node.Next;
        }
    }

    /// <summary>
    /// The order matters: dead entries are pruned before AIUpdate reads the size of
    /// inAttackRangeMap, and AIUpdate may create the order that OrderUpdate and ActionUpdate then
    /// run in the same tick. Without a FightCtrl instance only the move handler runs.
    /// </summary>
    public override void SCUpdate() {
        // A dead soldier is removed and plays its death effect and audio, and it does no AI or
        // movement that tick.
        if (Hp <= 0) {
            GameObject.Destroy(gameObject);
            SoldierUtil.DeleteSoldier(this);
            PlayDie();
            return;
        } else {
            if (FightCtrl.instance != null) {
                AttackRangeMapUpdate();
                AIUpdate();
                OrderUpdate();
                ActionUpdate();
            }
            MoveUpdate();
        }        
    }

    /// <summary>
    /// 寻找攻击目标
    /// </summary>
    private void FindTargetSoldier() {

    }

    /// <summary>
    /// AI新进攻单位行为
    /// </summary>
    private void NewAttackOrder() {
        // The same type that IsDoctor checks always gets a HealOrder, whatever the AI mode.
        if (Type.Equals("s002")) {
            order = new HealOrder(this);
            return;
        }

        // With auto AI off, attackers only hold their position.
        if (!FightCtrl.instance.isAutoAI) {
            order = new PositionDefenseOrder(this);
            return;
        }

        // Units with no ground attack guard. The others march on the nearest fight building, which
        // can be null when none is within the search threshold.
        if (GroundAttack == 0) {
            order = new GuardOrder(this);
        } else {
            FightBuilding fb = FindNearestFightBuilding();
            order = new MoveToAttackBuild(this, fb);
        }
    }

    /// <summary>
    /// AI新防守单位行为
    /// </summary>
    private void NewDefenseOrder() {
        // Records where the soldier stands at the moment a defense order is chosen.
        originalPos = transform.position;
        if (Type.Equals("s002")) {
            order = new HealOrder(this);
            return;
        }

        // Maps the command state to an order: Defense guards, Null holds position, and any other
        // state (Attack) defends aggressively.
        if (commandState == SoldierCommandState.Defense) {
            order = new GuardDefenseOrder(this);
        } else if (commandState == SoldierCommandState.Null) {
            order = new PositionDefenseOrder(this);
        } else {
            order = new AgressiveDefenseOrder(this);
        }
    }

    /// <summary>
    /// The fight logic gets the first chance to supply an order. Only when it returns null, or
    /// there is no FightCtrl, does the side-based default apply.
    /// </summary>
    private void NewOrder() {
        if (FightCtrl.instance) {
            order = FightCtrl.instance.fightLogic.NewOrder(this);
            if (order != null)
                return;
        }

        if (side == Side.defenseSide) {
            NewDefenseOrder();
        } else {
            NewAttackOrder();
        }        
    }

    private void UpdateAttackSideOrder() {
        int now = FightCtrl.instance.Frame;

        // Guard and Heal orders are never overridden here, nor is any order for 0.5 s after a
        // player order was given.
        if (order.orderType == OrderType.Guard
            || order.orderType == OrderType.Heal
            || lastGiveOrderTime != 0 && Time.realtimeSinceStartup < lastGiveOrderTime + 0.5f) {
            return;
        }
  
        
        // A non-doctor with anything in range, or any soldier hit within the last 15 frames, drops
        // to GuardOrder, clears its action and stops moving. For example, lastAttackedFrame 100
        // and Frame 110 gives 10 < 15, so it guards. A value of 0 means it has never been hit.
        // Once it is guarding, the check at the top keeps the order.
        if ((!IsDoctor() && inAttackRangeMap.Count > 0)
            || (lastAttackedFrame != 0 && (now - lastAttackedFrame) < 15)) {
            order = new GuardOrder(this);
            action = null;
            moveHandler.Stop();
        }
    }

    private void UpdateOrder() {
        if (!FightCtrl.instance) {
            return;
        }

        if (side == Side.attackSide) {
            UpdateAttackSideOrder();        
        }
    }

    /// <summary>
    /// AI更新
    /// </summary>
    public void AIUpdate() {
        // An existing order can only be overridden (attack side). A new order is made only when
        // there is none, a FightCtrl exists, and its per-frame budget (CanRequestNewOrder) allows
        // it.
        if (order != null) {
            UpdateOrder();
        } else if (FightCtrl.instance == null) {  //FightCtrl不为null就认为是在实战模式

        } else if (FightCtrl.instance && !FightCtrl.instance.CanRequestNewOrder()) {

        } else {
            NewOrder();
            // Each new order request counts against the current frame's budget.
            FightCtrl.instance.IncrCurrFrameOrderCount();
        }
    }

    /// <summary>
    /// 指令更新
    /// </summary>
    public void OrderUpdate() {
        if (order == null)
            return;

        order.SCUpdate();
    }

    /// <summary>
    /// 行为更新
    /// </summary>
    public void ActionUpdate() {
        // An action runs only while an order exists too, so clearing the order also stops the
        // action.
        if (order == null || action == null)
            return;
        action.SCUpdate();
    }

    public void MoveUpdate() {
        if (moveHandler == null)
            return;
        moveHandler.SCUpdate();
    }

    /// <summary>
    /// A soldier ticks itself only when no FightCtrl exists. SCUpdate then handles death and
    /// movement only.
    /// </summary>
    public void FixedUpdate() {
        if (!FightCtrl.instance) {
            SCUpdate();
        }
    }

    /// <summary>
    /// Passes the previous hp to FightCtrl's static handler, so it can compute the change.
    /// </summary>
    protected override void OnHpChange(int oldHp) {
        FightCtrl.OnSoldierHpChange(this, oldHp);
    }

    /// <summary>
    /// 士兵是否在攻击范围内
    /// </summary>
    /// <returns></returns>
    public bool InAttackRange(Soldier soldier) {
        // Reflects sensor enter and exit events plus the 7-frame pruning, so a unit dead for up to
        // 6 frames can still count as in range.
        return inAttackRangeMap.ContainsKey(soldier.Id);
    }

    #region 动画

    public void PlayRunAni() {
        if (animationCtrl == null) {
            return;
        }

        // The state check keeps the crossfade from restarting on every call while the soldier is
        // already running.
        if (runAniName != null && runAniName.Length > 0) {
            if (animState != SoldierAnimationState.Run) {
                animationCtrl.CrossFade(runAniName);
                animState = SoldierAnimationState.Run;
            }
        }
    }

    public void PlayStandAni() {
        if (animationCtrl == null) {
            return;
        }

        if (standAniName != null && standAniName.Length > 0) {
            if (animState != SoldierAnimationState.Idle) {
                animationCtrl.CrossFade(standAniName);
                animState = SoldierAnimationState.Idle;
            }
        }
    }

    public void PlayAttackAni() {
        if (animationCtrl == null) {
            return;
        }

        // There is no state check, so every call restarts an attack animation. When both names
        // exist, Random.Range(0, 2) returns 0 or 1, which gives the second attack a 50% chance.
        if (attack1AniName != null && attack1AniName.Length > 0) {
            if (attack2AniName != null && attack2AniName.Length > 0 && UnityEngine.Random.Range(0, 2) == 1) {
                animationCtrl.CrossFade(attack2AniName);
                animState = SoldierAnimationState.Atk2;
            } else {
                animationCtrl.CrossFade(attack1AniName);
                animState = SoldierAnimationState.Atk1;
            }
        }
    }

    #endregion

    #region 特效



    protected void PlayDie() {
        PlayDieEffect();
        PlayDieAudio();
    }

    /// <summary>
    /// 攻击方法，控制动画，特效，音效的播放
    /// </summary>
    public void PlayAttack() {
        // Type "s004" uses PlayExplodeEffect, which passes true as the last EffectManager.Play
        // argument and does not update lastShotPos. All other types use PlayShotEffect. Audio
        // plays either way.
        PlayAttackAni();
        if (Type == "s004") {
            PlayExplodeEffect();
        } else {
            PlayShotEffect();
        }
        
        PlayShotAudio();
    }

    public void PlayGroundAttack() {
        if (animationCtrl == null) {
            return;
        }
        // The animation state becomes Atk1 even when no attack animation name is configured.
        animState = SoldierAnimationState.Atk1;
        if (attack1AniName != null && attack1AniName.Length > 0) {
            animationCtrl.CrossFade(attack1AniName);
        }
        if (Type == "s004") {
            PlayExplodeEffect();
        } else {
            PlayShotEffect();
        }

        PlayShotAudio();
    }

    /// <summary>
    /// Unlike PlayGroundAttack, effects and audio still play when animationCtrl is not set.
    /// </summary>
    public void PlayAirAttack() {
        animState = SoldierAnimationState.Atk2;
        if (animationCtrl != null && attack2AniName != null && attack2AniName.Length > 0) {
            animationCtrl.CrossFade(attack2AniName);
        }
        if (Type == "s004") {
            PlayExplodeEffect();
        } else {
            PlayShotEffect();
        }

        PlayShotAudio();
    }

    /// <summary>
    /// 播放射击特效
    /// </summary>
    public override void PlayShotEffect() {
        // A random muzzle is picked from the zero to two found by InitEffectShotList. lastShotPos
        // is updated before the effect id check, so it moves even for units that have no shot
        // effect.
        if (shotEffectPosList == null || shotEffectPosList.Count == 0) {
            return;
        }
        Transform shotEffectPos = shotEffectPosList[UnityEngine.Random.Range(0, shotEffectPosList.Count)];
        lastShotPos = shotEffectPos.position;

        if (shotEffectId == null || shotEffectId.Length == 0) {
            return;
        }

        EffectManager.Play(shotEffectId, shotEffectPos, Vector3.zero, Quaternion.identity, Vector3.one, false);

    }

    private void PlayExplodeEffect() {
        if (shotEffectPosList == null || shotEffectPosList.Count == 0) {
            return;
        }

        // Unlike PlayShotEffect, a null muzzle is checked here before use.
        Transform shotEffectPos = shotEffectPosList[UnityEngine.Random.Range(0, shotEffectPosList.Count)];
        if (shotEffectPos == null) {
            return;
        }

        if (shotEffectId == null || shotEffectId.Length == 0) {
            return;
        }

        EffectManager.Play(shotEffectId, shotEffectPos, Vector3.zero, Quaternion.identity, Vector3.one, true);
    }

    /// <summary>
    /// 删除开火特效
    /// </summary>
    public void DeleteShotEffect() {        
        // Destroys every child GameObject under each muzzle transform, skipping muzzles that are
        // null.
        if (shotEffectPosList == null || shotEffectPosList.Count == 0) {
            return;
        }

        foreach (Transform shotEffectPos in shotEffectPosList) {
            if (shotEffectPos == null) {
                continue;
            }

            foreach (Transform t in shotEffectPos) {
                if (t != null)
                    GameObject.Destroy(t.gameObject);
            }
        }      
    }

    /// <summary>
    /// 播放命中特效
    /// </summary>
    /// <param name="hitEffectId"></param>
    public override void PlayHitEffect(string hitEffectId) {
        // The hit effect plays in world space, BodyRadius above the target point set by
        // InitTargetPoint, with no parent. That needs targetPointT to exist already.
        Vector3 pos = targetPointT.position + new Vector3(0f, BodyRadius, 0f);

        if (hitEffectId != null && hitEffectId.Length != 0) {
            EffectManager.Play(hitEffectId, null, pos, Quaternion.identity, Vector3.one, false);
        }
    }

    #endregion

    #region 初始化数据

    /// <summary>
    /// Transform.Find with a plain name searches only direct children. So each name is looked for
    /// under the root, then under each child, then under each grandchild, and the first match wins.
    /// The list ends with zero, one or two muzzles.
    /// </summary>
    private void InitEffectShotList() {
        shotEffectPosList = new List<Transform>();
        Transform shotEffectPos = transform.Find("ShotEffectPos");
        if (shotEffectPos == null) {
            foreach (Transform t in transform) {
                shotEffectPos = t.Find("ShotEffectPos");
                if (shotEffectPos != null) {
                    break;
                } else {
                    foreach (Transform child in t) {
                        shotEffectPos = child.Find("ShotEffectPos");
                        if (shotEffectPos != null) {
                            break;
                        }
                    }

                    // The break inside the grandchild loop only leaves that loop, so this check
                    // ends the outer search.
                    if (shotEffectPos != null) {
                        break;
                    }
                }
            }
        }    

        if (shotEffectPos != null) {
            shotEffectPosList.Add(shotEffectPos);
        }

        shotEffectPos = transform.Find("ShotEffectPos_1");
        if (shotEffectPos == null) {
            foreach (Transform t in transform) {
                shotEffectPos = t.Find("ShotEffectPos_1");
                if (shotEffectPos != null) {
                    break;
                } else {
                    foreach (Transform child in t) {
                        shotEffectPos = child.Find("ShotEffectPos_1");
                        if (shotEffectPos != null) {
                            break;
                        }
                    }

                    if (shotEffectPos != null) {
                        break;
                    }
                }
            }
        }    

        if (shotEffectPos != null) {
            shotEffectPosList.Add(shotEffectPos);
        }
    }

    /// <summary>
    /// Type, Level and StrId must be set first, because every later table lookup is keyed by StrId.
    /// </summary>
    public void Init(string type, int level) {
        orderAudios = SoldierAudioInfo.GetSoldierOrderAudio(type);
        Type = type;
        Level = level;
        StrId = UtilString.GetIdFromTypeLevel(type, level);

        population = ArmyNatureInfo.GetInt(StrId, "population");
        hp = MaxHp = ArmyNatureInfo.GetSoldierHp(StrId);
        GroundAttack = ArmyNatureInfo.GetGroundAttack(StrId);
        AirAttack = ArmyNatureInfo.GetAirAttack(StrId);
        BodyRadius = ArmyNatureInfo.GetSoldierSize(StrId) / 2.0f;  //stack值为士兵的直径
        AttackRadius = ArmyNatureInfo.GetAttackRadius(StrId);
        Defense = ArmyNatureInfo.GetInt(StrId, "defense");
        attackType = (AttackType)ArmyNatureInfo.GetAttackType(StrId);
        // Melee units reach from their body edge, so their attack radius includes the body radius.
        if (attackType == AttackType.attackNear) {
            AttackRadius += BodyRadius;
        }
        int moveWayValue = ArmyNatureInfo.GetMoveWay(StrId);
        moveWay = (MoveWay)moveWayValue;
        attackInterval = ArmyNatureInfo.GetFloat(StrId, "attackInterval");      
        // The interval is converted to physics frames with truncation. For example 1.0 s at
        // fixedDeltaTime 0.02 gives 50 frames, and 0.03 s gives 1.
        attackIntervalFrame = (int)(attackInterval / Time.fixedDeltaTime);

        // NotFixed units are treated as ground movers.
        if (moveWay == MoveWay.NotFixed) {
            moveWay = MoveWay.MoveGround;
        }
        // Init always sets the soldier to the attack side.
        side = Side.attackSide;

        bulletPrefabPath = ArmyNatureInfo.GetString(StrId, "Bullet");
        bulletMoveWay = (BulletMoveWay)ArmyNatureInfo.GetInt(StrId, "BulletMoveWay");
        bulletSpeed = ArmyNatureInfo.GetFloat(StrId, "CannonSpeed");


        UnitType = FightUnitType.Soldier;

        // A trigger sphere sized to the body. Its enter and exit callbacks feed the obstacle and
        // neighbour sets of the move handler.
        SphereCollider sc = gameObject.AddComponent<SphereCollider>();
        sc.center = Vector3.zero;
        sc.radius = BodyRadius;
        sc.isTrigger = true;

        // Air units fly at height 4.5, and their body collider is lowered by 3 in local space.
        if (moveWay == MoveWay.MoveAir) {
            sc.center = new Vector3(0, -3f, 0);
            transform.position = new Vector3(transform.position.x, 4.5f, transform.position.z);
        }

        speed = ArmyNatureInfo.GetSpeed(StrId);
        shotEffectId = ArmyNatureInfo.GetShotEffectId(StrId);
        HitEffectId = HitDataInfo.GetHitEffectId(Type);
        shotAudioId = ArmyNatureInfo.GetShotAudioId(StrId);
        hitAudioId = ArmyNatureInfo.GetHitAudioId(StrId);
        dieAudioId = ArmyNatureInfo.GetString(StrId, "DieAudio");

        // InitObstDetector uses speed and BodyRadius, and InitMoveHandler uses moveWay, so these
        // calls must stay after the stat reads. Init does not call InitSensor.
        InitAnimation();
        InitHpBar();
        InitTargetPoint();
        InitObstDetector();
        InitMoveHandler();
        InitEffectShotList();
    }

    protected void InitHpBar() {
        string file = "Effect/SoldierHPBar.prefab";
        UnityEngine.Object prefab = AssetManager.GetAsset(file);
        GameObject hpBarObj = (GameObject)Instantiate(prefab);
        hpBarObj.transform.parent = transform;
        hpBarObj.name = string.Format("Hp {0}", transform.name);
        // A hpBarPos set before Init is kept; only a zero vector is replaced by the configured
        // position.
        if (hpBarPos == Vector3.zero) {
            hpBarPos = ArmyNatureInfo.GetHpBarPos(StrId);
        }
        hpBarObj.transform.localPosition = hpBarPos;
        HpBar = hpBarObj.GetComponentInChildren<UISlider>();
        // The bar root is the slider's parent. It stays hidden until ShowSelection shows it
        // outside a fight.
        hpBarTr = HpBar.transform.parent;

        hpBarTr.gameObject.SetActive(false);
    }

    /// <summary>
    /// 初始化移动执行器
    /// </summary>
    protected void InitMoveHandler() {   
        moveHandler = new HumanMoveHandler(this);
        moveHandler.moveWay = moveWay;
    }

    /// <summary>
    /// 初始化障碍检测器
    /// </summary>    
    protected void InitObstDetector() {
        // Air units get no detector, so obstDetector stays null and ChangeDetectorDirection does
        // nothing for them.
        if (moveWay == MoveWay.MoveAir) {
            return;
        }
        string file = "Colliders/ObstDetector.prefab";
        UnityEngine.Object prefab = AssetManager.GetAsset(file);        
        GameObject go = (GameObject)GameObject.Instantiate(prefab);
        go.transform.parent = transform;
        go.layer = LayerMask.NameToLayer("ObstacleDetector");
        ObstDetector od = go.GetComponent<ObstDetector>();
        // The detector reaches ahead by speed times 0.7 plus the body radius. For example, speed 2
        // and BodyRadius 0.5 give 1.9, with width 0.35.
        detectorOffsetLen = speed * 0.7f + BodyRadius;
        float width = BodyRadius * 0.7f;
        od.Init(this, detectorOffsetLen, width);
        obstDetector = od;
        ChangeDetectorDirection(new Vector2(0, 0.8f));
    }

    public ObstDetector GetObstDetector() {
        return obstDetector;
    }

    /// <summary>
    /// The child point sits at the configured "hitpos" offset. Hit and death effects are placed
    /// relative to it.
    /// </summary>
    protected void InitTargetPoint() {
        GameObject go = new GameObject("TargetPoint");
        go.transform.parent = transform;
        targetPointT = go.transform;
        Vector3 offset = ArmyNatureInfo.GetVector3(StrId, "hitpos");
        go.transform.localPosition = offset;
    }

    protected void PlayDieAudio() {
        if (dieAudioId != null && dieAudioId.Length > 0) {
            AudioManager.PlayOnce(dieAudioId);
        }
    }

    protected void PlayDieEffect() {
        string dieEffect = ArmyNatureInfo.GetString(StrId, "DieEffect");
        if (dieEffect == null || dieEffect.Length == 0) {
            return;
        }
        UtilLog.LogNormal("PlayDieEffect:" + dieEffect);

        EffectManager.Play(dieEffect, targetPointT, Vector3.zero, Quaternion.identity, Vector3.one, true);
    }

    /// <summary>
    /// 判断是否能够攻击某一个单位
    /// </summary>
    /// <returns></returns>
    public bool CanAttack(FightUnit fightUnit) {
        //1）同一方的，只有攻击方是医疗兵且被攻击方不是医疗兵时才能攻击，否则不能攻击
        //   不同方的，如果攻击方属于医疗兵，则不能攻击        
        //2）被攻击方所属的移动方式能够被攻击方所具备的攻击方式所攻击到
        //3）同一方的战斗建筑不能被攻击
        if (this.side == fightUnit.side) {
            if (fightUnit.UnitType == FightUnitType.Build) {
                return false;
            }

            // Same-side units that are not buildings are assumed to be Soldiers. The cast throws
            // for any other unit type.
            Soldier targetSoldier = (Soldier)fightUnit;
            // On the same side, only a doctor targeting a non-doctor passes, which is healing.
            // Every other same-side pair is rejected.
            if (!this.IsDoctor() || (this.IsDoctor() && targetSoldier.IsDoctor())) {
                return false;
            }
        }else if (this.IsDoctor()) {
            return false;
        }

        if (fightUnit.UnitType == FightUnitType.Soldier) {
            Soldier targetSoldier = (Soldier)fightUnit;
            // The target's moveHandler decides whether it is air or ground, so a target soldier
            // must have run Init. A unit with AirAttack 0 never targets fliers.
            if (targetSoldier.moveHandler.moveWay == global::MoveWay.MoveAir && AirAttack <= 0) {
                return false;
            }

            if (targetSoldier.moveHandler.moveWay == global::MoveWay.MoveGround && GroundAttack <= 0) {
                return false;
            }                      
        }else{
            if (this.IsDoctor()) {
                return false;
            } else if (GroundAttack <= 0) {  //战斗建筑
                return false;
            }
        }
      
        return true;
    }

    public void OnAttackRangeEnter(Collider col) {        
        FightUnitComponent fightUnitComponent = col.transform.GetComponent<FightUnitComponent>();
        // Colliders without a FightUnitComponent, such as terrain or obstacles, are ignored.
        if (!fightUnitComponent) {
            return;
        }

        FightUnit fu = fightUnitComponent.fightUnit;
        if (!CanAttack(fu)) {
            return;
        }

        //士兵主动攻击指令类型为MoveToAttackBuild，并且已经到了攻击范围
        if (order != null && order.orderType == OrderType.MoveToAttackBuild && fightUnitComponent.fightUnit == this.order.target) {
            action = new AttackBuildAction(this, this.order.target);
            return;
        }

        if (fu.UnitType != FightUnitType.Soldier) {
            return;
        }

        Soldier s = (Soldier)fu;
        // Only soldiers are stored, keyed by Id, so a repeated enter overwrites the entry instead
        // of duplicating it.
        inAttackRangeMap[fu.Id] = s;
    }

    public void OnAttackRangeExit(Collider col) {

        FightUnitComponent fightUnitComponent = col.transform.GetComponent<FightUnitComponent>();
        if (!fightUnitComponent) {
            return;
        }

        FightUnit fu = fightUnitComponent.fightUnit;
        // The same filter as on enter, so only units that could have been added are removed.
        // Removing a missing key does nothing.
        if (!CanAttack(fu)) {
            return;
        }

        inAttackRangeMap.Remove(fu.Id);
    }

    /// <summary>
    /// 是否为医疗兵
    /// </summary>
    /// <returns></returns>
    public bool IsDoctor() {
        return Type.Equals("s002");
    }

    public void InitSensor() {
        UnityEngine.Object prefab = AssetManager.GetAsset("Colliders/Sphere.prefab");
        GameObject go = (GameObject)Instantiate(prefab);
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        if (moveWay == MoveWay.MoveAir) {
            go.transform.localPosition = new Vector3(0, -3, 0);
        }
        // go.collider is the legacy shortcut for the prefab's collider, which is assumed to be a
        // SphereCollider.
        SphereCollider sc = (SphereCollider)go.collider;
        sc.radius = AttackRadius;
        // Defenders with no command state, other than the doctor type, sense 1.5 times farther.
        // For example AttackRadius 4 becomes 6.
        if (this.commandState == SoldierCommandState.Null && !this.Type.Equals("s002") && this.side == Side.defenseSide) {
            sc.radius = 1.5f * sc.radius;
        }
        attackRangeSensor = go.AddComponent<Sensor>();
        attackRangeSensor.OnTriggerEnterCB = OnAttackRangeEnter;
        attackRangeSensor.OnTriggerExitCB = OnAttackRangeExit;        
        // The sensor's layer depends on side and role, so which units it detects is set by the
        // project's layer collision matrix.
        if (side == Side.attackSide) {
            go.layer = LayerMask.NameToLayer(this.IsDoctor() ? "AtkDoctorSensor" : "AtkSoldierSensor"); // 设置攻防方
        } else {
            go.layer = LayerMask.NameToLayer(this.IsDoctor() ? "DefDoctorSensor" : "DefSoldierSensor"); // 设置攻防方
        }       
    }

    public void Start() {
        // The Animation on the soldier itself is preferred; otherwise the first one found in its
        // children is used.
        if (this.animation != null) {
            animationCtrl = this.animation;
        } else {
            animationCtrl = transform.GetComponentInChildren<Animation>();
        }  
        
        PlayStandAni();
    }

    /// <summary>
    /// 让跟随者移动
    /// </summary>
    /// <param name="pos"></param>
    public void Move(Vector2 pos) {
        // NaN coordinates are ignored, so the soldier keeps its last valid position. The current
        // height is kept, so air units stay at their flight height.
        if (float.IsNaN(pos.x) || float.IsNaN(pos.y)) {
            return;
        }
        Vector3 tarPos = new Vector3(pos.x, cachedTr.position.y, pos.y);
        cachedTr.position = tarPos;
    }

    private void Awake() {
        // The transform is cached here. Move and ChangeFaceDirection depend on it, so they must
        // not run before Awake.
        cachedTr = transform;
    }

    private void Update() {
        // The world rotation is reset every frame, so the hp bar and the icon stay unturned when
        // the soldier rotates.
        if ((HpBar != null)) {
            HpBar.transform.parent.rotation = Quaternion.identity;
        }

        if (commandStateIcon != null) {
            commandStateIcon.rotation = Quaternion.identity;
        }
    }
    #endregion  

    #region AI


    /// <summary>
    /// 攻击行为
    /// </summary>
    /// <param name="targetSoldier"></param>
    public void GiveChaseAttackSoldierOrder(Soldier targetSoldier) {
        // The unscaled real-time timestamp opens the 0.5 s window in which UpdateAttackSideOrder
        // leaves this order alone. Movement stops before the order is replaced, and FightCtrl is
        // notified with the new order.
        lastGiveOrderTime = Time.realtimeSinceStartup;
        moveHandler.Stop();
        ChaseAttackSoldierOrder o = new ChaseAttackSoldierOrder(this, targetSoldier, true);
        order = o;
        FightCtrl.OnOperateSoldier(this, order);
    }

    /// <summary>
    /// 移动
    /// </summary>
    /// <param name="target"></param>
    public void GiveMoveOrder(UnityEngine.Vector2 target) {
        lastGiveOrderTime = Time.realtimeSinceStartup;
        moveHandler.Stop();
        MoveToOrder o = new MoveToOrder(this, target);
        order = o;
        FightCtrl.OnOperateSoldier(this, order);
    }

    public void GiveAttackBuildOrder(FightBuilding fb) {
        // A null or unattackable building leaves the current order and the timestamp unchanged.
        if (fb == null)
            return;

        if (!CanAttack(fb)) {
            return;
        }

        lastGiveOrderTime = Time.realtimeSinceStartup;
        moveHandler.Stop();
        MoveToAttackBuild o = new MoveToAttackBuild(this, fb);
        order = o;
        FightCtrl.OnOperateSoldier(this, order);
    }

    #endregion


    //目标改变，用于显示头顶圆圈上的字
    #region 显示相关

    public void ShowSelection(bool show, Color col) {
        isSelect = show;
        string hierarchy = (string)ArmyNatureData.GetValueByKey(StrId, "select_hierarchy");
        // When the selection path is missing from config, the error is logged and nothing is
        // shown, but isSelect has already been updated.
        if (string.IsNullOrEmpty(hierarchy)) {
            UtilLog.LogError("no select of:" + StrId);
            return;
        }
        Transform childSelectT = transform.Find(hierarchy);
        if (childSelectT != null) {
            childSelectT.gameObject.SetActive(show);

            if (show) {
                // The selection ring is tinted through the material's "_Color" property, and only
                // when it is being shown.
                childSelectT.gameObject.renderer.material.SetColor("_Color", col);
            }
        }

        //是战斗场景优先显示选择效果
        if (FightCtrl.instance) {
            return;
        }        
        //非战斗场景显示头顶字体和指挥状态
        hpBarTr.gameObject.SetActive(show);
        this.ShowCommandStateIcon(show);
    }

    public void ShowSelection(bool show) {
        ShowSelection(show, Color.green);
    }

    public void SetCommandState(SoldierCommandState state) {
        this.commandState = state;

        if (commandStateIcon == null) {
            return;
        }
        // Only the child named for the state stays active. The Null state maps to an empty name,
        // which hides every child.
        string name = GetCommandStateIconName(commandState);
        foreach (Transform child in commandStateIcon) {
            bool active = child.name == name;
            child.gameObject.SetActive(active);
        }
    }

    public string GetCommandStateIconName(SoldierCommandState state) {
        string name = null;
        // The table holds only Defense and Attack, so any other state returns an empty string.
        commandStateIconNameTable.TryGetValue(state, out name);
        if (name == null) {
            return string.Empty;
        }
        return name;
    }

    public void ShowCommandStateIcon(bool show) {
        if (!show) {
            if (commandStateIcon != null) {
                this.commandStateIcon.gameObject.SetActive(false);
            }
            return;
        }

        // The icon is created on first show, one unit above the hp bar position. It reads hpBarPos
        // from config if that is still zero.
        if (commandStateIcon == null) {
            UnityEngine.GameObject prefab = (GameObject)AssetManager.GetAsset("UI/Army/CommandStateIcon.prefab");
            GameObject objItem = (GameObject)Instantiate(prefab);
            objItem.transform.parent = this.transform;
            objItem.name = string.Format("CommandStateIcon {0}", this.transform.name);
            this.commandStateIcon = objItem.transform;
            if (hpBarPos == Vector3.zero) {
                hpBarPos = ArmyNatureInfo.GetHpBarPos(StrId);
            }
            Vector3 pos = hpBarPos;
            pos.y += 1;
            commandStateIcon.localPosition = pos;
        }

        commandStateIcon.gameObject.SetActive(true);
        string name = GetCommandStateIconName(commandState);
        foreach (Transform child in commandStateIcon) {
            bool active = child.name == name;
            child.gameObject.SetActive(active);
        }

    }

    public void ActiveAttackRangeSensor(bool act) {
        if (attackRangeSensor != null) {
            // Does nothing until InitSensor has created the sensor.
            attackRangeSensor.gameObject.SetActive(act);
        }
    }

    /// <summary>
    /// 显示代表士兵的HUD图片
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowHud(bool isShow) {

    }

    public void OnTargetChanged(FightUnit newTarget) {
        target = newTarget;
    }
    #endregion

    #region 回放逻辑

    private void OnActionChanged() {
        // The replay state is tracked only in a fight with fight logic. Action types not listed
        // leave it unchanged, but the key state is still reported.
        if (FightCtrl.instance == null) {
            return;
        }

        if (FightCtrl.instance.fightLogic == null) {
            return;
        }

        if (action == null || action.actionType == ActionType.Null) {
            ReplayState = global::ReplayState.Idle;
        } else {
            switch (action.actionType) {
                case ActionType.MoveTo:
                case ActionType.ChaseSoldier:
                    ReplayState = global::ReplayState.Moving;
                    break;
                case ActionType.AttackBuild:
                case ActionType.AttackSoldier:
                    ReplayState = global::ReplayState.Attacking;
                    break;
                default:
                    break;
            }
        }

        // Runs inside the action setter before ActionType is updated, so it reads the action
        // itself rather than the field.
        FightCtrl.instance.fightLogic.KeyState(null, this);
    }


 	#endregion

    #region FSM 属性
    private Order _order;
    /// <summary>
    /// 指令行为
    /// </summary>
    public Order order {    
        get { return _order; }    
        // Copies the order's type into the public OrderType field, or Null when the order is
        // cleared.
        set {
            _order = value;
            if (_order == null) {
                this.OrderType = OrderType.Null;
            }else{
                this.OrderType = value.orderType;
            }
        }
    }
    public OrderType OrderType;

    public FightUnit target;

    private Action _action;    

    /// <summary>
    /// 执行类型
    /// </summary>
    public Action action {
        get {
            return _action;
        }

        // Every assignment reports to replay, even when the same action is set again.
        set {
            _action = value;
            OnActionChanged();
            if (_action != null) {
                this.ActionType = _action.actionType;
            }else{
                this.ActionType = ActionType.Null;
            }       
        }
    }
    public ActionType ActionType;

    /// <summary>
    /// 移动执行器
    /// </summary>
    public MoveHandler moveHandler;

    /// <summary>
    /// 是否为辅助兵
    /// </summary>
    public bool isHelpSoldier;

    private ObstDetector obstDetector;
    public Vector2 detectorDirection;
    private float detectorOffsetLen;
    
    /// <summary>
    /// 上一次给指令时间
    /// </summary>
    private float lastGiveOrderTime;
    
    /// <summary>
    /// 是否已经被选择
    /// </summary>
    private bool isSelect;

    public MoveWay moveWay;

    public AttackType attackType;

    /// <summary>
    /// 攻击范围传感器
    /// </summary>
    public Sensor attackRangeSensor;

    /// <summary>
    /// Keyed by unit Id. It is filled by the sensor's enter events and emptied by exit events and
    /// by the 7-frame removal of units with Hp at or below 0.
    /// </summary>
    public Dictionary<int, Soldier> inAttackRangeMap = new Dictionary<int, Soldier>();

    public Animation animationCtrl;
    private List<Transform> shotEffectPosList;
    private string dieAudioId;
    public float speed;
    public string bulletPrefabPath;

    public int population;


    public BulletMoveWay bulletMoveWay;
    private string runAniName;
    private string attack1AniName;
    private string attack2AniName;
    private string standAniName;
    private SoldierAnimationState animState;

    /// <summary>
    /// 攻击间隔
    /// </summary>
    private float attackInterval;

    #endregion

    #region Component

    public Transform commandStateIcon;

    /// <summary>
    /// Maps a command state to the child name under the command state icon. States not listed here
    /// show no child.
    /// </summary>
    public static Dictionary<SoldierCommandState, string> commandStateIconNameTable = new Dictionary<SoldierCommandState, string>
    {
        {SoldierCommandState.Defense, "Defense"},
        {SoldierCommandState.Attack, "Attack"},
    };

    /// <summary>
    /// Compared with FightCtrl's Frame in UpdateAttackSideOrder, where 0 means the soldier has
    /// never been hit.
    /// </summary>
    public int lastAttackedFrame;

    public Vector3 originalPos = Vector3.zero;

    #endregion

    /// <summary>
    /// This default is replaced in Init by half the configured size.
    /// </summary>
    public float BodyRadius = 0.5f;

    /// <summary>
    /// With this default, a defender without another state set gets a GuardDefenseOrder.
    /// </summary>
    public SoldierCommandState commandState = SoldierCommandState.Defense;

    /// <summary>
    /// 士兵的创建时间
    /// </summary>
    public float createTime = -1;

    public string Type { get; set; }

    public SoldierAnimationState AnimState {  
        get { return animState; } 
    }

    #region 回放
    public ReplayState ReplayState { get; set; }

    public Int2 ScaledPos { get; set; }
    #endregion

    public float GetAttackInterval() {
        return attackInterval;
    }

    /// <summary>
    /// Replaced in Init by the order audio list for the soldier's type.
    /// </summary>
    private List<string> orderAudios = new List<string>();
    public List<string> OrderAudios {
        get { return orderAudios; }
    }
}
