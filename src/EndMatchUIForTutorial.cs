/*
 * Results screen for the tutorial. Its Awake does not call the base Awake, so it only sets the
 * music volume: no stats are filled, no reward is computed and no records change. Start disables
 * the result board, and it declares an empty Update.
 */
using Prototype.NetworkLobby;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class EndMatchUIForTutorial : EndMatchUI
{
    // Use this for initialization
    public override void Awake()
    {
        AudioController.SetCategoryVolume("Music", 0.6f);
        CharacterEntity MainPlayer = BaseNetworkGameCharacter.Local as CharacterEntity;
        if (MainPlayer == null)
        {
            return;
        }
    }

    public override void Start()
    {
        ResultBoard.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
