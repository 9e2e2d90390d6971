/*
 * Shared base component for combat units. It holds identity, stats, health, attack timing and
 * effect ids, keeps a world-space HP bar in sync with health, and maps the unit's position onto
 * the ground plane. Health changes flow through the Hp setter, which clamps the value, refreshes
 * the bar and then calls the OnHpChange hook that subclasses override. Colliders reach their unit
 * through a FightUnitComponent via GetGObjFightUnit, and subclasses drive per-frame logic by
 * overriding SCUpdate.
 */
using UnityEngine;
using System.Collections.Generic;

//战斗单位抽象类，士兵和建筑的父类
public class FightUnit : MonoBehaviour
{
    public int ReplayId;                //用于战斗时区分不同对象
    public string StrId;               //一个无用字段，用于记录兵种策划表配置的string型id
    public int Id;                     //兵种策划表配置的int型id
    public int Size;                   //尺寸大小
    public string ServerId { get; set; }
    public FightUnitType UnitType { get; set; }
    public Transform cachedTr;         //缓存transform，直接获取Transform需要额外开销
    public UISlider HpBar;             //血条
    protected Transform hpBarTr;       //血条的Transform
    public int MaxHp;                  //总生命值
    public int hp;                     //当前生命值
    protected virtual void OnHpChange(int oldHp) { }   //当生命值发生变化时调用

    public void RefreshHpBar()                      //刷新血条方法
    {
        if (HpBar == null)
            return;
        // With MaxHp 100 and hp 30 the fill becomes 0.3. Show/hide only runs while a FightCtrl
        // instance exists and goes through hpBarTr, so hpBarTr has to be set whenever HpBar is.
        HpBar.value = (hp * 1.0f) / MaxHp;              //更换血条值
        
        if (FightCtrl.instance == null)
            return;
        if (hp >= MaxHp)                                //满血则隐藏血条
        {
            if (hpBarTr.gameObject.activeInHierarchy)            
                hpBarTr.gameObject.SetActive(false);            
        }
        else if (!hpBarTr.gameObject.activeInHierarchy)            //否则显示血条
        {
            hpBarTr.gameObject.SetActive(true);
        }
    }
    

    protected Vector3 hpBarPos = Vector3.zero;          //当前血条位置（临时变量）

    public Transform targetPointT;      //结构体心（战斗时默认的目标瞄准点），是个空的gameobj
    public float bulletSpeed;           //子弹飞行速度，如果是闪电类的瞬时攻击，则是攻击范围
    public int Defense;                 //防御力，可以减去部分的攻击

    public int Hp                       //生命值
    {
        get { return hp; }
        // A unit already at 0 keeps 0, increases are ignored at full health, and negatives clamp
        // to 0. Example: MaxHp 100, hp 30, set to -20 gives hp 0 and bar 0, then OnHpChange(30).
        // The bar is refreshed before the hook, so overrides see it current.
        set
        {
            int oldHp = hp;
            if (oldHp <= 0)       //已死亡则不再更新生命值
                return;
            if (hp == MaxHp && value > hp)      //满生命了且加血的话
                return;
            hp = value;

            if (hp < 0)         //负血了则归0
                hp = 0;
            RefreshHpBar();     //先刷新血条

            OnHpChange(oldHp);  //之后执行定制方法（存在不会立即刷新血条的方法）
        }
    }

    public int AirAttack;               //防空值
    public int GroundAttack;            //对地值
    public Side side;                   //阵营，主攻or防守
    public FightUnitComponent fightUnitComp { get; set; }   //符合当前对象的碰撞体上的那个脚本（便于使用中转脚本访问到该对戏那个）

    public int lastAttackFrame;         //上次攻击的帧间隔
    public int attackIntervalFrame;     //最大攻击的帧间隔
    public float Radius;                //包围半径（children hit moveObstacle）
    public float AttackRadius { get; set; }    //攻击距离（children hit moveObstacle）
    
    public int Level { get; set; }      //兵的等级（兵种品质）

    /// <summary>
    /// Returns null when the collider has no FightUnitComponent, so callers must check the result
    /// before use.
    /// </summary>
    public static FightUnit GetGObjFightUnit(Collider col)       //获取单位的辅助脚本     
    {
        FightUnitComponent component = col.GetComponent<FightUnitComponent>();
        if (component == null)
            return null;
        return component.fightUnit;
    }

    public string HitEffectId { get; protected set; }           //被击打特效
    public virtual void PlayHitEffect(string effectId) { }      //播放击打特效

    protected string shotEffectId;          //射击特效
    protected string shotAudioId;           //射击音效
    protected string hitAudioId;            //被击打音效

    protected virtual void InitShotPosParentT() { shotPosParentT = transform; }

    protected Transform shotPosParentT;     //击打位置，是个空的gameobj

    public virtual void PlayShotEffect()
    {
        UtilLog.LogNormal("parent PlayShotEffect~~~~~~~~~~");
        if (shotAudioId != null)
            AudioManager.PlayOnceLimited(shotAudioId);
    }


    /// <summary>
    /// Unlike PlayShotEffect, this also skips an empty id before asking AudioManager to play.
    /// </summary>
    public virtual void PlayShotAudio()
    {
        if (shotAudioId == null || shotAudioId.Length == 0)
            return;
        AudioManager.PlayOnceLimited(shotAudioId);
    }

    protected List<Transform> fs;

    public Weapon weapon;


    protected Vector3 lastShotPos;                 //上一次的射击位置（子类去设置当前值）
    public virtual Vector3 GetLastShotPos()         //返回最后一次射击的位置（子类实现具体值）
    {
        return lastShotPos;
    }

    /// <summary>
    /// Drops height: world x becomes Vector2 x and world z becomes Vector2 y, the plane the move
    /// handlers steer in.
    /// </summary>
    public virtual Vector2 GetV2Pos()               //返回自己的位置
    {
        Vector3 pos = transform.position;
        return new Vector2(pos.x, pos.z);
    }

    public virtual void SCUpdate()                  //每帧调用的方法，被子类override
    {
    }
}
