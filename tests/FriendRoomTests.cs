/*
 * Drives the friend-room wait screen from ready-up through the countdown and the timed match to
 * the results, and checks its chat paging. The constructor builds a network manager for room
 * "Room1" with a 3-second match, the local player "Rider" and a WaitGameUI with two entries. It
 * also wires the countdown text, the ready button, the timer and the chat objects. xUnit
 * constructs the class once per test, so each test starts from a fresh room.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FriendRoomTests : SceneTest
{
    readonly CharacterEntity player;
    readonly WaitGameUI room;

    public FriendRoomTests()
    {
        Make<GameNetworkManager>(m =>
        {
            m.roomName = "Room1";
            m.gameRule.DefaultMatchTime = 3;
        });
        player = MakeCharacter("Rider");
        room = Make<WaitGameUI>(w =>
        {
            w.gameObject.AddComponent<Image>();
            FillSettings(w);
            w.WaitEntryList = Enumerable.Range(0, 2).Select(i => Make<WaitEntry>(e =>
            {
                e.Bg = e.gameObject.AddComponent<Image>();
                FillSettings(e);
            })).ToArray();
            // The countdown writes to a Text on the same object, which the first test reads back
            // through GetComponent<Text>.
            w.CountDownUISet.AddComponent<CountDownForFriend>().CountdownText = w.CountDownUISet.AddComponent<Text>();
            // These sets are what the first test later sees flip at the start: the ready button is
            // hidden and the timer is shown.
            w.OffForGameStartSet = new[] { w.ReadyButton };
            w.OnForGameStartSet = new[] { Inactive("Timer") };
            w.OnForExitSet = new GameObject[0];
            w.ChatText = Make<SystemMessageBoxManager>(c => c.gameObject.AddComponent<Text>());
            w.ChatInput = w.gameObject.AddComponent<InputField>();
        });
        Engine.Step();
    }

    [Fact]
    public void BothReadyLetsTheMasterCountDownPlayTheTimedMatchAndEndToTheResults()
    {
        // With only one player, ready shows OnePlayerMsg, which is gone after 2.1 s; ready is sent
        // again once the friend exists.
        room.SendReady();
        Assert.True(room.OnePlayerMsg.activeSelf);
        Engine.Run(2.1f);
        Assert.False(room.OnePlayerMsg.activeSelf);

        CharacterEntity friend = MakeCharacter("Friend", false);
        room.SendReady();
        Engine.Step();
        Assert.Equal("Room1", room.RoomTitle.text);
        Assert.Equal("00:03", room.DefaultTimeText.text);
        Assert.Equal(new[] { "Rider", "Friend" }, room.WaitEntryList.Select(e => e.NameText.text));
        Assert.Equal(new[] { "준비 완료", "대기 중" }, room.WaitEntryList.Select(e => e.IsReady.text));
        // The start button stays hidden until the friend is ready too.
        Assert.False(room.StartButtonForRoomMaker.activeSelf);

        friend.isReadyForFriend = true;
        friend.ReadyForFriend();
        Engine.Step();
        Assert.True(room.StartButtonForRoomMaker.activeSelf);

        room.SendCountDown();
        Text countdown = room.CountDownUISet.GetComponent<Text>();
        string counted = "";
        // Runs 0.05 s, then 1 s three times, reading the text after each: "3", "2", "1", "0". Play
        // starts only after one more second.
        for (int i = 0; i < 4; i++)
        {
            Engine.Run(i == 0 ? 0.05f : 1f);
            counted += countdown.text;
        }
        Assert.Equal("3210", counted);
        Assert.False(room.IsNowPlaying);
        Engine.Run(1f);
        Assert.True(room.IsNowPlaying);
        Assert.Equal("시작!", player.MessageText.text);
        Assert.False(room.ReadyButton.activeSelf);
        Assert.True(room.OnForGameStartSet[0].activeSelf);
        Assert.Equal("00:02", room.TimerText.text);

        // After the 3-second match the results show and the player's ready flag is reset.
        Engine.Run(3f);
        Assert.True(room.EndMatchUI.activeSelf);
        Assert.False(room.IsNowPlaying);
        Assert.False(player.isReadyForFriend);
        Engine.Run(1f);
        Assert.InRange(player.LiveTimeForMatch, 2.9f, 3f);
    }

    [Fact]
    public void ChatLinesShowWithTheSendersNameAndTheFifteenthStartsANewPage()
    {
        room.ChatInput.text = "hi";
        room.SendChatMsg();
        Assert.Equal("Rider : hi\n", room.ChatText.GetComponent<Text>().text);
        Assert.Equal("", room.ChatInput.text);

        // Messages 2 to 15 make fifteen in all, and the fifteenth clears the box to begin a new
        // page.
        for (int i = 2; i <= 15; i++)
        {
            room.ChatInput.text = "m" + i;
            room.SendChatMsg();
        }
        Assert.Equal("Rider : m15\n", room.ChatText.GetComponent<Text>().text);
    }
}
