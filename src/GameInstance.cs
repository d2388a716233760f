using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's items: characters, wears and heads, the unlocked ones, and the bests the cloud load
/// brings back.
/// </summary>
public class GameInstance : MonoBehaviour
{
    public static GameInstance Singleton { get; private set; }
    public static List<WearData> AvailableWears = new List<WearData>();
    public static List<HeadData> AvailableHeads = new List<HeadData>();

    public CharacterData[] characters;
    public WearData[] wears;
    public HeadData[] heads;

    /// <summary>
    /// The saved all-time top score, which the cloud load brings back.
    /// </summary>
    public int BufferSaveAllTimeTopScore
    {
        get { return PlayerSave.GetIntValueForElite("AllTimeTopScore"); }
        set { PlayerSave.SetIntValueForElite("AllTimeTopScore", value); }
    }

    /// <summary>
    /// The saved all-time top rank, which the cloud load brings back.
    /// </summary>
    public int BufferSaveAllTimeTopRank
    {
        get { return PlayerSave.GetIntValueForElite("AllTimeTopRank"); }
        set { PlayerSave.SetIntValueForElite("AllTimeTopRank", value); }
    }

    void Awake()
    {
        if (Singleton != null)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        Singleton = this;
        UpdateAvailableItems();
    }

    /// <summary>
    /// Lists the unlocked wears and heads.
    /// </summary>
    public void UpdateAvailableItems()
    {
        AvailableWears.Clear();
        AvailableHeads.Clear();
        foreach (WearData wear in wears)
        {
            if (PlayerSave.IsItemUnlocked(wear.name, wear.isLock))
                AvailableWears.Add(wear);
        }
        foreach (HeadData head in heads)
        {
            if (PlayerSave.IsItemUnlocked(head.name, head.isLock))
                AvailableHeads.Add(head);
        }
    }
}
