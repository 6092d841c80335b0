using UnityEngine;
using UnityEngine.UI;


namespace CalbeTor
{
    public class InterTiming : MonoBehaviour
    {
        protected Timing timing;
        private const string COUNT_TIME = "countTime";
        public float deltaTimeNormal = 1.0f / 60f;

        private const int HALF_TARGET_FRAME = 30;
        private int frame_count = 0;

        private string timingName;

        AdBreakCallback beforeCall;
        AdBreakCallback afterCall;

        public static InterTiming Instance;

        // Use this for initialization
        void Awake()
        {
            Debug.Log("--inter timing awake");
            if (Instance != null && Instance != this)
            {
                Destroy(gameObject);
                return;
            }

            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        void Start()
        {
            Debug.Log("--inter timing start");
            if (timing == null)
            {
                timing = new Timing();
                timing.CurrTime = 0f;
                timing.BeginTiming();
                timing.SaveTiming += SaveTime;
            }

            deltaTimeNormal = Time.deltaTime;
        }

        public void SetAdBreakBefore(AdBreakCallback callback)
        {
            beforeCall = callback;
        }

        public void SetAdBreakAfter(AdBreakCallback callback)
        {
            afterCall = callback;
        }

        public void AddTimeStore()
        {
            float added_time = 0f;
            if (PlayerPrefs.HasKey(COUNT_TIME))
            {
                added_time = PlayerPrefs.GetFloat(COUNT_TIME);
            }
            else
            {
                added_time = 0f;
                PlayerPrefs.SetFloat(COUNT_TIME, 0f);
            }

            if (timing == null)
            {
                timing = new Timing();
                timing.CurrTime = added_time;
                timing.BeginTiming();
                timing.SaveTiming += SaveTime;
            }
            else
            {
                timing.CurrTime += added_time;
            }
        }

        void ShowLog()
        {
            if (Common.instance.logOpen)
            {
                frame_count++;
                if (frame_count == HALF_TARGET_FRAME)
                {
                    GameObject logGameObject = GameObject.Find("LogShowText");
                    if (logGameObject != null && logGameObject.GetComponent<Text>() != null)
                    {
                        string have_inter_ad = AdsManager.instance.IsInterReady() ? "1" : "0";
                        string have_video_ad = VideoAD.instance.VideoReady() ? "1" : "0";
                        string test_ad_open = Common.instance.adTestOpen ? "1" : "0";
                        logGameObject.GetComponent<Text>().text = (int)(Instance.GetCurrTime()) + "-" + Configuration.InterShowPeriod
                        + " i:" + have_inter_ad + " v:" + have_video_ad +" "+ test_ad_open;
                    }
                    
                    frame_count = 0;
                }
            }
        }

        // Update is called once per frame
        void Update()
        {
            timing.TickTiming(Time.deltaTime);
            ShowLog();
        }

        void AdBreakHidden()
        {
            GameObject evmetecUI = FindObject("EvmetecUI", "AdBreak");
            if (afterCall != null)
            {
                afterCall();
            }
            if (evmetecUI != null)
            {
                evmetecUI.SetActive(false);
            }
        }

        void InterShow()
        {
            Timer timer = Timer.createTimer("HiddenTimer");
            timer.startTiming(1.0f, new CompleteEvent(AdBreakHidden));
            AdsManager.instance.ShowADInter();
            TrackEvent.Track("InterAdsPos", "Position", timingName);

            ResetSaveTime();
            if (timing.IfTimingPause())
            {
                timing.ContinueTiming();
            }
        }

        public GameObject FindObject(string parentName, string name)
        {
            GameObject parent = GameObject.Find(parentName);
            if (parent != null)
            {
                Transform[] ts = parent.GetComponentsInChildren<Transform>(true);
                foreach (Transform t in ts)
                {
                    if (t.name == name)
                    {
                        return t.gameObject;
                    }
                }
                return null;
            }
            else
            {
                Debug.Log("--evmetec ui null");
                return null;
            }
        }

        public bool InterShowTiming(string interTimingName)
        {
            if (timing == null)
            {
                return false;
            }
            Debug.LogFormat("--intertiming curr time {0}, ready {1},removed {2} ",
            timing.CurrTime, AdsManager.instance.IsInterReady(), AdsManager.instance.ad_removed);
            timingName = interTimingName;
            if (timing.CurrTime >= Configuration.InterShowPeriod && AdsManager.instance.IsInterReady() == true
                && AdsManager.instance.ad_removed == false)
            {
                GameObject evmetecUI = FindObject("EvmetecUI", "AdBreak");

                if (evmetecUI != null)
                {
                    if (beforeCall != null)
                    {
                        beforeCall();
                    }
                    evmetecUI.SetActive(true);
                    GameObject evmetecText = FindObject("AdBreak", "AdBreakText");
                    if (evmetecText != null)
                    {
                        evmetecText.SetActive(true);
                    }
                    else
                    {
                        Debug.Log("--ad break text null");
                    }

                    Timer timer = Timer.createTimer("InterShowTimer");
                    timer.startTiming(1.0f, new CompleteEvent(InterShow));
                }
                else
                {
                    Debug.Log("--ad break null");
                    InterShow();
                }

                return true;
            }

            return false;
        }

        void SaveTime()
        {

            if ((timing.CurrTime) > (PlayerPrefs.GetFloat(COUNT_TIME) + 20f))
            {
                PlayerPrefs.SetFloat(COUNT_TIME, timing.CurrTime);
            }
        }

        public void ResetSaveTime()
        {
            PlayerPrefs.SetFloat(COUNT_TIME, 0f);
            timing.CurrTime = PlayerPrefs.GetFloat(COUNT_TIME);
            timing.RestartTiming();
        }

        public float GetCurrTime()
        {
            return timing.CurrTime;
        }

        public void OnInterClosed()
        {
            AdBreakHidden();
        }

        public void InterShowFail()
        {
            Debug.Log("--InterShowFail");
#if UNITY_ANDROID
            Timer restartTimer = Timer.createTimer("HiddenTimer");
            restartTimer.startTiming(0.5f, new CompleteEvent(AdBreakHidden));
#endif
        }
    }
}
