/*
 * Spins the assigned transform about its local PV.UP axis at 100 degrees per second, and the first
 * instance becomes the static Instance.
 */
using UnityEngine;

public class CharacterRotation : MonoBehaviour {

	public static CharacterRotation Instance;
	public Transform characterTransform;

	void Awake () {
		if (Instance == null) {
			Instance = this;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if (characterTransform != null) {
			characterTransform.Rotate(PV.UP* 100f *Time.deltaTime, Space.Self);		
		}
	}
}
