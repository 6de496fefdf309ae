/*
 * Holds the display data for one shop item: on start, a non-character item puts its texture on the
 * mesh material, and Select passes the item to PurchaseManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemInfo : MonoBehaviour {

	public Image characterImage;
	
	public GameObject character;
	public Transform characterRotationT;
	public Texture texture;
	public Color particleColor;
	public Image Bg;
	public GameObject locker;
	public bool isCharacter=false;


	public MeshFilter meshFilter;
	public MeshRenderer meshRenderer;

	void Start()
	{
		if (!isCharacter) {
			meshRenderer.material.mainTexture = texture;
		}
	}

	public void Select()
	{
		PurchaseManager.Instance.Select (this);
	}
}
