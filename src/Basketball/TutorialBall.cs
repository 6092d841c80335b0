/*
 * Drives a tutorial basketball through one throw. Awake caches its physics, collider and animation
 * components, Start records its local pose and scale, and Update uses the ball's vertical velocity
 * and height to switch collision layers and attach the ball to the net cloth. Once the ball falls
 * below -12, Update retires it. Collision and trigger callbacks record hoop and bar hits and
 * detect a pass through two matching trigger zones, which tells the tutorial manager to show its
 * next tip. Disabling the ball restores the recorded pose and clears the per-throw flags, so the
 * next enable starts a fresh throw.
 */
using UnityEngine;

namespace Basketball
{
	public class TutorialBall : MonoBehaviour
	{
		private TutorialBall()
		{
		}

		public bool wasthrow
		{
			get
			{
				return this._wasThrow;
			}
		}

		private void Awake()
		{
			this.rg2D = base.GetComponent<Rigidbody2D>();
			this.m_ballCircleColliders = base.GetComponent<CircleCollider2D>();
			this.anim = base.GetComponent<Animation>();
		}

		private void Start()
		{
			this.m_ballOriginalPos = base.transform.localPosition;
			this.m_ballOriginalRotation = base.transform.localRotation;
			this.m_Scale = base.transform.localScale;
		}

		private void Update()
		{
			// Layer switching applies only to a thrown ball, but the -12 retire check further down
			// runs whether or not the ball was thrown.
			if (this._wasThrow)
			{
				// On the way down (vertical velocity zero or below) the ball becomes collidable.
				// In bounce mode, collisions between layers 10 and 11 are restored and the ball is
				// drawn behind, at sorting order -1. This runs every falling frame, but
				// AddCollider2Net does nothing once colPairIndex is no longer -1.
				if (this.rg2D.velocity.y <= 0f)
				{
					if (GameManager.Instance.model == GameMode.BounceMode)
					{
						Physics2D.IgnoreLayerCollision(10, 11, false);
						this.m_spriteRenderer.sortingOrder = -1;
					}
					this.AddCollider2Net();
					this.m_ballCircleColliders.enabled = true;
					base.gameObject.layer = LayerMask.NameToLayer("Ball");
				}
				// Below y = -2, non-bounce modes switch the ball's collider off, while bounce mode
				// instead ignores collisions between layers 9 and 11; Reset undoes the latter.
				if (base.transform.position.y <= -2f)
				{
					if (GameManager.Instance.model != GameMode.BounceMode)
					{
						this.m_ballCircleColliders.enabled = false;
					}
					else
					{
						Physics2D.IgnoreLayerCollision(9, 11);
					}
				}
				// While rising in bounce mode, collisions between layers 10 and 11 are ignored
				// until a bar has been hit.
				if (this.rg2D.velocity.y > 0f && GameManager.Instance.model == GameMode.BounceMode && !this.m_isImpactWithBars)
				{
					Physics2D.IgnoreLayerCollision(10, 11);
				}
			}
			// A ball that drops below -12 counts as a miss unless a basket pass was recorded.
			// Deactivating it fires OnDisable, which resets it for the retry.
			if (base.transform.position.y <= -12f)
			{
				// Frees the net's sphere-collider slot taken in AddCollider2Net and sets
				// colPairIndex back to -1.
				this.ResetNetCollider();
				if (!this.m_throughBasket)
				{
					GameManager.Instance.Miss();
				}
				TutorialManager.Instance.OnRetryClicked(base.gameObject);
				base.gameObject.layer = LayerMask.NameToLayer("FrontBall");
				base.gameObject.SetActive(false);
			}
		}

		public void SetThrow(bool wasthrow)
		{
			this._wasThrow = wasthrow;
		}

		/// <summary>
		/// Besides restoring the pose, this leaves the ball with zero gravity scale.
		/// </summary>
		private void OnDisable()
		{
			this.Reset();
			this.rg2D.gravityScale = 0f;
		}

