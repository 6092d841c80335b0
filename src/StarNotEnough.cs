/*
 * Shows a popup that offers 30 stars for watching a rewarded video, or grants them at once in test
 * mode, and then closes itself through PanelManager. Showing and hiding only switch the
 * CanvasGroup's alpha and raycast blocking.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StarNotEnough : BasePanel
{
    private CanvasGroup canvasGroup;
    public Text title;

    public StarNotEnough()
    {
        panelType = UIPanelType.StarNotEnough;
    }
    public override void OnEnter()
    {
        if (canvasGroup == null)
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
        // Moving the panel to the last sibling draws the popup above the panel that opened it.
        transform.SetAsLastSibling();

        UpdateViews();
    }
    public override void OnExit()
    {

        canvasGroup.alpha = 0f;
        canvasGroup.blocksRaycasts = false;

    }

    void UpdateViews()
    {
        title.text = SettingText.Instance.starInadequate;
    }

    /// <summary>
    /// 看广告回调
    /// </summary>
    public void OnADBtnClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        if (!GameFacade.Instance.testMode)
        {
            if (!CalbeTor.VideoAD.instance.VideoReady())
            {
                GameFacade.Instance.ShowPopText("暂无资源！");
                return;
            }
            // The grant and the close run only inside the reward callback, so a video that does
            // not reward leaves the star count and the popup as they were.
            CalbeTor.VideoAD.instance.SetRewardCallback(() =>
            {
                GameManager.Instance.starCount += 30;
                PanelManager.Instance.PopPanel(false);
            });

            CalbeTor.VideoAD.instance.ShowADVideo("Upgrade Panel");
        }
        else
        {
            GameManager.Instance.starCount += 30;
            PanelManager.Instance.PopPanel(false);
        }

    }

    public void OnCloseBtnClick()
    {
        PanelManager.Instance.PopPanel(false);
    }

}
