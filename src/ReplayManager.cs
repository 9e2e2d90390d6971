using ProtoBuf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Manages replay function.
/// </summary>
public class ReplayManager : MonoBehaviour
{
	/// <summary>
	/// Data model of a simple playback record frame, which can describe the all action during the interval.
	/// </summary>
    [ProtoContract]
    public class ReplayClip
    {
        /// <summary>
        /// Gets or sets the initial state of all buildings.
        /// </summary>
        [ProtoMember(1)]
        public List<BuildInitState> InitialState { get; set; }

        /// <summary>
        /// Gets or sets the list of frames.
        /// </summary>
        [ProtoMember(3)]
        public List<Frame> Frames { get; set; }

        /// <summary>
        /// Gets or sets the length of the clip.
        /// </summary>
        [ProtoMember(4)]
        public float Length { get; set; }

        /// <summary>
        /// Gets or sets the initial state of defense soldiers.
        /// </summary>
        [ProtoMember(2)]
        public List<SoldierState> InitialSoldierState { get; set; }
    }

    /// <summary>
    /// Single frame.
    /// </summary>
    [ProtoContract]
    public class Frame
    {
        /// <summary>
        /// Gets or sets the delta time to the next frame..
        /// </summary>
        [ProtoMember(1)]
        public float DeltaToNextFrame { get; set; }

        /// <summary>
        /// Gets or sets the time since the start of the battle.
        /// </summary>
        [ProtoMember(4)]
        public float FramTime { get; set; }
        
        /// <summary>
        /// Gets or sets the id of next frame.
        /// </summary>
        [ProtoMember(5)]
        public int NextFrame { get; set; }

        /// <summary>
        /// Gets or sets the building which has state changed.
        /// </summary>
        [ProtoMember(2)]
        public BuildState StateChangedBuilding { get; set; }

        /// <summary>
        /// Gets or sets the soldier which has action changed.
        /// </summary>
        [ProtoMember(3)]
        public SoldierState Soldier { get; set; }
    }

    /// <summary>
    /// Initial state of a building. The state will be added respectively to each constructed building instance.
    /// </summary>
    [ProtoContract]
    public class BuildInitState
    {
        /// <summary>
        /// Gets or sets the identifier which matches with building instance's id.
        /// </summary>
        [ProtoMember(1)]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the building type.
        /// </summary>
        [ProtoMember(2)]
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the position of the building.
        /// </summary>
        [ProtoMember(3)]
        public float[] Pos { get; set; }

        /// <summary>
        /// Gets or sets the level of the building.
        /// </summary>
        [ProtoMember(4)]
        public int Level { get; set; }
    }

    /// <summary>
    /// State of a building. If State == Attacking, the target.Id is gotten from Target.
    /// </summary>
    [ProtoContract]
    public class BuildState
    {
        /// <summary>
        /// Gets or sets the identifier which matches with building instance's id.
        /// </summary>
        [ProtoMember(1)]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        [ProtoMember(2)]
        public byte State { get; set; }

        /// <summary>
        /// Gets or sets the target identifier. It is null if the building is not attacking.
        /// </summary>
        [ProtoMember(3)]
        public int? Target { get; set; }
    }

    /// <summary>
    /// The state of a soldier. If State is Moving, the direction is gotten from Soldier.Pos. If State = Attacking, the target id is gotten from Target.
    /// </summary>
    [ProtoContract]
    public class SoldierState
    {
        /// <summary>
        /// Gets or sets the identifier which is distributed by battle logic.
        /// </summary>
        [ProtoMember(9)]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        [ProtoMember(2)]
        public float[] Pos { get; set; }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        [ProtoMember(5)]
        public byte? State { get; set; }
        
        /// <summary>
        /// Gets or sets the target identifier which will be weapon type.
        /// </summary>
        [ProtoMember(6)]
        public int? Target { get; set; }

        /// <summary>
        /// Gets or sets the soldier type.
        /// </summary>
        [ProtoMember(1)]
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the heath point.
        /// </summary>
        [ProtoMember(3)]
        public float? Hp { get; set; }

        /// <summary>
        /// Gets or sets the max heath point.
        /// </summary>
        [ProtoMember(4)]
        public int? MaxHp { get; set; }

        /// <summary>
        /// Gets or sets the side of the Building, which is at BattleLogic.Side
        /// </summary>
        [ProtoMember(7)]
        public byte? Side { get; set; }

        /// <summary>
        /// Gets or sets the level.
        /// </summary>
        [ProtoMember(8)]
        public int? Level { get; set; }
    }

    /// <summary>
    /// The identifier of the last playback on the running app.
    /// </summary>
    public static string vid = string.Empty;

    /// <summary>
    /// The compact list form is positional: id, position, state (0 when missing), target (-1 when
    /// missing), then optional trailing fields. The reader relies on this order.
    /// </summary>
    private static List<object> SoldierStateToJson(SoldierState ss)
    {
        List<object> json = new List<object>();
        
        json.Add(ss.Id);
        
        List<object> jsonPos = null;
        if (ss.Pos != null)
        {
            jsonPos = new List<object>();
            jsonPos.Add(ss.Pos[0]);
            jsonPos.Add(ss.Pos[1]);
        }

        json.Add(jsonPos);

        if (!ss.State.HasValue)
        {
            json.Add((byte)0);
        }
        else
        {
            json.Add(ss.State.Value);
        }

        if (!ss.Target.HasValue)
        {
            json.Add(-1);
        }
        else
        {
            json.Add(ss.Target.Value);
        }

        // The optional fields are only positional. If an earlier one is missing while a later one
        // is present, the reader assigns the values to the wrong fields.
        if (!string.IsNullOrEmpty(ss.Type))
        {
            json.Add(ss.Type);
        }

        if (ss.Hp.HasValue)
        {
            json.Add(ss.Hp.Value);
        }

        if (ss.MaxHp.HasValue)
        {
            json.Add(ss.MaxHp.Value);
        }

        if (ss.Side.HasValue)
        {
            json.Add(ss.Side.Value);
        }

        if (ss.Level.HasValue)
        {
            json.Add(ss.Level.Value);
        }

        return json;
    }

