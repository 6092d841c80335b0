/*
 * Limits play to a stock of balls: `_ballNum` is refilled from `ballNum` on setup and retry, and
 * each `ThrowBall` spends one and refreshes the count shown on the tip board. `HandleBallRemoved`
 * ends the game only once the stock is empty and no balls remain active. `AdditionalInit` must run
 * before any count update, because it is what finds the "Colon" text the count is written into.
 * `Update` calls `UpdateGamePlay` every frame, and `BoardAnimation` slides the board away from the
 * position recorded in `Start`.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HundredBallGamePlay : GamePlay
{
    public int ballNum = 10;
    private int _ballNum = 0;

    public int boardSpecialMoveScore = Config.SpecialMoveScore;

    protected Vector3 boardOriginalPos;

    private Text ballNumText;

    private GameObject tipBoard;

    // Use this for initialization
    private void Start()
    {
        // Captured once, so `Retry` and `BoardAnimation` always start from where the board sat at
        // startup.
        this.boardOriginalPos = this.board.transform.position;
    }

    // Update is called once per frame
    private void Update()
    {
        this.UpdateGamePlay();
    }

    public override void AdditionalInit()
    {
        this._ballNum = ballNum;

        base.AdditionalInit();

        this.tipBoard = this.board.transform.Find("TipBoard").gameObject;

        this.tipBoard.SetActive(true);

        // Starts at index 1, so the tip board's first child is never hidden. Every other child is
        // hidden except "Colon", which is kept to show the remaining ball count.
        for (int i = 1; i < this.tipBoard.transform.childCount; i++)
        {
            var child = this.tipBoard.transform.GetChild(i);

            if (!child.name.Equals("Colon"))
            {
                child.gameObject.SetActive(false);
            }
            else
            {
                this.ballNumText = child.GetComponent<Text>();
            }

        }


        GameManager.Instance.NeedReplaceBall = true;

        this.UpdateBallNumText();
    }

    public override void HandleBallRemoved(GameObject currentBall)
    {
        base.HandleBallRemoved(currentBall);

        // Both conditions are needed, so a ball still in play after the last one is thrown does
        // not end the game early.
        if (this._ballNum <= 0 && this.activeBalls.Count <= 0)
        {
            this.GameOver();
        }
    }

    public override void Retry()
    {
        // Stops any running slide animation before the position is restored, so the animation
        // cannot move the board again afterwards.
        this.boardAnimation.Stop();

        this.board.transform.position = boardOriginalPos;

        this._ballNum = ballNum;
        GameManager.Instance.NeedReplaceBall = true;

        this.UpdateBallNumText();

        base.Retry();

        this.RandomBall();
    }

    public override void GameOver()
    {

        this.ResetTipBoard();

        base.GameOver();
    }

    public override void ChangePanelPost()
    {
        base.ChangePanelPost();
    }

    public override void CheckSpecialMove(int currentScore)
    {
        // Reads the manager's `curScore` rather than `currentScore`. With the default of 20, the
        // flag is set at a score of 20 and is never cleared here.
        if (GameManager.Instance.curScore >= this.boardSpecialMoveScore)
        {
            GameManager.Instance.boardSpecialMove = true;
        }
    }

    public void ResetTipBoard()
    {
        // Undoes `AdditionalInit`: the hidden children are shown again and the "Colon" text goes back
        // to ":".
        for (int i = 1; i < this.tipBoard.transform.childCount; i++)
        {
            var child = this.tipBoard.transform.GetChild(i);

            if (!child.name.Equals("Colon"))
            {
                child.gameObject.SetActive(true);
            }
            else
            {
                var childText = child.GetComponent<Text>();
                childText.text = ":";
            }

        }

        this.tipBoard.SetActive(false);
    }

    public override void ThrowBall()
    {
        // With an empty stock this returns before `base.ThrowBall`, so no ball is spent.
        if (this._ballNum <= 0)
        {
            return;
        }

        this._ballNum--;

        this.UpdateBallNumText();

        base.ThrowBall();

        // The check runs after `base.ThrowBall`. With `ballNum` 10, the tenth call leaves 0. If no
        // ball is active, replacing stops; otherwise `RandomBall` runs only while stock remains
        // and the flag is still set.
        if (this._ballNum <= 0 && this.activeBalls.Count == 0)
        {
            GameManager.Instance.NeedReplaceBall = false;
        }

        if (this._ballNum > 0 && GameManager.Instance.NeedReplaceBall == true)
        {
            this.RandomBall();
        }
    }

    private void UpdateBallNumText()
    {
        this.ballNumText.text = _ballNum.ToString();
    }

    #region Button
    public override void BoardAnimation()
    {
        // `percentageComplete` is the elapsed unscaled time divided by `timeToLerpBoard`. For
        // example, 1 s into a 2 s slide gives 0.5, which puts the board halfway. At 1 or more the
        // animation plays once, because `lerpDone` then blocks this branch.
        if (GameManager.Instance.curScore >= Config.BoardMoveScore)
        {
            if (this.startLerpBoard == false)
            {
                this.startLerpBoard = true;
                this.timeStartLerpBoard = Time.unscaledTime;
            }

            if (this.lerpDone == false)
            {
                float timeSinceStarted = Time.unscaledTime - this.timeStartLerpBoard;
                float percentageComplete = timeSinceStarted / timeToLerpBoard;

                this.board.transform.position = Vector3.Lerp(this.boardOriginalPos, this.boardRightPositionToLerp, percentageComplete);

                if (percentageComplete >= 1.0f)
                {
                    this.lerpDone = true;
                    this.boardAnimation.Play("board_run_to_left");
                }
            }
        }
    }
    #endregion
}
