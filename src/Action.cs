/*
 * Base class for a soldier's per-frame actions: subclasses override SCUpdate, and assigning target
 * calls the soldier's OnTargetChanged before the new value is stored.
 */
using UnityEngine;

public class Action
{
    public ActionType actionType;
    private FightUnit _target;
    public int startFrame;
    public Soldier soldier;

    public Action() {}

    public virtual void SCUpdate()
    {
    }

    public FightUnit target
    {
        get
        {
            return _target;
        }
        set
        {
            if (soldier != null)
            {
                soldier.OnTargetChanged(value);
            }
            _target = value;
        }
    }
}
