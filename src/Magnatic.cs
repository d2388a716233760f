using System.Collections;
using UnityEngine;

/// <summary>
/// class for making drops of booster
/// </summary>
/// 
public class Magnatic : MonoBehaviour
{
    public bool IsDead; //bool if flag if dead
    public LocalPowerUp powerup; //power up
    /// cache of parent Transform component.
    public Transform Par;
    public float speed = 10f; //speed of rotation

    /// <summary>
    /// caches parent transform
    /// </summary>
    void Start()
    {
        Par = transform.parent;
    }

    /// <summary>
    /// on trigger it moves the drop
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        if (IsDead)
        {
            return;
        }
        // Set before the coroutine starts so a second trigger does not start a competing pull.
        IsDead = true;
        StartCoroutine(MoveToward(other.transform));
    }

    /// <summary>
    /// moves the drop towards character
    /// </summary>
    /// <param name="Target"></param>
    private IEnumerator MoveToward(Transform Target)
    {
        // Pull lasts at most 100 frames; if the target is not reached the magnet re-arms.
        for (int i = 0; i < 100; i++)
        {
            //if Target is empty return
            if (Target == null)
            {
                // Re-arms only while the drop is uncollected; after collection the respawn clears
                // IsDead instead.
                if (!powerup.IsDead)
                {
                    IsDead = false;
                }
                yield break;
            }

            // Step per frame is deltaTime * speed * 3, e.g. 0.016 * 10 * 3 = 0.48 units at 60 fps.
            Vector3 pos = Vector3.MoveTowards(Par.position, Target.position, Time.deltaTime * speed * 3f);
            Par.position = pos;
            //speeds towards user and rotates simultaneously
            Par.transform.Rotate(Vector3.up * speed);

            yield return new WaitForEndOfFrame();
        }

        if (!powerup.IsDead)
        {
            IsDead = false;
        }
    }

}
