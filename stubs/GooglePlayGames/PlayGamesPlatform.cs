// Stand-in for Google Play Games: no sign-in service here. Activate makes it Social.Active; its user
// signs in and answers true; a reported score keeps the best per leaderboard; all is written to the
// device log.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        internal static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        readonly PlayGamesUser user = new PlayGamesUser();

        public static bool DebugLogEnabled { get; set; }
        public ILocalUser localUser => user;

        public static PlayGamesPlatform Activate()
        {
            if (Social.Active is not PlayGamesPlatform) Social.Active = new PlayGamesPlatform();
            return (PlayGamesPlatform)Social.Active;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated) { callback(false); return; }
            scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
            Engine.Device($"score reported {score} to {board}");
            callback(true);
        }

        public void ShowLeaderboardUI(string board) => Engine.Device($"leaderboard {board} best {scores.GetValueOrDefault(board)}");

        public void SignOut()
        {
            user.authenticated = false;
            Engine.Device("signed out");
        }
    }
}
