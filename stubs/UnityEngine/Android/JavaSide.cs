// Stand-in for the Java side the game reaches through AndroidJavaClass/AndroidJavaObject:
// com.unity3d.player.UnityPlayer.currentActivity (the game's launcher activity with its ads,
// event tracking and billing), java.util.Locale, java.lang.String and android.widget.Toast.
// The activity: ads are loaded by the SDK init (InitUCGameSdk) or a preload and stay loaded;
// rewarded videos too. showVideo answers at once (on the
// caller's thread, the Unity main thread) through the listener given to setCallBackListener:
// onSuccess when a video is loaded, else onError; showInsert without a loaded ad answers
// onInterFail. Banner and feed calls are only logged, like every call. Billing never charges:
// buyProduct(productId) and restorePurchases() answer the listener onBuyFailed (unpaid,
// nothing restored).
namespace UnityEngine
{
    // Settings and state of the Android stand-in, for the start and the tests.
    public static class AndroidSettings
    {
        public static readonly System.Collections.Generic.List<string> Log = new System.Collections.Generic.List<string>();
        // The device language as Locale.getDisplayLanguage(Locale.US) names it.
        public static string Locale =
            System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "zh" ? "Chinese" : "English";

        internal static void Record(string call)
        {
            Log.Add(call);
            Debug.Log("android: " + call);
        }
    }

    internal class JavaUnityPlayer
    {
        public static JavaActivity currentActivity = new JavaActivity();
    }

    internal class JavaActivity
    {
        AndroidJavaProxy listener;
        bool interLoaded, videoLoaded;

        public override string ToString() { return "currentActivity"; }

        public void setCallBackListener(AndroidJavaProxy callback) { listener = callback; }

        public void InitUCGameSdk() { interLoaded = true; videoLoaded = true; }

        public void showBanner() { }
        public void setBannerVisibility() { }
        public void setBannerInvisibility() { }

        public void showFeedAd() { }
        public void setFeedVisibility() { }
        public void setFeedInvisibility() { }

        public bool isInsertReady() { return interLoaded; }
        public void insertPreload() { interLoaded = true; }
        public void showInsert()
        {
            if (!interLoaded) Tell("onInterFail", "no ad loaded");
        }

        public bool isVideoReady() { return videoLoaded; }
        public void videoPreload() { videoLoaded = true; }
        public void showVideo()
        {
            if (isVideoReady()) Tell("onSuccess", "rewarded");
            else Tell("onError", "no video loaded");
        }

        public void uMengEventTrack(string eventId, string label) { }

        public void runOnUiThread(AndroidJavaRunnable runnable) { runnable(); }

        public void buyProduct(string productId) { Tell("onBuyFailed", productId); }

        public void restorePurchases() { Tell("onBuyFailed", ""); }

        void Tell(string method, string arg)
        {
            if (listener == null) { Debug.Log("android: no listener for " + method); return; }
            listener.Invoke(method, new object[] { arg });
        }
    }

    internal class JavaLocale
    {
        public static JavaLocale US = new JavaLocale(false);

        readonly bool device;

        JavaLocale(bool device) { this.device = device; }

        public static JavaLocale getDefault() { return new JavaLocale(true); }

        public string getDisplayLanguage(JavaLocale inLocale) { return device ? AndroidSettings.Locale : "English"; }

        public override string ToString() { return "Locale"; }
    }

    internal class JavaString
    {
        readonly string value;

        public JavaString(string value) { this.value = value; }

        public override string ToString() { return value; }
    }

    internal class JavaToast
    {
        public static int LENGTH_SHORT = 0;

        readonly string text;

        JavaToast(string text) { this.text = text; }

        public static JavaToast makeText(object context, object text, int duration) { return new JavaToast(text.ToString()); }

        public void show() { }

        public override string ToString() { return "Toast " + text; }
    }
}
