/*
 * Syncs a bot's rigidbody and balloon scale over Photon. Each serialize tick, the owner writes a
 * header and then six values. Other clients queue those values in a sync buffer, and Update plays
 * the buffer back onto the transform. Non-owners turn off gravity so that only the buffer moves
 * them.
 */
using UnityEngine;
using Photon;



[RequireComponent(typeof(Rigidbody))]
public class BotMove : PlayerMove
{
    private void Awake()
    {
        
    }

    private void Start()
    {

        rigid = GetComponent<Rigidbody>();
        _transform = transform;
        Debug.Log("봇무브");
        if (!photonView.isMine)
        {
            rigid.useGravity = false;
        }
    }

    private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            if (photonView.isMine)
            {
                if (rigid == null)
                    return;
                // Nothing is sent while the position equals the last position sent, unless
                // _forceSync is set.
                if (!this._forceSync && (this.rigid.position == this._lastSentPosition))
                    return;
                if (Balloon == null)
                    return;
                this._forceSync = false;
                // The header goes first so the reader can peek at it. The six values after it must
                // stay in this order, because the reads below expect it.
                stream.SendNext(StreamMessageHeader);
                stream.SendNext(this._timeSinceLastSync);
                stream.SendNext(this._lastSentPosition = this.rigid.position);
                stream.SendNext(this.rigid.rotation);
                stream.SendNext(this._lastSentVelocity = this.rigid.velocity);
                stream.SendNext(this._teleportOnNextSync);
                stream.SendNext(this.Balloon.localScale);
                this._teleportOnNextSync = false;
                // Reset after each send. Update adds deltaTime, so the next packet carries the
                // time elapsed since this one.
                this._timeSinceLastSync = 0f;
            }
        }
        else
        {
            // Reads nothing unless the next item is the int header. On any other value the method
            // returns without consuming the stream.
            object nextStreamObject = stream.PeekNext();
            if (nextStreamObject is int)
            {
                if ((int)nextStreamObject == StreamMessageHeader)
                {
                    stream.ReceiveNext();
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }
            // A zero or negative gap becomes 0.001; for example, 0 from the sender is read as
            // 0.001.
            float timeSinceLastSync = Mathf.Max((float)stream.ReceiveNext(), 0.001f); //_TimeSinceLastSync  
            Vector3 position = (Vector3)stream.ReceiveNext(); // Position  
            Quaternion rotation = (Quaternion)stream.ReceiveNext();  // Rotation  
            Vector3 velocity = (Vector3)stream.ReceiveNext();        // Velocity 
            bool teleport = (bool)stream.ReceiveNext(); // Teleport  
            Vector3 balloonscale = (Vector3)stream.ReceiveNext(); //BalloonScale
            Balloon.localScale = balloonscale;
            if (teleport)
            { // Teleport event  
                if (this._syncBuffer.HasKeyframes) // Apply extra step: force the buffer to remain at the last received keyframe for a little while  
                {
                    _syncBuffer.AddKeyframe(timeSinceLastSync, _syncBuffer.LastReceivedKeyframe.Position, _syncBuffer.LastReceivedKeyframe.Rotation, _syncBuffer.LastReceivedKeyframe.Velocity, _syncBuffer.LastReceivedKeyframe.AngularVelocity);
                }
                // The new keyframe is added with a time of 0, unlike the normal path, which passes
                // the received gap.
                _syncBuffer.AddKeyframe(0f, position, rotation, velocity);
            }
            else
            {
                _syncBuffer.AddKeyframe(timeSinceLastSync, position, rotation, velocity);
            }
        }
    }
    private void Update()
    {
        _timeSinceLastSync += Time.deltaTime;
        // Only non-owners play back the buffer. The owner just counts time for its next send.
        if (!photonView.isMine && _syncBuffer.HasKeyframes)
        {
            _syncBuffer.UpdatePlayback(Time.deltaTime);
            _transform.position = _syncBuffer.Position;
            _transform.rotation = _syncBuffer.Rotation;
        }

    }
    void FixedUpdate()
    {
    }
}
