/*
 * Steering for walking soldiers, built on the base move state machine. SetTarget resets per-move
 * state. On each POINT2POINT frame, Steer blends a pull toward the target, a sideways push from
 * the nearest sensed obstacle, a push away from moving allied neighbours and an obstacle-contact
 * push-off, clamps the sum to maxSpeed and passes it to TryChangeFaceDirection. That call sets a
 * target facing and a turn rate; FaceDirectionUpdate then turns the facing a step per frame, and
 * after each steer the velocity points along the current facing, so soldiers curve instead of
 * snapping. HandlePoint2Point restarts the move when the soldier drifts or overshoots.
 */
using UnityEngine;
using System.Linq;

public class HumanMoveHandler : MoveHandler
{

    protected float rotateSpeed;                    //转弯速度
    public HumanMoveHandler(Soldier soldier) : base(soldier)
    {

    }

    public override void AddCloseNeighbor(Soldier soldier)  //添加邻居类
    {
        neighborList.Add(soldier);
    }

    protected float targetDist;                     //和目标之间的距离

    public override void SetTarget(Vector2 target)  //设置目标
    {
        // Worked values: baseSpeed 2 gives maxSpeed 2.4 and v = max(3.5, 3.6) = 3.6; this
        // rotateSpeed is replaced at the next Steer by TryChangeFaceDirection. With moveInterval
        // 0.05 and BodyRadius 0.4, reachRadius = 0.12 + 0.2 = 0.32. INACTIVE makes the next
        // SCUpdate run path finding from startPos.
        lastPos = pos = startPos = soldier.GetV2Pos();
        targetPos = target;
        targetDist = (targetPos - pos).magnitude;
        maxSpeed = baseSpeed * 1.2f;                //最大速度根据基础速度控制
        float v = Mathf.Max(3.5f, maxSpeed * 1.5f);
        rotateSpeed = baseRotateSpeed * v * 2.0f;
        moveStatus = MoveStatus.INACTIVE;           //运动状态
        pathIndex = -1;
        ChangeFaceDirection(targetPos - soldier.GetV2Pos());
        lastShuffleStopFrame = 0;
        wayPointList = null;
        reachRadius = maxSpeed * MoveHandler.moveInterval + soldier.BodyRadius / 2;
        reachRadiusSq = reachRadius * reachRadius;

    }

    public override void UpdateTarget(Vector2 target)      //更新目标
    {
        // A moving soldier only swaps targetPos and targetDist, keeping its path, start point and
        // status; a stopped one needs the full reset.
        if (moveStatus == MoveStatus.STOPPED)              //兵已经停止则重新设置目标
        {
            SetTarget(target);
            return;
        }
        targetPos = target;
        targetDist = (targetPos - pos).magnitude;
    }

    /// <summary>
    /// Push away scales with 1/distance and with the square of the radius ratio; a neighbour at
    /// exactly the same spot gives no push.
    /// </summary>
    private Vector2 SteerOneNeighbor(Soldier neighbor)      //让自己基于一个临近单位进行转弯远离
    {
        Transform t = neighbor.cachedTr;
        Vector2 itemPos = new Vector2(t.position.x, t.position.z);
        Vector2 myPos = new Vector2(soldier.cachedTr.position.x, soldier.cachedTr.position.z);
        float detPower = neighbor.BodyRadius * 1.0f / soldier.BodyRadius;
        Vector2 dirToSoldier = myPos - itemPos;
        float neighborDist = dirToSoldier.magnitude;
        if (neighborDist <= 0f)
        {
            return Vector2.zero;
        }
        // Example: a neighbour radius of 0.6 against our 0.3 gives ratio 2, squared 4; at distance
        // 2 the push has length 4 / 2 = 2, pointing from the neighbour to this soldier.
        Vector2 dirAway = dirToSoldier.normalized / neighborDist * detPower * detPower;
        return dirAway;
    }

