/*
 * Steering for vehicle soldiers that move point to point. SetTarget resets the run and derives the
 * speeds. Each frame the point-to-point handler calls Steer, which blends forces toward the
 * control point, away from the nearest obstacle, apart from moving neighbours and along their
 * average heading. The blended velocity is capped at maxSpeed and laid along the current facing.
 * TryChangeFaceDirection and FaceDirectionUpdate then turn that facing toward the new velocity by
 * a bounded step per frame. Stopped neighbours can be shuffled out of the way, and a vehicle whose
 * path drifts too far is retargeted.
 */
using System.Linq;
using UnityEngine;

public class VehicleMoveHandler : MoveHandler
{

    /// <summary>
    /// The per-frame turn step. SetTarget seeds it, but each TryChangeFaceDirection call replaces
    /// it with the band factor from GetRotateSpeedFactor.
    /// </summary>
    protected float rotateSpeed;
    protected float targetDist;

    private int totalChangeDirFrame;
    private int changeFaceDirFrameCounter;
    private int lastTryChangeFrame;

    public VehicleMoveHandler(Soldier soldier) : base(soldier) { }

    public override void SetTarget(Vector2 target)
    {
        // Resets the run from the current position. targetDist is the straight-line distance that
        // HandlePoint2Point later uses to detect overshoot.
        startPos = pos = soldier.GetV2Pos();
        lastPos = pos;
        targetPos = target;
        targetDist = (targetPos - pos).magnitude;
        // Vehicles run 20% above baseSpeed. With baseSpeed 2, maxSpeed is 2.4, the rotate
        // multiplier is max(3.5, 3.6) = 3.6, and reachRadius is 2.4 × moveInterval plus half the
        // body radius.
        maxSpeed = baseSpeed * 1.2f;
        float minRotateSpeed = Mathf.Max(3.5f, maxSpeed * 1.5f);
        rotateSpeed = baseRotateSpeed * minRotateSpeed;
        moveStatus = MoveStatus.INACTIVE;
        // Clears the previous route (path index -1 and no way points) and leaves the status
        // INACTIVE.
        pathIndex = -1;
        ChangeFaceDirection(targetPos - soldier.GetV2Pos());
        lastShuffleStopFrame = 0;
        wayPointList = null;
        reachRadius = maxSpeed * MoveHandler.moveInterval + soldier.BodyRadius / 2;
        reachRadiusSq = reachRadius * reachRadius;
    }


    private Vector2 SteerOneNeighbor(Soldier neighbor)
    {
        Transform trans = neighbor.transform;
        Vector2 neighborPos = new Vector2(trans.position.x, trans.position.z);
        Vector2 mePos = new Vector2(soldier.transform.position.x, soldier.transform.position.z);
        // Repulsion grows with the square of the radius ratio and falls with distance. A neighbour
        // of radius 1 against this vehicle's 0.5 gives factor 2, so at distance 2 the push has
        // length 4 / 2 = 2. Coincident positions give no push.
        float factor = 1f * neighbor.BodyRadius / soldier.BodyRadius;
        Vector2 angelVec = mePos - neighborPos;
        float dist = angelVec.magnitude;
        if (dist <= 0f)
        {
            return Vector2.zero;
        }
        Vector2 steer = angelVec.normalized / dist * factor*factor;
        return steer;
    }


