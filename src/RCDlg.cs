/*
 * Both button types hide the rent-car dialog and unpause the game through GameGod.
 */
using System;
using UnityEngine;

[Serializable]
public class RCDlg : MonoBehaviour
{
	public GameObject dlg;

	public GameGod gamegod;

	public virtual void onClick(int _type)
	{
		if (_type == 0)
		{
			this.dlg.SetActiveRecursively(false);
			this.gamegod.UnpauseGame();
		}

		if (_type == 1)
		{
			this.dlg.SetActiveRecursively(false);
			this.gamegod.UnpauseGame();
		}
	}

	public virtual void Main()
	{
	}
}
