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
}
