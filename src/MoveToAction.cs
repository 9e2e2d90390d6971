/*
 * Starts a move to a fixed point by clearing the shot effect and handing the destination to
 * moveHandler. SCUpdate is not overridden, so the action does nothing per tick.
 */
using UnityEngine;

public class MoveToAction : Action
{
    Vector2 target;

    public MoveToAction(Soldier soldier, Vector2 target)
    {
        this.actionType = ActionType.MoveTo;
        this.target = target;
        this.soldier = soldier;
        this.soldier.DeleteShotEffect();
        this.soldier.moveHandler.SetTarget(this.target);
        if((bool)FightCtrl.instance)
        {
            this.startFrame = FightCtrl.instance.Frame;
        }

    }
}
