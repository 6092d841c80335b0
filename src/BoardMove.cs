/*
 * Scrolls an object sideways during the intro, wrapping it between x = 13 and x = -13 so it loops
 * endlessly.
 */
using UnityEngine;

public class BoardMove : MonoBehaviour
{
	private float startY;

	private float startZ;

	public float speed;

	private void Start()
	{
		startY = base.transform.localPosition.y;
		startZ = base.transform.localPosition.z;
	}

	private void Update()
	{
		if (GameManager.Instance.GameState == GAMESTATE.OVER)
		{
			if (speed > 0f && base.transform.localPosition.x >= 13f)
			{
				// The jump keeps the y and z read in Start; speed's sign picks which edge triggers
				// it.
				base.transform.localPosition = new Vector3(-13f, startY, startZ);
			}
			if (speed < 0f && base.transform.localPosition.x <= -13f)
			{
				base.transform.localPosition = new Vector3(13f, startY, startZ);
			}
			base.transform.Translate(Time.deltaTime * speed, 0f, 0f);
		}
	}
}