    public static SoldierState JsonToSoldierState(List<object> json)
    {
        SoldierState ss = new SoldierState();
        ss.Id = Convert.ToInt32(json[0]);
        List<object> jsonPos = (List<object>)json[1];
        if (jsonPos != null)
        {
            ss.Pos = new float[] { float.Parse(jsonPos[0].ToString()), float.Parse(jsonPos[1].ToString()) };
        }
        else
        {
            ss.Pos = null;
        }

        // A missing state was written as 0, so it reads back as state 0 and never as null.
        ss.State = Convert.ToByte(json[2]);
        // -1 means no target, so a real target id of -1 cannot be stored.
        ss.Target = Convert.ToInt32(json[3]) == -1 ? null : (int?)Convert.ToInt32(json[3]);

        ss.Type = null;
        ss.Hp = null;
        ss.MaxHp = null;
        ss.Side = null;
        ss.Level = null;

        if (json.Count > 4)
        {
            ss.Type = json[4].ToString();
        }

        if (json.Count > 5)
        {
            ss.Hp = float.Parse(json[5].ToString());
        }

        if (json.Count > 6)
        {
            ss.MaxHp = Convert.ToInt32(json[6]);
        }

        if (json.Count > 7)
        {
            ss.Side = Convert.ToByte(json[7]);
        }

        if (json.Count > 8)
        {
            ss.Level = Convert.ToInt32(json[8]);
        }

        return ss;
    }

    public static List<object> BuildStateToJson(BuildState bs)
    {
        List<object> json = new List<object>();
        json.Add(bs.Id);
        json.Add(bs.State);
        if (bs.Target.HasValue)
        {
            json.Add(bs.Target.Value);
        }

        return json;
    }

    public static BuildState JsonToBuildState(List<object> json)
    {
        BuildState bs = new BuildState();
        bs.Id = Convert.ToInt32(json[0]);
        bs.State = Convert.ToByte(json[1]);
        bs.Target = null;
        if (json.Count > 2)
        {
            bs.Target = Convert.ToInt32(json[2]);
        }

        return bs;
    }

    public static List<object> BuildInitStateToJson(BuildInitState bis)
    {
        List<object> json = new List<object>();
        json.Add(bis.Id);
        json.Add(bis.Type);
        List<object> jsonPos = new List<object>();
        jsonPos.Add(bis.Pos[0]);
        jsonPos.Add(bis.Pos[1]);
        jsonPos.Add(bis.Pos[2]);
        json.Add(jsonPos);
        json.Add(bis.Level);

        return json;
    }

    public static BuildInitState JsonToBuildInitState(List<object> json)
    {
        BuildInitState bis = new BuildInitState();
        bis.Id = Convert.ToInt32(json[0]);
        bis.Type = json[1].ToString();
        List<object> jsonPos = (List<object>)json[2];
        bis.Pos = new float[] { float.Parse(jsonPos[0].ToString()), float.Parse(jsonPos[1].ToString()), float.Parse(jsonPos[2].ToString()) };
        bis.Level = Convert.ToInt32(json[3]);

        return bis;
    }

    public static List<object> FrameToJson(Frame frame)
    {
        List<object> json = new List<object>();
        json.Add(frame.DeltaToNextFrame);
        json.Add(frame.FramTime);
        json.Add(frame.NextFrame);
        if (frame.StateChangedBuilding != null)
        {
            json.Add(BuildStateToJson(frame.StateChangedBuilding));
        }
        else
        {
            json.Add(-1);
        }

        if (frame.Soldier != null)
        {
            json.Add(SoldierStateToJson(frame.Soldier));
        }
        else
        {
            json.Add(-1);
        }

        return json;
    }

    public static Frame JsonToFrame(List<object> json)
    {
        Frame frame = new Frame();
        frame.DeltaToNextFrame = float.Parse(json[0].ToString());
        frame.FramTime = float.Parse(json[1].ToString());
        frame.NextFrame = Convert.ToInt32(json[2]);
        // A missing building or soldier was written as -1. A boxed long here is taken to mean
        // that, so the parser must produce integers as long.
        if (json[3] is long)
        {
            frame.StateChangedBuilding = null;
        }
        else
        {
            frame.StateChangedBuilding = JsonToBuildState((List<object>)json[3]);
        }

        if (json[4] is long)
        {
            frame.Soldier = null;
        }
        else
        {
            frame.Soldier = JsonToSoldierState((List<object>)json[4]);
        }

        return frame;
    }

