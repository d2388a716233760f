/*
 * Drives guest and Google sign-in through the login buttons and GooglePlayManager, then connects
 * Firebase and waits for the database reference. The constructor links the manager to a StartScene
 * with an inactive Black overlay so the login path can be seen turning it on. LogType 2 marks a
 * guest login and 1 a Google login.
 */
using UnityEngine;
using Xunit;

public class SignInTests : SceneTest
{
    readonly GooglePlayManager manager;
    readonly SendScoreToServer loginButtons;

    public SignInTests()
    {
        manager = Make<GooglePlayManager>(m => m.startscript = Make<StartScene>(s => s.Black = Inactive("Black")));
        loginButtons = Make<SendScoreToServer>();
    }

    [Fact]
    public void GuestLoginSignsInToFirebaseAnonymouslyAndReadiesTheDatabaseUntilLogout()
    {
        loginButtons.GuestLogin();
        Assert.True(manager.startscript.Black.activeSelf);
        Assert.Equal(2, manager.LogType);

        loginButtons.ConnectFirebase();
        // ConnectFirebase finishes over later frames, so the engine runs until the reference is
        // set.
        Assert.True(Engine.RunUntil(() => manager.reference != null));
        Assert.NotNull(manager.getFirebaseUser());

        manager.firebaseLogout();
        Assert.Null(Firebase.Auth.FirebaseAuth.DefaultInstance.CurrentUser);
        // With no signed-in user, setData is expected to log the Korean message below rather than
        // write.
        manager.setData("Rider", 10, 0, 0, 0, "gg");
        Assert.Contains("인증안됨", Log);

        loginButtons.GuestLogin();
        loginButtons.ConnectFirebase();
        manager.setData("Rider", 10, 0, 0, 0, "gg");
        Firebase.Database.DataSnapshot stored = null;
        // The handler is expected to fire as soon as it is subscribed, so stored holds the record
        // written just before.
        manager.reference.Child("users").Child(manager.getFirebaseUser()).ValueChanged += (s, e) => stored = e.Snapshot;
        Assert.Equal("Rider", stored.Child("nickname").Value);
    }

    [Fact]
    public void GoogleLoginWithPlayGamesActiveSignsInToFirebaseByItsCredential()
    {
        // Google login type without Play Games active is expected to leave auth null after
        // connecting.
        manager.LogType = 1;
        loginButtons.ConnectFirebase();
        Assert.True(Engine.RunUntil(() => manager.auth == null));

        manager.activePlayGame();
        Make<SettingGoogleLogin>().GoogleLogIn();
        Assert.True(manager.CheckSocialLogin());
        Assert.Equal(1, manager.LogType);
        // The auth code from the Play Games login is what the next ConnectFirebase uses as the
        // credential.
        Assert.False(string.IsNullOrEmpty(manager.authCode));

        loginButtons.ConnectFirebase();
        Assert.True(Engine.RunUntil(() => manager.reference != null));
        Assert.NotNull(manager.getFirebaseUser());
    }

    [Fact]
    public void GoogleLoginThatFailsFallsBackToGuest()
    {
        // Without activePlayGame the Google login fails, drops back to guest and logs the result.
        manager.GoogleLogin();
        Assert.False(manager.CheckSocialLogin());
        Assert.Equal(2, manager.LogType);
        Assert.Contains("google False", Log);
    }
}
