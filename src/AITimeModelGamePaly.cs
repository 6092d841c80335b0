/*
 * Runs the AI game against a countdown of gameTime seconds, shown as four digits on the board's
 * TipBoard. Update lowers remainTime while the state is START. SetTimeTips refills the clock and
 * redraws it on init, retry, panel change and game over. Each throw spawns the next ball at once
 * while time remains. When time runs out, the pending AI throw and any unthrown ball are removed,
 * and the game ends once activeBalls is empty.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class AITimeModelGamePaly : AIGamePlay
{
    // Use this for initialization
    Text[] timeTexts;

    int second;
    int millisecond;
    float remainTime;
    public float gameTime = 60;
    public int boardSpecialMoveScore = Config.SpecialMoveScore;
    protected Vector3 boardOriginalPos;

    GameObject timeBoard;

    private void OnEnable()
    {
    }

    void Start()
    {
        boardOriginalPos = board.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        TimeCount();
        CheckBoardAnimation();
    }

    /// <summary>
    /// 時間制限モード
    /// </summary>
    public override void AdditionalInit()
    {
        base.AdditionalInit();
        GameManager.Instance.NeedReplaceBall = true;
        timeBoard = board.transform.Find("TipBoard").gameObject;
        timeBoard.SetActive(true);
        var texts = timeBoard.GetComponentsInChildren<Text>().ToList();
        // Drops the third Text, so indices 0 to 3 are the tens and units of seconds and of
        // hundredths that TimeCount writes.
        texts.RemoveAt(2);
        timeTexts = texts.ToArray();
        SetTimeTips();
    }

    protected override void ShootBall()
    {
        // Once time is up, no further shot goes through.
        if (remainTime > 0)
        {
            base.ShootBall();
        }
    }

    /// <summary>
    /// ゲーム終了の処理
    /// </summary>
    public override void GameOver()
    {
        SetTimeTips();
        base.GameOver();
    }


    public override void ChangePanelPost()
    {
        SetTimeTips();
        base.ChangePanelPost();
    }

    public override void Retry()
    {
        m_ballWasThrown = true;
        remainTime = gameTime;
        boardAnimation.Stop();
        board.transform.position = boardOriginalPos;
        SetTimeTips();
        base.Retry();
        RandomBall();
    }

    /// <summary>
    /// 時間計測
    /// </summary>
    public void TimeCount()
    {
        if (GameManager.Instance.GameState != GAMESTATE.START)
        {
            return;
        }

        // Dividing by timeScale undoes the scaling in deltaTime, so the clock runs on real time
        // even in slow motion.
        remainTime -= Time.deltaTime / Time.timeScale;
        second = (int)remainTime;
        // This holds hundredths of a second. For example, remainTime 37.456 gives second 37 and 45
        // here, shown as 3, 7, 4, 5.
        millisecond = (int)((remainTime - (int)remainTime) * 100);
        timeTexts[0].text = (second / 10).ToString();
        timeTexts[1].text = (second % 10).ToString();
        timeTexts[2].text = (millisecond / 10).ToString();
        timeTexts[3].text = (millisecond % 10).ToString();
        if (remainTime <= 0)
        {
            remainTime = 0;
            timeTexts[0].text = (0).ToString();
            timeTexts[1].text = (0).ToString();
            timeTexts[2].text = (0).ToString();
            timeTexts[3].text = (0).ToString();

            // The round's pending throw is called off with the ball it would throw.
            CancelInvoke("CheckDirection");
            foreach (GameObject ball in ballsArray)
            {
                if (ball.activeInHierarchy && !ball.GetComponent<Basketball.BallScript>().wasthrow)
                {
                    ball.SetActive(false);
                }
            }

            // This branch runs again on each later frame while the state is still START, so game
            // over waits until activeBalls empties.
            if (activeBalls.Count == 0)
            {
                GameOver();
            }
            return;
        }
    }

    public override void CheckSpecialMove(int score)
    {
        if (GameManager.Instance.curScore >= boardSpecialMoveScore)
        {
            GameManager.Instance.boardSpecialMove = true;
        }
    }

    /// <summary>
    /// ボールの投擲
    /// </summary>
    public override void ThrowBall()
    {
        // m_ballWasThrown is set by the AI throw just before GameManager.ThrowBall and cleared by
        // RandomBall, so the next ball is spawned only while that flag is set.
        if (remainTime > 0 && m_ballWasThrown)
        {
            GameManager.Instance.NeedReplaceBall = false;
            base.ThrowBall();
            RandomBall();
        }
    }



    public void SetTimeTips()
    {
        // Refills the clock as well as the display, so gameTime 60 shows 6, 0, 0, 0.
        remainTime = gameTime;
        timeTexts[0].text = ((int)gameTime / 10).ToString();
        timeTexts[1].text = ((int)gameTime % 10).ToString();
        timeTexts[2].text = (0).ToString();
        timeTexts[3].text = (0).ToString();
    }



    /// <summary>
    /// ボードのレーンディング
    /// </summary>
    public override void BoardAnimation()
    {
        if (GameManager.Instance.curScore >= Config.BoardMoveScore)
        {
            if (!startLerpBoard)
            {
                startLerpBoard = true;
                timeStartLerpBoard = Time.unscaledTime;
            }
            if (!lerpDone)
            {
                float time = (Time.unscaledTime - timeStartLerpBoard) / timeToLerpBoard;
                board.transform.position = Vector3.Lerp(boardOriginalPos, boardRightPositionToLerp, time);
                if (time >= 1)
                {
                    lerpDone = true;
                    boardAnimation.Play("board_run_to_left");
                }
            }
        }
    }
}
