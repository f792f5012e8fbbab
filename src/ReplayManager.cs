/*
 * Runs a small state machine on one instance kept across scenes. StartRound begins Recording, and
 * each Update then appends a key frame of the car while the game state is RUNNING, moving the
 * ghost along the pending ghost replay at the same round time. StartPlayback drives the car itself
 * along the recording and ends the game after the last key. Ghost data must be set before
 * StartRound, because the ghost object is only looked up there. Replays travel as gzip-compressed
 * XmlSerializer output.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Records the car during a round, plays the recording back, and moves "GhostCar" along a ghost
/// replay fetched from the store. Lives on its own kept object.
/// </summary>
public class ReplayManager : MonoBehaviour
{
    public enum ReplayState
    {
        Idle,
        Recording,
        Playback
    }

    /// <summary>
    /// Public fields and a parameterless type let XmlSerializer write and read keys. The time is
    /// seconds of scaled game time since the round started.
    /// </summary>
    public class KeyFrame
    {
        public float time;
        public Vector3 position;
        public Quaternion rotation;
    }

    public class ReplayData
    {
        public List<KeyFrame> keys = new List<KeyFrame>();
    }

    private static ReplayManager instance;

    public ReplayState CurrentState { get; private set; }

    private ReplayData recording;
    /// <summary>
    /// Shared by recording and playback; StartRound and StartPlayback each reset it to 0.
    /// </summary>
    private float roundTime;

    private ReplayData pendingGhostData;
    private Leaderboard ghostLeaderboard;
    private LeaderboardTypes.GhostCarFilterType ghostFilter;
    private GameObject ghostCar;

    public static ReplayManager Instance()
    {
        if (!instance)
        {
            // The implicit bool treats a destroyed instance as missing, so a new kept object is
            // created.
            instance = KeptObject.Create<ReplayManager>("ReplayManager");
        }
        return instance;
    }

    private static Transform Car()
    {
        return GameEntryPoint.levelManager.playerManager.PlayerObject.transform;
    }

    public void StartRound()
    {
        recording = new ReplayData();
        roundTime = 0.0f;
        CurrentState = ReplayState.Recording;
        // Without pending ghost data, or without an active "GhostCar", no ghost is moved this
        // round.
        ghostCar = pendingGhostData != null ? GameObject.Find("GhostCar") : null;
    }

    void Update()
    {
        // Outside the RUNNING state roundTime does not advance and no keys are added, so pauses
        // leave no gap in the recording.
        if (CurrentState == ReplayState.Recording && GameStates.currentState == GameStates.CURRENT_STATE.RUNNING)
        {
            roundTime += Time.deltaTime;
            Transform car = Car();
            // One key per frame, so a 90 s round at 60 fps stores about 5400 keys.
            recording.keys.Add(new KeyFrame { time = roundTime, position = car.position, rotation = car.rotation });
            if (ghostCar)
            {
                MoveAlong(ghostCar.transform, pendingGhostData, roundTime);
            }
        }
        else if (CurrentState == ReplayState.Playback)
        {
            roundTime += Time.deltaTime;
            // Time.deltaTime is scaled, so playback speed follows Time.timeScale.
            MoveAlong(Car(), recording, roundTime);
            // StartPlayback does not check the recording, and EndTime needs a recording with at
            // least one key.
            if (roundTime >= EndTime(recording))
            {
                FindObjectOfType<ReplayControlsOverlay>().Disable();
                GameStates.SetState(GameStates.CURRENT_STATE.GAME_OVER);
                GameEntryPoint.levelManager.screenManager.pregameScreen.OnGameOver();
                CurrentState = ReplayState.Idle;
            }
        }
    }

    private static float EndTime(ReplayData data)
    {
        // Keys are appended with rising times, so the last one holds the end time.
        return data.keys[data.keys.Count - 1].time;
    }

    /// <summary>
    /// Puts the transform where the replay was at the given time, between its two nearest keys.
    /// </summary>
    private static void MoveAlong(Transform target, ReplayData data, float time)
    {
        // Finds the first key at or after the given time. With keys at 0.1, 0.2 and 0.3 and a time
        // of 0.25, next is 2 and t is 0.5. A time of 0.05 gives 0 and snaps to the first key. A
        // time of 0.4 gives -1 and snaps to the last key.
        int next = data.keys.FindIndex(key => key.time >= time);
        if (next <= 0)
        {
            KeyFrame end = data.keys[next < 0 ? data.keys.Count - 1 : 0];
            target.position = end.position;
            target.rotation = end.rotation;
            return;
        }
        KeyFrame from = data.keys[next - 1];
        KeyFrame to = data.keys[next];
        // from.time is below the given time and to.time is not, so the divisor is always positive
        // and t falls within 0 to 1.
        float t = (time - from.time) / (to.time - from.time);
        target.position = Vector3.Lerp(from.position, to.position, t);
        target.rotation = Quaternion.Lerp(from.rotation, to.rotation, t);
    }

    /// <summary>
    /// Stops recording; the recording is dropped unless it is kept.
    /// </summary>
    public void NotifyEventEnded(bool keepRecording)
    {
        // Only recording is stopped; a running playback goes on.
        if (CurrentState == ReplayState.Recording)
        {
            CurrentState = ReplayState.Idle;
        }
        if (!keepRecording)
        {
            ClearRecording();
        }
    }

    public void ClearRecording()
    {
        recording = null;
    }

    public bool HasRecordingOrReplay()
    {
        // A recording needs more than one key to count.
        return recording != null && recording.keys.Count > 1;
    }

    public void StartPlayback()
    {
        roundTime = 0.0f;
        CurrentState = ReplayState.Playback;
        FindObjectOfType<ReplayControlsOverlay>().Enable();
    }

    public float CurrentReplayProgressPCT()
    {
        if (CurrentState != ReplayState.Playback)
        {
            return 0.0f;
        }
        // For example, 15 s into a 60 s recording gives 0.25.
        return Mathf.Clamp01(roundTime / EndTime(recording));
    }

    public byte[] GetRecordingCompressed()
    {
        // Null when there is no recording.
        return GetCompressedBufferFromReplayData(recording);
    }

    public void SetPendingGhostData(ReplayData replayData, Leaderboard leaderboard, LeaderboardTypes.GhostCarFilterType filter)
    {
        pendingGhostData = replayData;
        ghostLeaderboard = leaderboard;
        ghostFilter = filter;
    }

    /// <summary>
    /// Ghost data only counts for the leaderboard and filter it was set with.
    /// </summary>
    public bool HasGhostReplayData(Leaderboard leaderboard, LeaderboardTypes.GhostCarFilterType filter)
    {
        return pendingGhostData != null && ghostLeaderboard == leaderboard && ghostFilter == filter;
    }

    public void ClearPendingGhostData()
    {
        pendingGhostData = null;
    }

    /// <summary>
    /// Reads a gzip of the XmlSerializer form; null when the buffer cannot be read.
    /// </summary>
    public static ReplayData GetReplayDataFromCompressedBuffer(byte[] buffer)
    {
        if (buffer == null)
        {
            return null;
        }
        try
        {
            // A buffer that is not valid gzip, or XML that does not match ReplayData, is logged
            // and gives null.
            using (GZipStream zip = new GZipStream(new MemoryStream(buffer), CompressionMode.Decompress))
            {
                return (ReplayData)new XmlSerializer(typeof(ReplayData)).Deserialize(zip);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogWarning("Couldn't read replay data: " + e.Message);
            return null;
        }
    }

    public static byte[] GetCompressedBufferFromReplayData(ReplayData replayData)
    {
        if (replayData == null)
        {
            return null;
        }
        MemoryStream buffer = new MemoryStream();
        using (GZipStream zip = new GZipStream(buffer, CompressionMode.Compress))
        {
            new XmlSerializer(typeof(ReplayData)).Serialize(zip, replayData);
        }
        // ToArray is read after the using block closes the gzip stream, so the final compressed
        // bytes are already flushed into the buffer; MemoryStream.ToArray still works once the
        // stream is closed.
        return buffer.ToArray();
    }
}
