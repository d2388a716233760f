using UnityEngine;

/// <summary>
/// Class for managing walls in game
/// </summary>
public class WallRenderEnable : MonoBehaviour
{
    /// <summary>
    /// Sets renderer to true
    /// </summary>
    private void Start()
    {
        // Forces the mesh visible at start whatever its scene setting.
        GetComponent<MeshRenderer>().enabled = true;
    }
}
