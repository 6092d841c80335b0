/*
 * A lazily created singleton that answers device, tracking and ad queries with fixed placeholder
 * values. Its only state is the ad-enable table, which SetAdEnable switches on per index and
 * IsAdEnable reads. AdaptScreen asks isIphoneXDevice, which returns false here, so perspective
 * cameras always get the scaled field of view.
 */
namespace CalbeTor
{
    public class AdBridge
    {
        private static AdBridge bridgeInstance;

        // 广告类型是否启用（后台控制） Android
        private int[] adEnableAndroid = new int[] { 0, 1, 0, 0, 0, 0, 0, 0 };

        private AdBridge(){}

        public static AdBridge instance
        {
            get
            {
                // The first access creates the instance, and the private constructor stops any
                // other code from making a second one.
                if (bridgeInstance == null)
                {
                    bridgeInstance = new AdBridge();
                }
                return bridgeInstance;
            }
        }

        // 桥接起始

        public int isChineseLanguge()
        {
            return 1;
        }

        public int DeviceBannerSizeWidth()
        {
            return 0;
        }

        public int DeviceBannerPositionY()
        {
            return 0;
        }
        public void FIRtrack(string eventId)
        {

        }

        public void FIRtrackKeyValue(string eventId, string param, string content)
        {

        }
        public bool isIphoneXDevice()
        {
            return false;
        }

        public void IOSMoreGameCheck()
        {

        }

        public float GetScreenScale()
        {
            return 2;
        }

        public int GetTestAdVideo()
        {
            return 7;
        }

        public int GetTestAdInter()
        {
            return -1;
        }

        public void ImpactFeedBack()
        {

        }

        public void RequestReview()
        {

        }

        public void SetAdEnable(int adTypeIndex)
        {
            // This only ever sets a flag to 1; nothing here turns one back off, and an index
            // outside 0 to 7 throws IndexOutOfRangeException.
            adEnableAndroid[adTypeIndex] = 1;
        }

        public int IsAdEnable(int adTypeIndex)
        {
            // Returns the flag as an int, 0 or 1, so callers compare it with 1 rather than using
            // it as a bool.
            return adEnableAndroid[adTypeIndex];
        }

        public void UnlockAding()
        {
        }

        public bool IsAding()
        {
            return false;
        }

        public void DialogBox(string title, string content)
        {

        }
    }
}
