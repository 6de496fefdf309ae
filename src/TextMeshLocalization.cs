/*
 * Fills a TextMesh with the Localize text keyed by the GameObject's name, and sets its sorting
 * order.
 */
using UnityEngine;

public class TextMeshLocalization : MonoBehaviour {

	public bool isNewLineInstadeOfSpace;
	public int orderInLayer = 999;

	void Start(){
		if (Localize.Instance != null){
			gameObject.GetComponent<MeshRenderer> ().sortingOrder = orderInLayer;
			if (!isNewLineInstadeOfSpace){
				gameObject.GetComponent<TextMesh> ().text = Localize.Instance.GetTextValue (gameObject.name);
			}else{
				string str = Localize.Instance.GetTextValue(gameObject.name);
				// An index of 0 or -1 skips this, so "Play Now" becomes "Play\nNow" but a leading
				// space stays.
				if(str.IndexOf(" ") > 0){
					str = ReplaceSpace(str, str.IndexOf(" "), 1, "\n");
				}
				gameObject.GetComponent<TextMesh> ().text = str;
			}
		}
	}

	static string ReplaceSpace(string str, int index, int length, string replace){
		return str.Remove(index, Mathf.Min(length, str.Length - index)).Insert(index, replace);
	}
}
