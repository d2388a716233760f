/*
 * Tests match play around a UIGameplay and a local character "Rider" (isMine, view 0). The areas
 * covered are power-up drops and their magnet, bounce, teleport and death walls, FakeCharCollider
 * proxies that score kills and penalties, ad-paid respawn, and the end-of-match result screens.
 * Collisions are delivered with SendMessage to OnTriggerEnter or OnCollisionEnter instead of
 * through physics, and time moves only through Engine.Step and Engine.Run. Scores, effects and
 * texts are read straight from the CharacterEntity, and audio and debug output are read from the
 * captured log.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests : SceneTest
{
    readonly UIGameplay gameplay;
    readonly CharacterEntity player;

    public MatchTests()
    {
        gameplay = Make<UIGameplay>(FillSettings);
        player = MakeCharacter("Rider");
        Engine.Step();
    }

    /// <summary>
    /// The drop is a root object with two children: a LocalPowerUp worth hp (5) points that
    /// respawns after 1 s, and a Magnatic. Each child holds a reference to the other. The final
    /// step lets both start.
    /// </summary>
    static LocalPowerUp MakeDrop()
    {
        var drop = new GameObject("Drop");
        Magnatic magnet = Child<Magnatic>(drop, "Magnet");
        LocalPowerUp item = Child<LocalPowerUp>(drop, "Item");
        item.gameObject.AddComponent<MeshRenderer>();
        item.hp = 5;
        item.RespawnTime = 1f;
        item.Mag = magnet;
        magnet.powerup = item;
        Engine.Step();
        return item;
    }

    /// <summary>
    /// A Collider argument is delivered as a trigger; a GameObject argument is delivered as a
    /// collision with an upward normal.
    /// </summary>
    static void Hit(Component target, Collider other) => target.gameObject.SendMessage("OnTriggerEnter", other);

    static void Hit(Component target, GameObject other) => target.gameObject.SendMessage("OnCollisionEnter", new Collision(other, Vector3.up));

    /// <summary>
    /// The proxy gets a Rigidbody, its owner and one inactive effect object, which the cleanup test
    /// expects to be destroyed along with the proxy.
    /// </summary>
    FakeCharCollider MakeProxy(CharacterEntity owner) => Make<FakeCharCollider>(f =>
    {
        f.gameObject.AddComponent<Rigidbody>();
        f.CharacterEntityObj = owner;
        f.Effects = new[] { Inactive("Effect") };
    });

    [Fact]
    public void TheLocalCharacterCollectsADropWithItsEffectsAndTheDropComesBackInItsArea()
    {
        Make<GameplayManager>(g => g.PowerUpSpawnAreas = new[] { Make<SpawnArea>(a => a.transform.position = new Vector3(50, 0, 0)) });
        LocalPowerUp item = MakeDrop();
        Hit(item, player.GetComponent<Collider>());
        // The second touch must not score again: once collected, the drop stays spent until it
        // respawns, so the totals stay at 5.
        Hit(item, player.GetComponent<Collider>());
        Assert.Equal(5, player.score);
        Assert.Equal(5, player.GetItemForMatch);
        Assert.Equal("+5", player.ItemText.text);
        Assert.True(player.GetItemEffect.isPlaying);
        Assert.Contains("AudioController.Play PowerUp", Log);
        Assert.False(item.GetComponent<Renderer>().enabled);

        // The wait passes the 1 s RespawnTime. The drop should show again, its magnet should be
        // reset, and its root should be moved to the only spawn area, at x = 50.
        Engine.Run(1.1f);
        Assert.True(item.GetComponent<Renderer>().enabled);
        Assert.False(item.Mag.IsDead);
        Assert.True(Vector3.Distance(item.transform.parent.position, new Vector3(50, 0, 0)) < 1f);
    }

    [Fact]
    public void ABalloonScoresForItsRemoteCharacterWithoutLocalEffects()
    {
        // For a remote character (isMine false), reached through its balloon, the points still
        // count, but the per-match item total and the pickup effect stay local-only.
        CharacterEntity other = MakeCharacter("Other", false);
        BalloonManager balloon = Make<BalloonManager>(b =>
        {
            b.gameObject.AddComponent<Collider>();
            b.CharacterEntityScript = other;
        });
        Hit(MakeDrop(), balloon.GetComponent<Collider>());
        Assert.Equal(5, other.score);
        Assert.Equal(0, other.GetItemForMatch);
        Assert.False(other.GetItemEffect.isPlaying);
    }

    [Fact]
    public void TheMagnetPullsADropTowardACharacter()
    {
        LocalPowerUp item = MakeDrop();
        player.transform.position = new Vector3(10, 0, 0);
        // The magnet trigger starts a pull toward the character at x = 10. After 0.2 s the drop
        // should be partway there (between 1 and 10), and the magnet is marked dead so it does not
        // pull again.
        Hit(item.Mag, player.GetComponent<Collider>());
        Engine.Run(0.2f);
        float x = item.transform.parent.position.x;
        Assert.True(x > 1f && x < 10f);
        Assert.True(item.Mag.IsDead);
    }

    [Fact]
    public void WallsPushBouncesReflectTeleportsMoveToTheirSideAndRenderersShow()
    {
        Hit(Make<WallBounce>(w => w.PushDir = new Vector3(0, -3, 0)), player.gameObject);
        Hit(Make<BoxBounce>(b => b.transform.position = new Vector3(-2, 0, 0)), player.gameObject);
        // The test expects the two bounces to combine into one velocity: the wall's push on y and
        // the box's rebound on x.
        Assert.Equal(new Vector3(50, -3, 0), player.TempRigidbody.velocity);

        // Two teleports are built. Hitting the top one must send the character to that wall's own
        // area at y = -20, play the teleport effect, and flag the next network sync as a teleport.
        Make<WallTeleport>(t => t.TeleportArea = Make<SpawnArea>(a => a.transform.position = new Vector3(0, 20, 0)));
        WallTeleport top = Make<WallTeleport>(t =>
        {
            t.IsTop = true;
            t.TeleportArea = Make<SpawnArea>(a => a.transform.position = new Vector3(0, -20, 0));
        });
        Hit(top, player.GetComponent<Collider>());
        Assert.True(Vector3.Distance(player.transform.position, new Vector3(0, -20, 0)) < 1f);
        Assert.True(player.TelePortEffect.isPlaying);
        Assert.True(player.PlayerMoveObj._teleportOnNextSync);

        // The wall renderer starts disabled. A DieBox hit followed by one step should enable it
        // and write the marker line to the log.
        MeshRenderer wall = Make<WallRenderEnable>(w => w.gameObject.AddComponent<MeshRenderer>().enabled = false).GetComponent<MeshRenderer>();
        Hit(Make<DieBox>(), player.GetComponent<Collider>());
        Engine.Step();
        Assert.True(wall.enabled);
        Assert.Contains("다이박스", Log);
    }

    [Fact]
    public void AProxyHitOnAnotherCharacterKillsEveryCopyOfItAndScoresTheKill()
    {
        // Two remote characters share view 7, so they stand for copies of the same player. One
        // proxy hit should kill both, award the 30-point kill score once, and place the kill
        // effect at the hit victim (3,0,0). The death panel stays closed because neither victim is
        // local.
        player.RuleKillScore = 30;
        CharacterEntity victim = MakeCharacter("Victim", false, 7);
        CharacterEntity victimElsewhere = MakeCharacter("Victim", false, 7);
        victim.transform.position = new Vector3(3, 0, 0);
        Hit(MakeProxy(player), victim.gameObject);
        Assert.True(victim.isDead && victimElsewhere.isDead);
        Assert.False(gameplay.DeathPanel.activeSelf);
        Assert.Equal(30, player.score);
        Assert.Equal(1, player.KillCountForMatch);
        Assert.True(player.KillHitText.enabled && player.KillHitText.GetComponent<DOTweenAnimation>().isPlaying);
        Assert.True(player.KillEffect.isPlaying);
        Assert.Equal(new Vector3(3, 0, 0), player.KillEffect.transform.position);
    }

    [Fact]
    public void ProxyRulesForWallsTopWallsAndDieBoxesOnTheOwnersCopyAndCleanup()
    {
        // After one step the proxy should sit at its owner's position, (4,2,0).
        player.RuleTopWallMinusScore = -10;
        FakeCharCollider proxy = MakeProxy(player);
        player.transform.position = new Vector3(4, 2, 0);
        Engine.Step();
        Assert.Equal(new Vector3(4, 2, 0), proxy.transform.position);

        // A plain Wall hit shows a message, and the message box closes again within 2 s.
        Hit(proxy, new GameObject("Wall") { tag = "Wall" });
        Assert.Equal("막힘", player.MessageText.text);
        Assert.True(player.MessageBox.activeSelf);
        Engine.Run(2.1f);
        Assert.False(player.MessageBox.activeSelf);

        var topWall = new GameObject("TopWall") { tag = "TopWall" };
        // Each TopWall hit by the owner's proxy costs 10 (two hits give -20). A hit by another
        // character's proxy must not touch the local player.
        Hit(proxy, topWall);
        Hit(proxy, topWall);
        Hit(MakeProxy(MakeCharacter("Other", false)), topWall);
        Assert.Equal(-20, player.score);
        Assert.Equal(-20, player.TopWallMinusForMatch);
        Assert.Equal("-10", player.ItemText.text);
        Assert.Equal("감점 -10", player.MessageText.text);

        // A DieBox kills the proxy's owner, and because the owner is local the death panel opens.
        Hit(proxy, new GameObject("DieBox") { tag = "DieBox" });
        Assert.True(player.isDead);
        Assert.True(gameplay.DeathPanel.activeSelf);

        Object.Destroy(player.gameObject);
        Engine.Run(0.05f);
        // Destroying the owner should also destroy its proxy and the proxy's effects; both compare
        // equal to null through Unity's destroyed-object check.
        Assert.True(proxy == null && proxy.Effects[0] == null);
    }

    [Fact]
    public void ARespawnAdBringsTheDeadLocalCharacterBack()
    {
        // The respawn offer sits under the death panel. A rewarded-ad button with currencyId
        // "RESPAWN" should bring the dead local character back and close the panel.
        CheckRespawnReward offer = Child<CheckRespawnReward>(gameplay.DeathPanel, "RespawnOffer");
        gameplay.DirectKill();
        Assert.True(gameplay.DeathPanel.activeSelf);
        offer.StartCheck();
        Button respawn = Make<UIWatchAdmobRewardedVideoAdsButton>(b => b.setting = new AdmobRewardedVideoAdSetting { currencyId = "RESPAWN" }).GetComponent<Button>();
        Engine.Step();
        respawn.onClick.Invoke();
        Engine.Step();
        Assert.False(player.isDead);
        Assert.False(gameplay.DeathPanel.activeSelf);
    }

    /// <summary>
    /// The stats are set before the results UI is built, so the screen reads them when it starts.
    /// The day best is 100 beforehand, which lets the tests see whether the result replaces it.
    /// </summary>
    EndMatchUI EndMatch<T>() where T : EndMatchUI
    {
        player.FirstRankTimeForMatch = 10.7f;
        player.SecondRankTimeForMatch = 5f;
        player.LiveTimeForMatch = 60f;
        player.KillCountForMatch = 2;
        player.ChangeBoosterNum = 120;
        player.isDead = true;
        PlayerSave.SetKeyDayTopScore(100);
        Engine.Step();
        return Make<T>(e =>
        {
            FillSettings(e);
            e.NowScore = gameplay.ScoreText;
            e.ResultBoard = Make<UINetworkGameScores>();
            e.FirstLiveTimePer = 3;
            e.SecondLiveTimerPer = 2;
            e.ElseLiveTimerPer = 1;
            e.KillPer = 50;
        });
    }

    [Fact]
    public void ResultsShowTheStatsAndRewardRecordANewDailyBestAndExitCreditsTheGold()
    {
        // Exiting should credit the 200-coin reward as GOLD, request scene 1 and leave the Photon
        // room.
        Make<GameNetworkManager>();
        EndMatchUI results = EndMatch<EndMatchUI>();
        Assert.Equal("2개", results.KillCountForMatch.text);
        Assert.Equal("10초", results.FirstRankTimeForMatch.text);
        Assert.Equal("60초", results.LiveTimeForMatch.text);
        Assert.Equal(200, results.RewardCoinValue);
        Assert.True(results.NewScoreSet.activeSelf);
        Assert.Equal(120, PlayerSave.GetIntValueForElite("DayTopScore"));
        Assert.Equal(120, PlayerSave.GetIntValueForElite("AllTimeTopScore"));

        results.ExitGame();
        Engine.Step();
        Assert.Equal(200, MonetizationManager.Save.GetCurrency("GOLD"));
        Assert.Equal(1, Engine.RequestedScene);
        Assert.False(PhotonNetwork.inRoom);
    }

    [Fact]
    public void FriendResultsZeroTheStatsAndKeepTheBestsAndTutorialResultsTurnTheBoardOff()
    {
        // The friend screen shows the stats and then clears them on the character. It does not
        // change the day best, and it disables the score board.
        EndMatchUI friend = EndMatch<EndMatchUIForFriend>();
        Engine.Step();
        Assert.Equal("2개", friend.KillCountForMatch.text);
        Assert.Equal(0, player.KillCountForMatch);
        Assert.Equal(0f, player.SecondRankTimeForMatch);
        Assert.Equal(100, PlayerSave.GetIntValueForElite("DayTopScore"));
        Assert.False(friend.ResultBoard.enabled);

        EndMatchUI tutorial = EndMatch<EndMatchUIForTutorial>();
        Engine.Step();
        Assert.False(tutorial.ResultBoard.enabled);
        // The tutorial screen also disables the board, and it gives no coins.
        Assert.Equal(0, tutorial.RewardCoinValue);
    }
}
