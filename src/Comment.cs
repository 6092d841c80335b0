/*
 * Shows a rating prompt whose texts follow the language setting; OnEnter makes it visible and
 * clickable and applies the language, and OnExit hides it. "No thanks" pops the panel, while the
 * comment button only stores a flag in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Comment : BasePanel
{
    public Text tipText_E, tipText_C;
    public Transform comment, noThx;
    private CanvasGroup canvasGroup;
    public Comment()
    {
        panelType = UIPanelType.Comment;
    }

    public override void OnEnter()
    {
        if (canvasGroup == null)
        {
            canvasGroup = this.GetComponent<CanvasGroup>();
        }
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
        UpdateLanguage();
    }
    public override void OnExit()
    {
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
    }
    /// <summary>
    /// A value of 1 shows the Chinese texts and any other value shows the English ones. comment and
    /// noThx must each have children named "Text_Ch" and "Text_En".
    /// </summary>
    public void UpdateLanguage()
    {
        if (GameFacade.Instance.isChineseLanguge == 1)
        {
            tipText_E.gameObject.SetActive(false);
            tipText_C.gameObject.SetActive(true);
            comment.Find("Text_Ch").gameObject.SetActive(true);
            comment.Find("Text_En").gameObject.SetActive(false);
            noThx.Find("Text_Ch").gameObject.SetActive(true);
            noThx.Find("Text_En").gameObject.SetActive(false);
        }
        else
        {
            tipText_E.gameObject.SetActive(true);
            tipText_C.gameObject.SetActive(false);
            comment.Find("Text_Ch").gameObject.SetActive(false);
            comment.Find("Text_En").gameObject.SetActive(true);
            noThx.Find("Text_Ch").gameObject.SetActive(false);
            noThx.Find("Text_En").gameObject.SetActive(true);
        }
    }

    public void OnNoThanksClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        PanelManager.Instance.PopPanel(false);
    }
    public void OnCommentBtnClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        // Stores 1 under the RecordData.Comment key; this handler does not pop the panel.
        UnityEngine.PlayerPrefs.SetInt(RecordData.Comment, 1);
    }
}
