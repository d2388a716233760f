/*
 * Signs the player in with Google Play Games or as a guest, then into Firebase Auth, sets up the
 * Realtime Database root, and reads and writes game data there. The chain runs GoogleLogin or
 * GuestLogin to set LogType, then connectFireBaseForPattern to pick the Firebase sign-in, and on
 * success UnknownconnectDatabase, whose InitializeFirebase fills app and reference. The write
 * methods refuse to run until app, auth and reference are set. The Get methods register
 * ValueChanged handlers that push results into GameInstance, MonetizationManager, a RankingBoard
 * or a ChatBoard. One instance survives scene loads and is reached through Singleton.
 */
using System;
using System.Collections.Generic;
using Firebase.Database;
using Firebase.Unity.Editor;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;
public class GooglePlayManager : MonoBehaviour
{
    /// <summary>
    /// Server auth code from Play Games, filled only after a successful Google login and passed to
    /// Firebase as the credential.
    /// </summary>
    public string authCode;
    public StartScene startscript;
    /// <summary>
    /// Result of the Firebase dependency check; stays UnavailableOther until that check reports
    /// Available.
    /// </summary>
    private Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;
    /// <summary>
    /// 1 after a successful Google login and 2 for guest; any other value makes
    /// connectFireBaseForPattern do nothing.
    /// </summary>
    public int LogType;
    /// <summary>
    /// Set before the sign-in task finishes and put back to null if that task is canceled or
    /// faults, so a non-null value also blocks a second sign-in while one is pending.
    /// </summary>
    public Firebase.Auth.FirebaseAuth auth;
    /// <summary>
    /// Root of the database; set once by InitializeFirebase and checked by the readers and most
    /// writers here before use.
    /// </summary>
    public Firebase.Database.DatabaseReference reference;
    Firebase.FirebaseApp app;

    /// <summary>
    /// Found in the scene on first use when not assigned; receives the user count and the top
    /// scores.
    /// </summary>
    public RankingBoard TempRankingBoard;
    public ChatBoard TempChatBoard;

    /// <summary>
    /// Accumulates the formatted chat lines before they are handed to TempChatBoard.
    /// </summary>
    public string BufferStr;

    public static GooglePlayManager Singleton { get; private set; }

    public delegate void DelGetDB(object data);

    void Awake()
    {
        // A second copy destroys itself, so only the first instance keeps handling logins and
        // database callbacks.
        if (Singleton != null)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        Singleton = this;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Needs to run before GoogleLogin, since the server auth code read after authentication comes
    /// from the platform configured and activated here.
    /// </summary>
    public void activePlayGame()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
        .RequestServerAuthCode(false)
        .Build();

        PlayGamesPlatform.InitializeInstance(config);
        // recommended for debugging:
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();
    }

    #region 로그인 & 게스트

    /// <summary>
    /// Skips Play Games and signs in to Firebase anonymously straight away.
    /// </summary>
    public void EditorLogin()
    {
        Debug.Log("에디터론");
        UnknownConnectFirebase();
    }

    public void GoogleLogin()
    {
        if (startscript != null)
            startscript.Black.SetActive(true);
        // On success the callback stores the server auth code and LogType 1; on failure it falls
        // back to guest mode, so LogType ends up 1 or 2 either way.
        Social.localUser.Authenticate((bool success, string errorMessage) =>
        {

            if (success)
            {
                authCode = PlayGamesPlatform.Instance.GetServerAuthCode();
                LogType = 1;
            }
            else
            {
                GuestLogin();
                Debug.Log("google " + errorMessage);
            }
            Debug.Log("google " + success);
        });
    }

    public bool CheckSocialLogin()
    {
        return Social.localUser.authenticated;
    }

    /// <summary>
    /// Only records guest mode; the Firebase sign-in happens later in connectFireBaseForPattern.
    /// </summary>
    public void GuestLogin()
    {
        if (startscript != null)
            startscript.Black.SetActive(true);
        LogType = 2;
    }
    #endregion

