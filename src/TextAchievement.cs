/*
 * Fills the TextMesh on this object with the localized Achievement string once at Start; Update
 * does nothing.
 */
using UnityEngine;

[System.Serializable]
public class TextAchievement : MonoBehaviour {
	public virtual void Start() {
		TextMesh bText = (TextMesh)gameObject.GetComponent(typeof(TextMesh));
		bText.text = ReadConfig.Instance.Content("Achievement");

	}
	public virtual void Update() {
	}
	
}
