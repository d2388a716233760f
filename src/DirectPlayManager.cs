using UnityEngine;

/// <summary>
/// This component adds no behaviour of its own.
/// </summary>
public class DirectPlayManager : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
}
