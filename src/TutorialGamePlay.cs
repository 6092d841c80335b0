/*
 * Runs the tutorial's throw loop: each frame HandleInput watches the mouse, a press on a collider
 * tagged Ball starts a swipe, and release or a timeout sends the swipe to CheckDirection.
 * CheckDirection accepts only upward swipes inside a 90° cone, bends the direction with
 * GetNormalMode or GetBounceMode depending on the game mode, and applies an impulse and spin
 * before handing the ball to TutorialBall and hiding the guide line. InitializeBall must run
 * first, because it picks the starting ball and caches its Rigidbody2D, Animation and collider
 * through CurrentBallActive. ResetBall later revives an inactive ball from ballsArray for the next
 * throw.
 */
using Basketball;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;


public class TutorialGamePlay : MonoBehaviour {

    //Tracking variables

    protected GameObject currentBall;
    public GameObject[] ballsArray;

    public GameObject board;

    //Throwning variables
    [SerializeField]
    private float m_forceThrowBall;
    [SerializeField]
    private float m_forceTorqueBall;
    [SerializeField]
    private float m_maxTimeToSwipe;
    protected Animation currentBallAnimation;
    protected Rigidbody2D currentBallRigid2D;

    private CircleCollider2D currentBallCollider;
    private bool m_runTimer = false;
    private bool m_ballWasThrown = false;
    private bool m_isSwiping = false;
    private bool m_waitToStartTimeMode = false;
    private float m_throwsCount = 0;
    private float m_timeStartSwipe = 0f;
    private Vector2 m_firstTouchPos;
    private Vector2 m_secondTouchPos;
    private Vector2 m_currentSwipe;
    /// <summary>
    /// Three empty slots, with both colliders null, handed to the tutorial net in InitializeBall;
    /// AddColPair fills the first free slot and colPairIndex remembers which one, with -1 meaning
    /// none.
    /// </summary>
    ClothSphereColliderPair[] colPair = new ClothSphereColliderPair[3];
    int colPairIndex = -1;

    void Start () {
        InitializeBall();
    }

    public virtual void InitializeBall() {
        GameManager.Instance.lastMode = GameManager.Instance.model;
        currentBall = ballsArray[0];
        CurrentBallActive();
        ballsArray[0].transform.localScale = new Vector3(0.55f, 0.55f, 1);
        ballsArray[0].transform.localPosition = new Vector3(0f, -6.1f, 0f);
        // Gravity stays off so the ball rests at its start spot until a throw sets it to 3.5.
        ballsArray[0].GetComponent<Rigidbody2D>().gravityScale = 0;

        // Time.timeScale is global and stays set after this scene; it also speeds up Time.time, so
        // the swipe timeout in Swiping is shorter in real seconds, e.g. m_maxTimeToSwipe 0.9 ends
        // after 0.5 s.
        Time.timeScale = 1.8f;

        var cloth = GameObject.Find("Board_Tutorial/net").GetComponent<Cloth>();
        cloth.sphereColliders = colPair;

        RefreshSprites();
    }

    /// <summary>
    /// Puts the sphere collider on this object's first child into the first pair of the net whose
    /// first collider is null; does nothing when a slot is already held or every slot is taken. The
    /// pairs are structs edited in a local array, so the array is assigned back to the cloth for
    /// the net to use them.
    /// </summary>
    void AddColPair()
    {
        if (colPairIndex == -1)
        {
            var cloth = GameObject.Find("Board(Clone)/net").GetComponent<Cloth>();
            SphereCollider ballSphere = transform.GetChild(0).GetComponent<SphereCollider>();
            ClothSphereColliderPair[] sphereColliders = cloth.sphereColliders;
            for (int i = 0; i < sphereColliders.Length; i++)
            {
                if (sphereColliders[i].first == null)
                {
                    sphereColliders[i].first = ballSphere;
                    colPairIndex = i;
                    cloth.sphereColliders = sphereColliders;
                    return;
                }

            }
        }
    }

    /// <summary>
    /// Precondition: AddColPair must have claimed a slot, since colPairIndex -1 would index outside
    /// the array. Clears that slot and frees the index for the next AddColPair.
    /// </summary>
    void DeleteColPair()
    {
        var cloth = GameObject.Find("Board(Clone)/net").GetComponent<Cloth>();
        ClothSphereColliderPair[] sphereColliders = cloth.sphereColliders;
        sphereColliders[colPairIndex].first = null;
        cloth.sphereColliders = sphereColliders;
        colPairIndex = -1;
    }

    void Update () {
        HandleInput();
    }

    protected virtual void HandleInput() {
        if (Input.GetMouseButtonDown(0)) {            
            Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 touchPos = new Vector2(wp.x, wp.y);
            // In time mode touches are ignored while m_waitToStartTimeMode is set; other modes
            // always accept them.
            if (GameManager.Instance.model == GameMode.TimeMode) {
                if (!m_waitToStartTimeMode) {
                                        
                    TouchBegan(ref touchPos);
                }
            }
            else {
                TouchBegan(ref touchPos);
            }
        }

        // Checking m_isSwiping means a release throws only when the press began on a ball and the
        // timeout in Swiping has not already judged it.
        if (Input.GetMouseButtonUp(0) && m_isSwiping) {            
            m_isSwiping = false;
            if (currentBall) {
                CheckDirection();
            }
        }

        if (m_isSwiping) {
            Swiping();
        }
    }

