/*
 * Registers its GameObject as the coin section on Start, then removes only this component.
 */
using UnityEngine;

[System.Serializable]
public class CoinSection : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
		GameGod.instance.myCoinSection=this.gameObject;
		Destroy (this);
	}
	
	public virtual void Main ()
	{
	}
}
