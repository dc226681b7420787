// Stand-in for the Play Games local user: Authenticate signs in and answers true.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesUser : ILocalUser
    {
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Engine.Device("signed in");
            callback(true);
        }
    }
}
