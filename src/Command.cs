/*
 * Holds a soldier's path command: its grid path, step, type and soldier. CurrentOp is built lazily
 * by MakeCurrentOp and cached. Because the base version returns null, the getter calls it again on
 * each access until a subclass returns an operation.
 */
using System.Collections.Generic;
using Seldenor.Pathfinding;

public class Command
{
    private Operation _CurrentOp;

    public Command() { }

    public int Step { get; set; }

    public List<GridNode> Path { get; set; }

    public CommandType Type { get; set; }

    public Operation CurrentOp
    {
        get { return _CurrentOp ?? (_CurrentOp = MakeCurrentOp()); }
    }

    public Soldier Soldier { get; set; }

    protected void MakeMoveToNextGridOp()
    {
        if (Path == null || Path.Count == 0)
        {
            _CurrentOp = null;
        }
    }

    public virtual void OnOpFinished()
    {
    }

    protected virtual Operation MakeCurrentOp()
    {
        return null;
    }

    protected virtual void OnSoldierDead()
    {

    }

    private GridNode GetNextGrid()
    {
        return Path[0];
    }
}
