/*
 * Animates the crazy-time background. While GameManager reports crazy time and the game is not
 * paused, CreateBG spawns stretched copies of scrollPrefab on a frame count and keeps them in
 * tempBG, which OnDisable and CrazyScrollDisappearing destroy. CrazyScrollScale starts the rolling
 * layers pulsing with distinct alphas. CrazyScrollDisappearing fades them out, then switches them
 * off and kills their tweens once every fade has finished.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class CrazyBG : MonoBehaviour {
    public GameObject[] crazyRolling;
    /// <summary>
    /// Rest scales for the rolling layers, matched by index. This array, alphaList and scales each
    /// hold three entries, so crazyRolling may have at most three.
    /// </summary>
    private Vector3[] crazyRollingScale = {
        new Vector3(0.25f,5,1),
        new Vector3(0.35f,5,1),
        new Vector3(0.45f,5,1),
    };

    public GameObject scrollPrefab;

    /// <summary>
    /// Frames counted while crazy time runs. It is never reset, so spawn timing carries over
    /// between crazy periods.
    /// </summary>
    private int spawnFrameCount;

    List<GameObject> tempBG = new List<GameObject>();

    private int fadedRollingCount;

    DG.Tweening.Tweener[] scales = new Tweener[3];

    void Update()
    {
        if (GameManager.Instance.IsCrazy() && !GameManager.Instance.pause)
        {
            CreateBG();
        }
    }


    void OnDisable()
    {
        for (int i = 0; i < crazyRolling.Length; i++)
        {
            crazyRolling[i].transform.localScale = crazyRollingScale[i];
        }


        foreach (var item in tempBG)
        {
            DestroyImmediate(item);
        }
        tempBG.Clear();
    }


    void CrazyScrollScale()
    {
        List<int> alphaList = new List<int>() { 25, 40, 60 };
        for (int i = 0; i < crazyRolling.Length; i++)
        {
            crazyRolling[i].transform.localScale = crazyRollingScale[i];
            crazyRolling[i].SetActive(true);
            var c = crazyRolling[i].GetComponent<SpriteRenderer>().color;
            // Picking and removing a random index gives each layer a different alpha from 25, 40
            // and 60 out of 255.
            var ix = Random.Range(0, alphaList.Count);
            c.a = alphaList[ix]/255f;
            alphaList.RemoveAt(ix);
            crazyRolling[i].GetComponent<SpriteRenderer>().color =c;
            var v3 = crazyRolling[i].transform.localScale;
            v3.x += v3.x * 0.3f;
            // Stretches x by 30 percent and back every 0.1 seconds, looping until killed.
            scales[i] = crazyRolling[i].transform.DOScale(v3, 0.1f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
        }
    }

    void CrazyScrollDisappearing()
    {
        fadedRollingCount = 0;
        for (int i = 0; i < crazyRolling.Length; i++)
        {
            var rd = crazyRolling[i].GetComponent<SpriteRenderer>().DOFade(0, 1f);
            // Each finished fade bumps the counter, and the layers are switched off only when all
            // have faded.
            rd.onComplete = () => { this.CountRemainCrazyBGIndex(); };
        }

        foreach (var item in tempBG)
        {
            DestroyImmediate(item);
        }
        tempBG.Clear();
    }

    void CountRemainCrazyBGIndex()
    {
        fadedRollingCount++;
        if (fadedRollingCount == crazyRolling.Length)
        {
            for (int i = 0; i < crazyRolling.Length; i++)
            {
                crazyRolling[i].SetActive(false);
                // Kill(false) stops the pulse without completing it. The rest scale comes back in
                // OnDisable or the next CrazyScrollScale.
                scales[i].Kill(false);
            }
        }
    }


    /// <summary>
    /// 创建BG
    /// </summary>
    protected void CreateBG()
    {
        spawnFrameCount++;

        // Spawn intervals are counted in frames, not seconds. At frame 90 both the 30 and 90 rules
        // fire, and at frame 450 all three do.
        if (spawnFrameCount % 30 == 0)
        {
            GameObject prefab = Instantiate(scrollPrefab, new Vector3(Random.Range(-5f, 5f), -10f, 90.5f), Quaternion.identity, transform);
            Vector3 localScale = prefab.transform.localScale;
            localScale.x = Random.Range(0.05f, 0.1f);
            localScale.y = Random.Range(0.5f, 2f);
            prefab.transform.localScale = localScale;
            tempBG.Add(prefab);
        }

        if (spawnFrameCount % 90 == 0)
        {
            GameObject go = Instantiate(scrollPrefab, new Vector3(-1.2f, -10f, 90.5f), Quaternion.identity, transform);
            Vector3 localScale = go.transform.localScale;
            localScale.x = Random.Range(0.05f, 0.1f);
            localScale.y = Random.Range(1f, 2.0f);
            go.transform.localScale = localScale;
            tempBG.Add(go);
        }

        if(spawnFrameCount % 75 == 0)
        {
            GameObject go = Instantiate(scrollPrefab,new Vector3(1.8f,-10f,90.5f),Quaternion.identity,transform);
            Vector3 localScale = go.transform.localScale;
            localScale.x = Random.Range(0.05f, 0.1f);
            localScale.y = Random.Range(1f, 2.0f);
            go.transform.localScale = localScale;
            tempBG.Add(go);
        }
    }
}
