/*
 * Pushes away any colliding object that has a Rigidbody, with a fixed velocity change of 50 along
 * a reflected direction.
 */
using UnityEngine;

public class BoxBounce : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.GetComponent<Rigidbody>() == null)
        {
            return;
        }
        Rigidbody MRigidbody = collision.gameObject.GetComponent<Rigidbody>();

        // The direction from this box to the other object is reflected about the first contact
        // normal. It is then normalized, so the push is the same size at any distance, and
        // VelocityChange ignores mass.
        Vector3 TempVec = collision.transform.position - transform.position;
        TempVec = TempVec.normalized;

        Vector3 normal = collision.contacts[0].normal;

        Vector3 newVelocity = Vector3.Reflect(TempVec, normal);
        newVelocity = newVelocity.normalized;
        MRigidbody.AddForce(newVelocity * 50, ForceMode.VelocityChange);
    }
}
