using UnityEngine;
using System;
using System.Security.Cryptography;

using UnityEngine.UI;

namespace CalbeTor
{
    public class Leaderboard : MonoBehaviour
    {
        public const string TIME_MODE_SCORE = "YOUR_TIME_MODE_LEADERBOARD_ID";
        public const string SURVIVE_MODE_SCORE = "YOUR_SURVIVE_MODE_LEADERBOARD_ID";
        public const string COUNT_MODE_SCORE = "YOUR_COUNT_MODE_LEADERBOARD_ID";
        public const string ENDLESS_MODE_SCORE = "YOUR_ENDLESS_MODE_LEADERBOARD_ID";
        private static bool autherticated = false;
        public static Leaderboard instance
        {
            get;
            private set;
        }

        void Awake()
        {
            instance = this;

            if (!autherticated)
            {
                AuthenticateToGameCenter(new AuthenticateCallBack(SocialAuthenticateCheckLeaderboard));
            }
        }


        public string BoardIdByIndex(int index)
        {
            string[] ids = {TIME_MODE_SCORE, SURVIVE_MODE_SCORE, COUNT_MODE_SCORE, ENDLESS_MODE_SCORE};
            return ids[index];
        }

        public void AndroidShowToast(string toast)
        {
#if UNITY_ANDROID
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject obj_Activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaClass Androidtoast = new AndroidJavaClass("android.widget.Toast");

            obj_Activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toast);
                AndroidJavaObject toastobject = Androidtoast.CallStatic<AndroidJavaObject>("makeText", obj_Activity, javaString, Androidtoast.GetStatic<int>("LENGTH_SHORT"));
                toastobject.Call("show");
            }));
#endif
        }

        public void AuthenticateToGameCenter(AuthenticateCallBack callBack)
        {
            Debug.Log("--AuthenticateToGameCenter");
#if UNITY_IOS
            UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.AuthenticateLocalPlayer((result) => {
                if (result)
				{
					autherticated = true;
				}
                if(callBack != null)
                {
                    callBack(result);
                }
            });
#elif UNITY_ANDROID
            AndroidShowToast("Autherticate!");
            GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
            GooglePlayGames.PlayGamesPlatform.Activate();
#endif
        }

        void SocialAuthenticateCheckLeaderboard(bool success)
        {
        }

        public void ReportScore(long score, string leaderboardID)
        {
            Debug.Log("--report score");
        }

        public void ShowLeaderboard()
        {
            Configuration.instance.PlayButtonClicked();
            Debug.Log("--show leaderboard");
        }

        public void ShowAchievement()
        {
            AndroidShowToast("show achievement!");
            Social.ShowAchievementsUI();
        }
    }
}
