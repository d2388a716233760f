/*
 * Covers the start scene's two paths: online, it plays the logo, shows the login options after a
 * delay and loads the lobby on start; offline, it keeps showing the message box until closing it
 * finds a connection. MakeStartScene links a fresh GooglePlayManager to the scene.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartSceneTests : SceneTest
{
    StartScene MakeStartScene()
    {
        GooglePlayManager manager = Make<GooglePlayManager>();
        StartScene start = Make<StartScene>(s =>
        {
            // Every panel starts inactive so the scene's own activations can be asserted.
            s.MessageBox = Inactive("MessageBox");
            s.MessageBoxText = s.MessageBox.AddComponent<Text>();
            s.StartLoginSet = Inactive("StartLoginSet");
            s.Black = Inactive("Black");
        });
        manager.startscript = start;
        return start;
    }

    [Fact]
    public void OnlineStartPlaysTheLogoShowsTheLoginOptionsAfterTheDelayAndStartLoadsTheLobby()
    {
        StartScene start = MakeStartScene();
        Engine.Step();
        Assert.Contains("AudioController.Play StartLogo", Log);
        Assert.IsType<PlayGamesPlatform>(Social.Active);
        Assert.False(start.MessageBox.activeSelf);

        // The login options must still be hidden at 1 second and shown by 1.3 seconds.
        Engine.Run(1f);
        Assert.False(start.StartLoginSet.activeSelf);
        Engine.Run(0.3f);
        Assert.True(start.StartLoginSet.activeSelf);

        start.StartGame();
        // -1 means no scene requested yet; the lobby, scene 1, is requested only after a short
        // delay.
        Assert.Equal(-1, Engine.RequestedScene);
        Engine.Run(0.1f);
        Assert.Equal(1, Engine.RequestedScene);
    }

    [Fact]
    public void OfflineStartShowsTheMessageBoxUntilClosingFindsTheConnection()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        StartScene start = MakeStartScene();
        Engine.Run(2f);
        Assert.True(start.MessageBox.activeSelf);
        Assert.False(start.StartLoginSet.activeSelf);

        // Closing while still offline is expected to bring the message box back within 2 seconds.
        start.CloseMessageBox();
        Engine.Run(2f);
        Assert.True(start.MessageBox.activeSelf);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        start.CloseMessageBox();
        Assert.False(start.MessageBox.activeSelf);
        // Once online, the login options follow after the same delay as on a normal start.
        Engine.Run(1.3f);
        Assert.True(start.StartLoginSet.activeSelf);
    }
}
