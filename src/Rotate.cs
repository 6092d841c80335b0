/*
 * Spins its object about local z at speed degrees per second, logging frame time each frame.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	private void Update()
	{
		Debug.Log(Time.deltaTime);
		base.transform.Rotate(0f, 0f, this.speed * Time.deltaTime, Space.Self);
	}

	public float speed = 100f;
}
