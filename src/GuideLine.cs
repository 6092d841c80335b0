/*
 * Draws a dotted path through linePoints. Start places dot prefabs space apart along each segment
 * and finishes with an arrow aligned to the last segment. It then runs a coroutine that repeatedly
 * ripples a scale pulse down the dots. Show and Hiden toggle every created dot and the arrow
 * together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GuideLine : MonoBehaviour
{
	private void Start()
	{
		this.CreateLine();
		base.StartCoroutine("LinePScale");
	}

	private void CreateLine()
	{
		int prevIndex = 0;
		for (int i = 1; i < this.linePoints.Count; i++)
		{
			Vector2 from = this.linePoints[prevIndex].position;
			Vector2 to = this.linePoints[i].position;
			// Example: a segment 3 long with space 0.5 gives stepCount 6, so GetLinePoints returns
			// 5 interior points and adding 'to' makes 6. With ballR 1.32, ballSteps is 2, so the
			// first segment skips its first two dots to leave room for the ball.
			int stepCount = (int)(Vector2.Distance(from, to) / this.space);
			int ballSteps = (int)(this.ballR / this.space);
			List<Vector2> positions = Tools.GetLinePoints(from, to, stepCount);
			positions.Add(to);
			int firstDot;
			if (prevIndex == 0)
			{
				firstDot = ballSteps;
			}
			else
			{
				firstDot = 0;
			}
			int dotEnd;
			if (i == this.linePoints.Count - 1)
			{
				// The last segment leaves out its end point, where the arrow goes. Other segments
				// keep their end point, which the next segment does not repeat because
				// GetLinePoints returns interior points only.
				dotEnd = positions.Count - 1;
			}
			else
			{
				dotEnd = positions.Count;
			}
			for (int j = firstDot; j < dotEnd; j++)
			{
				this.points.Add(UnityEngine.Object.Instantiate<GameObject>(this.pointPrefab, positions[j], Quaternion.identity).transform);
			}
			if (i == this.linePoints.Count - 1)
			{
				this.arrow = UnityEngine.Object.Instantiate<GameObject>(this.arrowPrefab, positions[positions.Count - 1], Quaternion.identity).transform;
				float angle = (float)Tools.GetAngle(from, to);
				// GetAngle gives 0–360 degrees counterclockwise from +x; the arrow is turned 90
				// degrees less than the segment direction.
				this.arrow.Rotate(new Vector3(0f, 0f, angle - 90f));
				this.points.Add(this.arrow);
			}
			prevIndex = i;
		}
	}

	public void Hiden()
	{
		this.points.ForEach(delegate(Transform x)
		{
			x.gameObject.SetActive(false);
		});
		this.arrow.gameObject.SetActive(false);
	}

	public void Show()
	{
		this.points.ForEach(delegate(Transform x)
		{
			x.gameObject.SetActive(true);
		});
		this.arrow.gameObject.SetActive(true);
	}

	private IEnumerator LinePScale()
	{
		for (;;)
		{
			for (int i = 0; i < this.points.Count; i++)
			{
				// Each dot shrinks to 0.7 and back, and the delay grows by 0.15 s per index, so
				// the pulse travels along the line, arrow last; the whole pulse repeats every freq
				// seconds.
				this.points[i].DOScale(new Vector3(0.7f, 0.7f, 1f), this.scaleAnimSpeed).SetLoops(2, LoopType.Yoyo).SetDelay(0.15f * i);
			}
			yield return new WaitForSeconds(this.freq);
		}
	}

	public GameObject arrowPrefab;

	public GameObject pointPrefab;

	private Transform arrow;

	public List<Transform> linePoints;

	private List<Transform> points = new List<Transform>();

	public float scaleAnimSpeed = 0.3f;

	public float freq = 3f;

	public float animF = 3f;

	public float ballR = 1.32f;

	public float space = 0.5f;
}
