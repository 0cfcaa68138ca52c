/*
 * Shows or hides the Iicon object, together with all its children, through show and hide.
 */
using UnityEngine;

[System.Serializable]
public class CheckboxHXHB : MonoBehaviour {

	public GameObject Iicon;

	// Use this for initialization
	public virtual void Start () {
		GameGod ggod = GameGod.instance;
		GobalData gdata = GobalData.Instance;
	}
	
	public virtual void show()
	{
		Iicon.SetActiveRecursively(true);
	}
	
	
	public virtual void hide()
	{
		Iicon.SetActiveRecursively(false);		
	}
	
	public virtual void Main ()
	{
	}
}
