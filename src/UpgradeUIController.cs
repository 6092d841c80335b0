/*
 * Shows the star count saved under FlashNum and the not-enough popup, and exposes the most
 * recently awakened instance through a static accessor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class UpgradeUIController : MonoBehaviour
{
    public Text starNumText;
    static UpgradeUIController m_instant = null;
    /// <summary>
    /// Null until Awake runs.
    /// </summary>
    public static UpgradeUIController instance
    {
        get
        {
            return m_instant;
        }
    }
    public Text popUp;

    private void Awake()
    {
        m_instant = this;
    }
    void Start()
    {
        starNumText.text = "×" + PlayerPrefs.GetInt("FlashNum").ToString();
    }
    public void ShowNotEnoughPopUp() {
        // English text unless the device language is Chinese.
        if (CalbeTor.Common.instance.isChineseLanguge() == 0)
        {
            popUp.text = "Not enough!";
        }
        else
        {
            popUp.text = "数量不足";
        }
        // The popup is the text's parent object.
        popUp.transform.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Nothing updates the count automatically, so call this after changing FlashNum.
    /// </summary>
    public void RefreshStarCount() {
        starNumText.text = "×" + PlayerPrefs.GetInt("FlashNum").ToString();
    }

}
