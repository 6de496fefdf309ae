/*
 * Makes a sprite act as a clickable button. Each frame, a ray from the mouse's world point along
 * the object's forward axis tests the box collider, and a mouse release over the collider fires
 * onClick. While the button is pressed over it, the colour fades toward hoverColor.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ButtonSprite : MonoBehaviour {
	public float fadeDuration = 0.1f;
	public SpriteRenderer targetGraphic;
	public BoxCollider boxCollider;
	public Color normalColor;
	public Color hoverColor;

	public UnityEvent onClick;
	Camera cam;
	bool isHovered;

	void Start() {
		cam = Camera.main;
	}

	void Update() {
		RaycastHit hit;
		Physics.Raycast(cam.ScreenToWorldPoint(Input.mousePosition), transform.forward, out hit, 100f);
		if (Input.GetMouseButtonDown(0))
			if (hit.collider != null)
				if (hit.collider == boxCollider)
					isHovered = true;
		if (Input.GetMouseButtonUp(0))
			if (hit.collider != null)
				if (hit.collider == boxCollider) {
					isHovered = false;
					onClick.Invoke();
				}
		if (isHovered) {
			if (hit.collider != boxCollider)
				isHovered = false;
			// At 60 fps with a fadeDuration of 0.1, the factor is about 0.17, so each frame closes
			// about a sixth of the remaining colour gap.
			targetGraphic.color = Color.Lerp(targetGraphic.color, hoverColor, Time.deltaTime / fadeDuration);
		} else
			targetGraphic.color = Color.Lerp(targetGraphic.color, normalColor, Time.deltaTime / fadeDuration);
	}
}
