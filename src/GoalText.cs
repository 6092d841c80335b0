/*
 * Shows the sprite chosen by index, then after destroyTime seconds of scaled time removes itself
 * from the game manager's goalTexts list and destroys itself.
 */
using System;
using UnityEngine;

public class GoalText : MonoBehaviour
{
	private void Update()
	{
		this.elapsed += Time.deltaTime;
		if (this.elapsed >= this.destroyTime)
		{
			GameManager.Instance.goalTexts.Remove(base.gameObject);
			UnityEngine.Object.DestroyImmediate(base.gameObject);
		}
	}

	public void SetGoalText(int index)
	{
		base.GetComponent<SpriteRenderer>().sprite = this.goalTexts[index];
	}

	public Sprite[] goalTexts;

	private float elapsed;

	public float destroyTime = 1f;
}
