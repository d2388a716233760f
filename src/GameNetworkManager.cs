using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The match's room: its name and rule, and leaving it for the lobby.
/// </summary>
public class GameNetworkManager : MonoBehaviour
{
    public static GameNetworkManager Singleton { get; private set; }
    public string roomName;
    public GameRule gameRule = new GameRule();

    void Awake()
    {
        Singleton = this;
    }

    /// <summary>
    /// Leaves the Photon room and loads the lobby, build index 1.
    /// </summary>
    public void LeaveRoom()
    {
        PhotonNetwork.LeaveRoom();
        SceneManager.LoadScene(1);
    }
}
