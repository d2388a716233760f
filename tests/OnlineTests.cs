/*
 * Tests the Firebase-backed features after a guest sign-in: the ranking board, which reads scores
 * under "users", and SettingManager's cloud save and load under "alldata". The constructor builds
 * the three-item GameInstance and the loading UI, then waits until the database reference is
 * ready. The tests seed data through manager.reference and read saved snapshots through
 * ValueChanged.
 */
using System.Linq;
using Firebase.Database;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineTests : SceneTest
{
    readonly GooglePlayManager manager;

    public OnlineTests()
    {
        MakeGameInstance();
        Make<UINetworkLoading>(FillSettings);
        manager = SignInAsGuest();
    }

    /// <summary>
    /// The template is inactive, so unused copies stay hidden. The four Text fields are filled by
    /// reflection using their exact field names, so renaming a field in RankingCell breaks this
    /// helper.
    /// </summary>
    static GameObject RankingCellPrefab()
    {
        GameObject cell = Engine.Prefab(new GameObject("RankingCell"));
        cell.SetActive(false);
        RankingCell ranking = cell.AddComponent<RankingCell>();
        ranking.RankingIcon = Child<Image>(cell, "Icon");
        foreach (string name in new[] { "Ranking", "NickName", "Score", "WinComment" })
            typeof(RankingCell).GetField(name).SetValue(ranking, Child<Text>(cell, name));
        ranking.characterModelTransform = Child<Image>(cell, "ModelPos").transform;
        ranking.FirstClass = new Sprite();
        return cell;
    }

    [Fact]
    public void RankingBoardSendsTheDailyBestAndShowsTheBestFirstWithTheParticipantCount()
    {
        // Three stored users plus the local best of 25, sent by SendScoreToServer, make four
        // ranked entries.
        foreach ((string id, int score) in new[] { ("u1", 30), ("u2", 10), ("u3", 20) })
            manager.reference.Child("users").Child(id).SetRawJsonValueAsync(JsonUtility.ToJson(new ScoreDataSet("P" + score, score, 0, 0, 0, "hi " + score)));
        PlayerSave.SetPlayerName("Rider");
        PlayerSave.SetKeyDayTopScore(25);
        PlayerSave.SetWincomment("gg");
        UIMainMenu menu = Make<UIMainMenu>(m => m.TempCanvas = Make<Canvas>());

        RankingBoard board = Make<RankingBoard>(b =>
        {
            b.gameObject.AddComponent<RectTransform>();
            b.Cell = RankingCellPrefab();
            b.SendServerScirpt = Make<SendScoreToServer>();
            b.UIMainMenuScript = menu;
            FillSettings(b);
        });
        // Opening the board switches the menu canvas to camera space and shows the ranking loading
        // object. The 2.1 s wait lets the results arrive.
        Assert.Equal(RenderMode.ScreenSpaceCamera, menu.TempCanvas.renderMode);
        Assert.True(UINetworkLoading.Singleton.RankingBoardObject.activeSelf);
        Engine.Run(2.1f);

        // The board builds 50 cells. The first four are filled in descending score order, and the
        // local player falls between 30 and 20.
        RankingCell[] cells = Enumerable.Range(0, 50).Select(i => board.transform.GetChild(i).GetComponent<RankingCell>()).ToArray();
        Assert.Equal(new[] { "1", "2", "3", "4" }, cells.Take(4).Select(c => c.Ranking.text));
        Assert.Equal(new[] { "P30", "Rider", "P20", "P10" }, cells.Take(4).Select(c => c.NickName.text));
        Assert.Equal(new[] { "30점", "25점", "20점", "10점" }, cells.Take(4).Select(c => c.Score.text));
        Assert.Equal(new[] { "hi 30", "gg", "hi 20", "hi 10" }, cells.Take(4).Select(c => c.WinComment.text));
        Assert.All(cells.Take(4), c => Assert.Same(c.FirstClass, c.RankingIcon.sprite));
        // Cells with no entry stay inactive, and the total shows the count 4 with its suffix.
        Assert.All(cells.Skip(4), c => Assert.False(c.gameObject.activeSelf));
        Assert.Equal("4명", board.TotalRankingUserText.text);
        Assert.False(UINetworkLoading.Singleton.RankingBoardObject.activeSelf);

        board.gameObject.SetActive(false);
        Assert.Equal(RenderMode.ScreenSpaceOverlay, menu.TempCanvas.renderMode);
    }

    [Fact]
    public void ACloudLoadBringsBackTheSavedUnlocksTopScoreRankAndCoins()
    {
        PlayerSave.SetStrValueForElite("Wear2", "1");
        PlayerSave.SetIntValueForElite("AllTimeTopScore", 340);
        PlayerSave.SetIntValueForElite("AllTimeTopRank", 2);
        MonetizationManager.Save.SetCurrency("GOLD", 500);
        // On an inactive manager, LoadCloudData must not log an exception when nothing has been
        // saved yet.
        SettingManager settings = Inactive("Settings").AddComponent<SettingManager>();
        settings.LoadCloudData();
        Assert.DoesNotContain("Exception", Log);
        settings.gameObject.SetActive(true);
        DataSnapshot saved = null;
        // The handler is attached after activation, and the test expects the stored snapshot to be
        // delivered to it right away.
        FirebaseDatabase.DefaultInstance.GetReference("alldata").Child(manager.getFirebaseUser()).ValueChanged += (s, e) => saved = e.Snapshot;
        Assert.Equal("010", saved.Child("wear").Value);
        Assert.Equal("011", saved.Child("character").Value);

        GameInstance game = GameInstance.Singleton;
        game.characters[2].isLock = false;
        // The local state is changed after the save so that the second load can be seen restoring
        // the cloud values.
        game.wears[2].isLock = true;
        MonetizationManager.Save.SetCurrency("GOLD", 20);
        PlayerSave.SetIntValueForElite("AllTimeTopScore", 0);
        PlayerSave.SetIntValueForElite("AllTimeTopRank", 0);
        settings.LoadCloudData();

        Assert.True(game.characters[2].isLock);
        Assert.False(game.wears[2].isLock);
        Assert.Equal(340, PlayerSave.GetIntValueForElite("AllTimeTopScore"));
        Assert.Equal(2, PlayerSave.GetIntValueForElite("AllTimeTopRank"));
        Assert.Equal(500, MonetizationManager.Save.GetCurrency("GOLD"));
        settings.SaveCloudData();
        Assert.Equal(new object[] { "340", "2" }, new[] { saved.Child("topscore").Value, saved.Child("toprank").Value });
        // Splitting the log on the marker and subtracting one counts how often it was written;
        // three times is expected.
        Assert.Equal(3, Log.Split("옷데이터재대로받아지는지").Length - 1);
    }
}
