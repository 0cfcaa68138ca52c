/*
 * Sets the child Text's TextMesh to the localized Quit string once at Start; a missing child makes
 * Start throw.
 */
using UnityEngine;

[System.Serializable]
public class TextQuit : MonoBehaviour {
	public virtual void Start() {
		TextMesh bText = (TextMesh)transform.Find("Text").GetComponent(typeof(TextMesh));
		bText.text = ReadConfig.Instance.Content("Quit");
		
	}
	public virtual void Update() {
	}
	
}
