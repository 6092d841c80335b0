/*
 * Grows to endSise over lifeTime, rises 0.2 over twice lifeTime, and fades out during the second
 * lifeTime before destroying itself; all tweens run regardless of timeScale.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class LvUpArrow : MonoBehaviour
{
	private void Start()
	{
		float y = base.transform.position.y;
		base.transform.DOScale(this.endSise, this.lifeTime).SetUpdate(true);
		base.transform.DOLocalMoveY(y + 0.2f, this.lifeTime * 2f, false).SetUpdate(true);
		base.GetComponent<SpriteRenderer>().DOFade(0f, this.lifeTime).SetDelay(this.lifeTime).SetUpdate(true).OnComplete(delegate
		{
			UnityEngine.Object.DestroyImmediate(base.gameObject);
		});
	}

	public float endSise = 1.2f;

	public float lifeTime = 1f;
}
