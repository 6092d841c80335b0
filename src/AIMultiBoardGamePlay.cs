/*
 * Runs the AI game on a board that never slides, since BoardAnimation does nothing. Losing a ball
 * restarts the round when the score is zero and ends the game otherwise. Every removed ball is
 * replaced at once through RandomBall. Retry rebuilds the round from scratch, including a new
 * board made from boardPrefabs.
 */
using UnityEngine;

public class AIMultiBoardGamePlay : AIGamePlay
{

    private void OnEnable()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        CheckBoardAnimation();
    }

    public override void BoardAnimation()
    {
    }


    /// <summary>
    /// ゲーム終了の処理
    /// </summary>
    public override void GameOver()
    {
        base.GameOver();
    }


    public override void Retry()
    {
        lerpDone = false;
        startLerpBoard = false;

        //no score ,then not using prop
        if(GameManager.Instance.curScore!=0)
        {
            if (GameManager.Instance.IsCrazy())
            {
                SubCrazyTimeFromBuffTime();
                GameManager.Instance.ExitCrazy(true);
            }
        }

        // Hiding every ball first means RandomBall finds no unthrown active ball, so it spawns a
        // fresh one.
        foreach (GameObject ball in ballsArray)
        {
            ball.SetActive(false);
        }
        activeBalls.Clear();
        GameManager.Instance.NeedReplaceBall = true;
        GameManager.Instance.ResetGame();
        RandomBall();
        // This is set after RandomBall so the fixed start position overrides any random offset it
        // applied.
        currentBall.transform.localPosition = new Vector3(0f, -6.11f, 0f);
        DestroyImmediate(board);
        board = Instantiate(boardPrefabs);
    }

    public override void OnBallLost()
    {
        if (GameManager.Instance.curScore == 0)
        {
            Retry();
        }
        else
        {
            GameOver();
        }
    }


    public override void ResetAfterRetry()
    {
        base.ResetAfterRetry();
        RandomBall();
    }
    public override void HandleBallRemoved(GameObject go)
    {
        RandomBall();
    }

    public override void SetRendererProp()
    {
        Animation[] anims = board.GetComponentsInChildren<Animation>();
        Sprite[] sprites = Resources.LoadAll<Sprite>("Sprites/ban/ban" + PlayerPrefs.GetInt(Config.SelectedBoard));
        foreach (var item in anims)
        {
            // Every animated part of the board gets the second sprite of the selected board's
            // sheet. PlayerPrefs.GetInt returns 0 for a missing key.
            item.GetComponent<SpriteRenderer>().sprite = sprites[1];
        }

        Sprite ballSprite = Resources.Load<Sprite>("Sprites/ball/ball" + PlayerPrefs.GetInt(Config.SelectedBall));
        foreach (var item in ballsArray)
        {
            item.GetComponent<SpriteRenderer>().sprite = ballSprite;
        }
    }
}
