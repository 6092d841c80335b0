/*
 * Destroys its object once lifeTime seconds of unscaled time have passed, so a zero timeScale does
 * not delay it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DestroyByTime : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		this.lifeTime -= Time.unscaledDeltaTime;
		if (this.lifeTime <= 0f)
		{
			UnityEngine.Object.DestroyImmediate(base.gameObject);
		}
	}

	public float lifeTime = 1f;
}
