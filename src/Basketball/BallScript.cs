using UnityEngine;

namespace Basketball
{
	/// <summary>
	/// A pooled ball of the main game, the twin of TutorialBall. A basket is the ball entering Snare 1
	/// and then a Snare 2 of the same name (in bounce mode only after it hit a bar); it is reported
	/// to GameManager.Goal with the board and whether the ball touched the hoop. Below y = -12 the
	/// ball is done: it frees its net slot, goes out, the gameplay gets HandleBallRemoved, and an
	/// unscored ball reports GameManager.Miss (and LoseBall where the mode loses on a miss).
	/// </summary>
	public class BallScript : MonoBehaviour
	{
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
			if (this._wasThrow)
			{
				// Once the thrown ball starts falling it can collide with the net and board, and
				// in bounce mode it is drawn behind the front layer.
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
				// Below y = -2 the ball stops colliding: its collider is turned off, or in bounce
				// mode layers 9 and 11 ignore each other.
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
				// In bounce mode a rising ball passes through layer 10 until it has hit a bar.
				if (this.rg2D.velocity.y > 0f && GameManager.Instance.model == GameMode.BounceMode && !this.m_isImpactWithBars)
				{
					Physics2D.IgnoreLayerCollision(10, 11);
				}
			}
			if (base.transform.position.y <= -12f)
			{
				// The ball goes out before it is reported, so a new ball served from the pool in
				// the reports is not switched off again here; OnDisable clears m_throughBasket. The
				// reports may end the round, which leaves GamePlay.current empty.
				bool scored = this.m_throughBasket;
				GamePlay gamePlay = GamePlay.current;
				this.ResetNetCollider();
				base.gameObject.layer = LayerMask.NameToLayer("FrontBall");
				base.gameObject.SetActive(false);
				gamePlay.HandleBallRemoved(base.gameObject);
				if (!scored)
				{
					GameManager.Instance.Miss();
					if (gamePlay.LosesOnMiss)
					{
						GameManager.Instance.LoseBall();
					}
				}
			}
		}

		public void SetThrow(bool wasthrow)
		{
			this._wasThrow = wasthrow;
		}

		private void OnDisable()
		{
			// Deactivating always resets the ball, and it stays still until the next throw.
			this.Reset();
			this.rg2D.gravityScale = 0f;
			this.rg2D.velocity = Vector2.zero;
			this.rg2D.angularVelocity = 0f;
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
			if (col.tag == "Snare 1")
			{
				this.m_typeBoard = col.name;
			}
			if (col.tag == "Snare 2")
			{
				if (this.m_typeBoard == col.name && (GameManager.Instance.model != GameMode.BounceMode || this.m_isImpactWithBars))
				{
					// The snares sit under the board's "hoop"; the board is their grandparent.
					GameManager.Instance.Goal(col.transform.parent.parent.gameObject, this.m_isImpactWithHoop);
					this.m_throughBasket = true;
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
		/// Serves the ball at a random x within offsetRange of the middle instead of at x = 0.
		/// </summary>
		public void RandomOffset()
		{
			base.transform.localPosition = new Vector3(Random.Range(-this.offsetRange, this.offsetRange), -6.1f, 0f);
		}

		private void AddCollider2Net()
		{
			if (this.colPairIndex == -1)
			{
				this.net = GamePlay.current.GetBoard().GetComponentInChildren<Cloth>();
				SphereCollider ballSphere = base.transform.GetChild(0).GetComponent<SphereCollider>();
				ClothSphereColliderPair[] sphereColliders = this.net.sphereColliders;
				for (int i = 0; i < sphereColliders.Length; i++)
				{
					// The array is written back because the property returns a copy.
					if (sphereColliders[i].first == null)
					{
						sphereColliders[i].first = ballSphere;
						this.colPairIndex = i;
						this.net.sphereColliders = sphereColliders;
						return;
					}
				}
			}
		}

		private void ResetNetCollider()
		{
			// A ball that never took a slot, or whose board was rebuilt, has none to free.
			if (this.colPairIndex != -1 && this.net != null)
			{
				ClothSphereColliderPair[] sphereColliders = this.net.sphereColliders;
				sphereColliders[this.colPairIndex].first = null;
				this.net.sphereColliders = sphereColliders;
			}
			this.colPairIndex = -1;
		}

		public float offsetRange = 2f;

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

		private int colPairIndex = -1;

		private Cloth net;
	}
}
