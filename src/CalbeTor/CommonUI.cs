/*
 * Base screen that shows a loading overlay and fill bar and switches scenes asynchronously,
 * holding activation back until loading has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace CalbeTor
{

public class CommonUI : MonoBehaviour
{
    public Image loadImage;

    public GameObject Loading;

    /// <summary>
    /// Maps the image fill of 0..1 to 0..100 and truncates, so 0.756 reads as 75. With no image,
    /// reads give 0 and writes are ignored.
    /// </summary>
    public int Value
    {
        get{
            if (loadImage != null)
                return (int)(loadImage.fillAmount * 100);
            return 0;
        }
        set{
            if (loadImage != null)
                loadImage.fillAmount = value / 100f;
        }
    }

    IEnumerator LoadNextLevelAsync(string sceneName)
    {
        AsyncOperation op = SceneManager.LoadSceneAsync(sceneName);
        op.allowSceneActivation = false;// 阻止场景自动跳转
        // With activation held back, Unity stops progress at 0.9, so this loop ends when loading
        // is done but before the switch.
        while (op.progress < 0.9f)
        {
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForEndOfFrame();
        op.allowSceneActivation = true;// 场景加载完成后允许跳转


    }

    public void LoadNextScene(string sceneName)
    {
        // The overlay is turned on before the coroutine starts, so it is visible during the whole
        // load.
        Loading.SetActive(true);
        StartCoroutine(LoadNextLevelAsync(sceneName));
    }

    // Use this for initialization
    protected void Start()
    {

    }

    public void LoadingActive()
    {
        if (Loading != null)
        {
            Loading.SetActive(true);
        }
    }

    public void LoadingInactive()
    {
        if (Loading != null)
        {
            Loading.SetActive(false);
        }
    }
    
}
}
