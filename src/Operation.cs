/// <summary>
/// One step of a Command (Command.CurrentOp), run on the command's soldier: OnStart once, Execute
/// while it runs, OnFinished when it completes and OnEnded when it is left either way. The base
/// steps do nothing; each kind of operation overrides the ones it needs.
/// </summary>
public class Operation
{
	public Operation() {}

	public virtual void OnStart(Soldier soldier)
	{
	}

	public virtual void Execute(Soldier soldier)
	{
	}

	public virtual void OnFinished(Soldier soldier)
	{
	}

	public virtual void OnEnded(Soldier soldier)
	{
	}
}
