/*
 * Registers each shared material of the renderer with GameGod on Start, passing 2 for materials
 * with a _Texture3 property and 1 otherwise, and keeps the returned IDs. The visibility callbacks
 * then report every ID as shown or hidden, relying on the arrays that Start builds.
 */
using UnityEngine;

[System.Serializable]
public class PlanetTexture : MonoBehaviour {
	
	private GameGod gamegod;
	private Material[] myMaterials;
	private int[] materialIDs;
	private int mCounter;

	public void Start () {
		gamegod = GameGod.instance;
		myMaterials = renderer.sharedMaterials;
		materialIDs = new int[myMaterials.Length];
		for (mCounter = 0; mCounter < myMaterials.Length; mCounter++)
			if (myMaterials [mCounter].HasProperty ("_Texture3"))
				materialIDs[mCounter] = gamegod.IdentifyMaterial (myMaterials[mCounter], 2);
			else 
				materialIDs[mCounter] = gamegod.IdentifyMaterial (myMaterials[mCounter], 1);
	}

	public void OnBecameVisible () {
		for (mCounter = 0; mCounter < myMaterials.Length; mCounter++)
			gamegod.ReportMaterial (materialIDs[mCounter], true);
	}

	public void OnBecameInvisible () {
		for (mCounter = 0; mCounter < myMaterials.Length; mCounter++)
			gamegod.ReportMaterial (materialIDs[mCounter], false);
	}

}
