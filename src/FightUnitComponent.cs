/*
 * Links a collider's object back to its FightUnit, read by GetGObjFightUnit and Obstacle.Init.
 */
using UnityEngine;

//战斗中转单元组件（士兵和建筑的转接组件）
public class FightUnitComponent : MonoBehaviour
{
    public FightUnit fightUnit { get; set; }    //士兵或者建筑
}
