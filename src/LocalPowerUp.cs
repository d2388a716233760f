using Firebase.Database;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class for Power ups that are booster drops
/// </summary>
public class LocalPowerUp : MonoBehaviour
{
    public EffectEntity powerUpEffect; //Particle on collection
    public int hp; //booster amount
    public float RespawnTime = 10f; //respawn time
    public bool IsDead; //if flag is dead
    public Magnatic Mag; // The Magnet that is used to cache drops
    public AudioClip collectSound; //Audio for drops collection
    public int SpawnIndex; //spawn index
    public Color TextColor; 

    private void Start()
    {
    }

    /// <summary>
    /// Sets powerup/drop on player collect
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        //if flag is dead return
        if (IsDead)
        {
            return;
        }
        //if collider doesn't collide with player collider or balloon return
        if (other.GetComponent<CharacterEntity>() == null && other.GetComponent<BalloonManager>() == null)
        {
            return;
        }

        CharacterEntity FlagUser = null;

        //if collider was player
        if (other.GetComponent<CharacterEntity>() != null)
        {
            FlagUser = other.GetComponent<CharacterEntity>();

        }
        //if collider was balloon
        else if (other.GetComponent<BalloonManager>() != null)
        {
            FlagUser = other.GetComponent<BalloonManager>().CharacterEntityScript;
        }
        //if characters layer is 9(local player)
        if (FlagUser.gameObject.layer == 9)
        {
            //make popup to display how much booster it collected
            FlagUser.FloatItemText(hp, TextColor);
            //increment booster powerup
            FlagUser.GetItemForMatch += hp;
            //plays particle effect
            FlagUser.GetItemEffect.Play();
            //plays sound
            AudioController.Play("PowerUp");

        }
        //increments booster for user
        FlagUser.ChangeBoosterNum += hp;
        // Marks the magnet dead too, so the pull trigger ignores new entrants until respawn.
        Mag.IsDead = true;
        IsDead = true;
        //disables renderer
        GetComponent<Renderer>().enabled = false;
        //starts respawn coroutine
        StartCoroutine(Respawn());
    }

    /// <summary>
    /// respawn on given time
    /// </summary>
    /// <returns></returns>
    private IEnumerator Respawn()
    {
        // The drop stays hidden and ignores triggers for RespawnTime seconds, 10 by default.
        yield return new WaitForSeconds(RespawnTime);

        IsDead = false;
        GetComponent<Renderer>().enabled = true;
        Mag.IsDead = false;

        //set respawn positoin
        transform.parent.position = GameplayManager.Singleton.GetPowerUpSpawnPosition(SpawnIndex);
    }
}