    private Vector2 SteerAvoidNeighbors()       //让自己避开一些单位
    {
        int neighborCnt = 0;
        Vector2 dirAway = Vector2.zero;         //起飞方向

        foreach (Soldier item in neighborList)
        {
            // Only neighbours that reach the POINT2POINT check below count toward the cap of 3;
            // skipped ones do not.
            if (neighborCnt >= 3)               //将最大单位数控制为3个
            {
                break;
            }
            if (item.side != soldier.side || item.moveWay != soldier.moveWay)   //本身或者附件敌方会无视
            { continue; }

            if (item == null || item.Hp <= 0)
                continue;

            if (item.moveHandler == null)
                continue;

            if (item.moveHandler.moveStatus == MoveStatus.STOPPED)              //如附近兵停止了移动
            {

                // A same-side neighbour that stopped within the last 0.2 real seconds, on a MoveTo
                // order, at a target within 0.5 of ours, makes this soldier stop too, so a group
                // sent to one point halts together.
                Vector2 offset = item.moveHandler.targetPos - targetPos;
                if (offset.magnitude < 0.5f && item.order != null && item.order.orderType == OrderType.MoveTo
                    && item.moveHandler.lastStopTime >= Time.realtimeSinceStartup - 0.2f)
                {
                    //基于最近0.2秒内停止移动的士兵
                    Stop();         //阻止自己的移动

                    continue;
                }


                Vector2 shuffleDir = Vector2.zero;
                float soldierRadius = soldier.Size / 2f;
                // Looks three fixed steps ahead. A stopped neighbour in front (positive dot with
                // velocity) and closer than 0.7 of the summed body radii is shuffled two of its
                // radii further along the line from that look-ahead point.
                Vector2 soldierPosAhead = soldier.GetV2Pos() + speedVector * Time.fixedDeltaTime * 3f;
                Vector2 itemPos = item.GetV2Pos();

                Vector2 soldierAheadToItemDir = itemPos - soldierPosAhead;
                shuffleDir = item.GetV2Pos() - soldierPosAhead;
                if (Vector2.Dot(shuffleDir, speedVector) > 0.0f && soldierAheadToItemDir.magnitude < (item.BodyRadius + soldier.BodyRadius) * 0.7f)
                {
                    item.moveHandler.MoveShuffle(item.GetV2Pos() + shuffleDir.normalized * item.BodyRadius * 2);
                    item.DeleteShotEffect();
                }
            }

            // Stopped and shuffling neighbours never add to the push; only neighbours walking
            // point to point do.
            if (item.moveHandler.moveStatus != MoveStatus.POINT2POINT)      //附件士兵必须处于移动状态
            {
                continue;
            }

            dirAway += SteerOneNeighbor(item);                              //叠加附近所有兵的远离方向
            neighborCnt++;
        }
        return dirAway * 1.5f;
    }

    private Vector2 SteerTarget()   //让士兵对准目标
    {
        Vector2 desiredDir = (targetPos - pos).normalized;
        Vector2 desiredSpeed = desiredDir * maxSpeed;
        // The desired velocity is weighted 6 against half the current velocity. Example: maxSpeed
        // 2, target straight ahead and standing still gives length 12, which Steer later clamps.
        Vector2 out2 = (desiredSpeed * 6 - 0.5f * speedVector) * 1.0f;
        return out2;
    }

    private Vector2 SteerCoherence()
    {
        return Vector2.zero;
    }

