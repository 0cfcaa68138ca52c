/*
 * At Start, TipText gets the localized Loading string and WantATip gets KindlyReminder; each child
 * must exist or Start throws.
 */
using UnityEngine;

[System.Serializable]
public class TextTip : MonoBehaviour {
	public virtual void Start() {
		TextMesh bText = (TextMesh)transform.Find("TipText").GetComponent(typeof(TextMesh));
		bText.text = ReadConfig.Instance.Content("Loading");
		TextMesh bText2 =(TextMesh)transform.Find("WantATip").GetComponent(typeof(TextMesh));
		bText2.text = ReadConfig.Instance.Content("KindlyReminder");

	}
	public virtual void Update() {
	}
	
}
