/*
 * Fronts rewarded video ads. ShowADVideo shows a loading overlay, starts a 10-second timer that
 * hides it if nothing else did, logs the show and asks AdsManager to play the video. The result
 * comes back through RewardedVideoCallback or RewardVideoFail, which hide the overlay and call one
 * of three static callbacks chosen by callbackType. The callbacks and the instance are static, so
 * the VideoAD that woke last and the callback set last are the ones used. VideoAmount keeps a
 * separate per-network table that SetVideoValue updates by name.
 */
using UnityEngine;
using CalbeTor;

namespace CalbeTor
{
    public class VideoAD : CommonUI
    {

        private static bool rewardBasedEventHandlersSet;
        public CallbackType callbackType;
        static VideoCallback rewardCallback;
        static VideoCallback reliveCallback;
        static VideoCallback failRewardCallback;
        const string RewardedZoneId = "rewardedVideo";
        static AdType videoIndex = AdType.AD_UNITY;
        static VideoAD videoInstance;
        static bool admobReward = false;
        static bool admobShowFinished = false;
        /// <summary>
        /// Static so the Android listener is registered only once per process, even when scenes
        /// reload and Awake runs again.
        /// </summary>
        static bool callbackSetDone;

        /// <summary>
        /// Parallel to AdsManager.instance.AD_NAME, with slot i holding the value for the network
        /// named at AD_NAME[i]. Both loops here therefore assume AD_NAME has at most eight entries.
        /// </summary>
        private int[] ad_video_dist = new int[] { 0, 30, 30, 30, 30, 30, 30, 30 };

        public static VideoAD instance
        {
            get { return videoInstance; }
        }

        public void SetRewardCallback(VideoCallback callback)
        {
            Debug.Log("--set reward callback");
            rewardCallback = callback;
        }

        public void SetReliveCallback(VideoCallback callback)
        {
            reliveCallback = callback;
        }

        public void SetFailCallback(VideoCallback callback)
        {
            failRewardCallback = callback;
        }


        public void SetVideoValue(string adName, int value)
        {
            for (int i = 0; i < AdsManager.instance.AD_NAME.Length; i++)
            {
                if (AdsManager.instance.AD_NAME[i].Equals(adName))
                {
                    ad_video_dist[i] = value;
                }
            }
        }

        public void PrintVideoValue()
        {
            var tempValue = "video:{";
            for (int i = 0; i < AdsManager.instance.AD_NAME.Length; i++)
            {
                int value = ad_video_dist[i];
                tempValue += string.Format("{0}:{1},", AdsManager.instance.AD_NAME[i], value);
            }
            tempValue += "}";
            Debug.Log(tempValue);
        }

        public void ShowADVideo(string adPosition)
        {
            LoadingActive();

            Timer waitFor10SecondTimer = Timer.createTimer("Wait10SecondFinishedTimer");
            // If no callback has hidden Loading within 10 seconds, WaitFor10Second hides it, so
            // the overlay cannot stay up indefinitely.
            waitFor10SecondTimer.startTiming(10, WaitFor10Second, null, true, false, true);
            CheckAD(adPosition);
        }

        public void RewardedVideoCallback()
        {
            Debug.Log("The ad was successfully shown.");

            // Only the two listed callback types act. With any other value nothing is called, and
            // the overlay is left for the 10-second timer to hide.
            if (callbackType == CallbackType.DoubleRewardCallback)//双倍领取奖励
            {
                // For any network other than AD_ADMOB the overlay is hidden even when no reward
                // callback is set. When a callback exists, the overlay is hidden again just before
                // the call.
                if (videoIndex != AdType.AD_ADMOB)
                {
                    LoadingInactive();
                }
                if (rewardCallback != null)
                {
                    Debug.Log("--exe reward callback");
                    LoadingInactive();
                    rewardCallback();
                }
                else
                {
                    Debug.Log("--reward callback null ");
                }

            }
            else if (callbackType == CallbackType.ReliveCallBack) //在线时间 复活
            {
                if (reliveCallback != null)
                {
                    LoadingInactive();
                    reliveCallback();
                }
                else
                {
                    Debug.Log("--rewardlive callback null ");
                }
            }
        }