    private Vector2 SteerAvoidNeighbors()
    {
        Vector2 ret = Vector2.zero;
        foreach (var pair in closeNeighborMap)
        {
            Soldier neighbor = pair.Value;
            // Only neighbours on the same side with the same move way affect steering.
            if (neighbor.side != soldier.side || neighbor.moveWay != soldier.moveWay)
            {
                continue;
            }
            if (neighbor == null || neighbor.Hp <= 0)
            {
                continue;
            }
            if (neighbor.moveHandler == null)
            {
                continue;
            }
            // Stopped neighbours are handled in this block and then skipped below, since only
            // POINT2POINT neighbours add repulsion.
            if (neighbor.moveHandler.moveStatus == MoveStatus.STOPPED)
            {
                //如果碰到车的目的地是一样的
                Vector2 targetDiff = neighbor.moveHandler.targetPos - targetPos;
                // A neighbour that stopped within the last 0.2 seconds, on a MoveTo order, at a
                // target less than 0.5 away from this one's, sends this vehicle to NAVIGATE with
                // zero speed. That is the same state it enters on reaching a way point.
                if(targetDiff.magnitude<0.5f && neighbor.order!=null &&neighbor.order.orderType == OrderType.MoveTo && neighbor.moveHandler.lastStopTime>= Time.realtimeSinceStartup - 0.2f)
                {
                    moveStatus = MoveStatus.NAVIGATE;
                    speedVector = Vector2.zero;
                    continue;
                }
                Vector2 moveZone3 = Vector2.zero;

                float mosize = soldier.Size / 2;
                // Projects this vehicle three fixed steps ahead at its current speed, so the check
                // looks at where it is about to be.
                Vector2 framedPos = soldier.GetV2Pos() + speedVector * Time.fixedDeltaTime * 3;

                Vector2 nextFrameDist = neighbor.GetV2Pos() - framedPos;

                Vector2 toNeighbor = neighbor.GetV2Pos() - framedPos;

                // A stopped neighbour ahead of the vehicle (positive dot with the velocity) and
                // closer than 70% of the summed body radii is shuffled two of its own body radii
                // further along the same line, and its shot effect is removed.
                if (Vector2.Dot(toNeighbor, speedVector) > 0)
                {
                    if (nextFrameDist.magnitude < (neighbor.BodyRadius + soldier.BodyRadius) * 0.7f)
                    {
                        neighbor.moveHandler.MoveShuffle(neighbor.GetV2Pos() + toNeighbor.normalized * neighbor.BodyRadius * 2f);
                        neighbor.DeleteShotEffect();
                    }
                }
            }
            if (neighbor.moveHandler.moveStatus != MoveStatus.POINT2POINT)
            {
                continue;
            }

            ret += SteerOneNeighbor(neighbor);

        }
        return ret;
    }

    private Vector2 SteerTarget()
    {
        // The desired velocity points at the control point at maxSpeed. Scaling it by 6 and
        // subtracting half the current velocity damps it, so from rest with maxSpeed 2 the pull
        // has length 12.
        Vector2 resultV = (controlPoint - pos).normalized * maxSpeed;
        return (resultV * 6 - 0.5f * speedVector) * 1f;
    }

    private Vector2 SteerCoherence()
    {
        Vector2 ret = Vector2.zero;
        foreach (var pair in closeNeighborMap)
        {
            Soldier neighbor = pair.Value;

            // Averages heading only: the moving neighbours' velocities are summed and rescaled to
            // three times maxSpeed, so their number and speed do not change the length. With no
            // moving neighbour the sum is zero, and so is the result.
            if (neighbor.side != soldier.side || neighbor.moveWay != soldier.moveWay)
            {
                continue;
            }
            if (neighbor == null || neighbor.Hp <= 0)
            {
                continue;
            }
            if (neighbor.moveHandler == null)
            {
                continue;
            }
            if (neighbor.moveHandler.moveStatus == MoveStatus.STOPPED)
            {
                continue;
            }

            ret += neighbor.moveHandler.speedVector;
        }
        return ret.normalized * maxSpeed * 3f;
    }

