/*
 * Checks the lobby chat board and a chat cell. Messages are stamped with
 * NowDateDisplay.SingletonTimer, which the test sets and advances by hand. Each sent line joins
 * the board's text after a leading newline.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChatTests : SceneTest
{
    [Fact]
    public void SentMessagesShowInOrderWithTheServerTimeAndTheSenderAndOnlyTheLastFifteenStay()
    {
        Make<UINetworkLoading>(FillSettings);
        SignInAsGuest();
        PlayerSave.SetPlayerName("Rider");
        PhotonNetwork.countOfPlayers = 7;
        ChatBoard chat = Make<ChatBoard>(c =>
        {
            c.MsgField = c.gameObject.AddComponent<InputField>();
            FillSettings(c);
        });
        Assert.Equal("7명", chat.NowPhotonUserCountText.text);

        // Worked trace: "hello" is stamped 09:05:01, the timer moves 2 s, and "again" is stamped
        // 09:05:03.
        NowDateDisplay.SingletonTimer = new DateTime(2026, 3, 7, 9, 5, 1);
        foreach (string message in new[] { "hello", "again" })
        {
            chat.MsgField.text = message;
            chat.SendChatMsg();
            Assert.Equal("", chat.MsgField.text);
            NowDateDisplay.SingletonTimer = NowDateDisplay.SingletonTimer.AddSeconds(2);
        }
        Engine.Run(0.6f);
        Assert.Equal("\n2026:03:07 - 09:05:01    [Rider]    hello\n2026:03:07 - 09:05:03    [Rider]    again", chat.AllChatMsgText.text);

        // The field is empty after each send, yet these 14 sends still count as lines. That makes
        // 16 messages, of which only the last 15 stay, so "hello" drops out.
        for (int i = 0; i < 14; i++)
        {
            NowDateDisplay.SingletonTimer = NowDateDisplay.SingletonTimer.AddMinutes(1);
            chat.SendChatMsg();
        }
        Engine.Step();
        // The text starts with "\n", so Split gives an empty first element and one is subtracted.
        Assert.Equal(15, chat.AllChatMsgText.text.Split('\n').Length - 1);
        Assert.DoesNotContain("hello", chat.AllChatMsgText.text);
        Assert.Contains("again", chat.AllChatMsgText.text);
    }

    [Fact]
    public void AChatCellWithNoScoreStaysHidden()
    {
        ChatMsgCell cell = Make<ChatMsgCell>(FillSettings);
        cell.RefreshData();
        Assert.False(cell.gameObject.activeSelf);

        // Re-activated by hand because the previous refresh hid the cell.
        cell.gameObject.SetActive(true);
        cell.ScoreData = "12";
        cell.NickNameData = "Rider";
        cell.RefreshData();
        Assert.True(cell.gameObject.activeSelf);
        Assert.Equal("Rider :", cell.NickName.text);
    }
}
