/*
 * Holds a character's Rigidbody and its network sync fields. In each physics step where the
 * owner's body has moved, it tells the tutorial manager, if one is set.
 */
using UnityEngine;

/// <summary>
/// A character's body and its network sync state; in the tutorial the owner's movement counts.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class PlayerMove : Photon.MonoBehaviour
{
    protected const int StreamMessageHeader = 0x5A;

    public Transform Balloon;
    public TutorialManager TempTutorialManager;
    public bool _teleportOnNextSync;
    protected Rigidbody rigid;
    protected Transform _transform;
    protected bool _forceSync;
    protected Vector3 _lastSentPosition;
    protected Vector3 _lastSentVelocity;
    protected float _timeSinceLastSync;
    protected SyncBuffer _syncBuffer = new SyncBuffer();
    private Vector3 lastPosition;

    void Awake()
    {
        rigid = GetComponent<Rigidbody>();
        _transform = transform;
        // Seeding from the starting position stops the first FixedUpdate from counting a character
        // that is standing still.
        lastPosition = rigid.position;
    }

    void FixedUpdate()
    {
        // Remote copies of the character never count.
        if (!photonView.isMine || rigid.position == lastPosition)
        {
            return;
        }
        lastPosition = rigid.position;
        if (TempTutorialManager != null)
        {
            TempTutorialManager.CheckControllerCount();
        }
    }
}
