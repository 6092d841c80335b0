// Stand-in for Google Play Games' PlayGamesPlatform: the two calls the game makes, recorded in
// Sdk.SdkLog. Activate returns the one platform object; nothing signs in.
using Sdk;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static readonly PlayGamesPlatform platform = new PlayGamesPlatform();

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Activate()
        {
            SdkLog.Add("PlayGamesPlatform.Activate");
            return platform;
        }
    }
}
