/*
 * When this point becomes visible and the cached player is still left of it on x, starts GameGod's
 * CameraMidFocus coroutine with this point's position and 3000.
 */
using UnityEngine;

[System.Serializable]
public class TriggerPoint : MonoBehaviour {

	private GameGod gamegod;
	Transform p1;
	Transform myTransform;
	
	public virtual void Start(){
		gamegod = GameGod.instance;
		p1 = gamegod.Player1Transform();
		myTransform = transform;
	}
	
	//realized best tactic is to have it effect the camera to not lower below this
	public virtual void OnBecameVisible() {
		if(p1.position.x >= myTransform.position.x)
			return;
		StartCoroutine(gamegod.CameraMidFocus(myTransform.position, 3000));
	}

}