    public static List<object> ReplayClipToJson(ReplayClip clip)
    {
        List<object> json = new List<object>();

        List<object> jsonInitialState = new List<object>();
        foreach (BuildInitState bis in clip.InitialState)
        {
            jsonInitialState.Add(BuildInitStateToJson(bis));
        }

        json.Add(jsonInitialState);
        List<object> jsonFrames = new List<object>();
        foreach (Frame frame in clip.Frames)
        {
            jsonFrames.Add(FrameToJson(frame));
        }

        json.Add(jsonFrames);
        json.Add(clip.Length);

        // The fourth element is written only when initial soldiers exist, and the reader checks
        // the count to match.
        if (clip.InitialSoldierState == null)
        {
            return json;
        }

        List<object> jsonDefs = new List<object>();
        foreach (SoldierState def in clip.InitialSoldierState)
        {
            jsonDefs.Add(SoldierStateToJson(def));
        }

        json.Add(jsonDefs);
        return json;
    }

    public static ReplayClip JsonToClip(List<object> json)
    {
        ReplayClip clip = new ReplayClip();

        List<BuildInitState> initialState = new List<BuildInitState>();
        List<object> jsonInitState = (List<object>)json[0];
        foreach (object jsonInit in jsonInitState)
        {
            initialState.Add(JsonToBuildInitState((List<object>)jsonInit));
        }

        clip.InitialState = initialState;

        List<Frame> frames = new List<Frame>();
        List<object> jsonFrames = (List<object>)json[1];
        foreach (object jsonFrame in jsonFrames)
        {
            frames.Add(JsonToFrame((List<object>)jsonFrame));
        }

        clip.Frames = frames;
        clip.Length = float.Parse(json[2].ToString());
        clip.InitialSoldierState = null;
        if (json.Count > 3)
        {
            List<SoldierState> defSoldiers = new List<SoldierState>();
            List<object> jsonDefs = (List<object>)json[3];
            foreach (List<object> jsonDef in jsonDefs)
            {
                defSoldiers.Add(JsonToSoldierState(jsonDef));
            }

            clip.InitialSoldierState = defSoldiers;
        }

        return clip;
    }

	/// <summary>
	/// Gets a value indicating whether the replay manager is recording now.
	/// </summary>
    public static bool IsStarted
    {
        get { return isRecording; }
    }

	/// <summary>
	/// The recording switch.
	/// </summary>
    private static bool isRecording = false;

	/// <summary>
	/// The start time.
	/// </summary>
    private static float globalStartTime = 0f;

	/// <summary>
	/// Frame counter in recording.
	/// </summary>
    private static int stateFrameCount;

	/// <summary>
	/// The time of last state update.
	/// </summary>
    private static float lastStateFrameTime;

	/// <summary>
	/// Initial state of building.
	/// </summary>
    private static List<BuildInitState> buildings;

	/// <summary>
	/// Initial state of defense soldiers.
	/// </summary>
    private static List<SoldierState> defSoldiers;

	/// <summary>
	/// Frame counter of recording.
	/// </summary>
    private static List<Frame> frames;

	/// <summary>
	/// The saved clip when stopping recording.
	/// </summary>
    private static ReplayClip savedClip;

	/// <summary>
	/// The data array of clip after serialization.
	/// </summary>
    private static byte[] serializedBytes;

	/// <summary>
	/// The recorded added soldiers, which will be used to detect soldier added/updated.
	/// </summary>
    private static List<int> addedSoldiers;

	/// <summary>
	/// Records the index of soldier recorded in frame list, so we can update one key frame rather than record new ones.
	/// </summary>
    private static Dictionary<int, int> soldierIndexedKeyFrame;

	/// <summary>
	/// Cached position, used when recording.
	/// </summary>
    private static Dictionary<int, Vector3> soldierCachedPos;

	/// <summary>
	/// Cached actions, used when recording.
	/// </summary>
    private static Dictionary<int, ReplayState> soldierCachedState;

    private static ReplayClip sourceClip;

    private static Dictionary<int, ReplayBuilding> playbackBuildings;

    private static Dictionary<int, ReplaySoldier> playbackSoldiers;

    private static bool isPlayingBack = false;

    private static float startTime;

    private static float runTime;

    private static float nextFrameTime;

    private static int currentFrame;

    private static float deltaToNextFrame;

    private static ReplayUi ui;

    private static bool isPlayBackEnded = true;

    private static float currentSpeed = 1f;

    private static bool isNewFrame;

    private static bool isWaitingDownload;

    private static ReplayManager instance;

    /// <summary>
    /// Starts to record playback.
    /// </summary>
    public static void StartRecord()
    {
        // Unity's overloaded bool conversion also treats a destroyed instance as missing.
        if (instance == false) return;
        globalStartTime = Time.realtimeSinceStartup;
        stateFrameCount = 0;
        isRecording = true;
        lastStateFrameTime = 0f;
        frames = new List<Frame>();
        buildings = new List<BuildInitState>();
        defSoldiers = new List<SoldierState>();
        addedSoldiers = new List<int>();
        soldierIndexedKeyFrame = new Dictionary<int, int>();
        soldierCachedPos = new Dictionary<int, Vector3>();
        soldierCachedState = new Dictionary<int, ReplayState>();

        // Set building init info to be recorded.
        SetInitBuildings(new List<FightBuilding>(FightCtrl.instance.fightLogic.AllBuildings.Values));

        // Set soldier init info to be recorded.
        SetInitSoldiers(new List<Soldier>(FightCtrl.instance.fightLogic.AllSoldiers.Values));
    }

