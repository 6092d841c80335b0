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
		int num = 0;
		for (int i = 1; i < this.linePoints.Count; i++)
		{
			Vector2 vector = this.linePoints[num].position;
			Vector2 vector2 = this.linePoints[i].position;
			// Number of space-length steps in this segment, rounded down.
			int num2 = (int)(Vector2.Distance(vector, vector2) / this.space);
			int num3 = (int)(this.ballR / this.space);
			List<Vector2> list = Tools.GetLinePoints(vector, vector2, num2);
			list.Add(vector2);
			int num4;
			// On the first segment, dots within the ball radius of the start are skipped so they
			// are not drawn under the ball.
			if (num == 0)
			{
				num4 = num3;
			}
			else
			{
				num4 = 0;
			}
			int num5;
			// The last point of the final segment is left to the arrow instead of a dot.
			if (i == this.linePoints.Count - 1)
			{
				num5 = list.Count - 1;
			}
			else
			{
				num5 = list.Count;
			}
			for (int j = num4; j < num5; j++)
			{
				this.points.Add(UnityEngine.Object.Instantiate<GameObject>(this.pointPrefab, list[j], Quaternion.identity).transform);
			}
			if (i == this.linePoints.Count - 1)
			{
				// The arrow points along the final segment; the -90 degree rotation turns the
				// sprite so it faces that way.
				this.arrow = UnityEngine.Object.Instantiate<GameObject>(this.arrowPrefab, list[list.Count - 1], Quaternion.identity).transform;
				float z = (float)Tools.GetAngle(vector, vector2);
				this.arrow.Rotate(new Vector3(0f, 0f, z - 90f));
				this.points.Add(this.arrow);
			}
			num = i;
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
			int num;
			for (int i = 0; i < this.points.Count; i = num)
			{
				// Each dot's pulse is delayed 0.15 s more than the one before, so the pulse
				// travels along the line; the loop repeats every freq seconds.
				this.points[i].DOScale(new Vector3(0.7f, 0.7f, 1f), this.scaleAnimSpeed).SetLoops(2, LoopType.Yoyo).SetDelay(0.15f * (float)i);
				num = i + 1;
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