    private void TouchBegan(ref Vector2 touchPos) {
        
        // The hit test uses the world point, while m_firstTouchPos keeps screen pixels so it
        // matches the screen-space release position read in CheckDirection.
        var collider2D = Physics2D.OverlapPoint(touchPos);
        if (collider2D != null && collider2D.tag == "Ball") {
            currentBall = collider2D.gameObject;
            CurrentBallActive();
            m_isSwiping = true;
            m_timeStartSwipe = Time.time;            
            m_firstTouchPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
    }

    /// <summary>
    /// Builds the swipe from the press to the current mouse position in screen pixels and throws
    /// only if it points upward and lies 45–135° from the left direction, i.e. within 45° of
    /// straight up for an unrotated transform; any other swipe is dropped and the ball stays put
    /// for another try.
    /// </summary>
    private void CheckDirection() {
        m_secondTouchPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        m_currentSwipe = new Vector2(m_secondTouchPos.x - m_firstTouchPos.x, m_secondTouchPos.y - m_firstTouchPos.y);
        m_currentSwipe.Normalize();
        
        if(m_currentSwipe.y > 0)
        {
            float angle = Vector2.Angle(m_currentSwipe, transform.right * -1);
            if (angle >= 45 && angle <= 135)
            {
                if (GameManager.Instance.model != GameMode.BounceMode) {
                    var offsetForceDirection = GetNormalMode(m_currentSwipe);
                    currentBallRigid2D.AddForceAtPosition(offsetForceDirection * m_forceThrowBall, currentBall.transform.position, ForceMode2D.Impulse);
                    currentBallCollider.enabled = false;

                    Debug.LogFormat("!bounce swipe.x={0},swipe.y={1},force={2}", offsetForceDirection.x, offsetForceDirection.y, m_forceThrowBall);
                } else {
                    int bonusForce = 0;
                    var direction = GetBounceMode(m_currentSwipe, ref bonusForce);                    
                    // BonusThrowForce is added to the throw force only when GetBounceMode reports a
                    // swipe inside its bonus band; the value 20 in bonusForce serves only as that
                    // flag.
                    float bonus = PlayerData.instance.BonusThrowForce;                    

                    if (bonusForce == 0) {
                        bonus = 0;
                    }

                    currentBallRigid2D.AddForceAtPosition(direction * (m_forceThrowBall + bonus), currentBall.transform.position, ForceMode2D.Impulse);

                    
                    Debug.LogFormat("bounce !Vector2.zero direction.x={0},direction.y={1},force={2} ", direction.x, direction.y, (m_forceThrowBall + bonus));


                    // This is a global physics setting, so contacts between layers 8 and 9 stay
                    // ignored after this throw as well.
                    Physics2D.IgnoreLayerCollision(8, 9);
                }

                //Spin the ball
                float torque = m_forceTorqueBall;
                if (m_currentSwipe.x >= 0f) {
                    torque *= -1f;
                }
                currentBallRigid2D.AddTorque(torque, ForceMode2D.Impulse);

                currentBall.GetComponent<TutorialBall>().SetThrow(true);
                TutorialManager.Instance.HideLine();

                currentBallAnimation.Play("ball_away");

                //Reset flags
                m_ballWasThrown = true;
                // Gravity is switched on only now, so the ball follows an arc after the impulse
                // instead of falling before the throw.
                currentBallRigid2D.gravityScale = 3.5f;
                GameManager.Instance.GameState = GAMESTATE.START;

                if (GameManager.Instance.model == GameMode.TimeMode && !m_runTimer) {
                    m_runTimer = true;
                }

                
                m_throwsCount++;
            }
        }
    }

    /// <summary>
    /// Raises the release point by a share of ThrowPoint that shrinks as the swipe leans away from
    /// straight up, then returns the new normalized press-to-release direction. Example: a swipe
    /// 30° off vertical gives percent 1 − 30/90 ≈ 0.67, so the end point is lifted by two thirds of
    /// ThrowPoint pixels, steepening the throw.
    /// </summary>
    Vector2 GetNormalMode(Vector2 currentSwipe) {
        float angle = Vector2.Angle(currentSwipe, transform.up);
        float percent = 1 - angle / 90;
        float offset = PlayerData.instance.ThrowPoint * percent;
        var dragEndPos = m_secondTouchPos;
        dragEndPos.y += offset;
        Debug.LogFormat("--angle2 {0} rate {1} offset {2}", angle, percent, offset);
        Vector2 currentSwip = new Vector2(dragEndPos.x - m_firstTouchPos.x, dragEndPos.y - m_firstTouchPos.y);
        currentSwip.Normalize();
        return currentSwip;
    }

    /// <summary>
    /// Here the lift grows with the angle from vertical (percent = angle/90), the reverse of
    /// GetNormalMode. The direction is then held to a minimum steepness set by MinThrowAngle degrees
    /// and flagged for bonus below BonusMaxAngle degrees; a direction with x exactly 0 skips both
    /// checks and gets no bonus.
    /// </summary>
    Vector2 GetBounceMode(Vector2 currentSwipe, ref int bonusForce) {
        float angle = Vector2.Angle(currentSwipe, transform.up);
        float percent = angle / 90;
        float offset = PlayerData.instance.ThrowPoint * percent;
        var dragEndPos = m_secondTouchPos;
        dragEndPos.y += offset;
        Vector2 currentSwip = new Vector2(dragEndPos.x - m_firstTouchPos.x, dragEndPos.y - m_firstTouchPos.y);


        if (currentSwip.x > 0) {
            // 赤色
            var lowerR = Mathf.Tan(PlayerData.instance.MinThrowAngle * Mathf.Deg2Rad);//角度レート下限（1以上）
            var upperR = Mathf.Tan(PlayerData.instance.BonusMaxAngle * Mathf.Deg2Rad);//角度レート上限（30-45°）

            // Example with MinThrowAngle 45 and BonusMaxAngle 60: lowerR is 1 and upperR about 1.73;
            // a direction (2, 1) has y/x 0.5, is replaced by (1, 1), and its y/x of 1 then falls
            // in the bonus band.
            if (currentSwip.y / currentSwip.x < lowerR) {
                currentSwip = new Vector2(1, lowerR);
            }

            if (currentSwip.y / currentSwip.x >= lowerR && currentSwip.y / currentSwip.x < upperR) {
                // 青色
                bonusForce = Config.BonusForce;
            }
        } else if (currentSwip.x < 0) {

            var lowerR = Mathf.Tan((180 - PlayerData.instance.MinThrowAngle) * Mathf.Deg2Rad);//角度レート下限（-1以上）
            var upperR = Mathf.Tan((180 - PlayerData.instance.BonusMaxAngle) * Mathf.Deg2Rad);//角度レート上限（-30~-45）

            // Mirror of the right side: with the same angles lowerR is −1 and upperR about −1.73,
            // so (−2, 1) with y/x −0.5 becomes (−1, 1) and then earns the bonus.
            if (currentSwip.y / currentSwip.x > lowerR) {
                currentSwip = new Vector2(-1, Mathf.Abs(lowerR));
            }

            if (currentSwip.y / currentSwip.x > upperR && currentSwip.y / currentSwip.x <= lowerR) {
                // 青色
                bonusForce = Config.BonusForce;
            }

            Debug.LogFormat("--lower {0} upper {1} y/x {2}, bonusForce {3}", lowerR, upperR, currentSwip.y / currentSwip.x, bonusForce);
        }


        currentSwip.Normalize();

        var angle2 = Vector2.Angle(currentSwip, transform.right);

        Debug.LogFormat("--angle {0} angle2 {1} offset2 y {2} y/x {3}", angle, angle2, offset,currentSwip.y/ currentSwip.x);

        return currentSwip;
    }
    

    private void Swiping() {
        // Once the hold reaches m_maxTimeToSwipe seconds of scaled time, the throw is judged from
        // wherever the pointer is now, and clearing m_isSwiping stops the later release in
        // HandleInput from judging it again.
        float swipeDuration = Time.time - m_timeStartSwipe;
        float swipePercentage = swipeDuration / m_maxTimeToSwipe;
        if (swipePercentage >= 1) {
            m_isSwiping = false;
            CheckDirection();
        }
    }

    /// <summary>
    /// Must run whenever currentBall changes, because CheckDirection and ResetBall use these cached
    /// components instead of looking them up.
    /// </summary>
    private void CurrentBallActive() {
        currentBall.SetActive(true);
        currentBallRigid2D = currentBall.GetComponent<Rigidbody2D>();
        currentBallAnimation = currentBall.GetComponent<Animation>();
        currentBallCollider = currentBall.GetComponent<CircleCollider2D>();
    }

    public void ResetBall() {
        // Scans from the last ball back and revives the first inactive one; if every ball is
        // active, nothing is reset and the guide line is not shown.
        for (int i = ballsArray.Length - 1; i >= 0; i--) {
            if (!ballsArray[i].activeInHierarchy) {
                TutorialManager.Instance.ShowLine();
                currentBall = ballsArray[i];
                CurrentBallActive();

                // A component on the ball must have a BallAppear method, since SendMessage by
                // default reports an error when no receiver is found.
                currentBall.SendMessage("BallAppear");
                currentBall.transform.localPosition = new Vector3(0f, -6.1f, 0f);
                currentBallRigid2D.gravityScale = 0;
                m_ballWasThrown = false;
                break;
            }
        }
    }

    public void RefreshSprites() {
        // PlayerPrefs.GetInt returns 0 for an unset key, so an unchosen board or ball loads index
        // 0, e.g. Sprites/ban/ban0.
        board.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/ban/ban" + PlayerPrefs.GetInt("SelectedBoard"));
        foreach (var ball in ballsArray) {
            ball.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/ball/ball" + PlayerPrefs.GetInt("SelectedBall"));
        }
    }
}
