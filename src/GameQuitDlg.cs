/*
 * A dialog component that shows or hides its whole game object tree, children included, in one
 * call. Its text and texture fields are set in the inspector and are not read here.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class GameQuitDlg : MonoBehaviour
{
	public TextMesh textMoney; //= null;

	public TextMesh textName; //= null;

	public TextMesh textWarning; //= null;

	public TextMesh textAsking; //= null;

	public TextMesh textText; //= null;

	public Texture2D imagetexture; //= null;

	private GameGod gamegod; //= null;

	public virtual void show()
	{
		gameObject.SetActiveRecursively(true);
	}

	public virtual void hide()
	{
		gameObject.SetActiveRecursively(false);
	}

	public virtual void Main()
	{
	}
}
