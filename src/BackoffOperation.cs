/*
 * An Operation subtype that stores a back-off speed, distance and direction, each with a private
 * setter; every lifecycle hook (start, execute, finish, end) passes straight to the base
 * Operation.
 */
using UnityEngine;

public class BackoffOperation : Operation
{
    public float Speed { get; private set; }

    public Vector2 Direction { get; private set; }

    public float Distance { get; private set; }

    /// <summary>
    /// Movement bookkeeping for a run: last update time, destination point and current grid
    /// position.
    /// </summary>
    private float _lastUpdatedTime;
    private Vector2 _destination;
    private Int2 _currentGrid;


    public BackoffOperation(Command command, float speed, float distance, Vector2 direction)
    {

    }

    public override void OnStart(Soldier soldier)
    {
        base.OnStart(soldier);
    }

    public override void Execute(Soldier soldier)
    {
        base.Execute(soldier);
    }

    public override void OnFinished(Soldier soldier)
    {
        base.OnFinished(soldier);
    }

    public override void OnEnded(Soldier soldier)
    {
        base.OnEnded(soldier);
    }
}
