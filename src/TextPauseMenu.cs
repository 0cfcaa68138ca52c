/*
 * At Start, fills the pause menu's labels from localized strings: the reminder and tips labels
 * first, then the Text child under each of Resume, Retry and Menu with ContinueGame, Restart and
 * MenuList. Any missing path makes Find return null and Start throw.
 */
using UnityEngine;

[System.Serializable]
public class TextPauseMenu : MonoBehaviour {
	public virtual void Start() {
		TextMesh bText = (TextMesh)transform.Find("TextKindlyReminder").GetComponent(typeof(TextMesh));
		bText.text = ReadConfig.Instance.Content("KindlyReminder");
		TextMesh bText2 = (TextMesh)transform.Find("TextNeedTips").GetComponent(typeof(TextMesh));
		bText2.text = ReadConfig.Instance.Content("NeedTips");
		TextMesh bText3 = (TextMesh)transform.Find("Resume/Text").GetComponent(typeof(TextMesh));
		bText3.text = ReadConfig.Instance.Content("ContinueGame");
		TextMesh bText4 = (TextMesh)transform.Find("Retry/Text").GetComponent(typeof(TextMesh));
		bText4.text = ReadConfig.Instance.Content("Restart");
		TextMesh bText5 = (TextMesh)transform.Find("Menu/Text").GetComponent(typeof(TextMesh));
		bText5.text = ReadConfig.Instance.Content("MenuList");
	}
	public virtual void Update() {
	}
	
}
