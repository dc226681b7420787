// Stand-in for the Unity engine's social platform types: the platform and local user that Social
// hands out, and the local platform, whose user is not signed in and reports nothing.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }

    public class Local : ISocialPlatform, ILocalUser
    {
        public ILocalUser localUser => this;
        public bool authenticated => false;
        public void Authenticate(Action<bool> callback) => callback(false);
        public void ReportScore(long score, string board, Action<bool> callback) => callback(false);
    }
}