    private static void SetInitSoldiers(List<Soldier> soldiers)
    {
        foreach (Soldier s in soldiers)
        {
            defSoldiers.Add(new SoldierState
            {
                Id = s.ReplayId,
                Pos = new float[] { s.transform.position.x, s.transform.position.z },
                Type = s.Type,
                Side = (byte)s.side,
                MaxHp = s.MaxHp,
                Hp = s.Hp,
                Level = s.Level,
                State = (byte)s.ReplayState,
                Target = null
            });
            // Initial soldiers count as already added, so their later keyframes carry only the
            // changing fields.
            addedSoldiers.Add(s.ReplayId);
        }
    }

    public static void SetInitBuildings(List<FightBuilding> builds)
    {
        foreach (FightBuilding bld in builds)
        {
            buildings.Add(new BuildInitState
            {
                Id = bld.ReplayId,
                Pos = new float[] { bld.transform.position.x, bld.transform.position.y, bld.transform.position.z },
                Type = bld.BldType,
                Level = bld.Level
            });
        }
    }

    /// <summary>
    /// Adds the current state as a keyframe into the record.
    /// </summary>
    /// <param name="stateChangedBuilding">The building whose state has been changed.</param>
    /// <param name="actionChangedSoldier">The soldier whose state has been changed.</param>
    /// <remarks>Only one of the parameters is allowed to be not null.</remarks>
    public static void AddKeyFrame(FightBuilding stateChangedBuilding, Soldier actionChangedSoldier)
    {
        if (!isRecording) return;
        if (stateChangedBuilding == null && actionChangedSoldier == null) return;
        try
        {
            AddKeyFrameInternal(stateChangedBuilding, actionChangedSoldier);
        }
        catch (Exception ex)
        {
            UtilLog.LogException(ex.ToString());
        }
    }

    /// <summary>
    /// Adds the current state as a keyframe into the record.
    /// </summary>
    /// <param name="stateChangedBuilding">The building whose state has been changed.</param>
    /// <param name="actionChangedSoldier">The soldier whose state has been changed.</param>
    private static void AddKeyFrameInternal(FightBuilding stateChangedBuilding, Soldier actionChangedSoldier)
    {
        // Get current time.
        float currentRealtime = Time.realtimeSinceStartup;

        // Update the delta time to last frame.
        Frame lastFrame = null;
        // A frame's delta is only known when the next frame arrives, so the previous frame is
        // patched here. The last frame therefore keeps a delta of 0.
        if (stateFrameCount > 0)
        {
            lastFrame = frames[stateFrameCount - 1];
            lastFrame.DeltaToNextFrame = currentRealtime - lastStateFrameTime;
        }

        // Create
        BuildState bd = null;
        if (stateChangedBuilding != null)
        {
            bd = new BuildState
            {
                Id = stateChangedBuilding.ReplayId,
                State = (byte)stateChangedBuilding.ReplayState,
                Target = stateChangedBuilding.Target == null ? null : (int?)stateChangedBuilding.Target.ReplayId
            };
        }

        SoldierState ss = null;
        if (actionChangedSoldier != null)
        {
            // The first keyframe of a soldier not known from the initial state carries Type, Side,
            // hp and level, which are needed to spawn it in playback. Later keyframes leave them
            // null to keep frames small.
            bool isAddedSoldier = addedSoldiers.Contains(actionChangedSoldier.ReplayId);

            // Get position.
            float[] pos = new float[] { actionChangedSoldier.transform.position.x, actionChangedSoldier.transform.position.z };
            if (soldierCachedPos.ContainsKey(actionChangedSoldier.ReplayId))
            {
                Vector3 posInRecord = soldierCachedPos[actionChangedSoldier.ReplayId];
                // Moves shorter than 0.1 units store no position, and playback falls back to the
                // soldier's current position. The cached position is still refreshed, so small
                // steps do not add up against an old reference.
                if (Vector3.Distance(posInRecord, actionChangedSoldier.transform.position) < 0.1f)
                {
                    pos = null;
                }

                soldierCachedPos[actionChangedSoldier.ReplayId] = actionChangedSoldier.transform.position;
            }
            else
            {
                soldierCachedPos.Add(actionChangedSoldier.ReplayId, actionChangedSoldier.transform.position);
            }

            // Create state.
            if (actionChangedSoldier.ReplayState == ReplayState.Dead)
            {
                ss = new SoldierState
                {
                    Id = actionChangedSoldier.ReplayId,
                    Pos = pos,
                    State = (byte)ReplayState.Dead,
                    Target = null,
                    Type = null
                };
            }
            else
            {
                int? target = actionChangedSoldier.target == null
                    ? null
                    : (int?)actionChangedSoldier.target.ReplayId;
                ss = new SoldierState
                {
                    Id = actionChangedSoldier.ReplayId,
                    Pos = pos,
                    State = (byte)actionChangedSoldier.ReplayState,
                    Target = actionChangedSoldier.ReplayState == ReplayState.Attacking
                        ? target
                        : null,

                    // Only update these properties when adding a soldier for the first time.
                    Type = isAddedSoldier ? null : actionChangedSoldier.Type,

                    // If the soldier is a help one, it is set to side 2.
                    Side = isAddedSoldier ? null : (byte?)(actionChangedSoldier.isHelpSoldier ? 2 : (byte)actionChangedSoldier.side),
                    MaxHp = isAddedSoldier ? null : (int?)actionChangedSoldier.MaxHp,
                    Hp = isAddedSoldier ? null : (float?)actionChangedSoldier.Hp,
                    Level = isAddedSoldier ? null : (int?)actionChangedSoldier.Level
                };

                if (!isAddedSoldier)
                {
                    addedSoldiers.Add(actionChangedSoldier.ReplayId);
                }
            }

            // Update index or create one.
            if (soldierIndexedKeyFrame.ContainsKey(actionChangedSoldier.ReplayId))
            {
                // Pre-key-frame info update.
                int index = soldierIndexedKeyFrame[actionChangedSoldier.ReplayId];
                Frame preKeyFrame = frames[index];
                if (preKeyFrame.Soldier.Id != actionChangedSoldier.ReplayId)
                {
                    UtilLog.LogError("Should not happen.");
                    // Returning here skips adding the frame and the increment, so neither the
                    // frame list nor the count changes.
                    return;
                }

                preKeyFrame.NextFrame = stateFrameCount;

                // Update current index.
                soldierIndexedKeyFrame[actionChangedSoldier.ReplayId] = stateFrameCount;
            }
            else
            {
                soldierIndexedKeyFrame.Add(actionChangedSoldier.ReplayId, stateFrameCount);
            }
        }

        // Add frame.
        Frame newFrame = new Frame
        {
            StateChangedBuilding = bd,
            Soldier = ss,
            FramTime = currentRealtime - globalStartTime
        };
        frames.Add(newFrame);

        // Update state.
        stateFrameCount++;
        lastStateFrameTime = currentRealtime;
    }

