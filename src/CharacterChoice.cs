/*
 * Keeps one instance alive across scene loads. At start it copies onto myMaterial the texture of
 * the allChars material whose name matches the saved costume, or "Chick1" when nothing is saved.
 * If several materials match, the last one wins. If none match, myMaterial keeps its texture.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterChoice : MonoBehaviour
{
	public Material[] allChars;
	private Material finalMaterial;
	public Material myMaterial;
	[NonSerialized]
	public static CharacterChoice instance;
	
	public virtual void  Start()
	{
		CharacterChoice.instance = this;
		DontDestroyOnLoad(gameObject);
		SetCostume();
	}
	
	public virtual void  SetCostume()
	{
		string costume = EncryptedPlayerPrefs.GetString("costume");
		if((costume == string.Empty))
		{
			costume = "Chick1";
		}
		int index = 0;
		for(index = 0;index < allChars.Length;index++)
		{
			if((allChars[index].name == costume))
			{
				finalMaterial = allChars[index];
			}
		}
		if(finalMaterial != null)
		{
			Debug.Log("Costume ["+costume+"] found!");
			myMaterial.mainTexture = finalMaterial.mainTexture;
		}
		else
		{
			Debug.Log("Costume ["+costume+"] not found! Add it to the Intro Scene.");
		}
	}
	
	public virtual void  Main()
	{
	}
}
