/*
 * Results screen for friend matches. It keeps no records and, after the base Start, zeroes the
 * local player's per-match counters so the next match starts from zero.
 */
using UnityEngine;

public class EndMatchUIForFriend : EndMatchUI
{

    public override void Start()
    {
        base.Start();

        CharacterEntity tempPlayer = BaseNetworkGameCharacter.Local as CharacterEntity;
        if (tempPlayer == null)
        {
            return;
        }

        tempPlayer.GetItemForMatch = 0;
        tempPlayer.KillCountForMatch = 0;
        tempPlayer.LiveTimeForMatch = 0;
        tempPlayer.BoosterCountForMatch = 0;
        tempPlayer.FirstRankTimeForMatch = 0;
        tempPlayer.SecondRankTimeForMatch = 0;
        tempPlayer.TopWallMinusForMatch = 0;
    }

    /// <summary>
    /// Empty, so no day or all-time record is read or written.
    /// </summary>
    public override void RefreshNewScore()
    {
    }
}
