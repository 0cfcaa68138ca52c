/*
 * At Start, three TextMeshes get the same localized TouchAnywhere string: the one on this object,
 * child TouchAnywhere and its ShadowText, so the text and its shadow always match.
 */
using UnityEngine;

[System.Serializable]
public class TextTouchAnywhere : MonoBehaviour {
	public virtual void Start() {
		TextMesh bText = (TextMesh)gameObject.GetComponent(typeof(TextMesh));
		bText.text = ReadConfig.Instance.Content("TouchAnywhere");

		TextMesh bText2 = (TextMesh)transform.Find("TouchAnywhere").GetComponent(typeof(TextMesh));
		bText2.text = ReadConfig.Instance.Content("TouchAnywhere");
		TextMesh bText3 = (TextMesh)transform.Find("TouchAnywhere/ShadowText").GetComponent(typeof(TextMesh));
		bText3.text = ReadConfig.Instance.Content("TouchAnywhere");
	}
	public virtual void Update() {
	}
	
}
