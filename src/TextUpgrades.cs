/*
 * At Start, Title1 and Title2 both get the localized Upgrades string, so the two always match; a
 * missing child makes Start throw.
 */
using UnityEngine;

[System.Serializable]
public class TextUpgrades : MonoBehaviour {
	public virtual void Start() {
		TextMesh bText = (TextMesh)transform.Find("Title1").GetComponent(typeof(TextMesh));
		bText.text = ReadConfig.Instance.Content("Upgrades");
		TextMesh bText2 = (TextMesh)transform.Find("Title2").GetComponent(typeof(TextMesh));
		bText2.text = ReadConfig.Instance.Content("Upgrades");
	}
	public virtual void Update() {
	}
	
}
