/*
 * Holds the chat line counter that WaitGameUI uses to decide when to clear its chat text.
 */
using Prototype.NetworkLobby;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class SystemMessageBoxManager : MonoBehaviour
{
    public int Count = 0;
}
