/*
 * Shows a tap-to-enter prompt while player one's collider (layer 29) is inside this trigger, and
 * opens the shop when the jump button is pressed there. OnTriggerEnter counts contacts, shows the
 * prompt, plays the first clip and starts CoRoutine once. CoRoutine then polls every frame until
 * OnTriggerExit clears checkForTap when the count reaches zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShopTrigger : MonoBehaviour
{

	private GameObject thisGO;
	/// <summary>
	/// Number of layer-29 colliders currently inside; the prompt stays up until it drops to zero or
	/// below.
	/// </summary>
	private int numberOfContacts;
	private int theLayer;
	private Player player1;
	private Player player2;
	private bool player1In;
	private bool player2In;
	public bool tutorialPhysics;
	
	private GameGod gamegod;
	private bool multiplayer;
	
	
	public MeshRenderer tapToEnter;
	private GameObject tapGO;
	/// <summary>
	/// True while the prompt is shown; CoRoutine loops only while it is set, so clearing it ends
	/// the polling.
	/// </summary>
	private bool checkForTap;
	
	public SoundPlayer mySound;
	
	void Start()
	{
		gamegod = GameGod.instance;
		multiplayer = gamegod.multiplayer;
		player1 = gamegod.player1;
		player2 = gamegod.player2;
		tapGO = tapToEnter.gameObject;
	}
	
	void OnTriggerEnter (Collider c){
	
	  	thisGO = c.gameObject;
	  	theLayer = thisGO.layer;
	  	if (theLayer == 29 ){
	  	  numberOfContacts++;
	  	    // The contact is counted before this return, so the matching exit still balances the
	  	    // count even when spaceship mode skipped the prompt.
	  	    if (player1.spaceshipMode) return;
		  	if (theLayer == 29 ) player1In = true;
		  	else if (theLayer == 30 ) player2In = true;
		  	// Stops a second prompt and coroutine from starting when another contact enters while
		  	// one is already running.
		  	if (!checkForTap) {
				checkForTap = true;
				tapToEnter.enabled = true;
				tapGO.animation.Play();
				mySound.SetClip1();
				mySound.ResetVolume();
				mySound.PlaySound();
			  	StartCoroutine(CoRoutine()); //it'll stop when the player touches the button or leaves the trigger
			}
			if (tutorialPhysics) player1.tutorialPhysics = true;

	  	} 
	}
	
	void OnTriggerExit (Collider c){
	
		thisGO = c.gameObject;
	  	theLayer = thisGO.layer;
	  	
	    if (theLayer == 29 ){
	  	  numberOfContacts--;
	  	  
	  	  if (theLayer == 29 ) player1In = false;
	  	  else if (theLayer == 30 ) player2In = false;
	  	}
	  	
	  	if (numberOfContacts <= 0 ) {
				checkForTap = false;
				tapToEnter.enabled = false;
			}
	}
	
	public IEnumerator CoRoutine(){
		while (checkForTap) {
			if (multiplayer) {
				if (player1In && (player1.jumpButton != 0) && (!player1.spaceshipMode) && (!gamegod.isShowBox)) {	  	    
						// A pending button-node click is consumed here and ends polling without
						// entering the store; the prompt stays visible but does not react again
						// until checkForTap is cleared and set anew.
						if (GameGod.instance.buttonNodeClicked) {
			  	    	GameGod.instance.buttonNodeClicked=false;
			  	    	yield break;
			  	    }
						GameGod.instance.enterStoreClicked=true;
					  	player1.myRigidbody.velocity = new Vector3(0,0,0);
					  	player1.touchingPlanet = true;
						player1.myAnimation.animation.Play("run");
						player1.inStore = true;
						// In multiplayer both players are marked as in the store, and the entry
						// clip plays at full volume rather than the reset volume.
						player2.inStore = true;
						gamegod.shop.StoreOn();
						mySound.SetVolume(1);
						mySound.SetClip2();
						mySound.PlaySound();
						EventsManager.LogEvent("EnteredStore");
						yield break;
				}
			}
			else if (player1In) {
				Debug.Log("ShopTrigger-----------------CoRoutine=!gamegod.isShowBox=="+!gamegod.isShowBox);
				if ((player1.jumpButton != 0) && (!player1.spaceshipMode) && (!gamegod.isShowBox)) {	  	    
					if (GameGod.instance.buttonNodeClicked) {
			  	    	GameGod.instance.buttonNodeClicked=false;
			  	    	yield break;
			  	    }
					GameGod.instance.enterStoreClicked=true;
				  	player1.myRigidbody.velocity = new Vector3(0,0,0);
				  	player1.touchingPlanet = true;
					player1.myAnimation.animation.Play("run");
					player1.inStore = true;
					gamegod.shop.StoreOn();
					mySound.SetClip2();
					mySound.PlaySound();
					EventsManager.LogEvent("EnteredStore");
					yield break;
				}
			}
			
			yield return null;
		}
	}
}