    protected override void Steer()                     //士兵转弯
    {
        if (moveStatus != MoveStatus.POINT2POINT)
        {
            return;
        }

        Vector2 steer = Vector2.zero;
        Vector2 obstacleSteer = SteerObstacle();
        Vector2 targetSteer = SteerTarget();
        Vector2 avoidSteer = Vector2.zero;

        avoidSteer = SteerAvoidNeighbors();
        Vector2 cohereSteer = SteerCoherence();

        float obstacleFactor = 0f;
        float targetFactor = 1.5f;
        float avoidFactor = 1.5f;
        float cohereFactor = 1f;

        if (moveStatus != MoveStatus.POINT2POINT)
        {
            return;
        }

        Vector2 v = soldier.GetV2Pos() - targetPos;
        if (obstacleSteer != Vector2.zero)
        {
            // While a nearby obstacle is sensed, the heavy-turn window keeps being extended.
            // Example: baseSpeed 2 and fixedDeltaTime 0.05 give floor(1.5 / 2 / 0.05 + 1) = 16
            // frames; inside the window the target pull is 1 and neighbour avoidance drops to 0.2.
            nextSteerFrame = moveFrame + UtilMath.FloorToInt(1.5f / baseSpeed / Time.fixedDeltaTime + 1);
            obstacleFactor = 3;
        }

        if (moveFrame >= nextSteerFrame)
        {
            // Outside the window, within 7 body radii of the target, the pull fades with distance.
            // Example: BodyRadius 0.5 and distance 2 give 0.4 * 2 / 3.5 = 0.229, and the value
            // never goes below 0.2.
            if (v.magnitude < soldier.BodyRadius * 7)
            {
                targetFactor = 0.4f * v.magnitude / (soldier.BodyRadius * 7);
                if (targetFactor < 0.2f)
                {
                    targetFactor = 0.2f;
                }
                avoidFactor = 1.4f;
            }
            else
            {
                targetFactor = 1f;
            }
        }
        else
        {
            targetFactor = 1f;
            avoidFactor = 0.2f;
        }

        bool contact = false;
        Obstacle contactOb = null;
        Vector2 awayObstacleDir = Vector2.zero;
        foreach (Obstacle item in contactObstacleList)
        {
            if (item == null)
                continue;
            contactOb = item;
            // Sums the vectors from each touching obstacle's centre to this soldier, so several
            // contacts give one combined push-off direction.
            awayObstacleDir += (soldier.GetV2Pos() - contactOb.GetV2Pos());
            contact = true;
        }
        // When touching an obstacle with the target on the side away from it, a strong push-off
        // is added and neighbour avoidance is switched off.
        if (contact && Vector2.Dot(direction, awayObstacleDir) >= 0)
        {
            targetFactor = 10f;
            awayObstacleDir = awayObstacleDir.normalized * maxSpeed * 3;
            obstacleFactor += 1.5f;
            steer += awayObstacleDir;
            avoidFactor = 0.0f;
        }
        steer += obstacleSteer * obstacleFactor;
        steer += targetSteer * targetFactor;
        steer += avoidSteer * avoidFactor;
        steer += cohereSteer * cohereFactor;
        // Clamping keeps the speed at most maxSpeed; only the magnitude is kept, while the
        // direction comes from the gradually turning facing.
        Vector2 predictSpeed = speedVector + steer;

        if (predictSpeed.magnitude > maxSpeed)
        {
            predictSpeed = predictSpeed.normalized * maxSpeed;
        }
        TryChangeFaceDirection(predictSpeed);
        speedVector = predictSpeed.magnitude * lastFaceDirection.normalized;
    }

    /// <summary>
    /// Bigger requested turns rotate faster, from 0.9 below 15 units of oneDegreeAngle up to 2.2 at
    /// 100 or more.
    /// </summary>
    private float GetRotateSpeedFactor(float angle)
    {
        if (angle < 15 * oneDegreeAngle)
        {
            return 0.9f;
        }
        if (angle < 30 * oneDegreeAngle)
        {
            return 1.2f;
        }
        if (angle < 60 * oneDegreeAngle)
        {
            return 1.4f;
        }
        if (angle < 100 * oneDegreeAngle)
        {
            return 1.8f;
        }
        return 2.2f;
    }