    #region 파베로그인
    /// <summary>
    /// Returns early once auth exists, so calls after a successful or pending sign-in do nothing.
    /// </summary>
    public void connectFireBaseForPattern()
    {
        if (auth != null)
            return;

        if (LogType == 2)
        {
            UnknownConnectFirebase();
        }
        else if (LogType == 1)
        {
            connectFirebase();
        }
    }

    public void connectFirebase()
    {
        if (auth != null)
            return;

        auth = Firebase.Auth.FirebaseAuth.DefaultInstance;

        //파베에 구글연동방식으로 로그인
        Firebase.Auth.Credential credential = Firebase.Auth.PlayGamesAuthProvider.GetCredential(authCode);
        // Exchanges the Play Games auth code for a Firebase user; success continues to the
        // database setup, while cancel or fault resets auth so a later call can try again.
        auth.SignInWithCredentialAsync(credential).ContinueWith(task =>
        {
            if (task.IsCanceled)
            {
                Debug.LogError("SignInWithCredentialAsync was canceled.");
                auth = null;
                return;
            }
            if (task.IsFaulted)
            {
                Debug.LogError("SignInWithCredentialAsync encountered an error: " + task.Exception);
                auth = null;
                return;
            }
            Firebase.Auth.FirebaseUser newUser = task.Result;
            Debug.LogFormat("User signed in successfully: {0} ({1})",
                newUser.DisplayName, newUser.UserId);

            UnknownconnectDatabase();
        });
    }

    public void UnknownConnectFirebase()
    {
        if (auth != null)
            return;

        auth = Firebase.Auth.FirebaseAuth.DefaultInstance;
        // Anonymous sign-in with the same success and failure handling as the Google path, also
        // ending in the database setup.
        auth.SignInAnonymouslyAsync().ContinueWith(task =>
        {
            if (task.IsCanceled)
            {
                Debug.LogError("SignInAnonymouslyAsync was canceled.");
                auth = null;
                return;
            }
            if (task.IsFaulted)
            {
                Debug.LogError("SignInAnonymouslyAsync encountered an error: " + task.Exception);
                auth = null;
                return;
            }

            Firebase.Auth.FirebaseUser newUser = task.Result;
            Debug.LogFormat("User signed in successfully: {0} ({1})",
                newUser.DisplayName, newUser.UserId);

            UnknownconnectDatabase();
        });
    }

    public string getFirebaseUser()
    {
        // Reads auth.CurrentUser, so auth must be non-null; returns null when no user is signed
        // in, which the write methods treat as not authenticated.
        Firebase.Auth.FirebaseUser user = auth.CurrentUser;
        string userkey = null;
        if (user != null)
        {
            userkey = user.UserId;
        }
        return userkey;
    }

    public void firebaseLogout()
    {
        // Signs out through the default instance and clears the field, which lets the connect
        // methods sign in again.
        Firebase.Auth.FirebaseAuth auth = Firebase.Auth.FirebaseAuth.DefaultInstance;
        auth.SignOut();
        this.auth = null;
    }
    #endregion

