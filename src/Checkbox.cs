using UnityEngine;

[System.Serializable]
public class Checkbox : MonoBehaviour {
	public GameObject Iicon;
	
	void Start()
	{
		GameGod gamegod = GameGod.instance;
		GobalData gdata = GobalData.Instance;
	}
	
	public void show()
	{
		Iicon.SetActiveRecursively(true);
	}
	
	public void hide()
	{
		Iicon.SetActiveRecursively(false);
	}
	
	// Ticked when the item shown on the tile is already owned.
	public void SelectBox(string item)
	{
		if (EncryptedPlayerPrefs.GetInt(item) == 1)
			show();
		else
			hide();
	}
}
