/*
 * Moves a soldier toward a moving target by resetting the move handler's destination every third
 * tick. It ends itself and stops movement once the target is gone or dead.
 */
using UnityEngine;

public class ChaseSoldierAction : Action
{
    private const int updateFrame = 7;
    private int frame;
    private Vector2 lastPos;

    public ChaseSoldierAction(Soldier soldier, Soldier target)
    {
        this.actionType = ActionType.ChaseSoldier;
        this.target = target;
        this.soldier = soldier;
        this.soldier.DeleteShotEffect();
        this.soldier.moveHandler.SetTarget(this.target.GetV2Pos());
        lastPos = target.GetV2Pos();

        this.soldier.OnTargetChanged(target);
    }

    public override void SCUpdate()
    {
        if (this.target == null || (bool)this.target && this.target.Hp <= 0)
        {
            soldier.moveHandler.Stop();
            soldier.action = null;
            return;
        }
        // The counter starts at 0, so the first re-path after the constructor happens on the third
        // tick; every 20th tick also reports key state.
        frame++;
        if (frame % 3 == 0)
        {
            soldier.moveHandler.SetTarget(this.target.GetV2Pos());
        }
        if (frame % 20 == 0)
        {
            FightCtrl.instance.fightLogic.KeyState(null, soldier);
        }
    }
}