    /// <summary>
    /// Stops the recording.
    /// </summary>
    public static void StopRecord()
    {
        if (!isRecording)
        {
            return;
        }

        try
        {
            StopRecordInternal();
        }
        catch (Exception ex)
        {
            isRecording = false;
            UtilLog.LogException(ex.ToString());
        }
    }

    /// <summary>
    /// Stops the recording.
    /// </summary>
    private static void StopRecordInternal()
    {
        // Get total length.
        float length = 0f;
        // Length is the sum of the deltas, which equals the last frame's FramTime. The time before
        // the first keyframe is not counted.
        foreach (Frame frame in frames)
        {
            length += frame.DeltaToNextFrame;
        }

        // Generate final data.
        savedClip = new ReplayClip { Frames = frames, InitialState = buildings, InitialSoldierState = defSoldiers, Length = length };
        UtilLog.LogWarning("Frame count is " + frames.Count);
        UtilLog.LogWarning("Length is " + length);

        // Serialize and upload to server.
        serializedBytes = UtilProtobuf.Serialize<ReplayClip>(savedClip);
        UtilLog.LogWarning("Byte size is " + serializedBytes.Length);
        // Upload runs as a coroutine on the instance, so instance must exist. StartRecord checks
        // this, but StopRecord does not.
        instance.StartCoroutine(instance.PostToServer(serializedBytes));
        // If serialization throws, this line is not reached; the catch in StopRecord clears the
        // flag instead.
        isRecording = false;
    }

    /// <summary>
    /// Starts the replay by the specified battle identifier.
    /// </summary>
    /// <param name="battleId">The battle identifier.</param>
    public static void StartReplay(string battleId)
    {
        if (instance == null) return;
        // A new replay starts only after the previous one has fully ended through OnPlayBackEnd.
        if (!isPlayBackEnded) return;
        InitUi();
        isWaitingDownload = true;
        instance.StartCoroutine(instance.GetReplay(battleId));
    }

	/// <summary>
	/// Starts the play back.
	/// </summary>
	/// <param name="clip">The clip to play.</param>
    public static void StartPlayBack(ReplayClip clip)
    {
        isWaitingDownload = false;
        sourceClip = clip;
        try
        {
            StartPlayBackInternal();
        }
        catch (Exception e)
        {
            TinyTip.ShowTips("[FF0000]录像文件下载出错[-]");
            UtilLog.LogException(e.ToString());
            if (instance != null)
            {
                // Cleanup is deferred one frame through a coroutine, so it does not tear the scene
                // down inside the failing call or Update.
                instance.StartCoroutine(instance.ResetOnException());    
            }
        }
    }

    private IEnumerator ResetOnException()
    {
        yield return null;
        OnPlayBackEnd();
    }

    /// <summary>
    /// Starts the play back.
    /// </summary>
    /// <exception cref="FileNotFoundException"></exception>
    /// <exception cref="Exception"></exception>
    private static void StartPlayBackInternal()
    {
        // It is set before anything can throw, so the reset path's OnPlayBackEnd sets it back to
        // true.
        isPlayBackEnded = false;

        // Clears the scene.
        Main.ClearSceneMain(true);
        playbackBuildings = new Dictionary<int, ReplayBuilding>();
        playbackSoldiers = new Dictionary<int, ReplaySoldier>();

        // Initializes the playback clip.
        InitPlayBack();
        // Time.time and deltaTime scale with Time.timeScale, so the speed buttons change the
        // playback rate without extra code.
        startTime = Time.time;
        nextFrameTime = runTime = Time.time;
        currentFrame = -1;

        // Sets the start states.
        deltaToNextFrame = -1;

        currentSpeed = 1f;

        // Starts the playback.
        isPlayingBack = true;

        // Remove loading ui.
        ui.HideLoading();
    }

