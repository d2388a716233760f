using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The keyframes a remote copy receives, played back in time: each keyframe comes its interval
/// after the one before it, and an interval of 0 jumps.
/// </summary>
public class SyncBuffer
{
    public class Keyframe
    {
        public float Interval;
        public Vector3 Position;
        public Quaternion Rotation;
        public Vector3 Velocity;
        public Vector3 AngularVelocity;
    }

    private readonly List<Keyframe> keyframes = new List<Keyframe>();
    private float playbackTime;

    public bool HasKeyframes
    {
        get { return keyframes.Count > 0; }
    }

    public Keyframe LastReceivedKeyframe
    {
        get { return keyframes[keyframes.Count - 1]; }
    }

    public Vector3 Position { get; private set; }
    public Quaternion Rotation { get; private set; }

    public void AddKeyframe(float interval, Vector3 position, Quaternion rotation, Vector3 velocity, Vector3 angularVelocity = default(Vector3))
    {
        keyframes.Add(new Keyframe { Interval = interval, Position = position, Rotation = rotation, Velocity = velocity, AngularVelocity = angularVelocity });
    }

    /// <summary>
    /// Moves the playback on and interpolates between the two keyframes around it; past the last
    /// one it stays there.
    /// </summary>
    public void UpdatePlayback(float deltaTime)
    {
        playbackTime += deltaTime;
        while (keyframes.Count > 1 && playbackTime >= keyframes[1].Interval)
        {
            playbackTime -= keyframes[1].Interval;
            keyframes.RemoveAt(0);
        }
        Keyframe from = keyframes[0];
        if (keyframes.Count == 1)
        {
            playbackTime = 0f;
            Position = from.Position;
            Rotation = from.Rotation;
            return;
        }
        Keyframe to = keyframes[1];
        Position = Vector3.Lerp(from.Position, to.Position, playbackTime / to.Interval);
        Rotation = Quaternion.Lerp(from.Rotation, to.Rotation, playbackTime / to.Interval);
    }
}
