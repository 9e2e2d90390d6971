/*
 * Base movement state machine for a soldier on the ground plane. A subclass SetTarget puts the
 * handler in INACTIVE. SCUpdate then finds a waypoint path, picks control points in NAVIGATE,
 * walks each one in POINT2POINT through the Steer hook and ends in STOPPED via Stop, while SHUFFLE
 * moves a soldier a short step aside. Each valid frame, the position advances by speedVector *
 * moveInterval and is passed to soldier.Move, and then the facing hook runs. Neighbour and
 * obstacle lists are filled through the Add/Remove methods and read by subclass steering and
 * ReachedWayPoint.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MoveHandler
{
    protected const float oneDegreeAngle = 0.0174444445f;

    public MoveHandlerType moveHandlerType;         //移动处理类型
    public MoveWay moveWay;                         //地属性（地面or空中）
    public MoveStatus moveStatus;                   //移动状态
    public Vector2 targetPos;                       //目标位置
    protected float reachRadius;                    //到达半径，身体半径+最大速度*移动间隔时间
    protected float reachRadiusSq;                  //到达半径的平方
    protected int moveFrame;                        //移动帧
    protected Soldier soldier;                      //士兵（拥有该移动操作处理类的对象）
    public float lastStopTime;                      //最近停止的时间

    protected int lastShuffleStopFrame;             //上次抖动停止的帧
    protected Vector2 controlPoint;                 //当前控制点
    protected List<Vector2> wayPointList;           //路点列表
    protected Vector2 lastPos;                      //上一次的位置
    protected Vector2 pos;                          //当前位置
    protected Vector2 startPos;                     //开始位置
    protected float baseSpeed;                      //基础速度
    protected float maxSpeed;                       //最大速度

    public Vector2 speedVector = Vector2.zero;      //速度向量

    /// <summary>
    /// A static initializer reads Time.fixedDeltaTime once, when the type is first used; later
    /// changes to it do not reach moveInterval.
    /// </summary>
    protected static float moveInterval = Time.fixedDeltaTime;      //移动时间，20FPS情况下0.05秒

    protected Dictionary<int, Soldier> closeNeighborMap = new Dictionary<int, Soldier>();       //临近邻居地图
    protected BetterList<Soldier> neighborList = new BetterList<Soldier>();                     //临近邻居列表（储存士兵对象）

    protected Dictionary<int, Obstacle> closeObstacleMap = new Dictionary<int, Obstacle>();         //临近障碍物地图
    protected BetterList<Obstacle> closeObstacleList = new BetterList<Obstacle>();                  //临近障碍物列表

    protected Dictionary<int, Obstacle> contactObstacleMap = new Dictionary<int, Obstacle>();       //临近联系的障碍物地图
    protected BetterList<Obstacle> contactObstacleList = new BetterList<Obstacle>();                //临近联系的障碍物列表

    public virtual void AddContactObstacle(Obstacle obstacle)       //各种地图和列表的增减操作
    {
        contactObstacleList.Add(obstacle);
    }
    public virtual void UpdateTarget(Vector2 target)        //默认更新目标，初始化不做任何事，将被重写
    {
    }
    public virtual void RemoveContactObstacle(Obstacle obstacle)
    {
        contactObstacleList.Remove(obstacle);
    }
    public virtual void AddCloseNeighbor(Soldier soldier)
    {
        neighborList.Add(soldier);

    }
    public virtual void AddCloseObstacle(Obstacle obstacle)
    {
        closeObstacleList.Add(obstacle);
    }
    public virtual void RemoveCloseObstacle(Obstacle obstacle)
    {
        closeObstacleList.Remove(obstacle);
    }

    public virtual void ClearCloseObstacle()
    {
        closeObstacleList.Clear();
    }

    public virtual void RemoveCloseNeighbor(Soldier soldier)
    {
        neighborList.Remove(soldier);

    }

    /// <summary>
    /// -1 means no control point has been taken yet; GetNextControlPoint moves it forward before
    /// reading.
    /// </summary>
    protected int pathIndex = -1;           //轨道路径索引（销路点编号）

    protected Vector2 lastFaceDirection = Vector2.zero;     //最近面对方向
    protected Vector2 targetFaceDirection = Vector2.zero;   //目标面对方向
    protected Vector2 direction = Vector2.zero;             //方向向量

    /// <summary>
    /// Starts INVALID, so SCUpdate only counts frames until a target is set.
    /// </summary>
    public MoveHandler(Soldier soldier)         //构造函数传入士兵信息
    {
        this.soldier = soldier;
        pos = soldier.GetV2Pos();
        moveStatus = MoveStatus.INVALID;
        moveWay = soldier.moveWay;              //使用士兵的属性
        baseSpeed = this.soldier.speed;         //使用士兵的基础速度
        moveHandlerType = MoveHandlerType.None;
    }
    /// <summary>
    /// Uses the current maxSpeed, and marks arrival through controlPoint, which HandleShuffle
    /// checks each frame.
    /// </summary>
    public virtual void MoveShuffle(Vector2 target)         //进行抖动（兵状态转换期间）
    {
        controlPoint = target;                  //终止位置
        moveStatus = MoveStatus.SHUFFLE;        //当前状态为抖动
        wayPointList = null;
        direction = target - pos;               //方向为目标位置-当前位置
        direction = direction.normalized;       
        speedVector = direction * maxSpeed;     //速度=方向*最大速度
        soldier.PlayRunAni();                   //播放移动动画
        ChangeFaceDirection(direction);         //更改朝向为方向方向
    }

    /// <summary>
    /// Stores the normalised direction as lastFaceDirection, the base for later turn angles, and
    /// rotates the soldier model.
    /// </summary>
    protected virtual void ChangeFaceDirection(Vector2 direction)      //更改面对的方向
    {
        lastFaceDirection = direction.normalized;               //取单位化方向为最近面对方向
        soldier.ChangeFaceDirection(direction);                 //调用士兵的朝向更改方法
    }

    public virtual void SCUpdate()              //更新方法
    {
        // moveFrame advances even while INVALID, so frame windows such as nextSteerFrame keep a
        // single timeline.
        moveFrame++;                            //移动计数器加1
        if (moveStatus == MoveStatus.INVALID)   //移动状态无效
        {
            return;
        }
        switch (moveStatus)                     //定制移动状态切换
        {
            case MoveStatus.INACTIVE:           //非活跃则寻路
                soldier.ShowHud(false);         //隐藏血条
                // The path runs from startPos, which SetTarget records, not from the current pos.
                wayPointList = SimpleObstaclePathFind(startPos, targetPos);
                if (wayPointList == null)        //没找到径则停止
                {
                    Stop();
                    return;
                }
                moveStatus = MoveStatus.NAVIGATE;  //状态变化为导航
                break;
            case MoveStatus.NAVIGATE:              //进行导航
                soldier.ShowHud(false);
                if (wayPointList == null)        //状态变为无效
                {
                    moveStatus = MoveStatus.INACTIVE;
                    break;
                }
                GetNextControlPoint();                   //读取下一个控制点
                // GetNextControlPoint leaves pathIndex equal to Count when the list is exhausted,
                // which ends the move here.
                if (pathIndex >= wayPointList.Count)          //如果路点个数大于控制点个数则停下
                {
                    Stop();
                    break;
                }
                soldier.PlayRunAni();                    //执行跑动动画
                controlPoint = wayPointList[pathIndex]; //获取当前控制点
                moveStatus = MoveStatus.POINT2POINT;    //点移动
                direction = (controlPoint - pos).normalized;    //方向为控制节点-当前位置的单位向量
                speedVector = baseSpeed * direction;        //设置速度向量
                // HandlePoint2Point runs in the same frame, so steering and the arrival check
                // start without an idle frame.
                HandlePoint2Point();
                break;
            case MoveStatus.POINT2POINT:        //节点移动
                soldier.ShowHud(false);
                HandlePoint2Point();
                break;
            case MoveStatus.SHUFFLE:            //抖动
                soldier.ShowHud(false);
                HandleShuffle();
                break;
            case MoveStatus.STOPPED:            //控制兵的血条显隐
                soldier.ShowHud(true);
                break;
            default:
                break;
        }
        // Runs for every valid state; Stop and arrival zero speedVector, so a stopped soldier
        // keeps its place.
        pos += speedVector * moveInterval;      //每次移动都会更新位置
        soldier.Move(pos);                      //在兵移动一个距离变化值
        FaceDirectionUpdate();                  //每次移动调用面对方向更新，转弯操作
    }

    public virtual void SetTarget(Vector2 targetPos)        //设置目标
    {
  
    }
    public virtual void Stop()              //完全停下来都会有停止样式和变化
    {
        moveStatus = MoveStatus.STOPPED;
        speedVector = Vector2.zero;
        soldier.PlayStandAni();
        // This real-time stamp feeds the 0.2 second group-stop check in the neighbour avoidance of
        // HumanMoveHandler.
        lastStopTime = Time.realtimeSinceStartup;
        EventHook.OnSoldierStop(soldier);   //事件钩子回调
    }

    protected float V2SignedAngle(Vector2 from, Vector2 to)        //计算两个向量的角度
    {
        float angle = Vector2.Angle(from, to);                  //unity自带api计算两个夹角
        // Both Vector2 values become Vector3 with z 0, so only the z of the cross product is
        // non-zero. Example: from (1,0) to (0,1) gives z = 1, so the result is -90.
        Vector3 norm = Vector3.Cross(from, to);                 //进行叉乘获得法向量
        //当z>0表示to在from的左边, z<0表示反之, 叉乘都得到z为0为共线
        if (norm.z > 0)             //叉乘结果z大于0则取反，叉乘获得的是垂直于这一平面的方向向量
        {
            angle = -angle;
        }
        return angle;
    }

    protected void GetNextControlPoint()
    {
        if (wayPointList == null)       //没有销路点则返回空
        {
            return;
        }
        // Skips ahead along a straight run of waypoints: the integer step from the current
        // position to the next point is compared with each following step between points, and the
        // index ends on the last point of the run. Example: pos (0,0) with points (1,1), (2,2),
        // (3,3), (3,4) gives step (1,1); (2,2) and (3,3) match and (3,4) does not, so pathIndex
        // ends on (3,3).
        pathIndex++;                    //轨道路径索引或销路点编号++，指向下一个点
        int lastIndex = wayPointList.Count - 1;
        if (pathIndex > lastIndex)      //如果轨道路径索引大于销路点数量则返回
        {
            return;
        }
        Vector2 p = wayPointList[pathIndex];    //p等于当前路径索引对应的点
        int diffInX = (int)p.x - (int)pos.x;    //x = p.x-pos.x;
        int diffInY = (int)p.y - (int)pos.y;    //y = p.y-pos.y;

        
        int lastPX = (int)p.x;
        int lastPY = (int)p.y;
        pathIndex++;                           //索引下移
        while (pathIndex <= lastIndex)         //当销路点编号小于等于销路点个数
        {
            p = wayPointList[pathIndex];       //p为当前路径索引对应的点
            if ((int)p.x - lastPX == diffInX && (int)p.y - lastPY == diffInY)   //判断p.x-lastPX=x; p.y-lastPY=y;
            {
                lastPX = (int)p.x;              
                lastPY = (int)p.y;
                pathIndex++;                    //如果满足条件则指向下一个路径点
            }
            else
            {
                break;
            }
        }
        // Steps back from the first non-matching point, or from Count, onto the last point of the
        // run.
        pathIndex--;
    }

    protected virtual void FaceDirectionUpdate()        //面对方向更新，子类重写
    {

    }

    private List<Vector2> SimpleObstaclePathFind(Vector2 start, Vector2 target)     //简单障碍物寻路，获取可到达的位置
    {
        return SimplePathFinder.Instance().FindPath(start, target);
    }



    /// <summary>
    /// This base version stops at the first waypoint reached; HumanMoveHandler returns to NAVIGATE
    /// instead.
    /// </summary>
    protected virtual void HandlePoint2Point()      //处理节点之间的轨迹
    {
        lastPos = pos;
        Steer();
        if (ReachedWayPoint())                      //兵没停下，走到了目的点则停下
        {
            Stop();
            return;
        }
    }

    protected virtual void HandleShuffle()  //处理抖动，将在子类HumanMoveHandler中实现
    {
        // A missing or dead soldier is left as it is. On arrival the status becomes STOPPED with
        // zero speed, but unlike Stop no stop event fires and lastStopTime is unchanged.
        if (soldier == null || soldier.Hp <= 0)
            return;

        lastPos = pos;
        if (ReachedWayPoint())
        {
            ChangeFaceDirection(direction);
            moveStatus = MoveStatus.STOPPED;
            speedVector = Vector2.zero;
            lastShuffleStopFrame = moveFrame;
            soldier.PlayStandAni();
            soldier.ChangeFaceDirection(direction);

            if (soldier.action != null && soldier.action.actionType == ActionType.AttackBuild)      //如果兵选择攻击建筑，则防方向和建筑对准
            {
                soldier.ChangeFaceDirection(soldier.order.target.GetV2Pos() - soldier.GetV2Pos());
            }
        }
    }

    protected virtual void Steer()      //士兵变向方法，在子类实现
    {
    }
    protected int nextSteerFrame;       //下次变向帧
    protected int nextSteerAvoidFrame;  //下次变向避免的帧

    protected float baseRotateSpeed = 0.17444445f;      //基础转项速度

    protected virtual bool ReachedWayPoint()        //到达目的点
    {
        // A control point lying inside any touching obstacle counts as reached at once.
        foreach (Obstacle item in contactObstacleList)  //如果联系的障碍地图不列表为空时
        {
            if (item == null)
            {
                continue;
            }
            if (item.Contains(controlPoint))            //判断是否包含控制节点，包含则返回true控制节点为障碍点
            {
                return true;
            }
        }
        Vector2 currentPos = pos - controlPoint;        //当前的位置为位置-控制节点
        Vector2 traveledSoFar = pos - startPos;         //旅行到目前的距离=位置-开始位置
        float traveledDist = traveledSoFar.magnitude;   //旅行距离为旅行各基表的模
        float xDis = pos.x - controlPoint.x;            //x距离计算
        float yDis = pos.y - controlPoint.y;            //y距离计算
        float distSq = xDis * xDis + yDis * yDis;       //距离计算的平方
        // Otherwise arrival means being within reachRadius of the control point. Example: with
        // reachRadius 0.32, a soldier 0.3 from the point has arrived and one 0.4 away has not.
        return currentPos.magnitude + soldier.BodyRadius / 2 <= reachRadius || currentPos.magnitude <= reachRadius;
        //当(当前位置模+单位身体半径/2)不超过到达半径时返回true也就是到达
    }
}