    protected override void Steer()
    {
        // Steering runs only in point-to-point mode; in other states the speed vector is left
        // untouched.
        if (moveStatus != MoveStatus.POINT2POINT)
        {
            return;
        }
        Vector2 total = Vector2.zero;
        Vector2 obstacle = SteerObstacle();
        Vector2 target = SteerTarget();
        Vector2 neighbors = Vector2.zero;
        neighbors = SteerAvoidNeighbors();
        Vector2 coherence = SteerCoherence();

        float factor_target = 1.5f;
        float factor_neighbors = 1.50f;
        float factor_coherence = 1f;
        // Obstacle avoidance has zero weight unless SteerObstacle found something to avoid.
        float factor_obstacle = 0f;
        if (moveStatus != MoveStatus.POINT2POINT)
        {
            return;
        }
        Vector2 dist = soldier.GetV2Pos() - controlPoint;
        if (obstacle != Vector2.zero)
        {
            // Finding an obstacle postpones full steering. With baseSpeed 1.5 and fixedDeltaTime
            // 0.02, nextSteerFrame is set floor(1.5 / 1.5 / 0.02 + 1) = 51 frames ahead.
            nextSteerFrame = moveFrame + UtilMath.FloorToInt(1.5f / baseSpeed / Time.fixedDeltaTime + 1);
            factor_obstacle = 3f;
        }
        if (moveFrame >= nextSteerFrame)
        {
            // Within seven body radii of the control point, the target pull weakens in proportion
            // to distance, with a floor of 0.2, and neighbour separation gets stronger. With
            // radius 0.5 and distance 2.625, the pull factor is 0.4 × 2.625 / 3.5 = 0.3.
            if (dist.magnitude < soldier.BodyRadius * 7)
            {
                factor_target = 0.4f * dist.magnitude / (soldier.BodyRadius * 7);
                if (factor_target < 0.2f)
                {
                    factor_target = 0.2f;
                }
                factor_neighbors = 1.4f;

            }
            else
            {
                factor_target = 1.0f;
            }
        }
        else
        {
            // While the postponement lasts, the target pull is full and neighbours barely count,
            // at 0.2.
            factor_target = 1.0f;
            
            factor_neighbors = 0.2f;
            
        }

        bool shouldAvoid = false;
        Obstacle obstacleToAvoid = null;
        Vector2 vToAvoidObstacle = Vector2.zero;//远离障碍的矢量保存起来
        foreach (var pair in contactObstacleMap)
        {
            Obstacle ito = pair.Value;
            if (ito == null)
            {
                continue;
            }
            obstacleToAvoid = ito;
            // Sums the vectors from every touching obstacle to this vehicle, so several contacts
            // push along their combined direction.
            vToAvoidObstacle += soldier.GetV2Pos() - obstacleToAvoid.GetV2Pos();
            shouldAvoid = true;
        }
        // When touching obstacles with the target on the side away from them, the pushed-away
        // vector dominates and neighbour separation is switched off.
        if (shouldAvoid && Vector2.Dot(direction, vToAvoidObstacle) >= 0)
        {
            factor_target = 10f;
            vToAvoidObstacle = vToAvoidObstacle.normalized * maxSpeed * 3f;
            factor_obstacle += 1.5f;
            total += vToAvoidObstacle;
            factor_neighbors = 0;

        }
        // The obstacle weight ends up 0, 1.5, 3 or 4.5, depending on whether an obstacle was found
        // and whether the contact push applied.
        total += obstacle * factor_obstacle;
        total += target * factor_target;
        total += neighbors * factor_neighbors;
        total += coherence * factor_coherence;
        Vector2 nextSpeedVector = speedVector + total;
        // The velocity is capped at maxSpeed, then laid along the current facing rather than the
        // new heading. The vehicle therefore moves only where it already faces while the turn
        // catches up.
        if (nextSpeedVector.magnitude > maxSpeed)
        {
            nextSpeedVector = nextSpeedVector.normalized * maxSpeed;
        }
        TryChangeFaceDirection(nextSpeedVector);
        speedVector =  lastFaceDirection.normalized * nextSpeedVector.magnitude;
    }

    private float GetRotateSpeedFactor(float angle)
    {
        // Larger turns get larger per-frame steps. An angle of 0.8 falls in the third band and
        // returns 1.4, and anything at or above 1.7444445 returns 2.2.
        if (angle < 0.2616667f)
        {
            return 0.9f;
        }
        if (angle < 0.5233334f)
        {
            return 1.2f;
        }
        if (angle < 1.0466667f)
        {
            return 1.4f;
        }
        if (angle < 1.7444445f)
        {
            return 1.8f;
        }
        return 2.2f;
    }

    private float RotateSpeedDistFactor()
    {
        return 1;
    }

    private void TryChangeFaceDirection(Vector2 faceDirection)
    {
        int offsetFrame = moveFrame - lastTryChangeFrame;

        float avoidAngle = V2SignedAngle(lastFaceDirection, faceDirection);
        float absAngle = Mathf.Abs(avoidAngle);

        float deltaAngle = V2SignedAngle(lastFaceDirection, targetFaceDirection);
        rotateSpeed = GetRotateSpeedFactor(absAngle);
        rotateSpeed *= RotateSpeedDistFactor();

        // While full steering is postponed after an obstacle, turns are 50% faster.
        if(moveFrame < nextSteerFrame)
        {
            rotateSpeed *= 1.5f;
        }
        lastTryChangeFrame = moveFrame;

        // Only the target facing is stored here; the actual turning happens frame by frame in
        // FaceDirectionUpdate.
        targetFaceDirection = faceDirection.normalized;

        totalChangeDirFrame = UtilMath.ToInt(absAngle / rotateSpeed);
        changeFaceDirFrameCounter = 0;
    }

    protected override void FaceDirectionUpdate()
    {
        if (moveStatus != MoveStatus.POINT2POINT)
        {
            return;
        }
        // Vector2.Angle returns degrees, so differences under 0.02 degrees count as already
        // aligned.
        float deltaAngle = Vector2.Angle(targetFaceDirection, lastFaceDirection);
        if (deltaAngle < 0.02f)
        {
            return;
        }
        //此帧累积的转角
        changeFaceDirFrameCounter++;
        float curAngle = rotateSpeed;

        // Each frame moves the facing by at most rotateSpeed. With 10 degrees left and a step of
        // 1.4, it lerps 14% of the way toward the target; a smaller remaining angle gives a lerp
        // of 1 and finishes the turn.
        float minMinAngle = Mathf.Min(deltaAngle, curAngle);
        
        float lerpValue = minMinAngle / deltaAngle;
        if (lerpValue > 1)
        {
            lerpValue = 1;
        }
        Vector2 newDirection = Vector2.Lerp(lastFaceDirection, targetFaceDirection, lerpValue);
        ChangeFaceDirection(newDirection);
    }