    /// <summary>
    /// Initializes the user interface.
    /// </summary>
    private static void InitUi()
    {
        string name = "ReplayPanel";
        string prefabPath = "UI/Panels/ReplayPanel";
        Transform panel = UIManager.InstantiateToAnyParent(prefabPath,
                                                             "/TopUIRoot/Camera/Stretch/StretchPanel",
                                                             name);
        ui = panel.gameObject.AddComponent<ReplayUi>();
        ui.Init();
    }

    /// <summary>
    /// Initializes the playback.
    /// </summary>
    /// <exception cref="FileNotFoundException"></exception>
    private static void InitPlayBack()
    {
        // Init buildings.
        foreach (BuildInitState state in sourceClip.InitialState)
        {
            // Data.
            string key = UtilString.GetIdFromTypeLevel(state.Type, 1);
            string prefabId = (string)BuildingData.GetValueByKey(key, "ResourceId");

            // Model.
            UnityEngine.GameObject buildingObj = (UnityEngine.GameObject)AssetManager.GetAsset(BuildingUtil.GetBuildingPrefabPath(prefabId));
            if (!buildingObj)
            {
                throw new FileNotFoundException(string.Format("{0} cannot be found.", prefabId));
            }

            UnityEngine.GameObject bldObj = Instantiate(buildingObj) as UnityEngine.GameObject;

            // Init replay building.
            ReplayBuilding rBld = bldObj.AddComponent<ReplayBuilding>();
            rBld.Id = state.Id;
            rBld.Pos = state.Pos;
            rBld.Type = state.Type;
            rBld.Level = state.Level;
            rBld.Init();
            playbackBuildings.Add(state.Id, rBld);
        }

        // Init the defence soldiers.
        if (sourceClip.InitialSoldierState != null)
        {
            foreach (SoldierState state in sourceClip.InitialSoldierState)
            {
                instance.InitSinglePlaybackSoldier(state);
            }
        }

        MainCamera.Instance.PlayCameraInitEffect();
    }

    /// <summary>
    /// Unity update method of the <see cref="ReplayManager"/>.
    /// </summary>
    private void Update()
    {
        if (!isPlayingBack) return;
        try
        {
            UpdateInternal();
        }
        catch (Exception ex)
        {
            TinyTip.ShowTips("[FF0000]录像文件下载出错[-]");
            UtilLog.LogError(ex.ToString());
            if (instance != null)
            {
                instance.StartCoroutine(instance.ResetOnException());
            }
        }
    }

    /// <summary>
    /// Internal update.
    /// </summary>
    private void UpdateInternal()
    {
        // Update time.
        startTime += Time.deltaTime;
        // startTime drives the progress bar and is reset to the frame's FramTime on each new
        // frame. runTime runs on and is compared with the nextFrameTime that accumulates.
        runTime += Time.deltaTime;

        // Update progress bar.
        ui.UpdateProgress(startTime / sourceClip.Length);

        // Try new frame.
        if (runTime >= nextFrameTime)
        {
            StartNewFrame();
        }

        // StartNewFrame can move currentFrame past the last frame, so indexing has to stop there.
        // currentFrame starts at -1, and the first Update always advances it because nextFrameTime
        // equals runTime.
        if (sourceClip == null || currentFrame > sourceClip.Frames.Count - 1) return;

        // Get Frame.
        Frame currentKeyFrame = sourceClip.Frames[currentFrame];

        // Building.
        BuildState bs = currentKeyFrame.StateChangedBuilding;
        // The dictionary indexer throws for an id missing from the initial buildings, and Update
        // turns that into the reset path.
        if (bs != null && playbackBuildings[bs.Id] != null)
        {
            ReplayState state = (ReplayState)bs.State;
            int? target = bs.Target;

            playbackBuildings[bs.Id].Target = null;
            if (target != null && playbackSoldiers.ContainsKey(target.Value) && playbackSoldiers[target.Value] != null)
            {
                playbackBuildings[bs.Id].Target = playbackSoldiers[target.Value].TargetPoint;
            }

            playbackBuildings[bs.Id].UpdateState(state);
        }

        // Soldier state.
        SoldierState ss = currentKeyFrame.Soldier;
        if (ss != null)
        {
            // Create soldier.
            if (!playbackSoldiers.ContainsKey(ss.Id))
            {
                // Init one soldier and return to wait for the next initialization
                InitSinglePlaybackSoldier(ss);
                return;
            }

            // By now the soldier has been created, do update if needed.
            if (!ss.State.HasValue) return;

            // Correct potential pooling mistake.
            if (playbackSoldiers[ss.Id] == null)
            {
                return;
            }

            // isNewFrame lets each keyframe's soldier action run once. Without it, Update would
            // restart the same move or death every tick until the next frame.
            if (!isNewFrame)
            {
                return;
            }

            isNewFrame = false;
            ReplayState replayState = (ReplayState)ss.State.Value;
            if (replayState == ReplayState.Dead)
            {
                playbackSoldiers[ss.Id].DestroySoldier();
                return;
            }

            if (replayState == ReplayState.Moving)
            {
                int nextFrameId = currentKeyFrame.NextFrame;

                // NextFrame is the index of this soldier's next keyframe, so the move is
                // interpolated towards the position recorded there. A frame whose NextFrame was
                // never set keeps 0, so it has no later keyframe to move towards.
                if (nextFrameId <= currentFrame)
                {
                    playbackSoldiers[ss.Id].UpdateState(replayState);
                    return;
                }

                Frame nextKeyFrame = sourceClip.Frames[nextFrameId];
                // FramTime values are measured from the start of recording, so their difference is
                // the real duration of the move. For example, frames at 3.2 and 4.0 give a 0.8
                // second move.
                float totalTime = nextKeyFrame.FramTime - currentKeyFrame.FramTime;

                float[] posNow = ss.Pos;
                // If the next keyframe has no position, the soldier moves to where it already is,
                // so the lerp becomes a stand-still for totalTime.
                float[] posTarget = ss.Pos;
                SoldierState tarSol = nextKeyFrame.Soldier;
                if (tarSol != null && tarSol.Pos != null)
                {
                    posTarget = tarSol.Pos;
                }

                // Sanity check.
                if (posNow == null && posTarget == null)
                {
                    return;
                }

                // The names are swapped: nowPos holds the target position and destination holds
                // the current one, and StartMoving receives them in that order. Keep both in step
                // when changing either.
                Vector3 nowPos = posTarget != null ? new Vector3(posTarget[0], playbackSoldiers[ss.Id].transform.position.y, posTarget[1]) : playbackSoldiers[ss.Id].transform.position;
                Vector3 destination = posNow != null ? new Vector3(posNow[0], playbackSoldiers[ss.Id].transform.position.y, posNow[1]) : playbackSoldiers[ss.Id].transform.position;
                playbackSoldiers[ss.Id].StartMoving(destination, nowPos, totalTime);
                playbackSoldiers[ss.Id].UpdateState(replayState);
                Vector3 lookPos = nowPos - destination;
                lookPos = new Vector3(lookPos.x, 0, lookPos.z);

                // LookRotation of a zero vector is not usable, so the rotation is kept when the
                // soldier has no horizontal displacement.
                if (lookPos == Vector3.zero)
                {
                    return;
                }

                Quaternion finalRotation = Quaternion.LookRotation(lookPos);
                playbackSoldiers[ss.Id].UpdateRot(finalRotation);
            }
            else
            {
                playbackSoldiers[ss.Id].UpdateState(replayState);
                if (replayState != ReplayState.Attacking) return;

                // Set target.
                int? targetId = ss.Target;
                if (targetId == null) return;

                if (playbackSoldiers.ContainsKey(targetId.Value) && playbackSoldiers[targetId.Value] != null)
                {
                    playbackSoldiers[ss.Id].Target = playbackSoldiers[targetId.Value].TargetPoint;
                }
                else if (playbackBuildings.ContainsKey(targetId.Value) && playbackBuildings[targetId.Value] != null)
                {
                    playbackSoldiers[ss.Id].Target = playbackBuildings[targetId.Value].TargetPoint;
                }
            }
        }
    }

