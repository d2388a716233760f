/*
 * Shifts the object once at start by a single random offset of -2, -1, 0 or 1, applied to both x
 * and y.
 */
using UnityEngine;

public class StarPos : MonoBehaviour {

	// Use this for initialization
	void Start () {
        float Range = Random.Range(-2, 2);
        this.transform.position = new Vector3(this.transform.position.x +Range, this.transform.position.y + Range, this.transform.position.z);
	}
}
