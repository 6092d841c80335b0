/*
 * Plays the AI game with a fixed stock of balls, shown as a count on the board's TipBoard.
 * _ballNum is reset from ballNum in AdditionalInit and Retry and drops by one on each ThrowBall,
 * which then spawns the next ball while stock remains. Once the stock is empty and activeBalls is
 * empty, HandleBallRemoved ends the game. After the score reaches Config.BoardMoveScore, the board
 * slides to boardRightPositionToLerp and then plays its run animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class AIHundredBallGamePlay : AIGamePlay
{
    /// <summary>
    /// Balls left to throw this round, while ballNum is the configured starting value.
    /// </summary>
    private int _ballNum;
    public int ballNum = 10;
    public int boardSpecialMoveScore = Config.SpecialMoveScore;
    protected Vector3 boardOriginalPos;

    Text ballNumText;
    GameObject tipBoard;


    // Use this for initialization
    void Start()
    {
        boardOriginalPos = board.transform.position;
    }

    void Update()
    {
        CheckBoardAnimation();
    }


    public override void AdditionalInit()
    {
        base.AdditionalInit();
        _ballNum = ballNum;
        tipBoard = board.transform.Find("TipBoard").gameObject;
        tipBoard.SetActive(true);

        // Child 0 is left as it is. The Colon child becomes the counter text and every other child
        // is hidden until RestoreTextTemplate shows them again.
        for (int i = 1; i < tipBoard.transform.childCount; i++)
        {
            Transform item = tipBoard.transform.GetChild(i);
            if (item.name.Equals("Colon"))
            {
                ballNumText = item.GetComponent<Text>();
            }
            else
            {
                item.gameObject.SetActive(false); 
            }
        }


        SetBallNumTips();
        GameManager.Instance.NeedReplaceBall = true;
    }

    public override void HandleBallRemoved(GameObject go)
    {
        base.HandleBallRemoved(go);

        // Both conditions are needed so the game does not end while thrown balls are still in
        // play.
        if (_ballNum <= 0 && activeBalls.Count <= 0)
        {
            GameOver();
        }
    }




    public override void Retry()
    {
        boardAnimation.Stop();
        board.transform.position = boardOriginalPos;
        _ballNum = ballNum;
        GameManager.Instance.NeedReplaceBall = true;
        SetBallNumTips();
      

        base.Retry();
        RandomBall();
    }

    public override void GameOver()
    {
        RestoreTextTemplate();
        base.GameOver();
    }

    public override void ChangePanelPost()
    {
        base.ChangePanelPost();
    }

    public override void CheckSpecialMove(int score)
    {
        // Compares the running score, not the score argument, and only ever sets the flag, never
        // clears it.
        if (GameManager.Instance.curScore >= boardSpecialMoveScore)
        {
            GameManager.Instance.boardSpecialMove = true;
        }
    }

    public void RestoreTextTemplate()
    {
        for (int i = 1; i < tipBoard.transform.childCount; i++)
        {
            Transform item = tipBoard.transform.GetChild(i);
            if (item.name.Equals("Colon"))
            {
                item.GetComponent<Text>().text = ":";
            }
            else
            {
                item.gameObject.SetActive(true);
            }
        }

        tipBoard.SetActive(false);
    }


    public override void ThrowBall()
    {
        // An empty stock ignores the throw, so the counter never goes below zero.
        if (_ballNum <= 0)
            return;

        _ballNum--;
        SetBallNumTips();
        base.ThrowBall();

        if (_ballNum <= 0 && activeBalls.Count == 0)
        {
            GameManager.Instance.NeedReplaceBall = false;
        }

        // Spawns the next ball right away, so with ballNum 10 exactly ten balls are thrown before
        // the stock runs out.
        if (_ballNum > 0 && GameManager.Instance.NeedReplaceBall)
        {
            RandomBall();
        }
    }

    void SetBallNumTips()
    {
        ballNumText.text = _ballNum.ToString();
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
                // This is the fraction of the slide elapsed in unscaled time, which Vector3.Lerp
                // clamps. With timeToLerpBoard 2 and 1 second gone, the board sits halfway.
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
