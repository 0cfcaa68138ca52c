/*
 * Fills the TextMesh on this object with the localized Store string once at Start; Update does
 * nothing.
 */
using UnityEngine;

[System.Serializable]
public class TextStore : MonoBehaviour {
	public virtual void Start() {
		TextMesh bText = (TextMesh)gameObject.GetComponent(typeof(TextMesh));
		bText.text = ReadConfig.Instance.Content("Store");

	}
	public virtual void Update() {
	}
	
}
