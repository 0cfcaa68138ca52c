/*
 * Displays one shop item entry: setInfo copies the reference, name, description and icon material
 * from a ShopItemSimple onto the text meshes and renderer, setVisible toggles the parent object,
 * and Play starts this object's animation when it has one.
 */
using UnityEngine;

[System.Serializable]
public class BzdjItem : MonoBehaviour {
	public string Irefrence;
	public TextMesh Iname;
	public TextMesh Idscr;
	public MeshRenderer Iicon;
	public GameObject parent;
	public void setInfo(ShopItemSimple info)
	{
		Irefrence = info.Item;
		Iname.text = info.Tname;
		Idscr.text = info.Tdscr;
		Iicon.sharedMaterial = info.mat;
	}
	public void setVisible(bool vis)
	{
		parent.SetActiveRecursively(vis);
	}
	public void Play()
	{
		Debug.Log("BzdjItem-------Play()---------gameObject=="+gameObject);
		if(gameObject.animation!=null)
			gameObject.animation.Play();
		Debug.Log("BzdjItem-------Play()---------parent.animation=="+parent.animation);
	}
}
