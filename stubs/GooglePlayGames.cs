// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi), a sign-in service:
// once activated it is the social platform, and its sign-in answers true with a server auth code.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public bool requestServerAuthCode;

        public class Builder
        {
            readonly PlayGamesClientConfiguration config = new PlayGamesClientConfiguration();

            public Builder RequestServerAuthCode(bool forceRefresh)
            {
                config.requestServerAuthCode = true;
                return this;
            }

            public PlayGamesClientConfiguration Build() => config;
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        string serverAuthCode;

        public static bool DebugLogEnabled;

        public static PlayGamesPlatform Instance { get; private set; }

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) => Instance = new PlayGamesPlatform();

        /// <summary>
        /// Makes this platform Social.Active.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            Instance = Instance ?? new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;

        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool, string> callback)
        {
            // Always succeeds here with a fresh auth code; the real sign-in can fail or be
            // cancelled.
            authenticated = true;
            serverAuthCode = Guid.NewGuid().ToString("N");
            callback(true, "");
        }

        public string GetServerAuthCode() => serverAuthCode;

        internal static void Reset()
        {
            Instance = null;
            DebugLogEnabled = false;
        }
    }
}