    /// <summary>
    /// Initializes the playback soldiers.
    /// </summary>
    /// <param name="soldier">The soldier.</param>
    private void InitSinglePlaybackSoldier(SoldierState soldier)
    {
        // Model name.
        string modelPath = string.Format("Role/{0}.prefab",
                                         soldier.Type);
        UnityEngine.Object modelAsset = AssetManager.GetAsset(modelPath);

        // Data.
        if (!modelAsset)
        {
            throw new FileNotFoundException(string.Format("{0} cannot be found.",
                                                          modelPath));
        }

        // Model.
        UnityEngine.GameObject mod = (UnityEngine.GameObject)Instantiate(modelAsset);
        mod.transform.parent = SoldierUtil.SoldierParent;

        // Init soldier.
        ReplaySoldier rSol = mod.AddComponent<ReplaySoldier>();
        rSol.Id = soldier.Id;
        rSol.Pos = soldier.Pos;
        rSol.Type = soldier.Type;
        // Missing values default to 0 hp, side 0 and level 1, for soldiers recorded without their
        // first-appearance fields.
        rSol.MaxHp = !soldier.MaxHp.HasValue ? 0 : soldier.MaxHp.Value;
        rSol.Hp = !soldier.Hp.HasValue ? 0 : soldier.Hp.Value;
        rSol.Side = !soldier.Side.HasValue ? (byte)0 : soldier.Side.Value;
        rSol.Level = !soldier.Level.HasValue ? 1 : soldier.Level.Value;
        rSol.Init();
        rSol.UpdateHp();
        // The state starts as Idle because a soldier may get no action keyframe before the end.
        rSol.State = ReplayState.Idle; // Proper initial state. Sometimes no action update is received.
        playbackSoldiers.Add(rSol.Id, rSol);
    }

    /// <summary>
    /// Starts the new frame.
    /// </summary>
    private void StartNewFrame()
    {
        currentFrame++;
        isNewFrame = true;

        // Playback ended.
        if (currentFrame > sourceClip.Frames.Count - 1)
        {
            isPlayingBack = false;
            SetEndState();
            return;
        }

        // Update to-be-played key frame.
        startTime = sourceClip.Frames[currentFrame].FramTime;
        deltaToNextFrame = sourceClip.Frames[currentFrame].DeltaToNextFrame;
        // nextFrameTime is the running sum of the deltas. For example, deltas of 0.5 then 1.2
        // schedule the later frames at start+0.5 and start+1.7. Only one frame is consumed per
        // Update, so short deltas fall behind the clock.
        nextFrameTime += deltaToNextFrame;
    }

