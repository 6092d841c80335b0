/*
 * Runs the countdown game mode on top of GamePlay. AdditionalInit binds four digit Texts on the
 * board's TipBoard and fills the clock, so it must run before Update, because TimeCount writes to
 * those Texts. Each frame while the state is START the clock drops in real time. At zero it
 * hides unthrown balls, blocks new spawns and throws, and calls GameOver once no active balls
 * remain. Retry, ChangePanelPost and GameOver all refill the clock from gameTime, and the board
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
    
    public int boardSpecialMoveScore = Config.SpecialMoveScore;

    private GameObject timeBoard;

    #region MonoBehavior Callbacks
    void OnEnable()
    {

    }

    void Start()
    {
        boardOriginalPos = board.transform.position;
    }

    void Update()
    {
        TimeCount();
        UpdateGamePlay();
    }
    #endregion

    #region Private Methods

    public override void AdditionalInit()
    {
        base.AdditionalInit();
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

    protected override void ShootBall()
    {
        if (remainTime <=0)
        {
            return;
        }
        base.ShootBall();
    }

    public override void GameOver()
    {
        ResetTimeDisplay();
        base.GameOver();
    }

    public override void ChangePanelPost()
    {
        ResetTimeDisplay();
        base.ChangePanelPost();
    }

    public override void Retry()
    {
        m_ballWasThrown = true;
        // Retry marks a ball as thrown and fills the clock, so ThrowBall proceeds again after
        // a restart.
        remainTime = gameTime;
        boardAnimation.Stop();
        board.transform.position = boardOriginalPos;

        ResetTimeDisplay();
        base.Retry();
        RandomBall();
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// count down
    /// </summary>
    public void TimeCount()
    {
        if (GameManager.Instance.GameState != GAMESTATE.START) return;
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

    public override void ThrowBall()
    {
        if (remainTime <=0 || !m_ballWasThrown)
        {
            return;
        }
        // NeedReplaceBall is cleared before the base handler runs; AdditionalInit sets it back to
        // true.
        GameManager.Instance.NeedReplaceBall = false;
        base.ThrowBall();
        RandomBall();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// reset time
    /// </summary>
    public void ResetTimeDisplay()
    {
        // Refilling remainTime here means GameOver and ChangePanelPost also restart the clock.
        remainTime = gameTime;

        // With gameTime 60 this shows 6, 0, 0, 0; any fractional part of gameTime is not shown but
        // stays in remainTime.
        timeTexts[0].text = ((int)gameTime / 10).ToString();
        timeTexts[1].text = ((int)gameTime % 10).ToString();
        timeTexts[2].text = 0.ToString();
        timeTexts[3].text = 0.ToString();
    }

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
