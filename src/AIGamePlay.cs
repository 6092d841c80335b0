using Basketball;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// AI player: instead of reading touches, it aims each ball at the board's current position and
/// throws it after reactionDealy seconds.
/// </summary>
public class AIGamePlay : GamePlay
{
    #region Private Properties
    float m_throwsCount;
    float m_timeStartSwipe;
    List<GameObject> tempHideBalls = new List<GameObject>();

    Vector2 m_firstTouchPos;
    Vector2 m_secondTouchPos;
    Vector2 m_currentSwipe;
    CircleCollider2D currentBallCollider;

 
    GameObject hand;

    ClothSphereColliderPair[] colPair = new ClothSphereColliderPair[Config.MaxBallCount];

    #endregion
  

    public override void OnStartTouch(Vector2 pos) { }

    public float handSpeed = 1f;
    public float reactionDealy = 1f;

    /// <summary>
    /// Tilts the aim upward. rate is 1 when the shot points straight up and 0 at 90 degrees, so
    /// near-vertical shots get the full ThrowPoint lift. Example: angle 30 gives rate 0.667 and
    /// offset 0.667 * ThrowPoint.
    /// </summary>
    Vector2 GetNormalMode(Vector2 currentSwipe)
    {

        #region 10.0
        float angle = Vector2.Angle(currentSwipe, transform.up);
        float rate = 1 - angle / 90;
        float offset = PlayerData.instance.ThrowPoint * rate;

        Vector2 extraPos = m_secondTouchPos;
        extraPos.y += offset;
        Debug.LogFormat("--angle2 {0} rate {1} offset {2}", angle, rate, offset);
        Vector2 direction = new Vector2(extraPos.x - m_firstTouchPos.x, extraPos.y - m_firstTouchPos.y);
        direction.Normalize();
        return direction;
        #endregion
    }

    /// <summary>
    /// Bounce mode aim. Here the lift grows with the angle instead. A result flatter than MinThrowAngle
    /// is clamped to that angle, and a result between MinThrowAngle and BonusMaxAngle sets
    /// bonusForce.
    /// </summary>
    Vector2 GetBounceMode(Vector2 currentSwipe, ref int bonusForce)
    {
        #region 获取与forward的角度然后根据这个角度算出多出来的分力
        float angle = Vector2.Angle(currentSwipe, transform.up);

        //假设关系与角度成正比
        float rate = angle / 90;
        float offset = PlayerData.instance.ThrowPoint * rate;
        Vector2 extraPos = m_secondTouchPos;
        extraPos.y += offset;
        Vector2 direction = new Vector2(extraPos.x - m_firstTouchPos.x, extraPos.y - m_firstTouchPos.y);

        if (direction.x > 0)
        {
            // lower and upper are slopes (y/x) for shots to the right.
            float lower = Mathf.Tan(PlayerData.instance.MinThrowAngle * Mathf.Deg2Rad);
            float upper = Mathf.Tan(PlayerData.instance.BonusMaxAngle * Mathf.Deg2Rad);

            // Clamps to exactly the MinThrowAngle slope. The next check then passes because lower >=
            // lower, so a clamped shot also gets the bonus when upper > lower.
            if (direction.y / direction.x < lower)
                direction = new Vector2(1, lower);
            if (direction.y / direction.x >= lower && direction.y / direction.x < upper)
                bonusForce = Config.BonusForce;
        }
        else if (direction.x < 0)
        {
            // For leftward shots the angles are mirrored to 180 - a. Their tangents are negative,
            // so the comparisons are reversed.
            float lower = Mathf.Tan((180 - PlayerData.instance.MinThrowAngle) * Mathf.Deg2Rad);
            float upper = Mathf.Tan((180 - PlayerData.instance.BonusMaxAngle) * Mathf.Deg2Rad);

            if (direction.y / direction.x > lower)
                direction = new Vector2(-1, Mathf.Abs(lower));
            if (direction.y / direction.x > upper &&  direction.y / direction.x <= lower)
                bonusForce = Config.BonusForce;
            Debug.LogFormat("--lower {0} upper {1} y/x {2}, bonusForce {3}", lower, upper,  direction.y / direction.x, bonusForce);
        }

        // A zero vector (direction.x == 0) skips both branches and Normalize leaves it zero.
        direction.Normalize();

        float angle2 = Vector2.Angle(direction, transform.right);
        Debug.LogFormat("--angle {0} angle2 {1} offset2 y {2} y/x {3}", angle, angle2, offset, direction.y / direction.x);
        return direction;
        #endregion
    }