    protected override void ChangeFaceDirection(Vector2 direction)
    {
        base.ChangeFaceDirection(direction);
        // Every facing change restarts the turn counter.
        changeFaceDirFrameCounter = 0;
    }


    protected override void HandlePoint2Point()
    {
        lastPos = pos;

        Steer();
        if (ReachedWayPoint())
        {
            // Reaching the way point hands control back to NAVIGATE with zero speed.
            moveStatus = MoveStatus.NAVIGATE;
            speedVector = Vector2.zero;
        }
        else
        {
            Vector2 movedVec =lastPos - startPos;
            float angel = Vector2.Angle(movedVec, direction);
            
            // Retargets from the current position when the movement since the start bends more
            // than 45 degrees from the facing, or reaches 105% of the original distance (10.5
            // units on a 10-unit leg).
            if ((angel>45 || (movedVec.magnitude) >= 1.05f * targetDist))
            {
                SetTarget(targetPos);
            }
        }
    }


    protected override void HandleShuffle()
    {
        if (soldier == null || soldier.Hp <= 0)
        {
            return;
        }
        lastPos = pos;

        // On arrival the shuffle ends as a full stop: it records the frame, plays the stand
        // animation, and faces the building under attack when the current action is AttackBuild.
        if (ReachedWayPoint())
        {
            
            ChangeFaceDirection(direction);
            moveStatus = MoveStatus.STOPPED;
            speedVector = Vector2.zero;
            lastShuffleStopFrame = moveFrame;
            soldier.PlayStandAni();
            soldier.ChangeFaceDirection(direction);
            if (soldier.action != null && soldier.action.actionType == ActionType.AttackBuild)
            {

                soldier.ChangeFaceDirection(soldier.order.target.GetV2Pos() - soldier.GetV2Pos());
            }

        }
    }


    private Vector2 SteerObstacle()
    {
        Obstacle toAvoid = null;
        float minDist = 99999f;
        // Picks the nearest obstacle by 3D distance among the close ones, ignoring any whose fight
        // unit has no hp left.
        foreach (var pair in closeObstacleMap)
        {
            Obstacle ob = pair.Value;
            if (ob == null)
            {
                continue;
            }
            float dist = (ob.transform.position - soldier.transform.position).magnitude;

            if (ob.fightUnit != null && ob.fightUnit.Hp <= 0)
            {
                continue;
            }

            if (dist < minDist)
            {
                toAvoid = ob;
                minDist = dist;
            }
        }
        if (toAvoid != null)
        {
            // The building targeted by a MoveToAttackBuild order is not avoided, so the vehicle
            // can close in on it.
            if (soldier.order != null && soldier.order.orderType == OrderType.MoveToAttackBuild)
            {
                FightBuilding building = ((FightBuilding)soldier.order.target);
                if (toAvoid == building.obstacle)
                {
                    return Vector2.zero;
                }
            }

            return steerOneObstacle(toAvoid);
        }
        else
        {
            return Vector2.zero;
        }
    }


    //根据障碍 返回避障矢量
    private Vector2 steerOneObstacle(Obstacle ob)
    {
        // The push length scales with speed, body size and obstacle size. maxSpeed 2, body radius
        // 0.5 and obstacle radius 1 give 12 sideways plus 9 along the current velocity.
        float mostFrontFactor = maxSpeed * 12f * soldier.BodyRadius * ob.radius;
        ObstDetector histD = soldier.GetObstDetector();

        Vector2 detectorForward = soldier.detectorDirection.normalized * histD.length;
        Vector2 soldier2ob = ob.GetV2Pos() - soldier.GetV2Pos();
        // Removing the detector's component toward the obstacle leaves the sideways part, which
        // sets the avoidance direction. If the detector points straight at the obstacle, this part
        // is zero.
        Vector2 oF = soldier2ob.normalized * Vector2.Dot(detectorForward, soldier2ob.normalized);

        Vector2 forwardPosition = (detectorForward - oF);
        Vector2 mostFront = forwardPosition.normalized * mostFrontFactor;

        mostFront += speedVector.normalized * mostFrontFactor * 0.75f;


        return mostFront;

    }
}
