/*
 * Reads and writes the player's values in PlayerPrefs by key, where a missing key gives 0, an
 * empty string or the given default. It also packs the GameInstance item lists, the two bests and
 * the coins into the strings handed to GooglePlayManager for the cloud save.
 */
using UnityEngine;

/// <summary>
/// The player's saved values, on PlayerPrefs. The elite and plain reads share one store; nothing
/// is encrypted.
/// </summary>
public static class PlayerSave
{
    public static int GetIntValue(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    public static string GetStrValueForNonElite(string key)
    {
        return PlayerPrefs.GetString(key, "");
    }

    public static int GetIntValueForElite(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetIntValueForElite(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static string GetStrValueForElite(string key, string defaultValue = "")
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void SetStrValueForElite(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    /// <summary>
    /// Each pair reads and writes one fixed key. Until first saved, the chosen character, wear and
    /// head read as index 0, and the name and win comment read as empty.
    /// </summary>
    public static string GetPlayerName() { return GetStrValueForElite("PlayerName"); }
    public static void SetPlayerName(string value) { SetStrValueForElite("PlayerName", value); }
    public static int GetCharacter() { return GetIntValueForElite("Character"); }
    public static void SetCharacter(int value) { SetIntValueForElite("Character", value); }
    public static int GetWear() { return GetIntValueForElite("Wear"); }
    public static void SetWear(int value) { SetIntValueForElite("Wear", value); }
    public static int GetHead() { return GetIntValueForElite("Head"); }
    public static void SetHead(int value) { SetIntValueForElite("Head", value); }
    public static string GetWincomment() { return GetStrValueForElite("Wincomment"); }
    public static void SetWincomment(string value) { SetStrValueForElite("Wincomment", value); }
    public static int GetKeyNowDay() { return GetIntValueForElite("NowDay"); }
    public static void SetKeyNowDay(int value) { SetIntValueForElite("NowDay", value); }
    public static void SetKeyDayTopScore(int value) { SetIntValueForElite("DayTopScore", value); }
    public static void SetKeyDayTopRank(int value) { SetIntValueForElite("DayTopRank", value); }

    /// <summary>
    /// A wear or head is unlocked when saved as "1" or not locked by default.
    /// </summary>
    public static bool IsItemUnlocked(string itemName, bool isLock)
    {
        // Only the exact string "1" unlocks, and a missing key reads "0". So an item locked by
        // default stays locked until "1" is saved, while an item not locked by default is unlocked
        // whatever is saved.
        return GetStrValueForElite(itemName, "0") == "1" || !isLock;
    }

    /// <summary>
    /// Sends the unlocks ("0" unlocked, "1" locked, one character an item), the all-time top
    /// score and rank and the coins to the cloud, as HandleValueChangedForAllUserData reads them.
    /// </summary>
    public static void SaveCloudData(bool isUserRequest)
    {
        // Needs both GameInstance.Singleton and GooglePlayManager.Singleton to be set; if either
        // is null, the calls below throw.
        GameInstance gameInstance = GameInstance.Singleton;
        string wear = string.Empty;
        string character = string.Empty;
        string hellmet = string.Empty;
        foreach (WearData item in gameInstance.wears)
        {
            // The cloud string inverts the local sense: an unlocked item writes "0". With three
            // wears where only the first is unlocked, the string is "011".
            wear += IsItemUnlocked(item.name, item.isLock) ? "0" : "1";
        }
        foreach (CharacterData item in gameInstance.characters)
        {
            // Characters use only their default isLock flag, so this string depends only on the
            // CharacterData assets.
            character += item.isLock ? "1" : "0";
        }
        foreach (HeadData item in gameInstance.heads)
        {
            hellmet += IsItemUnlocked(item.name, item.isLock) ? "0" : "1";
        }
        // A best that was never saved is sent as "0". Both bests and the coin count go as decimal
        // strings.
        GooglePlayManager.Singleton.setDataUserData(wear, character, hellmet,
            GetIntValueForElite("AllTimeTopScore", 0).ToString(), GetIntValueForElite("AllTimeTopRank", 0).ToString(),
            MonetizationManager.Save.GetCurrency("GOLD").ToString());
    }

    /// <summary>
    /// Only starts the load: this method returns nothing and writes nothing itself.
    /// </summary>
    public static void FireBaseCloudLoad()
    {
        GooglePlayManager.Singleton.GeAllUserData();
    }
}
