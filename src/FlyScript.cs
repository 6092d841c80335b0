/*
 * Makes a sprite wander: it picks a random point from -5 to 5 on x and y, eases toward it while
 * turning to face it, and picks a new point on arrival.
 */
using UnityEngine;

public class FlyScript : MonoBehaviour
{
	private Vector3 target;

	public float speed = 1.5f;

	public float rotateSpeed = 5f;

	private void Start()
	{
		PickNewTarget();
	}

	private void PickNewTarget()
	{
		target = new Vector2(Random.Range(-5f, 5f), Random.Range(-5f, 5f));
	}

	private void Update()
	{
		if (Vector2.Distance(transform.position, target) < 0.01f)
		{
			PickNewTarget();
		}
		// Each frame covers a fixed share of the remaining gap, for example 1.5 × 0.02 s = 3 %, so
		// motion slows near the target until it is within 0.01.
		transform.position = Vector3.Lerp(transform.position, target, Time.deltaTime * speed);
		RotateTowards(target);
	}

	private void RotateTowards(Vector3 targetPosition)
	{
		float dx = targetPosition.x - transform.position.x;
		float dy = targetPosition.y - transform.position.y;
		// Atan2 of dx over dy gives the angle from the up axis in radians, turned into degrees;
		// rotating about Vector3.back points the sprite's up side at the target.
		float angle = Mathf.Atan2(dx, dy) * Mathf.Rad2Deg;
		Quaternion targetRotation = Quaternion.AngleAxis(angle, Vector3.back);
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * rotateSpeed);
	}
}
