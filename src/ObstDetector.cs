/*
 * Trigger sensor that reports colliders named "obstacle" to its soldier as they enter and leave;
 * nothing is reported until an Init binds a soldier.
 */
using UnityEngine;


public class ObstDetector : MonoBehaviour               //障碍物检测器
{
    private Soldier soldier;
    public float length;

    public void Init(Soldier soldier, float length, float radius)    //初始化
    {
        this.soldier = soldier;             //拥有该障碍物检测器的兵
        CapsuleCollider col = (CapsuleCollider)collider;     
        col.radius = radius;
        // The capsule starts at the soldier and reaches length forward along local z, since its
        // centre sits at half the height; steerOneObstacle reads length.
        this.length = col.height = length;              //探测长度为该对象的中心的z方向的高度
        col.center = new Vector3(0, 0, length / 2);
        transform.localPosition = Vector3.zero;         //当前探测器对兵进行焦点偏移
    }

    /// <summary>
    /// Binds the soldier only, leaving the collider as already configured.
    /// </summary>
    public void Init(Soldier soldier)
    {
        this.soldier = soldier;
    }

    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == "obstacle" && soldier != null)       //如果碰撞的是障碍物
        {
            soldier.AddCloseObstacle(col);                              //兵添加接近障碍物
        }
    }

    public void OnTriggerExit(Collider col)                  //当触发退出障碍物时
    {
        if (col.gameObject.name == "obstacle" && soldier != null)             //如果退出的是障碍物                       
        {
            soldier.RemoveCloseObstacle(col);                           //兵删除接近的障碍物
        }

    }
}
