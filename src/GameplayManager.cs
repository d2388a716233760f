using UnityEngine;

/// <summary>
/// The match scene's places: where power-up drops come back.
/// </summary>
public class GameplayManager : MonoBehaviour
{
    public static GameplayManager Singleton { get; private set; }
    public SpawnArea[] PowerUpSpawnAreas;

    void Awake()
    {
        Singleton = this;
    }

    /// <summary>
    /// A new position in the power-up spawn area of that index.
    /// </summary>
    public Vector3 GetPowerUpSpawnPosition(int index)
    {
        return PowerUpSpawnAreas[index].GetSpawnPosition();
    }
}
