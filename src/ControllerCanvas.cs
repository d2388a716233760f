/*
 * At Start, detaches its object from its parent so it becomes a scene root.
 */
using UnityEngine;

public class ControllerCanvas : MonoBehaviour
{

    private void Start()
    {
        transform.parent = null;
    }
}
