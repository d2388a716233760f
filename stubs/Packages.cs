// Stand-ins for the game's smaller outside packages, called members only:
// - DOTween (DG.Tweening): the tween component; DOPlay marks it playing.
// - AudioController, the audio toolkit: a small replacement with no sound device; Play logs the
//   id, category volumes default to 1.
// - The monetization library: MonetizationManager.Save keeps each currency in PlayerPrefs under
//   its id; InGameCurrency names one.
// - The networking-game library: BaseNetworkGameCharacter (Local, the local player's character)
//   and UINetworkGameScores.
// - Facebook.Unity and Prototype.NetworkLobby: placeholders for the scripts' using lines.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public bool isPlaying;

        public void DOPlay() => isPlaying = true;
    }
}

public static class AudioController
{
    static readonly Dictionary<string, float> volumes = new Dictionary<string, float>();

    public static void Play(string audioID) => Debug.Log("AudioController.Play " + audioID);

    public static float GetCategoryVolume(string name) => volumes.TryGetValue(name, out float v) ? v : 1f;

    public static void SetCategoryVolume(string name, float volume) => volumes[name] = volume;

    internal static void Reset() => volumes.Clear();
}

public class MonetizationSave
{
    public int GetCurrency(string currencyId) => PlayerPrefs.GetInt(currencyId, 0);

    public void SetCurrency(string currencyId, int amount) => PlayerPrefs.SetInt(currencyId, amount);

    public void AddCurrency(string currencyId, int amount) => SetCurrency(currencyId, GetCurrency(currencyId) + amount);
}

public static class MonetizationManager
{
    public static readonly MonetizationSave Save = new MonetizationSave();
}

public class InGameCurrency : ScriptableObject
{
    public string id;
}

public class BaseNetworkGameCharacter : Photon.PunBehaviour
{
    public static BaseNetworkGameCharacter Local;
}

public class UINetworkGameScores : MonoBehaviour { }

namespace Facebook.Unity
{
    internal static class NamespacePlaceholder { }
}

namespace Prototype.NetworkLobby
{
    internal static class NamespacePlaceholder { }
}
