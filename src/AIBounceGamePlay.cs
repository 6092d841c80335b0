/*
 * Runs the bounce mode of the AI game on top of AIGamePlay, with Update handing control each frame
 * to the base UpdateGamePlay. A bars object is spawned from a prefab and later destroyed. Retry
 * puts the board and the current ball back, records a new high score, hides every ball and picks a
 * fresh one. Losing a ball at zero score restarts silently, and at any other score it ends the
 * game.
 */
using CalbeTor;
using UnityEngine;

public class AIBounceGamePlay : AIGamePlay
{

    public GameObject barsPrafabs;
    GameObject bars;

    Vector3 boardOriginalPos;//板子的起始位置
    public int moveScore = 10;//板子开始追逐的分数线

    // Use this for initialization
    void Start()
    {
        // Captured once here, and both Retry and the slide in BoardAnimation return the board to
        // this position.
        boardOriginalPos = board.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateGamePlay();
    }

    public override void SpawnBars()
    {
        // Kept so DestroyBars, Retry and Show can reach the spawned copy; Retry and Show expect
        // SpawnBars to have run first.
        bars = GameObject.Instantiate(barsPrafabs);
        base.SpawnBars();
    }


    public override void GameOver()
    {
        base.GameOver();
    }

    public override void DestroyBars()
    {
        GameObject.DestroyImmediate(bars);
        base.DestroyBars();
    }

    public override void ResetAfterRetry()
    {
        base.ResetAfterRetry();
        RandomBall();
    }

    public override void Retry()
    {
        boardAnimation.Stop();              //关闭man 的动画
        board.transform.position = boardOriginalPos;   //man回到原来的位置
        lerpDone = false;
        startLerpBoard = false;


        currentBallAnimation.Stop();                      //球动画暂停
        // This reset runs before the balls are hidden and RandomBall picks a new one, so it
        // applies to the ball that was in play.
        currentBall.transform.localPosition = new Vector3(0, -6.11f, 0);   //球回到原来位置
      
        lerpDone = false;
        startLerpBoard = false;
        // A zero score is never posted, whatever NewHighScore reports.
        if (GameManager.Instance.curScore != 0 && GameManager.Instance.NewHighScore())
        {
            PostScore();
            GameManager.Instance.NeverUpdateHighScore(true);
        }
        for (int i = 0; i < ballsArray.Length; i++) //球全部影藏
            ballsArray[i].SetActive(false);
        activeBalls.Clear();
        GameManager.Instance.NeedReplaceBall = true;
        GameManager.Instance.ResetGame();
        bars.SetActive(true);
        RandomBall();

    }

    public override void HandleBallRemoved(GameObject ball)
    {
        RandomBall();
    }

    public override void Show(bool show = true)
    {
        if (show)
        {
            bars.SetActive(true);
        }
    }

    //死亡原因处理
    public override void OnBallLost()
    {
        if (GameManager.Instance.curScore == 0)
        {
            Retry();
        }
        else
        {
            this.GameOver();
        }
    }

    public override void BoardAnimation()
    {
        if (GameManager.Instance.curScore >= moveScore)
        {
            if (!startLerpBoard)
            {
                startLerpBoard = true;
                timeStartLerpBoard = Time.time;
            }

            if (!lerpDone)
            {
                // Scaled Time.time means a zero timeScale freezes the slide. For example, with
                // timeToLerpBoard 2 and 1 second elapsed this gives 0.5, which is halfway. Lerp
                // clamps values past 1, and the run-up animation starts on the first frame at 1 or
                // more.
                float timeSinceStarted = Time.time - timeStartLerpBoard;
                float percentageComplete = timeSinceStarted / timeToLerpBoard;
                board.transform.position = Vector3.Lerp(boardOriginalPos, boardRightPositionToLerp, percentageComplete);
                if (percentageComplete >= 1.0f)
                {
                    lerpDone = true;
                    boardAnimation.Play("board_run_up");
                }
            }
        }


    }




    public override GameObject GetBoard()
    {
        return board;
    }
}