    private float RotateSpeedDistFactor()
    {

        // Turns speed up near the end of the move. Example: 90% travelled leaves 0.1, 0.5 / 0.1 =
        // 5, so the factor is 6; at 85% it is 1 + 3.33 = 4.33; past the target it is 3; after 85%
        // it never falls below 3.
        Vector2 traveledSoFar = (lastPos - startPos);
        float dist = traveledSoFar.magnitude;
        float travelNormalized = dist / targetDist;             //根据行走距离和目标距离确定目标的走完比例
        if (travelNormalized < 0.85f)
        {
            return 1f;
        }
        float remainingDist = 1f - travelNormalized;
        if (remainingDist < 0f)
        {
            return 3f;

        }
        return 1f + Mathf.Max(2f, (0.5f / remainingDist));
    }

    private int totalChangeDirFrame;            //变更方向总帧数
    private int changeFaceDirFrameCounter;      //变更方向帧计数器
    private int lastTryChangeFrame;             //上次尝试变向帧

    private void TryChangeFaceDirection(Vector2 faceDirection)  //尝试变更方向
    {
        int nowFrame = moveFrame;                //当前帧
        int last = nowFrame - lastTryChangeFrame;   //也就是上次帧计数器停下的计数
        float angle = V2SignedAngle(lastFaceDirection, faceDirection);
        float v = Mathf.Abs(angle);
        float angle2 = V2SignedAngle(lastFaceDirection, targetFaceDirection);
        // rotateSpeed is the angle factor times the distance factor, times 1.5 inside the obstacle
        // window; for example 1.2 * 4.33 * 1.5 gives about 7.8.
        rotateSpeed = GetRotateSpeedFactor(v);                   //变向速度=变向速度 因子 * 距离因子
        rotateSpeed *= RotateSpeedDistFactor();
        if (moveFrame < nextSteerFrame)
        {
            rotateSpeed *= 1.5f;
        }
        lastTryChangeFrame = moveFrame;
        targetFaceDirection = faceDirection.normalized;
        totalChangeDirFrame = UtilMath.ToInt(v / rotateSpeed);
        changeFaceDirFrameCounter = 0;
    }

    protected override void FaceDirectionUpdate()      //帧计数器方向更新（转弯操作）
    {
        if (moveStatus != MoveStatus.POINT2POINT)
        {
            return;
        }
        // Vector2.Angle gives degrees, and rotateSpeed caps how far one frame turns. Example: 40
        // degrees left with rotateSpeed 4 gives a lerp fraction of 0.1; ChangeFaceDirection then
        // normalises the blended vector.
        float angle = Vector2.Angle(targetFaceDirection, lastFaceDirection);

        if (angle < 0.02f)                              //角度小于0.02则不进行更新
        {
            return;
        }

        changeFaceDirFrameCounter++;


        float v = rotateSpeed;
        float v2 = Mathf.Min(angle, v);

        float v3 = v2 / angle;
        if (v3 > 1f)
        {
            v3 = 1f;
        }

        Vector2 slerped = Vector2.Lerp(lastFaceDirection, targetFaceDirection, v3);
        ChangeFaceDirection(slerped);
    }

    protected override void ChangeFaceDirection(Vector2 direction)     //更改士兵方向（转弯处理）
    {
        base.ChangeFaceDirection(direction);
        changeFaceDirFrameCounter = 0;
    }

    protected override void HandlePoint2Point()     //处理两个位置点之间的行走
    {
        // Unlike the base, reaching a waypoint returns to NAVIGATE, so the next SCUpdate fetches
        // the next control point; the stop happens only when the path runs out.
        lastPos = pos;
        Steer();
        if (ReachedWayPoint())                              //到达目的位置，更新移动状态为寻找路径，速度为0
        {
            moveStatus = MoveStatus.NAVIGATE;
            speedVector = Vector2.zero;
            return;
        }

        // Restarts when travel drifts more than 45 degrees from the heading or exceeds 1.05 times
        // the straight distance: SetTarget resets startPos and sets INACTIVE, so the path is found
        // again. Example: targetDist 10 and 10.6 travelled triggers it.
        Vector2 travelVec = lastPos - startPos;
        float v = Vector2.Angle(travelVec, direction);
        if (v > 45f || travelVec.magnitude >= 1.05f * targetDist)       //计算下旅行路途和直接的距离，对超过旅行距离的1.05倍则重新设置目标位置
        {
            SetTarget(targetPos);
        }
    }

