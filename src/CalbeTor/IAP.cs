/*
 * Keeps the remove-ads purchase buttons in step with the purchase state. Each IAP registers its
 * success and failure callbacks with the IAPInternal singleton, which keeps only the latest
 * callback of each kind, so RemoveAds and Restore_IAP register again before each request. On
 * success the callback removes the banner, saves the removal and hides this instance's buttons. It
 * also raises a static flag that the next IAP Update to run acts on. Start hides everything when
 * AdsManager already reports ads removed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CalbeTor
{
    public class IAP : MonoBehaviour
    {
    public Button removeADButton;
    public Button restoreButton;
    public GameObject removeADAndroid;
    private BuyComplete buyCompleteCallBack;
    private BuyFailed buyFailedCallBack;
    /// <summary>
    /// Shared by every IAP: raised by the success callback and cleared by the first Update that
    /// sees it, which then hides that instance's buttons.
    /// </summary>
    private static bool Check;

    private static int iapCount = 0;

    public int nameIndex { get; private set; }

    public static IAP instance
    {
        get
        {
            // Searches for the object named "IAP" on every access instead of caching it, so it
            // follows the current scene's object and returns null when there is none.
            GameObject iap = GameObject.Find("IAP");
            if (iap != null)
            {
                IAP _instance = iap.GetComponent<IAP>();
                Debug.LogFormat("--current iap object {0}", _instance.nameIndex);
                return _instance;
            }
            else
            {
                return null;
            }
        }
    }

    void Awake()
    {
        IAPInternal _iap = IAPInternal.instance;
        // Takes the counter's value and then increments it, so the first instance gets 0.
        nameIndex = iapCount++;
        // Registering here makes this instance the receiver of purchase results, replacing
        // callbacks set by earlier instances.
        _iap.SetRemoveSuccess(new RemoveAdSuccess(remove_ads_success_cb));
        _iap.SetBuyFailed(new BuyFailed(buy_fail_cb));
        Debug.LogFormat("--init iap object {0}", nameIndex);
        if (removeADButton != null)
        {
            removeADButton.gameObject.SetActive(false);
        }

        if (restoreButton != null)
        {
            restoreButton.gameObject.SetActive(false);
        }

        if (removeADAndroid != null)
        {
            removeADAndroid.SetActive(true);

            
            var childImage = removeADAndroid.GetComponentsInChildren<Image>();
            // Rewrites the label only when there are at least two Images and isChineseLanguge
            // returns 0, using the Text under the second Image found.
            if (childImage.Length > 1 && Common.instance.isChineseLanguge() == 0)
            {
                Debug.Log("--img" + childImage[1].gameObject.name);
                childImage[1].gameObject.GetComponentInChildren<Text>().text = "Remove AD";
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Checks the saved state once; later removals arrive through remove_ads_success_cb or the
        // static Check flag.
        if (AdsManager.instance.ad_removed)
        {
            if (buyCompleteCallBack != null)
            {
                buyCompleteCallBack();
            }

            if (removeADButton != null)
            {
                removeADButton.gameObject.SetActive(false);
            }

            if (restoreButton != null)
            {
                restoreButton.gameObject.SetActive(false);
            }
            if (removeADAndroid != null)
            {
                removeADAndroid.SetActive(false);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Clearing the flag first means other IAP instances that run later in the frame skip this
        // block.
        if (Check)
        {
            Check = false;
            if (removeADButton != null)
            {
                removeADButton.gameObject.SetActive(false);
            }

            if (restoreButton != null)
            {
                restoreButton.gameObject.SetActive(false);
            }

            if (removeADAndroid != null)
            {
                removeADAndroid.SetActive(false);
            }
        }
    }

    public void RemoveAds()
    {
        Configuration.instance.PlayButtonClicked();
        // The loading overlay is shown first and hidden by either callback. The callbacks are
        // registered again because another IAP may have replaced them since Awake.
        BuyUICallback.instance.LoadingActive();
        IAPInternal.instance.SetRemoveSuccess(new RemoveAdSuccess(remove_ads_success_cb));
        IAPInternal.instance.SetBuyFailed(new BuyFailed(buy_fail_cb));
        IAPInternal.instance.BuyProductID("com.zenbetix.speedbasketball.removead");
    }

    /// <summary>
    /// Uses the same success path as a purchase, so a restored removal hides the buttons the same
    /// way; no loading overlay is shown here.
    /// </summary>
    public void Restore_IAP()
    {
        Configuration.instance.PlayButtonClicked();
        IAPInternal.instance.SetRemoveSuccess(new RemoveAdSuccess(remove_ads_success_cb));
        IAPInternal.instance.SetBuyFailed(new BuyFailed(buy_fail_cb));
        IAPInternal.instance.Restore_IAP();
    }

    private void remove_ads_success_cb()
    {
        // Raised before the UI work so that another IAP's Update also hides its buttons.
        Check = true;
        BuyUICallback.instance.LoadingInactive();
        AdsManager.instance.RemoveADBanner();
        AdsManager.instance.SaveAdRemove();
        if (buyCompleteCallBack != null)
        {
            buyCompleteCallBack();
        }

        if (removeADButton != null)
        {
            Debug.Log("IAP remove button ");
            removeADButton.gameObject.SetActive(false);
        }
        else
        {
            Debug.Log("remove button is null");
        }

        if (restoreButton != null)
        {
            restoreButton.gameObject.SetActive(false);
        }
        if (removeADAndroid != null)
        {
            removeADAndroid.SetActive(false);
        }
    }

    /// <summary>
    /// Only hides the loading overlay; the button state is left as it was.
    /// </summary>
    private void buy_fail_cb()
    {
        Debug.Log("IAP fail ");
        BuyUICallback.instance.LoadingInactive();
    }

    }

    /// <summary>
    /// Lazily created singleton with a private constructor; each Set method overwrites the single
    /// stored callback of its kind.
    /// </summary>
    public class IAPInternal
    {
            public static bool purchaseLiving { get; private set; }

            public static bool purchaseCompleted { get; private set; }

            public static bool restorePurchaseSuccess { get; private set; }

            public static bool restoreResult { get; private set; }

            private string currentProductId;

            private static bool isUserBuy;

            private BuyComplete buyCompleteCallBack;

            private BuyFailed buyFailedCallBack;

            private RemoveAdSuccess removeSuccess;

            private static IAPInternal iapInstance = null;

            private IAPInternal() { }

            public static IAPInternal instance
            {
                get
                {
                    if (iapInstance == null)
                    {
                        iapInstance = new IAPInternal();
                    }

                    return iapInstance;
                }
            }

            public void SetBuyComplete(BuyComplete callback)
            {
                buyCompleteCallBack = callback;
                Debug.Log("------ Set buyCompleteCallBack");
            }

            public void SetBuyFailed(BuyFailed callback)
            {
                buyFailedCallBack = callback;
            }

            public void SetRemoveSuccess(RemoveAdSuccess callback)
            {
                removeSuccess = callback;
            }

            public void BuyProductID(string productId)
            {
                purchaseLiving = true;
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                jc.GetStatic<AndroidJavaObject>("currentActivity").Call("buyProduct", productId);
            }

            public void Restore_IAP()
            {
                purchaseLiving = true;
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                jc.GetStatic<AndroidJavaObject>("currentActivity").Call("restorePurchases");
            }

            /// <summary>
            /// The billing side's paid answer, through AndroidPluginCallback.
            /// </summary>
            public void BuyCompleteAnswer()
            {
                purchaseCompleted = true;
                if (removeSuccess != null)
                {
                    removeSuccess();
                }

                if (buyCompleteCallBack != null)
                {
                    buyCompleteCallBack();
                }
            }

            /// <summary>
            /// The billing side's unpaid answer, through AndroidPluginCallback.
            /// </summary>
            public void BuyFailedAnswer()
            {
                purchaseCompleted = true;
                if (buyFailedCallBack != null)
                {
                    buyFailedCallBack();
                }
            }

            public static void ResetPurchaseForeground()
            {
            purchaseLiving = false;
            purchaseCompleted = false;
            }
    }
}
