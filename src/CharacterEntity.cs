using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A player's character in a match: its points and match stats, its effects and messages, and
/// the rules that reach every copy of it by RPC.
/// </summary>
public class CharacterEntity : BaseNetworkGameCharacter
{
    public string playerName;
    public bool isDead;
    public bool isReadyForFriend;

    // Points: items, kills and the top wall change them.
    public int ChangeBoosterNum;
    public float KeepScoreCoef;
    public bool IsSpeedUp;
    public int RuleKillScore;
    public int RuleTopWallMinusScore;

    // Match stats shown on the results screen.
    public int GetItemForMatch;
    public int KillCountForMatch;
    public int BoosterCountForMatch;
    public int TopWallMinusForMatch;
    public float LiveTimeForMatch;
    public float FirstRankTimeForMatch;
    public float SecondRankTimeForMatch;

    public Rigidbody TempRigidbody;
    public ParticleSystem TelePortEffect;
    public ParticleSystem GetItemEffect;
    public ParticleSystem KillEffect;
    public Text KillHitText;
    public GameObject MessageBox;
    public Text MessageText;
    public Text ItemText;
    public Joystick Joystick;
    public Joystick CamPad;
    public PlayerMove PlayerMoveObj;

    public int score
    {
        get { return ChangeBoosterNum; }
    }

    /// <summary>
    /// The owner's character is the local one, on layer 9: drops show their effects for it.
    /// </summary>
    void Start()
    {
        if (photonView.isMine)
        {
            Local = this;
            gameObject.layer = 9;
        }
    }

    /// <summary>
    /// Counts the time alive and the time ranked first or second by score while a match runs: in
    /// a friend room, only while its WaitGameUI is playing.
    /// </summary>
    void Update()
    {
        WaitGameUI room = FindObjectOfType<WaitGameUI>();
        if (isDead || (room != null && !room.IsNowPlaying))
        {
            return;
        }
        LiveTimeForMatch += Time.deltaTime;
        int rank = FindObjectsOfType<CharacterEntity>().Count(other => other.score > score) + 1;
        if (rank == 1)
        {
            FirstRankTimeForMatch += Time.deltaTime;
        }
        else if (rank == 2)
        {
            SecondRankTimeForMatch += Time.deltaTime;
        }
    }

    /// <summary>
    /// Moves the character to the spawn area of the WallTeleport on that side.
    /// </summary>
    public void TelePort(bool isTop)
    {
        WallTeleport wall = FindObjectsOfType<WallTeleport>().First(teleport => teleport.IsTop == isTop);
        transform.position = wall.GetCharacterSpawnPosition();
        TelePortEffect.Play();
        PlayerMoveObj._teleportOnNextSync = true;
    }

    public void OpenMessageBox(string text)
    {
        OpenMessageBox(text, 2f);
    }

    /// <summary>
    /// Shows the text in the character's message box, hidden again after the time.
    /// </summary>
    public void OpenMessageBox(string text, float time)
    {
        MessageText.text = text;
        MessageBox.SetActive(true);
        CancelInvoke("CloseMessageBox");
        Invoke("CloseMessageBox", time);
    }

    void CloseMessageBox()
    {
        MessageBox.SetActive(false);
    }

    public void FloatItemText(int amount)
    {
        FloatItemText(amount, Color.white);
    }

    /// <summary>
    /// Shows "+N" or "-N" over the character.
    /// </summary>
    public void FloatItemText(int amount, Color color)
    {
        ItemText.text = (amount >= 0 ? "+" : "") + amount;
        ItemText.color = color;
        ItemText.gameObject.SetActive(true);
        ItemText.GetComponent<DOTweenAnimation>().DOPlay();
    }

    public void KillPlayer(string killerName)
    {
        photonView.RPC("RpcKillPlayer", PhotonTargets.All, killerName);
    }

    /// <summary>
    /// The character is dead on every copy; the local one opens the death panel.
    /// </summary>
    [PunRPC]
    void RpcKillPlayer(string killerName)
    {
        Debug.Log(playerName + " killed by " + killerName);
        isDead = true;
        if (Local == this)
        {
            FindObjectOfType<UIGameplay>().DeathPanel.SetActive(true);
        }
    }

    public void ReadyForFriend()
    {
        photonView.RPC("RpcReadyForFriend", PhotonTargets.All, isReadyForFriend);
    }

    [PunRPC]
    void RpcReadyForFriend(bool isReady)
    {
        isReadyForFriend = isReady;
    }

    public void StartForRoomMaker()
    {
        photonView.RPC("RpcStartForRoomMaker", PhotonTargets.All);
    }

    [PunRPC]
    void RpcStartForRoomMaker()
    {
        FindObjectOfType<WaitGameUI>().GetCountDown();
    }

    public void SendChatForFriend(string msg)
    {
        photonView.RPC("RpcSendChatForFriend", PhotonTargets.All, msg);
    }

    [PunRPC]
    void RpcSendChatForFriend(string msg)
    {
        FindObjectOfType<WaitGameUI>().GetChatMsg(playerName, msg);
    }
}
