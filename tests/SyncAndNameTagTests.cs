/*
 * Checks that a bot's remote copy plays back the owner's synced movement, rotation and balloon
 * size, that an unchanged owner sends nothing, and that a teleport jumps instead of sliding. Also
 * checks that a name tag tracks its character and hides once it is destroyed, and a few small UI
 * behaviours: name list filling, name bar placement, detaching, timed disabling and star scatter.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SyncAndNameTagTests : SceneTest
{
    /// <summary>
    /// isMine decides whether the view acts as the owner that writes state or the remote copy that
    /// reads it.
    /// </summary>
    static PhotonView Bot(bool isMine)
    {
        PhotonView view = Make<PhotonView>(v =>
        {
            v.isMine = isMine;
            BotMove bot = v.gameObject.AddComponent<BotMove>();
            bot.Balloon = new GameObject("Balloon").transform;
            v.observed = bot;
        });
        return view;
    }

    static Vector3 Balloon(PhotonView view) => view.GetComponent<BotMove>().Balloon.localScale;

    /// <summary>
    /// The owner writes into a writing stream, and a new stream built from it hands the same data
    /// to the remote for reading.
    /// </summary>
    static void Send(PhotonView owner, PhotonView remote)
    {
        var sent = new PhotonStream(true);
        owner.SerializeView(sent);
        remote.DeserializeView(new PhotonStream(sent));
    }

    [Fact]
    public void ABotsRemoteCopyPlaysBackBetweenItsOwnersSendsAndJumpsOnATeleport()
    {
        PhotonView owner = Bot(true);
        PhotonView remote = Bot(false);
        Engine.Step();
        // The remote copy moves only by synced state, so its gravity is expected to be off.
        Assert.False(remote.GetComponent<Rigidbody>().useGravity);
        owner.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        owner.GetComponent<BotMove>().Balloon.localScale = new Vector3(2, 2, 2);

        // The owner moves one unit per frame and sends on frames 6, 12 and 18.
        for (int frame = 1; frame <= 18; frame++)
        {
            owner.transform.position = new Vector3(frame, 0, 0);
            Engine.Step();
            if (frame % 6 == 0)
                Send(owner, remote);
            else if (frame > 12)
                Assert.InRange(remote.transform.position.x, 6.5f, 11.5f);
        }
        Assert.Equal(1f, Quaternion.Dot(owner.transform.rotation, remote.transform.rotation), 3);
        Assert.Equal(new Vector3(2, 2, 2), Balloon(remote));

        var unmoved = new PhotonStream(true);
        owner.SerializeView(unmoved);
        // Serializing again with nothing changed is expected to write nothing, leaving the stream
        // empty.
        Assert.Null(new PhotonStream(unmoved).PeekNext());

        // With the teleport flag set, the remote may only keep playing back up to x=18 or jump
        // straight to x=30, never slide between them.
        owner.GetComponent<BotMove>()._teleportOnNextSync = true;
        owner.transform.position = new Vector3(30, 0, 0);
        Send(owner, remote);
        for (int frame = 0; frame < 12; frame++)
        {
            Engine.Step();
            Assert.True(remote.transform.position.x <= 18f || remote.transform.position.x == 30f);
        }
        Assert.Equal(new Vector3(30, 0, 0), remote.transform.position);
    }

    [Fact]
    public void ANameTagFollowsItsCharacterAndHidesWhenItIsGone()
    {
        Make<Camera>(c => c.gameObject.name = "Main Camera");
        GameObject character = new GameObject("Character");
        NameTextManager tag = Make<NameTextManager>(n => n.NamePar = character.transform);
        character.transform.position = new Vector3(8, 0, 0);
        Engine.Step();
        // A character at (8,0,0) is expected to place the tag at (4,0,0).
        Assert.Equal(new Vector3(4, 0, 0), tag.transform.position);
        Object.Destroy(character);
        Engine.Run(0.05f);
        Assert.False(tag.gameObject.activeSelf);
    }

    [Fact]
    public void SmallBehavioursListNamesPlaceBarsCloseInTimeDetachAndScatterStars()
    {
        NameTextCanvas names = Make<NameTextCanvas>(n =>
        {
            n.NameListSet = new GameObject("Names").transform;
            // The Text child fills the first slot, and the Image child is expected to leave the
            // second slot null, so the list length matches the child count.
            Child<Text>(n.NameListSet.gameObject, "Name1");
            Child<Image>(n.NameListSet.gameObject, "Icon");
        });
        Assert.Equal(2, names.PlayerNameList.Length);
        Assert.NotNull(names.PlayerNameList[0]);
        Assert.Null(names.PlayerNameList[1]);

        Make<Camera>(c => c.tag = "MainCamera");
        new GameObject("InputFieldName").transform.position = new Vector3(3, 4, 0);
        NameBarPos bar = Make<NameBarPos>(b => b.transform.position = new Vector3(0, 0, 7));
        TimeDisable toast = Make<TimeDisable>(t => t.time = 1f);
        var parent = new GameObject("Player");
        parent.transform.position = new Vector3(5, 0, 0);
        ControllerCanvas controls = Make<ControllerCanvas>(parent: parent.transform);
        StarPos star = Make<StarPos>(s => s.transform.position = new Vector3(10, 10, 0));
        Engine.Step();
        // The bar takes x from the input field, the field's y plus 5, and keeps its own z, so
        // (3,4,_) with z 7 gives (3,9,7).
        Assert.Equal(new Vector3(3, 9, 7), bar.transform.position);
        // The controls are expected to detach from the player while keeping their world position.
        Assert.Null(controls.transform.parent);
        Assert.Equal(new Vector3(5, 0, 0), controls.transform.position);
        Vector3 offset = star.transform.position - new Vector3(10, 10, 0);
        // The star moves by the same whole number on x and y, somewhere from -2 to 1.
        Assert.True(offset.x == offset.y && offset.x >= -2 && offset.x <= 1 && offset.x == (int)offset.x);
        Assert.True(toast.gameObject.activeSelf);
        Engine.Run(1.05f);
        Assert.False(toast.gameObject.activeSelf);
    }
}
