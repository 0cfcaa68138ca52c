/*
 * At Start, TitleItemStore gets the localized SupplyStore string and TitleUpdateStore gets
 * BuyUpdateStore; each child must exist or Start throws.
 */
using UnityEngine;

[System.Serializable]
public class TextGoodiesPage : MonoBehaviour {
	public virtual void Start() {

		TextMesh bText = (TextMesh)transform.Find("TitleItemStore").GetComponent(typeof(TextMesh));
		bText.text = ReadConfig.Instance.Content("SupplyStore");
		TextMesh bText2 = (TextMesh)transform.Find("TitleUpdateStore").GetComponent(typeof(TextMesh));
		bText2.text = ReadConfig.Instance.Content("BuyUpdateStore");
	}
	public virtual void Update() {
	}
	
}
