/*
 * Debug controls that undo an ad removal and toggle the on-screen ad log. ResetRemoveAd clears
 * AdsManager.ad_removed, shows the bottom banner and shows the purchase buttons again. AdLogSwitch
 * flips Common.logOpen and reacts to the new state, then always calls ResetRemoveAd and deletes
 * the comment flag.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CalbeTor
{
    public class ResetAD : MonoBehaviour
    {
        public Button removeADButton;
        public Button restoreButton;

        public void ResetRemoveAd()
        {
            // Does nothing unless ads are currently marked removed.
            if (AdsManager.instance.ad_removed)
            {
                AdsManager.instance.ad_removed = false;
                AdsManager.instance.ShowADBanner(BannerAlign.BOTTOM_0);
                if (removeADButton != null)
                {
                    removeADButton.gameObject.SetActive(true);
                    // The parent is activated too, since the button stays invisible while its
                    // parent is inactive.
                    removeADButton.transform.parent.gameObject.SetActive(true);
                }

                if (restoreButton != null)
                {
                    restoreButton.gameObject.SetActive(true);
                }
            }
        }

        public void AdLogSwitch()
        {
            Common.instance.logOpen = !Common.instance.logOpen;
            if (Common.instance.logOpen)
            {
                if (BuildDate.instance != null)
                {
                    BuildDate.instance.OnShow();
                }
                if (AdsManager.instance.ad_removed)
                {
                    AdsManager.instance.ShowADInter();
                }
                if(Common.instance.adTestOpen)
                {
                    ZenAdRequest.instance.GetAdConfigTest();
                }
            }
            else
            {
                if (BuildDate.instance != null)
                {
                    BuildDate.instance.NotShow();
                }
            }
            ResetRemoveAd();
            PlayerPrefs.DeleteKey(RecordData.Comment);
        }
    }
}
