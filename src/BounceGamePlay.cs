/*
 * Runs the bounce mode on GamePlay: it instantiates a bars prefab when bars spawn, creates a new
 * ball whenever one is ready or hits, and calls the base UpdateGamePlay every frame. Once the score
 * reaches moveScore, BoardAnimation slides the board over a timed lerp. Losing a ball with no
 * score restarts quietly through Retry; otherwise GameOver ends the round.
 */
using UnityEngine;

public class BounceGamePlay : GamePlay
{
	public GameObject barsPrafabs;

	public int moveScore = 10;

	private GameObject bars;

	private Vector3 boardOriginalPos;
	
	void Start ()
	{
		// Cached once so Retry and the lerp can return the board to where the scene placed it.
		boardOriginalPos = board.transform.position;
	}

	private void Update()
	{
		UpdateGamePlay();
	}
	
	public override void SpawnBars()
	{
		bars = Instantiate(barsPrafabs);
		base.SpawnBars();
	}
	
	public override void GameOver()
	{
		base.GameOver();
	}

	public override void DestroyBars()
	{
		DestroyImmediate(bars);
		base.DestroyBars();
	}

	public override void ResetAfterRetry()
	{
		base.ResetAfterRetry();
		RandomBall();
	}

	public override void Retry()
	{
		// Animations are stopped first so they cannot move the board or ball again after the
		// reset.
		boardAnimation.Stop();
		board.transform.position = boardOriginalPos;
		lerpDone = false;
		startLerpBoard = false;
		
		currentBallAnimation.Stop();
		currentBall.transform.localPosition = new Vector3(0,-6.11f,0);
		
		lerpDone = false;
		startLerpBoard = false;
		
		// A record is saved only for a nonzero score that beats the high score.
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
		// The same bars instance is reused, so it is switched back on rather than spawned again.
		bars.SetActive(true);
		
		RandomBall();
	}

	public override void HandleBallRemoved(GameObject sender)
	{
		RandomBall();
	}

	public override void Show(bool show = true)
	{
		if (show)
		{
			this.bars.SetActive(true);
		}
	}
	
	public override void OnBallLost()
	{
		// A ball lost before scoring restarts the round instead of ending it.
		if (GameManager.Instance.curScore == 0)
		{
			Retry();
		}
		else
		{
			GameOver();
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
				// Progress is elapsed time over timeToLerpBoard, so 1 s into a 2 s lerp gives 0.5,
				// halfway; Lerp clamps values past 1, and at 1 the run-up animation starts once.
				float fracComplete = (Time.time - timeStartLerpBoard) / timeToLerpBoard;
				board.transform.position = Vector3.Lerp(boardOriginalPos, boardRightPositionToLerp, fracComplete);
				if (fracComplete >= 1.0f)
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
