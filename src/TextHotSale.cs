/*
 * Fills the TextMesh on this object with the localized HotSale string once at Start; Update does
 * nothing.
 */
using UnityEngine;

[System.Serializable]
public class TextHotSale : MonoBehaviour {
	public virtual void Start() {
		TextMesh bText = (TextMesh)gameObject.GetComponent(typeof(TextMesh));
		bText.text = ReadConfig.Instance.Content("HotSale");

	}
	public virtual void Update() {
	}
	
}