        public void VideoCallbackTest(string param)
        {
            Debug.Log("--video callback test " + param);
        }


        /// <summary>
        /// Invokes both callback methods at once with fixed strings, which exercises the wiring
        /// without any ad.
        /// </summary>
        public void setCallBackListener(AndroidPluginCallback callback)
        {
            callback.onSuccess("onSuccess");
            callback.onError("onError");
        }


        public void RewardVideoFail()
        {
            LoadingInactive();
            if (failRewardCallback != null)
            {
                Debug.Log("-- reward fail not null");
                failRewardCallback();
            }
            else
            {
                Debug.Log("-- reward fail null");
            }
        }

        public bool VideoReady()
        {
            return AdsManager.instance.IsVideoReady();
        }

        void WaitFor10Second()
        {
            Debug.Log("--wait 10 second finished");
            if (Loading.activeInHierarchy)
            {
                Debug.Log("--LoadingInactiv");
                LoadingInactive();
            }
        }


        void Awake()
        {
            videoInstance = this;
            if (!callbackSetDone)
            {
                // Reaches the current Android activity through JNI and hands it an
                // AndroidPluginCallback. This needs an Android player whose activity defines
                // setCallBackListener.
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("setCallBackListener", new AndroidPluginCallback());
                callbackSetDone = true;
            }
        }

        void CheckAD(string position)
        {
            // Tracking is skipped when videoIndex is AD_NONE, but the interstitial timer is still
            // reset and the video requested either way.
            if (videoIndex != AdType.AD_NONE)
            {
                TrackEvent.TrackVideoShow(videoIndex);
                TrackEvent.Track("RewardedAdsPos","Position",position);
            }


            InterTiming.Instance.ResetSaveTime();
            AdsManager.instance.ShowADVideo();
        }

        public void PreLoadVideo()
        {
            Debug.Log("--start preload video");
            AdsManager.instance.PreLoadVideo();
        }

    }

    /*
    *  ad version group
    */
    public class VideoAmount
    {
        /// <summary>
        /// The private constructor means the lazily created instance property is the only way to
        /// get an object.
        /// </summary>
        private VideoAmount() { }

        private static VideoAmount videoAmount;

        public static VideoAmount instance
        {
            get
            {
                if (videoAmount == null)
                    videoAmount = new VideoAmount();
                return videoAmount;
            }

        }

        private VersionAd[] ad_videos = new[]{
                new VersionAd(0,"gdt",0,1),
                new VersionAd(1,"admob",100,1),
                new VersionAd(2,"chartboost",0,4),
                new VersionAd(3,"applovin",100,3),
                new VersionAd(4,"ironsrc",100,2),
                new VersionAd(5,"vungle",0,4),
                new VersionAd(6,"unity",0,1),
                new VersionAd(7,"facebook",0,1)
        };

        public VersionAd[] VersionAds
        {
            get
            {
                return ad_videos;
            }
        }

        /// <summary>
        /// Finds the slot whose AdsManager name equals adName and overwrites all four fields,
        /// storing value as MinVersion and group as MaxVersion. Like VideoAD.SetVideoValue it
        /// indexes by AD_NAME position, so only eight names fit.
        /// </summary>
        public void SetVideoValue(int index, string adName, int value, int group)
        {
            for (int i = 0; i < AdsManager.instance.AD_NAME.Length; i++)
            {
                if (AdsManager.instance.AD_NAME[i].Equals(adName))
                {
                    ad_videos[i].Index = index;
                    ad_videos[i].Label = adName;
                    ad_videos[i].MaxVersion = group;
                    ad_videos[i].MinVersion = value;
                }
            }
        }


    }
}
