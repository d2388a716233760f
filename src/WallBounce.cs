using UnityEngine;

/// <summary>
/// Class for managing pushing direction after collision
/// </summary>
public class WallBounce : MonoBehaviour {
	
	//force to push with when colliding with walls 
	public Vector3 PushDir = new Vector3(0f,0f,0f);

	/// <summary>
	/// On collision pushes the object along the push direction
	/// </summary>
	/// <param name="collision"> Collided Object </param>
	void OnCollisionEnter(Collision collision)
	{
		// if collided object has no rigidbody return
        if (collision.gameObject.GetComponent<Rigidbody>() == null)
        {
            return;
        }

		Rigidbody rigidbody = collision.gameObject.GetComponent<Rigidbody>();

		// VelocityChange adds PushDir straight to velocity, ignoring mass, once per collision.
		rigidbody.AddForce(PushDir, ForceMode.VelocityChange);
		
	}
}
