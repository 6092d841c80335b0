/*
 * Floating message. Awake records the starting height and text color, and each Show restarts from
 * those, rising 2 units while fading alpha to zero over one second regardless of timeScale. When
 * the fade ends, it calls Hiden to kill the tweens and deactivate.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PopText : MonoBehaviour
{
	private void Awake()
	{
		this.startY = base.transform.position.y;
		this.startColor = base.GetComponent<Text>().color;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Show(string message)
	{
		// A popup still fading is cut off, so its end cannot hide this one.
		this.moveTween.Kill(false);
		this.fadeTween.Kill(false);
		base.gameObject.SetActive(true);
		// Snapping back to startY and the original color means a repeated Show never starts from a
		// half-risen, half-faded state.
		base.transform.position = new Vector2(base.transform.position.x, this.startY);
		base.GetComponent<Text>().color = this.startColor;
		this.text.text = message;
		this.moveTween = base.transform.DOMoveY(this.startY + 2f, 1f, false).SetUpdate(true);
		this.fadeTween = base.transform.GetComponent<Text>().DOColor(new Color(this.startColor.r, this.startColor.g, this.startColor.b, 0f), 1f).SetUpdate(true).SetEase(Ease.InSine).OnComplete(new TweenCallback(this.Hiden));
	}

	public void Hiden()
	{
		this.moveTween.Kill(false);
		this.moveTween = null;
		this.fadeTween.Kill(false);
		this.fadeTween = null;
		base.gameObject.SetActive(false);
	}

	public Text text;

	private float startY;

	private Color startColor;

	private Tweener moveTween;

	private Tweener fadeTween;
}
