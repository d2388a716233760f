using UnityEngine;

/// <summary>
/// Class for managing teleporting characters when outside walls
/// </summary>
public class WallTeleport : MonoBehaviour
{

    public SpawnArea TeleportArea; //Area of the map
    public bool IsTop; //It Tests whether It is Top Side

    /// <summary>
    /// Teleports user when out of bounds
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        // Only characters are teleported; other colliders pass through.
        if (other.GetComponent<CharacterEntity>() == null)
        {
            return;
        }
        //teleports player when outside a diameter
        other.GetComponent<CharacterEntity>().TelePort(IsTop);
    }

    //Spawn position in a game
    public Vector3 GetCharacterSpawnPosition() {
        return TeleportArea.GetSpawnPosition();
    }
}
