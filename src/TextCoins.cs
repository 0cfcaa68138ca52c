/*
 * At Start, both titles, children Title1 and Title2, get the same localized BuyCoins string; if
 * either child is missing, Find returns null and Start throws.
 */
using UnityEngine;

[System.Serializable]
public class TextCoins : MonoBehaviour {
	public virtual void Start() {
		TextMesh bText = (TextMesh)transform.Find("Title1").GetComponent(typeof(TextMesh));
		bText.text = ReadConfig.Instance.Content("BuyCoins");
		TextMesh bText2 = (TextMesh)transform.Find("Title2").GetComponent(typeof(TextMesh));
		bText2.text = ReadConfig.Instance.Content("BuyCoins");

	}
	public virtual void Update() {
	}
	
}
