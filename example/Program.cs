// The start: Unity's part for the start scene, and no more. It starts the time-server
// replacement, builds the start scene's objects as its scene file would, runs the frame loop,
// and then does what a user does: a guest login, the Firebase connection, and Start.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// A scene object, built inactive so its fields are set before Awake, as scene loading does.
    /// </summary>
    static GameObject Inactive(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    static void Main()
    {
        string timeServer = TimeServer.Start();

        GameObject managerObject = Inactive("GooglePlayManager");
        GooglePlayManager manager = managerObject.AddComponent<GooglePlayManager>();
        GameObject startObject = Inactive("StartScene");
        StartScene start = startObject.AddComponent<StartScene>();
        start.MessageBox = Inactive("MessageBox");
        start.MessageBoxText = start.MessageBox.AddComponent<Text>();
        start.StartLoginSet = Inactive("StartLoginSet");
        start.Black = Inactive("Black");
        SendScoreToServer loginButtons = start.StartLoginSet.AddComponent<SendScoreToServer>();
        manager.startscript = start;
        GameObject clockObject = Inactive("NowDate");
        clockObject.AddComponent<Text>();
        NowDateDisplay clock = clockObject.AddComponent<NowDateDisplay>();
        clock.IsPlus = true;
        clock.TimeServerUrl = timeServer;

        managerObject.SetActive(true);
        startObject.SetActive(true);
        clockObject.SetActive(true);

        Engine.Run(1f);
        Console.WriteLine("> after 1.0 s, login options shown: " + start.StartLoginSet.activeSelf);
        Engine.Run(0.3f);
        Console.WriteLine("> after 1.3 s, login options shown: " + start.StartLoginSet.activeSelf);

        Console.WriteLine("> the user presses Guest login");
        loginButtons.GuestLogin();
        loginButtons.ConnectFirebase();
        Engine.RunUntil(() => manager.reference != null);
        Console.WriteLine("> Firebase user: " + manager.getFirebaseUser() + ", database ready: " + (manager.reference != null));
        Engine.RunUntil(() => clock.AppStartServerTime != null);
        Engine.Step();
        Console.WriteLine("> server time: " + NowDateDisplay.SingletonTimer + ", countdown to midnight: " + clockObject.GetComponent<Text>().text);

        Console.WriteLine("> the user presses Start");
        start.StartGame();
        Engine.Run(0.1f);
        Console.WriteLine("> the program asks for build index " + Engine.RequestedScene);
    }
}
