/*
 * Sets a UI Text to the Localize text keyed by the GameObject's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILocalization : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (Localize.Instance != null){
			gameObject.GetComponent<Text> ().text = Localize.Instance.GetTextValue (gameObject.name);
		}
	}	
}