		private void Reset()
		{
			base.transform.localPosition = this.m_ballOriginalPos;
			base.transform.localRotation = this.m_ballOriginalRotation;
			this.m_spriteRenderer.sortingOrder = 2;
			this.m_ballCircleColliders.enabled = true;
			this.m_typeBoard = string.Empty;
			this.m_isImpactWithHoop = false;
			this.m_isImpactWithBars = false;
			this.m_throughBasket = false;
			this._wasThrow = false;
			this.anim.Stop();
			base.transform.localScale = this.m_Scale;
			Physics2D.IgnoreLayerCollision(9, 11, false);
		}

		private void OnCollisionEnter2D(Collision2D col)
		{
			if (col.gameObject.tag == "Hoop")
			{
				VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Hitbasket);
				this.m_isImpactWithHoop = true;
			}
			if (col.gameObject.tag == "Bar")
			{
				VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Hitbasket);
				this.m_isImpactWithBars = true;
			}
		}

		private void OnTriggerEnter2D(Collider2D col)
		{
			// A pass is the ball entering a "Snare 1" trigger and then a "Snare 2" trigger with
			// the same name. Entering Snare 2 without a matching Snare 1 name counts nothing, and
			// m_typeBoard is cleared either way.
			if (col.tag == "Snare 1")
			{
				this.m_typeBoard = col.name;
			}
			if (col.tag == "Snare 2")
			{
				if (this.m_typeBoard == col.name)
				{
					// In the Bounce tutorial a pass counts only after the ball has hit a bar; in
					// other tutorials any matching pass counts.
					if (TutorialManager.Instance.tutorialType != TutorialType.Bounce)
					{
						// Hands the trigger's grandparent object and whether the hoop was hit to
						// the tutorial manager.
						TutorialManager.Instance.ShowNextTip(col.transform.parent.parent.gameObject, this.m_isImpactWithHoop);
						this.m_throughBasket = true;
					}
					else if (this.m_isImpactWithBars)
					{
						TutorialManager.Instance.ShowNextTip(col.transform.parent.parent.gameObject, this.m_isImpactWithHoop);
						this.m_throughBasket = true;
					}
					else
					{
						this.m_throughBasket = false;
					}
				}
				this.m_typeBoard = string.Empty;
			}
		}

		public void BallIsHighestPoint()
		{
			this.m_spriteRenderer.sortingOrder = -1;
		}

		public void BallAppear()
		{
			this.anim.Play("ball_appear");
		}

		/// <summary>
		/// Puts the ball's first child sphere collider into the first net pair whose first slot is
		/// empty, and assigns the array back so the cloth takes the change. If no slot is free,
		/// colPairIndex stays -1 and the search repeats next frame.
		/// </summary>
		private void AddCollider2Net()
		{
			if (this.colPairIndex == -1)
			{
				Cloth net = GameObject.Find("Board_Tutorial/net").GetComponent<Cloth>();
				SphereCollider ballSphere = base.transform.GetChild(0).GetComponent<SphereCollider>();
				ClothSphereColliderPair[] sphereColliders = net.sphereColliders;
				for (int i = 0; i < sphereColliders.Length; i++)
				{
					if (sphereColliders[i].first == null)
					{
						sphereColliders[i].first = ballSphere;
						this.colPairIndex = i;
						net.sphereColliders = sphereColliders;
						return;
					}
				}
			}
		}

		private void ResetNetCollider()
		{
			Cloth net = GameObject.Find("Board_Tutorial/net").GetComponent<Cloth>();
			ClothSphereColliderPair[] sphereColliders = net.sphereColliders;
			sphereColliders[this.colPairIndex].first = null;
			net.sphereColliders = sphereColliders;
			this.colPairIndex = -1;
		}

		public Gradient gradientColor;

		private Rigidbody2D rg2D;

		private CircleCollider2D m_ballCircleColliders;

		[SerializeField]
		private SpriteRenderer m_spriteRenderer;

		private Vector3 m_ballOriginalPos;

		private Vector3 m_Scale;

		private Quaternion m_ballOriginalRotation;

		private string m_typeBoard;

		private Animation anim;

		private bool m_isImpactWithHoop;

		private bool m_isImpactWithBars;

		private bool m_throughBasket;

		private bool _wasThrow;

		/// <summary>
		/// -1 means the ball currently holds no slot in the net's collider pairs.
		/// </summary>
		private int colPairIndex = -1;
	}
}