    protected override void HandleShuffle()         //处理士兵的抖动运动
    {
        if (soldier == null || soldier.Hp <= 0)
            return;

        lastPos = pos;
        if (ReachedWayPoint())
        {
            ChangeFaceDirection(direction);                 //到达抖动位置后更新方向，士兵状态为停止
            moveStatus = MoveStatus.STOPPED;
            speedVector = Vector2.zero;
            lastShuffleStopFrame = moveFrame;
            soldier.PlayStandAni();                         //播放士兵等待动画
            soldier.ChangeFaceDirection(direction);

            if (soldier.action != null && soldier.action.actionType == ActionType.AttackBuild)      //如果行为类型为攻击建筑，则朝向建筑
            {
                soldier.ChangeFaceDirection(soldier.order.target.GetV2Pos() - soldier.GetV2Pos());
            }
        }
    }

    private Vector2 SteerObstacle()     //操控障碍物
    {
        Obstacle nearest = null;
        float dist = 99999f;
        foreach (Obstacle item in closeObstacleList)        //在一个单位临近障碍物列表中
        {
            if (item == null)
                continue;
            // Distances use full 3D positions. Obstacles whose unit is dead are ignored, while
            // those with no unit always count.
            float itemDist = (item.transform.position - soldier.transform.position).magnitude;      //求出当前单位和临近障碍物的位置差的向量距离

            if ((item.fightUnit == null || item.fightUnit.Hp > 0) && itemDist < dist)
            {
                nearest = item;             //找出距离最近的障碍物来进行相应的移动操作
                dist = itemDist;
            }
        }

        if (nearest != null)        //如果移动了位置而离障碍物没那么近那就不操作
        {
            // The obstacle of the building being attacked is not steered around, so the soldier
            // can close in on its target.
            if (soldier.order != null && soldier.order.orderType == OrderType.MoveToAttackBuild)
            {
                FightBuilding building = (FightBuilding)soldier.order.target;
                if (nearest == building.obstacle)                       //如果指令目标是建筑且和障碍物为一个对象时，返回0向量
                    return Vector2.zero;
            }
            return steerOneObstacle(nearest);
        }

        return Vector2.zero;
    }

    private Vector2 steerOneObstacle(Obstacle ob)       //对站在障碍物上的兵进行移动
    {
        float offsetX = maxSpeed * 12f * soldier.BodyRadius * ob.radius;            //障碍物到兵的位置偏移
        ObstDetector obstDetector = soldier.GetObstDetector();                      //获取兵的障碍物探测器
        Vector2 detLen = soldier.detectorDirection.normalized * obstDetector.length;//依据检测方向值和探测器长度的到探测长度
        Vector2 soldier2ob = ob.GetV2Pos() - soldier.GetV2Pos();                    //兵和障碍物的距离
        // Subtracting the detector's projection onto the line to the obstacle leaves its sideways
        // part, so the push slides the soldier past the obstacle instead of straight into it.
        // Example: maxSpeed 2, BodyRadius 0.5 and radius 1 give offsetX 12.
        Vector2 dec = soldier2ob.normalized * Vector2.Dot(detLen, soldier2ob.normalized);   //依据兵的探测器长度和兵和障碍物的距离的向量积的单位向量来获得衰减值
        Vector2 trans = detLen - dec;           //当前探测器坐标和衰减值的向量差
        Vector2 res = trans.normalized * offsetX;   //探测器长度和障碍力度位置偏移量向量积的单位向量
        res += speedVector.normalized * offsetX * 0.75f;        //兵运动速度单位向量*探测器坐标位置偏移量*0.75叠加以上得到的模
        return res;
    }
}
