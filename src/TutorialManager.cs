/*
 * Drives the tutorial's tips and guide lines and decides when it ends: Start picks the line and
 * bounce bar from the saved tutorial type, ShowNextTip counts throws, and OnRetryClicked either
 * asks TutorialGamePlay for a fresh ball or, after two throws, returns to the main scene.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour {
    public TutorialGamePlay gamePlay;
    public TextMesh tip;
    public List<GameObject> lines;
    static TutorialManager instance;
    public TutorialType tutorialType;

    int throwCount;
    int lineIdx;

    public GameObject bounceBar;

    /// <summary>
    /// Found by the GameObject name TutorialManager on first use and cached; returns null when no
    /// such object exists.
    /// </summary>
    public static TutorialManager Instance {
        get {
            if (instance == null) {
                var managerGameObj = GameObject.Find("TutorialManager");
                if (managerGameObj == null) {
                    return null;
                }
                instance = managerGameObj.GetComponent<TutorialManager>();
            }
            return instance;
        }
    }

    void Start () {
        SceneManager.SetActiveScene(SceneManager.GetSceneByName("Tutorial"));
        tip.text = SettingText.Instance.tutorialTips[0];
        StartCoroutine("TipScale");

        tutorialType = (TutorialType)PlayerPrefs.GetInt(RecordData.CurTutorial);
        if (tutorialType == TutorialType.Bounce) {
            lineIdx = 1;
            bounceBar.SetActive(true);
            lines[1].SetActive(true);
        } else {
            lineIdx = 0;
            bounceBar.SetActive(false);
            lines[0].SetActive(true);
        }
    }
	
	void Update () {
		
	}

    /// <summary>
    /// Every animF seconds starts a tween that shrinks the tip to 0.8 and back, 1 s each way; with
    /// the default 3 the tip rests 1 s between pulses.
    /// </summary>
    IEnumerator TipScale() {
        while (true) {
            tip.transform.DOScale(new Vector3(0.8f, 0.8f, 1), 1).SetLoops(2, LoopType.Yoyo);
            yield return new WaitForSeconds(animF);
        }
    }

    public void ShowNextTip(GameObject ball,bool success) {
        // Only the first call changes the tip text; every call counts toward the two throws that
        // OnRetryClicked waits for.
        if (throwCount <= 0) {
            tip.text = SettingText.Instance.tutorialTips[1];
        }
        throwCount++;
    }

    //新しいボールを出現
    public void OnRetryClicked(GameObject ball) {
        if (throwCount >= 2) {
            GameFacade.Instance.ReturnToMainScene();
            SceneManager.UnloadSceneAsync(1);
        } else {
            gamePlay.ResetBall();
        }
    }

    public void ShowLine() {
        lines[lineIdx].SendMessage("Show");
    }

    public void HideLine() {
        // The line object must provide a method named exactly Hiden to receive this message.
        lines[lineIdx].SendMessage("Hiden");
    }
    public float animF = 3;
}
