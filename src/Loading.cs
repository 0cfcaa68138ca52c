/*
 * Chooses a scene by build index from encrypted saved values; LoadIt relies on Start having
 * already set nextMenu, or non-intro screens would load scene 0.
 */
using System;
using UnityEngine;

[Serializable]
public class Loading : MonoBehaviour
{
	public bool gameVersion;

	public bool intro;

	private int nextMenu;

	public Loading()
	{
	}

	public virtual void Start()
	{
		this.nextMenu = EncryptedPlayerPrefs.GetInt("NextMenu");
		if (this.nextMenu == 0)
		{
			this.nextMenu = 1;
		}
	}

	public virtual void LoadIt()
	{
		if (this.intro)
		{
			if (EncryptedPlayerPrefs.GetInt("hasSave") != 1)
			{
				Application.LoadLevel(1);
			}
			else
			{
				EncryptedPlayerPrefs.SetInt("NextMenu", 2);
				Application.LoadLevel(4);
			}
		}
		else
		{
			// A saved choice of 2 never reloads scene 2; it falls back to menu 1.
			if (this.nextMenu == 2)
			{
				this.nextMenu = 1;
			}
			if (!this.gameVersion)
			{
				Application.LoadLevel(this.nextMenu);
			}
		}
	}

	public virtual void Main()
	{
	}
}
