/*
 * Runs the countdown game mode on top of GamePlay. SetupTimeBoard binds four digit Texts on the
 * board's TipBoard and fills the clock, so it must run before Update, because TimeCount writes to
 * those Texts. Each frame while the state is Gameing the clock drops in real time. At zero it
 * hides unthrown balls, blocks new spawns and throws, and calls GameOver once no active balls
 * remain. Retry, OnRoundReset and GameOver all refill the clock from gameTime, and the board
 * slides and starts its run animation once the score reaches 10.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TimeModelGamePaly : GamePlay
{
    /// <summary>
    /// The digit slots, in order, are tens of seconds, seconds, tenths and hundredths.
    /// </summary>
    private Text[] timeTexts;
    private int second, millisecond;
    private float remainTime;

    public float gameTime = 60;//if you want to change gametime, change it in inspector!
    protected Vector3 boardOriginalPos;
    
    public int boardSpecialMoveScore = 20;

    private GameObject timeBoard;

    #region MonoBehavior Callbacks
    void OnEnable()
    {

    }

    void Start()
    {
        boardOriginalPos = board.transform.localPosition;
    }

    void Update()
    {
        TimeCount();
        BoardRun();
    }
    #endregion

    #region Private Methods

    public override void SetupTimeBoard()
    {
        base.SetupTimeBoard();
        GameManager.Instance.NeedReplaceBall = true;

        timeBoard = board.transform.Find("TipBoard").gameObject;
        timeBoard.SetActive(true);
        var list = timeBoard.GetComponentsInChildren<Text>().ToList();
        // The third Text under TipBoard is dropped, so the remaining four, in hierarchy order, are
        // the digit slots; fewer than three Texts would make RemoveAt throw.
        list.RemoveAt(2);

        timeTexts = list.ToArray();
        ResetTimeDisplay();
    }

    protected override void SpawnNextBall()
    {
        if (remainTime <=0)
        {
            return;
        }
        base.SpawnNextBall();
    }

    public override void GameOver()
    {
        ResetTimeDisplay();
        base.GameOver();
    }

    public override void OnRoundReset()
    {
        ResetTimeDisplay();
        base.OnRoundReset();
    }

    public override void Retry()
    {
        m_ballWasThrown = true;
        // Retry marks a ball as thrown and fills the clock, so CheckBallThrow proceeds again after
        // a restart.
        remainTime = gameTime;
        boardAnimation.Stop();
        board.transform.position = boardOriginalPos;

        ResetTimeDisplay();
        base.Retry();
        EnableBalls();
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// count down
    /// </summary>
    public void TimeCount()
    {
        if (GameManager.Instance.GameState != GameState.Gameing) return;
        // Dividing the scaled delta by timeScale counts real seconds, so a raised time scale does
        // not speed up the clock.
        remainTime -= Time.deltaTime/Time.timeScale;

        second = (int) (remainTime);
        // For remainTime 12.347, second is 12 and millisecond is 34 (hundredths), shown as the
        // digits 1, 2, 3, 4.
        millisecond = (int) ((remainTime - (int) (remainTime)) * 100);

        timeTexts[0].text = (second /10).ToString();
        timeTexts[1].text = (second % 10).ToString();
        timeTexts[2].text = (millisecond / 10).ToString();
        timeTexts[3].text = (millisecond % 10).ToString();

        if (remainTime <= 0f)
        {
            remainTime = 0f;

            timeTexts[0].text = 0.ToString();
            timeTexts[1].text = 0.ToString();
            timeTexts[2].text = 0.ToString();
            timeTexts[3].text = 0.ToString();
            foreach (var ball in ballsArray)
            {
                //if the ball is active out of the screen,but never throw, deactive it
                if (ball.activeInHierarchy && !ball.GetComponent<Basketball.BallScript>().wasthrow)
                {
                    ball.SetActive(false);
                }
            }

            // Balls already thrown stay active, so GameOver is reached only on a frame when
            // activeBalls is empty.
            if(activeBalls.Count==0)
                GameOver();
        }
    }

    public override void CheckSpecialMove(int score)
    {
        // This compares the running curScore, not the score argument; the flag is set once the
        // threshold is reached and is never cleared here.
        if (GameManager.Instance.curScore >= boardSpecialMoveScore)
        {
            GameManager.Instance.boardSpecialMove = true;
        }
    }

    public override void CheckBallThrow()
    {
        if (remainTime <=0 || !m_ballWasThrown)
        {
            return;
        }
        // NeedReplaceBall is cleared before the base handler runs; SetupTimeBoard sets it back to
        // true.
        GameManager.Instance.NeedReplaceBall = false;
        base.CheckBallThrow();
        EnableBalls();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// reset time
    /// </summary>
    public void ResetTimeDisplay()
    {
        // Refilling remainTime here means GameOver and OnRoundReset also restart the clock.
        remainTime = gameTime;

        // With gameTime 60 this shows 6, 0, 0, 0; any fractional part of gameTime is not shown but
        // stays in remainTime.
        timeTexts[0].text = ((int)gameTime / 10).ToString();
        timeTexts[1].text = ((int)gameTime % 10).ToString();
        timeTexts[2].text = 0.ToString();
        timeTexts[3].text = 0.ToString();
    }

    public override void UpdateBoardLerp()
    {
        if (GameManager.Instance.curScore >= 10)
        {
            if (!startLerpBoard)
            {
                startLerpBoard = true;
                timeStartLerpBoard = Time.unscaledTime;
            }

            if (!lerpDone)
            {
                // Unscaled time keeps the slide's pace independent of timeScale; with
                // timeToLerpBoard 2 and 1 s elapsed, t is 0.5 and the board is halfway, and Lerp
                // clamps any t above 1.
                var t = (Time.unscaledTime - timeStartLerpBoard) / timeToLerpBoard;
                board.transform.position = Vector3.Lerp(boardOriginalPos,boardRightPositionToLerp,t);
            
                if (t >= 1)
                {
                    lerpDone = true;
                    boardAnimation.Play("board_run_to_left");
                }
            }
        }
    }
    #endregion
}
