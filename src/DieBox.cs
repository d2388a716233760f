/*
 * Logs a debug message when a collider tagged Player enters its trigger, and does nothing else.
 */
using UnityEngine;

public class DieBox : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            Debug.Log("다이박스");
        }
    }
}
