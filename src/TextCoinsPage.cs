/*
 * At Start, fills four TextMesh children with localized strings: the two titles take GetCoin and
 * GetMoreCoin, and both Restore texts take ClearShoppingCar.
 */
using UnityEngine;

[System.Serializable]
public class TextCoinsPage : MonoBehaviour {
	public virtual void Start() {
		TextMesh bText = (TextMesh)transform.Find("TitleGetCoin").GetComponent(typeof(TextMesh));
		bText.text = ReadConfig.Instance.Content("GetCoin");
		TextMesh bText2 =(TextMesh)transform.Find("TitleGetMoreCoin").GetComponent(typeof(TextMesh));
		bText2.text = ReadConfig.Instance.Content("GetMoreCoin");
		// Nested paths are searched down from this transform; if any link is missing, Find returns
		// null.
		TextMesh bText3 =(TextMesh)transform.Find("RestoreParent/Restore/Text1").GetComponent(typeof(TextMesh));
		bText3.text = ReadConfig.Instance.Content("ClearShoppingCar");
		TextMesh bText4 = (TextMesh)transform.Find("RestoreParent/Restore/Text2").GetComponent(typeof(TextMesh));
		bText4.text = ReadConfig.Instance.Content("ClearShoppingCar");
	}
	public virtual void Update() {
	}
	
}
