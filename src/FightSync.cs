/*
 * Queues fight events and sends them in one batch through TcpRpc.SyncFightEvent. Each Add method
 * appends a small list that starts with an event code (1 deploy, 2 soldier hp change, 3 building
 * hp), followed by the server id and, for the hp events, an int. SyncAllEvent sends the queue,
 * records the send time and starts a fresh list. DumbSync overrides every method with an empty
 * body, so nothing is queued or sent.
 */
using System.Collections.Generic;

public class FightSync
{
    public FightSync()
    {
        LastSyncTime = 0;
        // The construction time is taken from realtimeSinceStartup, the same clock SyncAllEvent
        // uses for LastSyncTime.
        _startTime = UnityEngine.Time.realtimeSinceStartup;
    }

    static readonly int DEPLOY_EVENT = 1;
    static readonly int SOLDIER_HP_CHANGE_EVENT = 2;
    static readonly int SUB_BUILD_HP_EVENT = 3;
	protected float _startTime;//开始时间

    public float LastSyncTime
    {
        get;
        set;
    }

    List<object> eventList = new List<object>();

    public virtual void SyncAllEvent()
    {
        // An empty queue sends nothing and leaves LastSyncTime unchanged.
        if (eventList.Count == 0)
        {
            return;
        }
		LastSyncTime = UnityEngine.Time.realtimeSinceStartup;
        TcpRpc.SyncFightEvent(eventList);
        // A new list replaces the old one rather than clearing it, so the list already passed to
        // SyncFightEvent keeps its contents.
        eventList = new List<object>();
    }

    public virtual void AddDeployEvent(string serverId)
    {
        var eventData = new List<object>();
        eventData.Add(DEPLOY_EVENT);
        eventData.Add(serverId);
        eventList.Add(eventData);
    }

    public virtual void AddSoldierHpChangeEvent(string serverId, int newHp)
    {
        var eventData = new List<object>();
        eventData.Add(SOLDIER_HP_CHANGE_EVENT);
        eventData.Add(serverId);
        eventData.Add(newHp);
        eventList.Add(eventData);
    }

    public virtual void AddSubBuildHpEvent(string serverId, int subbedHp)
    {
        var eventData = new List<object>();
        eventData.Add(SUB_BUILD_HP_EVENT);
        eventData.Add(serverId);
        eventData.Add(subbedHp);
        eventList.Add(eventData);
    }

}

/// <summary>
/// NewbieFight installs this class so that tutorial fights record and send no events.
/// </summary>
public class DumbSync : FightSync
{
    public override void SyncAllEvent()
    {
    }
    public override void AddDeployEvent(string serverId)
    {
    }
    public override void AddSubBuildHpEvent(string serverId, int subbedHp)
    {
    }
    public override void AddSoldierHpChangeEvent(string serverId, int newHp)
    {
    }
}
