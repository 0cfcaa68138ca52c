/*
 * At Start, the dialog's Text child gets SureQuit, and the Text children of QuitYes and QuitNo get
 * Sure and Cancel, all from localized strings.
 */
using UnityEngine;

[System.Serializable]
public class TextQuitDlg : MonoBehaviour {
	public virtual void Start() {
		TextMesh bText = (TextMesh)transform.Find("Text").GetComponent(typeof(TextMesh));
		bText.text = ReadConfig.Instance.Content("SureQuit");
		TextMesh bText2 = (TextMesh)transform.Find("QuitYes/Text").GetComponent(typeof(TextMesh));
		bText2.text = ReadConfig.Instance.Content("Sure");
		TextMesh bText3 = (TextMesh)transform.Find("QuitNo/Text").GetComponent(typeof(TextMesh));
		bText3.text = ReadConfig.Instance.Content("Cancel");
	}
	public virtual void Update() {
	}
	
}
