/*
 * Runs the endless mode on GamePlay: each frame it calls the base UpdateGamePlay, creates a new ball
 * when one is ready or hits, and slides the board aside once the score reaches moveScore. Losing a
 * ball at zero score retries; otherwise GameOver ends the round.
 */
using UnityEngine;

public class EndlessGamePlay : GamePlay
{
	private void Start()
	{
		boardOriginalPos = board.transform.position;
	}

	private void Update()
	{
		UpdateGamePlay();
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

	protected Vector3 boardOriginalPos;
	
	public int moveScore = 5;

	public int boardSpecialMoveScore = Config.SpecialMoveScore;

	private void OnEnable()
	{
	}
	
	public override void GameOver()
	{
		base.GameOver();
	}

	public override void Retry()
	{
		lerpDone = false;
		startLerpBoard = false;

		// Only a nonzero score that beats the record is saved.
		if (GameManager.Instance.curScore != 0)
		{
			if (GameManager.Instance.NewHighScore())
			{
				PostScore();
				GameManager.Instance.NeverUpdateHighScore(true);
			}
		}
		
		// disable all balls
		foreach (GameObject ball in ballsArray)
		{
			ball.SetActive(false);
		}
		
		activeBalls.Clear();
		
		GameManager.Instance.NeedReplaceBall = true;
		GameManager.Instance.ResetGame();
		RandomBall();
		
		// The position is set after RandomBall, so it applies to whatever currentBall is once
		// the new ball exists.
		currentBall.transform.localPosition = new Vector3(0,-6.11f,0);
	}

	public override void HandleBallRemoved(GameObject sender)
	{
		RandomBall();
	}
	
	public override void ResetAfterRetry()
	{
		base.ResetAfterRetry();
		RandomBall();
	}

	public override void BoardAnimation()
	{
		if (GameManager.Instance.curScore >= moveScore)
		{
			if (!startLerpBoard)
			{
				startLerpBoard = true;
				// Unscaled time keeps the slide moving at the same pace when Time.timeScale is
				// changed or zero.
				timeStartLerpBoard = Time.unscaledTime;
			}
			if (!lerpDone)
			{
				float fracComplete = (Time.unscaledTime - timeStartLerpBoard) / timeToLerpBoard;
				board.transform.position = Vector3.Lerp(boardOriginalPos, boardRightPositionToLerp, fracComplete);
				if (fracComplete >= 1.0f)
				{
					lerpDone = true;
					boardAnimation.Play("board_run_to_left");
				}
			}
		}
		else
		{
			// Below moveScore the board snaps back and its animation stops every frame, so the
			// slide can run again later.
			lerpDone = false;
			boardAnimation.Stop();
			board.transform.position = boardOriginalPos;
		}
	}
}
