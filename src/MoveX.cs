using UnityEngine;

public class MoveX : MonoBehaviour
{
	public float moveDuration;
	private float currentX;
	public float maxX = 1f;

	// Use this for initialization
	void Start () {
		currentX = maxX;
	}
	
	// Update is called once per frame
	void Update () {
		// Speed is maxX/moveDuration per second: maxX 1, duration 2 moves 0.5 units each second.
		transform.localPosition = transform.localPosition + new Vector3(currentX, 0, 0) * Time.deltaTime / moveDuration;
		if (transform.localPosition.x >= maxX)
		{
			currentX = -maxX;
		}
		if (transform.localPosition.x <= -maxX)
		{
			currentX = maxX;
		}
	}
}
