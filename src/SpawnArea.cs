using UnityEngine;

/// <summary>
/// An area around this object where things spawn.
/// </summary>
public class SpawnArea : MonoBehaviour
{
    public Vector3 Size = new Vector3(1f, 1f, 0f);

    /// <summary>
    /// A random point in the area.
    /// </summary>
    public Vector3 GetSpawnPosition()
    {
        return transform.position + new Vector3(Random.Range(-Size.x, Size.x), Random.Range(-Size.y, Size.y), Random.Range(-Size.z, Size.z)) * 0.5f;
    }
}
