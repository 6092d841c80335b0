/*
 * Drives the endless mode of the AI game through AIGamePlay's per-frame UpdateGamePlay. Once the
 * score reaches moveScore, the board slides to boardRightPositionToLerp and then plays its
 * left-running animation. While the score is below that line, the board is held at its start with
 * its animation stopped. Losing at zero score retries at once, otherwise the game ends.
 */
using CalbeTor;
using UnityEngine;

public class AIEndlessGamePlay : AIGamePlay
{

    protected Vector3 boardOriginalPos;//板子的起始位置
    public int moveScore = 5;//板子 向右开始移动的分数线
    public int boardSpecialMoveScore = Config.SpecialMoveScore;//板子  特殊 移动的分数线

    void OnEnable()
    {
    }

    void Start()
    {
        boardOriginalPos = board.transform.position;
    }

    void Update()
    {
        UpdateGamePlay();
    }

    //扭板子
    public override void BoardAnimation()
    {

        if (GameManager.Instance.curScore >= moveScore)
        {
            if (!startLerpBoard)
            {
                startLerpBoard = true;
                // Unscaled time keeps the slide moving even while Time.timeScale is changed or
                // zero.
                timeStartLerpBoard = Time.unscaledTime;
            }

            if (!lerpDone)
            {
                float timeSinceStarted = Time.unscaledTime - timeStartLerpBoard;
                float percentageComplete = timeSinceStarted / timeToLerpBoard;
                board.transform.position = Vector3.Lerp(boardOriginalPos, boardRightPositionToLerp, percentageComplete);
                if (percentageComplete >= 1.0f)
                {
                    lerpDone = true;
                    boardAnimation.Play("board_run_to_left");

                }
            }
        }
        else
        {
            // Runs every frame while the score is below moveScore, holding the board at its start
            // position.
            lerpDone = false;
            boardAnimation.Stop();
            board.transform.position = boardOriginalPos;
        }
    }


    public override void GameOver()
    {
        base.GameOver();
    }


    public override void HandleBallRemoved(GameObject ball)
    {
        RandomBall();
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

    public override void ResetAfterRetry()
    {
        base.ResetAfterRetry();
        RandomBall();
    }

    public override void Retry()
    {
        lerpDone = false;
        startLerpBoard = false;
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
        RandomBall();
        // Set after RandomBall, so the position applies to the newly chosen ball.
        currentBall.transform.localPosition = new Vector3(0, -6.11f, 0);

    }
}