    void CheckDirection()
    {
        // While the gameplay is off (a panel over Game) the throw waits.
        if (!enabled) { Invoke("CheckDirection", reactionDealy); return; }
        #region Original Swipe Detection
        // The ball position stands in for the start of the swipe and the board position for its
        // end, both in screen pixels like a player's swipe.
        m_firstTouchPos = Camera.main.WorldToScreenPoint(currentBall.transform.position);
        m_secondTouchPos = Camera.main.WorldToScreenPoint(board.transform.position);
        m_currentSwipe = m_secondTouchPos - m_firstTouchPos;
        m_currentSwipe.Normalize();

        // Only throws when the target is above the ball and within 45 to 135 degrees of straight
        // up. Otherwise nothing is thrown and nothing is rescheduled.
        if (m_currentSwipe.y > 0)
        {
            float angle = Vector2.Angle(m_currentSwipe, transform.right * -1f);
            if (45f <= angle && angle <= 135f)
            {
                if (GameManager.Instance.model != GameMode.BounceMode)
                {
                    Vector2 direction = GetNormalMode(m_currentSwipe);
                    currentBallRigid2D.AddForceAtPosition(direction * m_forceThrowBall, currentBall.transform.position, ForceMode2D.Impulse);

                    // In normal modes the collider is turned off during the flight. Bounce mode
                    // leaves it on and uses a layer-collision ignore instead.
                    currentBallCollider.enabled = false;

                    Debug.LogFormat("!bounce swipe.x={0},swipe.y={1},force={2}", direction.x, direction.y, m_forceThrowBall);
                }
                else
                {
                    int bonusForce = 0;
                    Vector2 direction = GetBounceMode(m_currentSwipe, ref bonusForce);

                    float bonus = PlayerData.instance.BonusThrowForce;
                    // BonusThrowForce is added only when GetBounceMode flagged the shot as low enough for the
                    // bonus.
                    if (bonusForce == 0)
                        bonus = 0;

                    currentBallRigid2D.AddForceAtPosition(direction * (m_forceThrowBall + bonus), currentBall.transform.position, ForceMode2D.Impulse);
                    Debug.LogFormat("bounce !Vector2.zero direction.x={0},direction.y={1},force={2} ", direction.x, direction.y, (m_forceThrowBall + bonus));
                    Physics2D.IgnoreLayerCollision(8, 9);
                }
                
                // A rightward throw spins the other way from a leftward one.
                float torque = m_forceTorqueBall;
                if (m_currentSwipe.x >= 0)
                {
                    torque *= -1;
                }
                currentBallRigid2D.AddTorque(torque, ForceMode2D.Impulse);
                currentBall.GetComponent<BallScript>().SetThrow(true);
                currentBallAnimation.Play("ball_away");
                m_ballWasThrown = true;

                // Gravity is turned on only at release. RandomBall sets it to 0 so the ball waits
                // in place.
                currentBallRigid2D.gravityScale = 3.5f;
                GameManager.Instance.GameState = GAMESTATE.START;
                if (GameManager.Instance.model == GameMode.TimeMode && !m_runTimer)
                {
                    m_runTimer = true;
                }
                m_addStar = false;
                m_throwsCount++;

                GameManager.Instance.ThrowBall(currentBall);
            }
#endregion
        }
    }



    /// <summary>
    /// Swipe timeout: once m_maxTimeToSwipe has passed since m_timeStartSwipe, the throw resolves.
    /// m_maxTimeToSwipe must be nonzero.
    /// </summary>
    void CheckSwipeTime()
    {
        float time = (Time.time - m_timeStartSwipe) / m_maxTimeToSwipe;
        if (time >= 1f)
        {
            m_isSwiping = false;
            CheckDirection();
        }
    }

    public override void AdditionalInit()
    {
        base.AdditionalInit();
    }



    public override void ChangePanelPost()
    {
        base.ChangePanelPost();
        DestroyImmediate(hand);
    }
    
    public override void ThrowBall()
    {
        activeBalls.Add(currentBall);
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Shot);
    }

    /// <summary>
    /// Spawns the next ball from the pool, searching from the end, unless an active ball has not
    /// been thrown yet. The throw is scheduled once, even when no ball was spawned.
    /// </summary>
    public override void RandomBall()
    {
        if (ballsArray.ToList().Exists(x => x.activeInHierarchy && !x.GetComponent<BallScript>().wasthrow))
        {
            return;
        }



        for (int i = ballsArray.Length - 1; i >= 0; i--)
        {
            if (!ballsArray[i].activeInHierarchy)
            {
                currentBall = ballsArray[i];
                // During crazy time the ball carries its one "ball_q" mark.
                SetDouble(currentBall, GameManager.Instance.IsCrazy());
                InitBallComponent();
                currentBall.SendMessage("BallAppear");
          
                //show random offset
                if (GameManager.Instance.model == GameMode.EndlessMode && GameManager.Instance.throwBallNum >= 5)
                {
                    currentBall.SendMessage("RandomOffset");
                }
                else
                {
                    currentBall.transform.localPosition = new Vector3(0, -6.1f, 0f);
                }
                currentBallRigid2D.gravityScale = 0;
                m_ballWasThrown = false;

                break;
            }
        }

         // The delay before throwing is the AI's simulated reaction time.
         CancelInvoke("CheckDirection");
         Invoke("CheckDirection", reactionDealy);
    }

    /// <summary>
    /// 球体の初期化
    /// </summary>
    void InitBallComponent()
    {
        currentBall.SetActive(true);

        currentBallRigid2D = currentBall.GetComponent<Rigidbody2D>();
        currentBallAnimation = currentBall.GetComponent<Animation>();
        currentBallCollider = currentBall.GetComponent<CircleCollider2D>();
        currentBallCollider.enabled = true;
    }

    IEnumerator WaitToStartTimeMode()
    {
        yield return new WaitForSeconds(2f);
        m_waitToStartTimeMode = false;
    }

    /// <summary>
    /// ボードの動画
    /// </summary>
    public void CheckBoardAnimation()
    {
        BoardAnimation();
    }
}
