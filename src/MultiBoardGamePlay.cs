/*
 * Restarts the board on failure rather than ending the game. `OnBallLost` retries at a
 * score of 0 and otherwise calls `GameOver`. Each removed ball is replaced at once, so no stock is
 * kept. `Retry` hides all balls, serves a new one, and rebuilds and reskins the board from the
 * prefab.
 */
using UnityEngine;

public class MultiBoardGamePlay : GamePlay
{

    private void OnEnable()
    {

    }

    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        this.UpdateGamePlay();
    }

    #region Button
    /// <summary>
    /// Left empty, so the board never slides in this mode.
    /// </summary>
    public override void BoardAnimation()
    {
    }
    #endregion

    public override void GameOver()
    {

        base.GameOver();
    }

    public override void Retry()
    {
        this.lerpDone = false;
        this.startLerpBoard = false;

        // With a nonzero score a running crazy time is ended here.
        if (GameManager.Instance.curScore != 0)
        {
            if (GameManager.Instance.IsCrazy() == true)
            {
                this.SubCrazyTimeFromBuffTime();

                GameManager.Instance.ExitCrazy(true);
            }
        }
        foreach (var ball in ballsArray)
        {
            ball.SetActive(false);
        }

        this.activeBalls.Clear();
        GameManager.Instance.NeedReplaceBall = true;
        GameManager.Instance.ResetGame();
        this.RandomBall();

        currentBall.transform.localPosition = new Vector3(0.0f, -6.11f, 0.0f);

        // Destroyed immediately instead of at the end of the frame, so the old board is gone
        // before the new copy is made.
        DestroyImmediate(this.board);
        this.board = Instantiate(boardPrefabs);

        var animations = board.GetComponentsInChildren<Animation>();
        // The sheet is chosen by the "SelectedBoard" preference (0 when unset). Index 1 requires
        // at least two sprites in that sheet.
        var spriteBoards = Resources.LoadAll<Sprite>("Sprites/ban/ban" + PlayerPrefs.GetInt("SelectedBoard"));
        foreach (var anim in animations)
        {
            anim.GetComponent<SpriteRenderer>().sprite = spriteBoards[1];
        }
    }

    public override void OnBallLost()
    {
        if (GameManager.Instance.curScore == 0)
            Retry();
        else
            GameOver();
    }

    public override void ResetAfterRetry()
    {
        base.ResetAfterRetry();

        this.RandomBall();
    }

    public override void HandleBallRemoved(GameObject currentBall)
    {
        this.RandomBall();
    }

    public override void SetRendererProp()
    {
        var animations = board.GetComponentsInChildren<Animation>();
        var spriteBoards = Resources.LoadAll<Sprite>("Sprites/ban/ban" + PlayerPrefs.GetInt("SelectedBoard"));
        foreach (var anim in animations)
        {
            anim.GetComponent<SpriteRenderer>().sprite = spriteBoards[1];
        }

        // The ball sprite follows the "SelectedBall" preference and is applied to every pooled
        // ball.
        var spriteBall = Resources.Load<Sprite>("Sprites/ball/ball" + PlayerPrefs.GetInt("SelectedBall"));
        foreach (var ball in this.ballsArray)
        {
            ball.GetComponent<SpriteRenderer>().sprite = spriteBall;
        }
    }
}