    /// <summary>
    /// Sets the end state.
    /// </summary>
    private void SetEndState()
    {
        // Soldiers
        foreach (ReplaySoldier soldier in playbackSoldiers.Values)
        {
            if (soldier == null) continue;
            soldier.SetEndState();
        }

        // Buildings
        foreach (ReplayBuilding building in playbackBuildings.Values)
        {
            // Unlike soldiers, buildings are not null-checked; a destroyed building object would
            // throw here.
            building.SetEndState();
        }

        // Show title
        ui.ShowFinish();
    }

    /// <summary>
    /// Callback of playback end.
    /// </summary>
    public static void OnPlayBackEnd()
    {
        isWaitingDownload = false;
        isPlayingBack = false;
        // The speed change lives on the global Time.timeScale, so it must be reset when leaving
        // playback.
        Time.timeScale = 1;

        // show mask.
        Loading.BeginShow(Loading.LoadingType.FightProgress);

        sourceClip = null;
        ClearPlayBack();

        // Do general cleanup, in case the device is getting out of memory.
        Resources.UnloadUnusedAssets();
        GC.Collect();

        // Init main scene.
        Main.InitSceneMain();
        Login.InitLoginGameData();
        // This flag is set last, so a new StartReplay is blocked until the main scene has been
        // rebuilt.
        isPlayBackEnded = true;
    }

    public static void Clear()
    {
        ClearPlayBack();
    }

    /// <summary>
    /// Clears the playback session.
    /// </summary>
    private static void ClearPlayBack()
    {
        if (playbackBuildings != null)
        {
            foreach (ReplayBuilding rBld in playbackBuildings.Values)
            {
                if (rBld != null) Destroy(rBld.gameObject);
            }

            playbackBuildings.Clear();
        }

        if (playbackSoldiers != null)
        {
            foreach (ReplaySoldier rSol in playbackSoldiers.Values)
            {
                if (rSol != null) Destroy(rSol.gameObject);
            }

            playbackSoldiers.Clear();
        }

        if (ui != null) Destroy(ui.gameObject);
    }

    /// <summary>
    /// Speeds up the playback.
    /// </summary>
    public static void SpeedUp()
    {
        // The speed doubles and is capped at 4: 1, 2, 4, 4.
        currentSpeed *= 2;

        // Limit to MAX.
        if (currentSpeed > 4)
        {
            currentSpeed = 4;
        }

        Time.timeScale = currentSpeed;
        ui.UpdateLabel(currentSpeed);
    }

    /// <summary>
    /// Slows down the playback.
    /// </summary>
    public static void SlowDown()
    {
        // The speed halves with a floor of 0.25: 1, 0.5, 0.25, 0.25.
        currentSpeed *= 0.5f;

        // Limit to MIN.
        if (currentSpeed < 0.25f)
        {
            currentSpeed = 0.25f;
        }

        Time.timeScale = currentSpeed;
        ui.UpdateLabel(currentSpeed);
    }

    #region Net
    private void Awake()
    {
        instance = this;
    }

    private IEnumerator PostToServer(byte[] clip)
    {
        string url = LoginedServerInfo.replayURL + "/api/video/upload.do?vid=" + FightCtrl.instance.fightLogic.battleId + "&tokenKey=" + Login.tokenKey;
        vid = FightCtrl.instance.fightLogic.battleId;
        // Only the part before the token parameter is logged.
        UtilLog.LogNormal(url.Substring(0, url.LastIndexOf("&tokenKey=")));
        WWW www = new WWW(url, clip, new Hashtable());
        yield return www;

        // Clear.
        savedClip = null;
        serializedBytes = null;

        if (www.error != null)
        {
            UtilLog.LogError("get string result error:" + www.error);
            yield break;
        }
    }

    private IEnumerator GetReplay(string battleId)
    {
        string url = LoginedServerInfo.replayURL + "/api/video/download.do?vid=" + battleId + "&tokenKey=" + Login.tokenKey;
        UtilLog.LogNormal(url.Substring(0, url.LastIndexOf("&tokenKey=")));
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            UtilLog.LogError("get string result error:" + www.error);
            if (ui != null) Destroy(ui.gameObject);
            TinyTip.ShowTips("[FF0000]录像文件下载出错[-]");
            yield break;
        }

        // If the playback ended or was reset while the download was pending, the result is
        // dropped.
        if (!isWaitingDownload) yield break;

        ReplayClip clip;
        try
        {
            // An empty body is treated as an expired replay, not as a broken file.
            if (www.bytes.Length == 0)
            {
                TinyTip.ShowTips("[FF0000]录像已过期[-]");
                if (ui != null) Destroy(ui.gameObject);
                yield break;
            }

            clip = UtilProtobuf.Deserialize<ReplayClip>(www.bytes);
        }
        catch (Exception ex)
        {
            UtilLog.LogError(ex.ToString());
            TinyTip.ShowTips("[FF0000]录像文件下载出错[-]");
            if (ui != null) Destroy(ui.gameObject);
            yield break;
        }

        StartPlayBack(clip);
    }
    #endregion

    /// <summary>
    /// These types carry proto contracts but are not used in the code shown.
    /// </summary>
    [ProtoContract]
    public class TestStruct
    {
        [ProtoMember(1)]
        public int? i1 { get; set; }

        [ProtoMember(2)]
        public int? i2 { get; set; }

        [ProtoMember(3)]
        public int? i3 { get; set; }

        [ProtoMember(4)]
        public float[] i4 { get; set; }
    }

    [ProtoContract]
    public class TestStruct1
    {
        [ProtoMember(1)]
        public int? i1 { get; set; }
    }
}
