/*
 * Circular blocker attached under a unit. AddObstacle instantiates the collider prefab, and Init
 * parents it, sizes its sphere, names it "obstacle" so ObstDetector reacts to it, puts it on the
 * BuildingObstacle layer and links the parent's FightUnit when one exists. Move handlers read
 * GetV2Pos for steering and Contains for waypoint checks.
 */
using UnityEngine;


public class Obstacle : MonoBehaviour           //障碍物
{
    public float radius;                        //半径
    private Vector2 center;                     //中心
    public int Id;
    /// <summary>
    /// Shared by all obstacles; Init pre-increments it, so the first obstacle gets Id 1.
    /// </summary>
    static public int incrId = 0;               //障碍物Id，通过++逐次增加

    public FightUnit fightUnit;

    public static Obstacle AddObstacle(Transform parentT, float radius)     //添加障碍物
    {
        string bundleName = string.Format("Colliders/Obstacle.prefab");     //获取路径名称
        Object asset = AssetManager.GetAsset(bundleName);                   
        GameObject instance_go = (GameObject)GameObject.Instantiate(asset);         //实例化障碍物游戏对象
        Obstacle ob = instance_go.GetComponent<Obstacle>();                 //获取障碍物组件
        ob.Init(parentT, radius);                                           //将障碍物对象和半径传进去
        return ob;
    }

    public static Obstacle AddBuildObstacle(Transform parentT, int size)            //添加建筑障碍物
    {
        // Example: size 3 gives radius 0.9; size 1 gives 0.
        return AddObstacle(parentT, (size - 1) * 0.45f);                            //得到半径后创建障碍物
    }

    public void Init(Transform parentT, float radius)               //初始化障碍物                          
    {
        FightUnitComponent comp = parentT.GetComponent<FightUnitComponent>();       //获取障碍物的战平模型脚本
        // Without a FightUnitComponent on the parent, fightUnit stays null, and SteerObstacle
        // treats the obstacle as always live.
        if (comp)
            fightUnit = comp.fightUnit;                                             //设置战斗单元为模型脚本携带的战斗模型
        transform.parent = parentT;                                                 //使障碍物是模型的子节点
        transform.localPosition = Vector3.zero;                                     //设置障碍物相对于模型父节点的坐标值变化为0
        SphereCollider col = (SphereCollider)collider;          
        this.radius = col.radius = radius;                                          //半径为球形
        gameObject.name = "obstacle";                                               //游戏对象名称为obstacle
        gameObject.layer = LayerMask.NameToLayer("BuildingObstacle");               //设置为BuildingObstacle层
        Id = ++incrId;                                                              //障碍物的Id
        center = new Vector2(parentT.position.x, parentT.position.z);               //初始化中心为障碍物中心，用障碍物的x和z
    }

    public Vector2 GetV2Pos()           //获取v2位置值
    {
        Vector3 pos = transform.position;       //获取传进来的障碍物父节点的Transform的position属性值
        return new Vector2(pos.x, pos.z);       //生成一个新的Vector2来充当当前对象的位置值
    }

    public bool Contains(Vector2 point)         //计算寻路点离障碍物包含点的距离是否小于等于半径
    {
        // Measures from the parent position captured in Init, while GetV2Pos reads the current
        // transform; points exactly on the edge count as inside.
        return (point - center).magnitude <= radius;
    }
}