    #region 파베디비연동
    public void UnknownconnectDatabase()
    {
        if (reference != null)
            return;

        // Checks Firebase dependencies; a faulted or canceled check counts as UnavailableOther,
        // and only Available leads to InitializeFirebase.
        Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
        {
            dependencyStatus = task.IsFaulted || task.IsCanceled ? Firebase.DependencyStatus.UnavailableOther : task.Result;
            if (dependencyStatus == Firebase.DependencyStatus.Available)
            {
                InitializeFirebase();
            }
            else
            {
                Debug.LogError(
                  "Could not resolve all Firebase dependencies: " + dependencyStatus);
            }
        });
    }

    protected virtual void InitializeFirebase()
    {
        // app and reference, both set here, are the values the write methods check before touching
        // the database.
        app = Firebase.FirebaseApp.DefaultInstance;
        // NOTE: You'll need to replace this url with your Firebase App's database
        // path in order for the database connection to work correctly in editor.
        app.SetEditorDatabaseUrl("https://game-database.example/");

        // The fixed editor URL set above is replaced by the URL from the app options whenever
        // those carry one.
        if (app.Options.DatabaseUrl != null)
            app.SetEditorDatabaseUrl(app.Options.DatabaseUrl);
        reference = Firebase.Database.FirebaseDatabase.DefaultInstance.RootReference;
    }
    /// <summary>
    /// Logs the received object; its signature matches DelGetDB.
    /// </summary>
    public void FuncGetDB(object _data)
    {
        Debug.Log("SUCESS " + _data.ToString());
    }
    #endregion

    /// <summary>
    /// Writes the whole users/&lt;uid&gt; node as JSON built from ScoreDataSet, replacing anything
    /// stored there, including a score written by SendScore.
    /// </summary>
    public void setData(string nickname, int score, int bodyindex, int colorindex, int hellmetindex,string wincomment)
    {
        if (app == null)
        {
            Debug.Log("파베앱 초기화안됨");
            return;
        }
        if (auth == null)
        {
            Debug.Log("인증안됨");
            return;
        }
        if (getFirebaseUser() == null)
        {
            Debug.Log("인증안됨");
            return;
        }

        ScoreDataSet param = new ScoreDataSet(nickname, score, bodyindex, colorindex, hellmetindex,wincomment);
        string json_param = JsonUtility.ToJson(param);
        if (json_param == null)
        {
            Debug.Log("데이터세팅안됨");
            return;
        }

        if (reference == null)
        {
            Debug.Log("ref세팅안됨");
            return;
        }
        reference.Child("users").Child(getFirebaseUser()).SetRawJsonValueAsync(json_param);
    }

    /// <summary>
    /// Same guards as setData, but stores unlock strings, records and coins under
    /// alldata/&lt;uid&gt;, the node HandleValueChangedForAllUserData reads back.
    /// </summary>
    public void setDataUserData(string wear,string character,string hellmet,string topscore,string toprank,string coin)
    {
        if (app == null)
        {
            Debug.Log("파베앱 초기화안됨");
            return;
        }
        if (auth == null)
        {
            Debug.Log("인증안됨");
            return;
        }
        if (getFirebaseUser() == null)
        {
            Debug.Log("인증안됨");
            return;
        }

        UserDataSaveSet param = new UserDataSaveSet( wear, character, hellmet, topscore,toprank,coin);
        string json_param = JsonUtility.ToJson(param);
        if (json_param == null)
        {
            Debug.Log("데이터세팅안됨");
            return;
        }

        Debug.Log("데이터뭔지" + json_param);

        if (reference == null)
        {
            Debug.Log("ref세팅안됨");
            return;
        }
        reference.Child("alldata").Child(getFirebaseUser()).SetRawJsonValueAsync(json_param);
    }

    /// <summary>
    /// Posts one chat message; unlike the other writers it does not check for a signed-in user.
    /// </summary>
    public void setChatMsgData(string date, string nickname, string msg)
    {
        ChatMsgSaveSet param = new ChatMsgSaveSet( date,nickname,msg);
        string json_param = JsonUtility.ToJson(param);

        if (app == null)
        {
            Debug.Log("파베앱 초기화안됨");
            return;
        }
        if (auth == null)
        {
            Debug.Log("인증안됨");
            return;
        }
        if (json_param == null)
        {
            Debug.Log("데이터세팅안됨");
            return;
        }

        Debug.Log("데이터뭔지" + json_param);

        if (reference == null)
        {
            Debug.Log("ref세팅안됨");
            return;
        }
        // Range with ints excludes the upper bound, so the suffix is 1 to 9999; with date D and
        // suffix 42 the key is D42, so messages sharing a date string get distinct keys whenever
        // their suffixes differ.
        int Ran = UnityEngine.Random.Range(1, 10000);
        reference.Child("chatmsg").Child(date+Ran.ToString()).SetRawJsonValueAsync(json_param);
    }

    /// <summary>
    /// Overwrites only the score child and does no checks, so reference must be set and a user
    /// signed in.
    /// </summary>
    public void SendScore(int score)
    {
        reference.Child("users").Child(getFirebaseUser()).Child("score").SetValueAsync(score);
    }

    public void GeAllUserData()
    {
        if (reference == null)
        {
            return;
        }

        // The handler is removed before it is added so that a repeat call leaves one registration
        // rather than two.
        reference.Database.GetReference("alldata").Child(getFirebaseUser()).ValueChanged -= HandleValueChangedForAllUserData;
        reference.Database.GetReference("alldata").Child(getFirebaseUser()).ValueChanged += HandleValueChangedForAllUserData;
    }
    void HandleValueChangedForAllUserData(object sender, ValueChangedEventArgs args)
    {
        if (args.DatabaseError != null)
        {
            Debug.LogError(args.DatabaseError.Message);
            return;
        }

        DataSnapshot snapshot = args.Snapshot;
        // A null value means nothing is stored for this user yet, and the local unlock state is
        // left as it was.
        if (snapshot.Value == null)
            return;
        Debug.Log("옷데이터재대로받아지는지" + snapshot.Child("wear").Value.ToString());
        // Each character of the wear string maps to the item at the same index: '0' unlocks and
        // anything else locks, so "010" unlocks wears 0 and 2 and locks wear 1. The string must
        // not be longer than the wears array, and the character and hellmet strings follow the
        // same rule for characters and heads.
        for (int i = 0; i < snapshot.Child("wear").Value.ToString().Length; i++)
        {
            if (snapshot.Child("wear").Value.ToString()[i].ToString() == "0")
            {
                GameInstance.Singleton.wears[i].isLock = false;
            }
            else
            {
                GameInstance.Singleton.wears[i].isLock = true;
            }

        }

        Debug.Log("캐릭터데이터재대로받아지는지" + snapshot.Child("character").Value.ToString());
        for (int i = 0; i < snapshot.Child("character").Value.ToString().Length; i++)
        {
            if (snapshot.Child("character").Value.ToString()[i].ToString() == "0")
            {
                GameInstance.Singleton.characters[i].isLock = false;
            }
            else
            {
                GameInstance.Singleton.characters[i].isLock = true;
            }

        }

        Debug.Log("헬멧데이터재대로받아지는지" + snapshot.Child("hellmet").Value.ToString());

        for (int i = 0; i < snapshot.Child("hellmet").Value.ToString().Length; i++)
        {
            if (snapshot.Child("hellmet").Value.ToString()[i].ToString() == "0")
            {
                GameInstance.Singleton.heads[i].isLock = false;
            }
            else
            {
                GameInstance.Singleton.heads[i].isLock = true;
            }

        }

        Debug.Log("탑스코어데이터재대로받아지는지" + snapshot.Child("topscore").Value.ToString());
        
        // int.Parse expects the stored value to be a plain integer string; topscore, toprank and
        // coin are all read this way.
        GameInstance.Singleton.BufferSaveAllTimeTopScore = int.Parse(snapshot.Child("topscore").Value.ToString());

        Debug.Log("탑랭크데이터재대로받아지는지" + snapshot.Child("toprank").Value.ToString());

        GameInstance.Singleton.BufferSaveAllTimeTopRank = int.Parse(snapshot.Child("toprank").Value.ToString());


        Debug.Log("코인데이터재대로받아지는지" + snapshot.Child("coin").Value.ToString());
        // The stored coin count replaces the local GOLD currency.
        MonetizationManager.Save.SetCurrency("GOLD", int.Parse(snapshot.Child("coin").Value.ToString()));

    }
    public void GetAllRankingUserCount()
    {
        if (TempRankingBoard == null)
        {
            TempRankingBoard = FindObjectOfType<RankingBoard>();
        }

        if (reference == null)
        {
            return;
        }

        // Listens on the whole users node, so the count is delivered again whenever any user's
        // entry changes.
        reference.Database.GetReference("users").ValueChanged -= HandleValueChangedForAllUserCount;
        reference.Database.GetReference("users").ValueChanged += HandleValueChangedForAllUserCount;
    }
    void HandleValueChangedForAllUserCount(object sender, ValueChangedEventArgs args)
    {
        if (TempRankingBoard == null)
        {
            return;
        }

        if (args.DatabaseError != null)
        {
            Debug.LogError(args.DatabaseError.Message);
            return;
        }

        DataSnapshot snapshot = args.Snapshot;
        // Number of children under users, one per user who has saved a score.
        TempRankingBoard.SaveTodayRankingUserCount = (int)snapshot.ChildrenCount;
        Debug.Log("총 점수올린숫자)) : " + TempRankingBoard.SaveTodayRankingUserCount);

        // Counts the fields inside the current user's own entry.
        Debug.Log("총 점수올린숫자>> : " + snapshot.Child(getFirebaseUser()).ChildrenCount);
    }

    public void GetTop50Score()
    {
        if (TempRankingBoard == null)
        {
            TempRankingBoard = FindObjectOfType<RankingBoard>();
        }

        if (reference == null)
        {
            return;
        }

        // OrderByChild("score") with LimitToLast(50) selects the 50 highest scores; the snapshot
        // children arrive in ascending score order, so the best score ends up last in the list.
        reference.Database.GetReference("users").OrderByChild("score").LimitToLast(50).ValueChanged -= HandleValueChanged;
        reference.Database.GetReference("users").OrderByChild("score").LimitToLast(50).ValueChanged += HandleValueChanged;

    }

    void HandleValueChanged(object sender, ValueChangedEventArgs args)
    {
        if (args.DatabaseError != null)
        {
            Debug.LogError(args.DatabaseError.Message);
            return;
        }

        DataSnapshot snapshot = args.Snapshot;
        Debug.Log(args.Snapshot.Value);

        List<DataSnapshot> scorecollect = new List<DataSnapshot>();

        foreach (var item in snapshot.Children)
        {
            scorecollect.Add(item);
        }

        if (TempRankingBoard != null)
        {
            // IsGetDB is cleared and the list replaced on every change, including the first
            // delivery after registration.
            TempRankingBoard.IsGetDB = false;
            TempRankingBoard.UserDataList = scorecollect;
        }

    }

    /// <summary>
    /// Needs a ChatBoard assigned or present in the scene, because SaveChatMsg is cleared before
    /// the reference check.
    /// </summary>
    public void GetAllChatData()
    {
        if (TempChatBoard == null)
        {

            TempChatBoard = FindObjectOfType<ChatBoard>();
        }
        BufferStr = string.Empty;
        TempChatBoard.SaveChatMsg = string.Empty;
        Debug.Log("버퍼str이크기가있나" + BufferStr.Length);
        Debug.Log("1");
        if (reference == null)
        {
            return;
        }
        Debug.Log("2");



        // Only the 15 chat entries with the greatest keys are delivered, in ascending key order.
        reference.Database.GetReference("chatmsg").LimitToLast(15).ValueChanged -= HandleValueChangedForChat;
        reference.Database.GetReference("chatmsg").LimitToLast(15).ValueChanged += HandleValueChangedForChat;
    }

    void HandleValueChangedForChat(object sender, ValueChangedEventArgs args)
    {
        if (args.DatabaseError != null)
        {
            Debug.LogError(args.DatabaseError.Message);
            return;
        }
        DataSnapshot snapshot = args.Snapshot;
        // Rebuilt from scratch on every change, so the text shows just the current 15 entries.
        BufferStr = string.Empty;
        foreach (var item in snapshot.Children)
        {
            // Each entry becomes a line such as "\nD    [Name]    Hello" with the newline in
            // front, so the text starts with an empty line.
            BufferStr += "\n" +item.Child("date").Value.ToString() + "    [" + item.Child("nickname").Value.ToString() + "]    " + item.Child("msg").Value.ToString();
        }


        if (TempChatBoard != null)
        {
            // The board text is replaced only when a board is known; otherwise the text stays in
            // BufferStr.
            TempChatBoard.SaveChatMsg = BufferStr;
        }
        
    }
}
