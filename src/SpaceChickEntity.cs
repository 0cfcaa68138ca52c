/*
 * One frame after starting, asks GameGod to spawn a chick at this object's position, then
 * deactivates this object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpaceChickEntity : MonoBehaviour {
	
	public GameGod gamegod;
	public Transform myTransform;
	public GameObject myGO;	
	
	public void Start(){
		StartCoroutine(Do());
	}

	public IEnumerator Do(){
		yield return null;
		gamegod = GameGod.instance;
		gamegod.RequireChick(myTransform.position);
		myGO.active = false;
	}


}
