// Stand-in for the Unity engine's Social API: it hands on to the active platform, which is the local
// one (its user not signed in) until a platform such as Play Games activates itself.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new Local();
        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
    }
}
