/*
 * Base of the game modes (and their AI twins) that sit on the Game panel. OnEnter starts a round:
 * it resets GameManager, takes the ball pool from GameFacade.balls, builds the board from
 * boardPrefabs, skins it, runs the mode's AdditionalInit and SpawnBars and serves the first ball.
 * As the InputHandler it gets the pointer from InputController, and only while enabled: a press on
 * a ball starts a swipe, and the release or a hold of m_maxTimeToSwipe throws it through ShootBall.
 * The throw is reported to GameManager.ThrowBall, which comes back through Game.OnThrowBall to
 * ThrowBall. BallScript reports goals to GameManager.Goal, an unscored ball to GameManager.Miss
 * (and LoseBall where the mode LosesOnMiss) and every finished ball to HandleBallRemoved.
 */
using Basketball;
using CalbeTor;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GamePlay : InputHandler
{
    /// <summary>
    /// The gameplay whose round is running; BallScript reports its finished balls here.
    /// </summary>
    public static GamePlay current;

    public GameObject boardPrefabs;
    public float timeToLerpBoard = Config.BoardSpeed;
    public Vector3 boardRightPositionToLerp;
    /// <summary>
    /// The height Game places the board at in bounce mode.
    /// </summary>
    public float boardY;
    [SerializeField]
    protected float m_forceThrowBall;
    [SerializeField]
    protected float m_forceTorqueBall;
    [SerializeField]
    protected float m_maxTimeToSwipe;

    protected GameObject board;
    protected Animation boardAnimation;
    protected GameObject[] ballsArray;
    protected List<GameObject> activeBalls = new List<GameObject>();
    protected GameObject currentBall;
    protected Rigidbody2D currentBallRigid2D;
    protected Animation currentBallAnimation;
    protected bool lerpDone, startLerpBoard;
    protected float timeStartLerpBoard;
    protected bool m_ballWasThrown, m_isSwiping, m_runTimer, m_addStar, m_waitToStartTimeMode;

    CircleCollider2D currentBallCollider;
    float m_timeStartSwipe;
    Vector2 m_firstTouchPos, m_secondTouchPos;

    public virtual void OnEnter()
    {
        // A round still running (the Game panel entered again without leaving) is closed first.
        if (current != null)
            current.OnExit();
        current = this;
        GameManager.Instance.lastMode = GameManager.Instance.model;
        GameManager.Instance.ResetGame();
        ballsArray = GameFacade.Instance.balls;
        // A root object: the modes keep its position and write it back.
        if (board == null)
            board = Instantiate(boardPrefabs);
        board.SetActive(true);
        boardAnimation = board.GetComponent<Animation>();
        // Every round starts with the board where the prefab places it.
        boardAnimation.Stop();
        board.transform.localPosition = boardPrefabs.transform.localPosition;
        HideBalls();
        lerpDone = startLerpBoard = false;
        SetRendererProp();
        AdditionalInit();
        SpawnBars();
        // Time mode takes no touch in its first two seconds.
        m_waitToStartTimeMode = GameManager.Instance.model == GameMode.TimeMode;
        StartCoroutine(WaitToStartTimeMode());
        RandomBall();
    }

    public virtual void OnExit()
    {
        current = null;
        CancelInvoke();
        StopAllCoroutines();
        HideBalls();
        board.SetActive(false);
        DestroyBars();
        ChangePanelPost();
    }

    public virtual void Retry()
    {
        CancelInvoke();
        lerpDone = startLerpBoard = false;
        if (GameManager.Instance.curScore != 0 && GameManager.Instance.NewHighScore())
        {
            PostScore();
            GameManager.Instance.NeverUpdateHighScore(true);
        }
        HideBalls();
        GameManager.Instance.NeedReplaceBall = true;
        GameManager.Instance.ResetGame();
    }

    public virtual void GameOver()
    {
        if (GameManager.Instance.reliveable && LosesOnMiss)
        {
            GameManager.Instance.Show(false);
            PanelManager.Instance.EnterPanel(UIPanelType.Continue, true);
            return;
        }
        CancelInvoke();
        GameManager.Instance.GameOver();
    }

    /// <summary>
    /// Endless, Multi and Bounce lose the ball on a miss (BallScript then calls GameManager.LoseBall,
    /// which comes back through Game.OnLoseBall to OnBallLost) and go on after a relive.
    /// </summary>
    public bool LosesOnMiss
    {
        get
        {
            GameMode mode = GameManager.Instance.model;
            return mode == GameMode.EndlessMode || mode == GameMode.MultiMode || mode == GameMode.BounceMode;
        }
    }

    public virtual void OnBallLost() { }

    /// <summary>
    /// Every thrown ball once it has fallen out, scored or not.
    /// </summary>
    public virtual void HandleBallRemoved(GameObject ball)
    {
        activeBalls.Remove(ball);
    }

    /// <summary>
    /// The round goes on after a relive, with its score; the modes serve the next ball.
    /// </summary>
    public virtual void ResetAfterRetry()
    {
        activeBalls.Clear();
        GameManager.Instance.NeedReplaceBall = true;
    }

    public virtual void ThrowBall()
    {
        activeBalls.Add(currentBall);
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Shot);
    }

    public virtual void UpdateUI(int score)
    {
        CheckSpecialMove(score);
    }

    public virtual void CheckSpecialMove(int score) { }

    public virtual void OnTriggerCrazy()
    {
        SetDouble(currentBall, true);
    }

    public virtual void OnCrazyComplete()
    {
        foreach (var ball in ballsArray)
            SetDouble(ball, false);
    }

    public virtual void OnActivateGlowWall() { }

    public virtual void OnBreakGlowWall() { }

    public virtual void OnCaptureCrown(GameObject crown) { }

    public virtual void AdditionalInit() { }

    public void UpdateGamePlay()
    {
        BoardAnimation();
    }

    public virtual void BoardAnimation() { }

    public virtual void ChangePanelPost() { }

    public virtual void SpawnBars() { }

    public virtual void DestroyBars() { }

    public virtual void Show(bool show = true) { }

    public virtual GameObject GetBoard()
    {
        return board;
    }

    /// <summary>
    /// Nothing tracks how much crazy time a round used (Game keeps it to itself), so nothing is
    /// taken off the stored BuffCrazyTime.
    /// </summary>
    public void SubCrazyTimeFromBuffTime() { }

    public void PostScore()
    {
        // Leaderboards for Endless, Time, Multi and Count; Bounce has none.
        int index = new[] { 3, 0, 1, 2, -1 }[(int)GameManager.Instance.model];
        if (index >= 0)
            Leaderboard.instance.ReportScore(GameManager.Instance.curScore, Leaderboard.instance.BoardIdByIndex(index));
    }

    public virtual void SetRendererProp()
    {
        board.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/ban/ban" + PlayerPrefs.GetInt(Config.SelectedBoard));
        Sprite ballSprite = Resources.Load<Sprite>("Sprites/ball/ball" + PlayerPrefs.GetInt(Config.SelectedBall));
        foreach (var ball in ballsArray)
            ball.GetComponent<SpriteRenderer>().sprite = ballSprite;
    }

    /// <summary>
    /// Serves the last inactive ball of the pool, unless a served ball is still waiting.
    /// </summary>
    public virtual void RandomBall()
    {
        foreach (var ball in ballsArray)
            if (ball.activeInHierarchy && !ball.GetComponent<BallScript>().wasthrow)
                return;
        for (int i = ballsArray.Length - 1; i >= 0; i--)
        {
            if (!ballsArray[i].activeInHierarchy)
            {
                currentBall = ballsArray[i];
                InitBallComponent();
                SetDouble(currentBall, GameManager.Instance.IsCrazy());
                currentBall.SendMessage("BallAppear");
                // Endless serves from a random spot after five throws.
                if (GameManager.Instance.model == GameMode.EndlessMode && GameManager.Instance.throwBallNum >= 5)
                    currentBall.SendMessage("RandomOffset");
                else
                    currentBall.transform.localPosition = new Vector3(0, -6.1f, 0f);
                currentBallRigid2D.gravityScale = 0;
                m_ballWasThrown = false;
                break;
            }
        }
    }

    public override void OnStartTouch(Vector2 pos)
    {
        if (!enabled || m_waitToStartTimeMode)
            return;
        Collider2D hit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(pos));
        if (hit != null && hit.tag == "Ball")
        {
            currentBall = hit.gameObject;
            InitBallComponent();
            m_isSwiping = true;
            m_timeStartSwipe = Time.time;
            m_firstTouchPos = pos;
        }
    }

    public override void OnHolding(Vector2 pos)
    {
        // A hold of m_maxTimeToSwipe (scaled time) judges the swipe where the pointer is now.
        if (Time.time - m_timeStartSwipe >= m_maxTimeToSwipe)
            OnEndTouch(pos);
    }

    public override void OnEndTouch(Vector2 pos)
    {
        if (!enabled || !m_isSwiping)
            return;
        m_isSwiping = false;
        m_secondTouchPos = pos;
        ShootBall();
    }

    protected virtual void ShootBall()
    {
        CheckDirection();
    }

    /// <summary>
    /// Throws only on an upward swipe 45 to 135 degrees from the left, i.e. within 45 degrees of
    /// straight up; any other swipe leaves the ball for another try.
    /// </summary>
    void CheckDirection()
    {
        Vector2 swipe = m_secondTouchPos - m_firstTouchPos;
        swipe.Normalize();
        float angle = Vector2.Angle(swipe, transform.right * -1);
        if (swipe.y <= 0 || angle < 45 || angle > 135)
            return;
        if (GameManager.Instance.model != GameMode.BounceMode)
        {
            currentBallRigid2D.AddForceAtPosition(GetNormalMode(swipe) * m_forceThrowBall, currentBall.transform.position, ForceMode2D.Impulse);
            // The ball flies through the hoop from below; BallScript turns the collider on as it falls.
            currentBallCollider.enabled = false;
        }
        else
        {
            int bonusForce = 0;
            Vector2 direction = GetBounceMode(swipe, ref bonusForce);
            float bonus = bonusForce == 0 ? 0 : PlayerData.instance.BonusThrowForce;
            currentBallRigid2D.AddForceAtPosition(direction * (m_forceThrowBall + bonus), currentBall.transform.position, ForceMode2D.Impulse);
            Physics2D.IgnoreLayerCollision(8, 9);
        }
        // A rightward throw spins the other way from a leftward one.
        float torque = m_forceTorqueBall;
        if (swipe.x >= 0)
            torque *= -1;
        currentBallRigid2D.AddTorque(torque, ForceMode2D.Impulse);
        currentBall.GetComponent<BallScript>().SetThrow(true);
        currentBallAnimation.Play("ball_away");
        m_ballWasThrown = true;
        // A served ball waits with gravity 0 until it is thrown.
        currentBallRigid2D.gravityScale = 3.5f;
        GameManager.Instance.GameState = GAMESTATE.START;
        GameManager.Instance.ThrowBall(currentBall);
    }

    /// <summary>
    /// Lifts the release point by ThrowPoint pixels times 1 - angle/90, so the steeper the swipe
    /// the more lift.
    /// </summary>
    Vector2 GetNormalMode(Vector2 swipe)
    {
        Vector2 end = m_secondTouchPos;
        end.y += PlayerData.instance.ThrowPoint * (1 - Vector2.Angle(swipe, transform.up) / 90);
        Vector2 direction = end - m_firstTouchPos;
        direction.Normalize();
        return direction;
    }

    /// <summary>
    /// Here the lift grows with the angle; the direction is held to at least MinThrowAngle degrees
    /// from the horizontal and earns the bonus below BonusMaxAngle degrees.
    /// </summary>
    Vector2 GetBounceMode(Vector2 swipe, ref int bonusForce)
    {
        Vector2 end = m_secondTouchPos;
        end.y += PlayerData.instance.ThrowPoint * Vector2.Angle(swipe, transform.up) / 90;
        Vector2 direction = end - m_firstTouchPos;
        if (direction.x > 0)
        {
            float lower = Mathf.Tan(PlayerData.instance.MinThrowAngle * Mathf.Deg2Rad);
            float upper = Mathf.Tan(PlayerData.instance.BonusMaxAngle * Mathf.Deg2Rad);
            if (direction.y / direction.x < lower)
                direction = new Vector2(1, lower);
            if (direction.y / direction.x >= lower && direction.y / direction.x < upper)
                bonusForce = Config.BonusForce;
        }
        else if (direction.x < 0)
        {
            float lower = Mathf.Tan((180 - PlayerData.instance.MinThrowAngle) * Mathf.Deg2Rad);
            float upper = Mathf.Tan((180 - PlayerData.instance.BonusMaxAngle) * Mathf.Deg2Rad);
            if (direction.y / direction.x > lower)
                direction = new Vector2(-1, Mathf.Abs(lower));
            if (direction.y / direction.x > upper && direction.y / direction.x <= lower)
                bonusForce = Config.BonusForce;
        }
        direction.Normalize();
        return direction;
    }

    void InitBallComponent()
    {
        currentBall.SetActive(true);
        currentBallRigid2D = currentBall.GetComponent<Rigidbody2D>();
        currentBallAnimation = currentBall.GetComponent<Animation>();
        currentBallCollider = currentBall.GetComponent<CircleCollider2D>();
        currentBallCollider.enabled = true;
    }

    void HideBalls()
    {
        foreach (var ball in ballsArray)
            ball.SetActive(false);
        activeBalls.Clear();
    }

    /// <summary>
    /// A ball carries one "ball_q" mark while crazy time runs and none otherwise.
    /// </summary>
    protected void SetDouble(GameObject ball, bool on)
    {
        Transform mark = ball.transform.Find("ball_q(Clone)");
        if (mark != null && !on)
            DestroyImmediate(mark.gameObject);
        if (mark == null && on)
            Instantiate(Resources.Load<GameObject>("Prefabs/ball_q"), ball.transform);
    }

    IEnumerator WaitToStartTimeMode()
    {
        yield return new WaitForSeconds(2f);
        m_waitToStartTimeMode = false;
    }
}
