/*
 * Handles button clicks on a pack dialog: both buttons close it, and only button 1 also sends "0"
 * to XSYHlibao.
 */
using UnityEngine;

public class XSYHlibaoDlg : MonoBehaviour
{
	public GameObject dlg;
	private GameGod gamegod;
	
	// Use this for initialization
	public virtual void  Start ()
	{
		gamegod = GameGod.instance;
	}

	public virtual void  onClick (int _type)
	{
		// Values other than 0 or 1 leave the dialog open.
		if (_type == 1) {
			dlg.SetActiveRecursively(false);
            XSYHlibao.instance.callback("0");
		}
		if (_type == 0) {
			dlg.SetActiveRecursively(false);
		}
	}
}
