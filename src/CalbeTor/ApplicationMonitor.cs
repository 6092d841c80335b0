/*
 * Runs the one-time app startup and watches app state every frame. Awake initialises Common,
 * Configuration and the Android SDK once per process, and Configuration registers the scene check
 * this class consults on each return to the foreground. On resume, an interstitial is requested
 * through InterTiming only when no purchase is running, startup has passed, the registered check
 * agrees and no ad is already playing. Update keeps a shared idle timer between touches and counts
 * time toward banner refresh points.
 */
using DG.Tweening;
using UnityEngine;

namespace CalbeTor
{
public class ApplicationMonitor : MonoBehaviour
{
    private bool idleStart = false;
    private static float screenIdleTime = 0;
    private float bannerAutoFreshTime = 0;
    /// <summary>
    /// Starts at 5 * 36 = 180 seconds; later intervals are drawn in Update.
    /// </summary>
    private int bannerNextFreshTime = AdsManager.WAIT_BANNER_TIME * 36;

    private static bool bannerCheckFirst = false;

    private static EnableFGInter forgroundInter;
    public static ApplicationMonitor instance
    {
        get { return _instance; }
    }

    private static ApplicationMonitor _instance = null;

    void Awake()
    {
        // Must come before Configuration.Init below, which reaches back through
        // ApplicationMonitor.instance to register its check.
        _instance = this;
        // initApp is static, so an ApplicationMonitor created in a later scene skips this block
        // while still becoming the instance; the foreground check is static too, so it keeps it.
        if(!initApp)
        {
            Common.instance.Init();

			Configuration.instance.Init();

            LantaraSetup.instance.InitUCSDK();

            initApp = true;

        }

        
    }

    private static bool initApp = false;
    private static bool startUp = false;

    void Start()
    {
        AdsManager.instance.InitAd();
    }

    public void SetForegroundInter(EnableFGInter fun)
    {
        forgroundInter = fun;
    }

    void OnApplicationPause(bool pause)
    {
        if(pause)
        {
            Debug.Log("--Enter Background");
        }else
        {
            Debug.LogFormat("--Enter Foreground,purchasing {0},complete {1}",IAPInternal.purchaseLiving,IAPInternal.purchaseCompleted);

            //购买期间不会有插屏出现
            //购买后退出到前台，完成点击购买按钮
            if(!IAPInternal.purchaseLiving && startUp && InterTiming.Instance != null)
            {
                if(forgroundInter != null && forgroundInter())
                {
                    //广告中不会出现
					if (AdBridge.instance.IsAding()) {
						Debug.Log("--inter not show, ading is true");
					} else {
						InterTiming.Instance.InterShowTiming ("EnterForeground");
					}
                }else
                {
                    Debug.Log("--inter not show 2");
                }
            }else
            {
                Debug.Log("--inter not show 1");
            }

            // The first resume only sets startUp, so that resume never shows a foreground
            // interstitial; every later one can.
            if(!startUp)
            {
                startUp = true;
            }
            
            if(IAPInternal.purchaseCompleted)
            {
                IAPInternal.ResetPurchaseForeground();
            }
        }
    }

    public float IdleTime()
    {
        return screenIdleTime;
    }

    void Update()
    {
        // screenIdleTime is static and grows only between a touch release and the next press,
        // where it is reset to 0; IdleTime returns it.
        if(idleStart)
        {
            screenIdleTime += UnityEngine.Time.deltaTime;
        }
        if(Input.GetMouseButtonDown(0))
        {
            idleStart = false;
            screenIdleTime = 0;
        }

        //检測鼠標起來了則開始待機計數
        if(Input.GetMouseButtonUp(0))
        {
            idleStart = true;
        }

        bannerAutoFreshTime += UnityEngine.Time.deltaTime;
        //first check fresh
        if(!bannerCheckFirst && AdsManager.bannerAutoShow && bannerAutoFreshTime > AdsManager.WAIT_BANNER_TIME*2)
        {
            Debug.Log("--banner first show");
            // Static, so the first-show point, at more than 10 seconds, is passed only once per
            // process.
            bannerCheckFirst = true;
        }

        if(bannerAutoFreshTime > bannerNextFreshTime)
        {
            bannerAutoFreshTime = 0;
            // Int Random.Range excludes the top value, so the next interval is 180 to 359 seconds.
            bannerNextFreshTime = UnityEngine.Random.Range(AdsManager.WAIT_BANNER_TIME * 36, AdsManager.WAIT_BANNER_TIME * 72);

            Debug.LogFormat("--bannerNextFreshTime {0}", bannerNextFreshTime);
            if(AdsManager.bannerAutoShow)
            {
                Debug.Log("--banner auto fresh");
            }
        }
    }
}
}
