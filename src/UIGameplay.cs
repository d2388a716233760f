using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The match screen: the local character's score, and the death panel (with the respawn offer and
/// the results) that opens when it dies.
/// </summary>
public class UIGameplay : MonoBehaviour
{
    public Text ScoreText;
    public GameObject DeathPanel;

    void Update()
    {
        CharacterEntity localCharacter = BaseNetworkGameCharacter.Local as CharacterEntity;
        if (localCharacter != null)
        {
            // Plain digits: EndMatchUI parses this text.
            ScoreText.text = localCharacter.score.ToString();
        }
    }

    /// <summary>
    /// The local character lives again and the death panel closes.
    /// </summary>
    public void Respawn()
    {
        (BaseNetworkGameCharacter.Local as CharacterEntity).isDead = false;
        DeathPanel.SetActive(false);
    }

    /// <summary>
    /// Kills the local character at once.
    /// </summary>
    public void DirectKill()
    {
        CharacterEntity localCharacter = BaseNetworkGameCharacter.Local as CharacterEntity;
        localCharacter.KillPlayer(localCharacter.playerName);
    }
}
