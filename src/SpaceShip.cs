/*
 * Controls the player's craft from load to crash. On Awake it records its position. If its clip is
 * spaceship1, it may swap itself for another ship prefab from Resources, picked by saved purchase
 * flags or at random, and then destroy the old object. Start pins the depth, loops the idle clip
 * and registers with GameGod. Fly, Flip, BlowUp and LowFuel are public calls that act on the
 * running ship. Fly can start two coroutines: one shows the tutorial sign for a while, and the
 * other drops coin markers behind the ship until developmentMode turns false, which LowFuel does.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpaceShip : MonoBehaviour {
	public Transform myTransform;
	public GameObject myGameObject;
	public Material blackMaterial;
	public ParticleSystem myParticles;
	/// <summary>
	/// BlowUp blackens every entry and deactivates the object of entry 1, so the array needs at
	/// least two renderers.
	/// </summary>
	public MeshRenderer[] spaceShipParts;
 	public bool developmentMode;

	public GameGod gamegod;			//reference to ggod
	GameObject thisCoin;			//reference to coin prefab instance
	private Vector3 lastCoin;		//vector to find where last dot was dropped
	Transform coinParent;			//transfrom that parents the coins to make cleaner hierarchy
	public bool doesntShake; //flag to keep camera form shaking
	public Vector3 shipPosition; //the ships position
	public bool taken; //has this ship already been taken during this play?
	public float handlingg = .025f; //this is used to calculate the speed the ship auto corrects to default position
	/// <summary>
	/// Subtracted from the ship's position when a coin is placed, so each coin sits 0.3 units
	/// behind the ship on x.
	/// </summary>
	Vector3 coinDelay = new Vector3(.3f,0,0);
	Transform otherTransform;	//transfrorm of the chosen ship
	public bool tutorialSpaceShip;	//flag for tutorial
	public MeshRenderer tutorialSign;	//reference to tutorial sign
	public string thisName;	//name of animation
	/// <summary>
	/// Holds the Time.time at which the current wait in RemoveTutorial began.
	/// </summary>
	public float thisTime;	//time of animation
	/// <summary>
	/// When set, RethinkShip returns at once, so the ship keeps its current model.
	/// </summary>
	public bool dontChange;	//flag for the ship tester

	public virtual void Awake(){
		// Read before RethinkShip, which compares it to decide whether to swap; shipPosition is
		// saved so a replacement appears at the same spot.
		thisName = myGameObject.animation.clip.name;
		shipPosition = myTransform.position;
		RethinkShip();
	}

/// <summary>
/// rethink ship gets last chosen ship and ships the one chosen in storefitting
/// </summary>
	public virtual void RethinkShip(){
		if(dontChange) 
			return;
		
		thisName = myGameObject.animation.clip.name;
		// Only a ship whose current clip is spaceship1 is ever replaced. The JUST flags are
		// checked in the order 2, 3, 4 and the first one set wins; each flag is cleared before the
		// switch so the choice is used once.
		if(thisName == "spaceship1"){
			//we want to switch to lastship
			if(EncryptedPlayerPrefs.GetInt("JUSTspaceShip2") == 1){
				//1 == we want this last index ship, 2 == last index ship
			 	EncryptedPlayerPrefs.SetInt("JUSTspaceShip2", 0);
				SwitchShip(2);
			}else if(EncryptedPlayerPrefs.GetInt("JUSTspaceShip3") == 1){
				//1 == we want this last index ship, 3 == last index ship
			 	EncryptedPlayerPrefs.SetInt("JUSTspaceShip3", 0);
				SwitchShip(3);
			}else if(EncryptedPlayerPrefs.GetInt("JUSTspaceShip4") == 1){
				//1 == we want this last index ship, 4 == last index ship
			 	EncryptedPlayerPrefs.SetInt("JUSTspaceShip4", 0);
				SwitchShip(4);
			}else{
				//check for new ship, else, pick at random!
				int r = Random.Range(1,5);
				//case we have bought two ships
				if(EncryptedPlayerPrefs.GetInt("spaceShip"+2) == 1 && EncryptedPlayerPrefs.GetInt("spaceShip"+3) == 1){
					// Ships 2 and 3 both bought: the integer Range excludes its top value, so r is
					// 2 or 3, and ship 4 is never picked in this branch.
					r = Random.Range(2,4);
					SwitchShip(r);
				}else if(EncryptedPlayerPrefs.GetInt("spaceShip"+2) == 1){
					r = 2;
					SwitchShip(r);
				}else	if(EncryptedPlayerPrefs.GetInt("spaceShip"+3) == 1){
					r = 3;
					SwitchShip(r);
				}else{
					// Neither ship 2 nor ship 3 bought: r from Range(1,5) is 1 to 4. A value of 1
					// keeps the current ship; any other value switches only if that ship's
					// spaceShip flag is 1. For example, r = 4 with spaceShip4 unset leaves
					// spaceship1 in place.
					if(r==1)
					return;	//oh hey, it picked to switch to the same one it has, so nevermind
					if(EncryptedPlayerPrefs.GetInt("spaceShip"+r) == 1)
						SwitchShip(r);
				}
			}
		}
	}

//this returns the new object
	public virtual GameObject MySwitchShip(int i){
		// Callers get the new instance because SwitchShip reassigns myGameObject before the old
		// object is destroyed.
		SwitchShip(i);
		return myGameObject;
	}

	public virtual void SwitchShip(int i){
		// Loads the prefab named Spaceship plus the index (i = 3 gives Spaceship3) and places it
		// under the same parent at the position saved in Awake.
		myGameObject = (GameObject)Instantiate((GameObject)Resources.Load("Spaceship" + i,typeof(GameObject)));
		otherTransform = myGameObject.transform;
		otherTransform.parent = myTransform.parent;
		otherTransform.position = shipPosition;
		// Removes the whole old object, not just this component, so only the new instance remains.
		Destroy(this.gameObject);
	}

	public virtual void Start(){
		myTransform = transform;
		// position is a struct copy, so the changed z must be written back to the transform.
		Vector3 position = myTransform.position;
		position.z = 3.1586f;
		myTransform.position = position;

		// Loops until Fly changes the wrap mode; spaceship2 plays at 0.65 speed.
		myGameObject.animation[thisName].wrapMode = WrapMode.Loop;

		if(thisName == "spaceship2")
			myGameObject.animation[thisName].speed = .65f;

		myGameObject.animation.Play();
		gamegod = GameGod.instance;
		
		// The tutorial sign is used only when GameGod reports zero sections.
		if(gamegod.numberOfSections == 0)
			tutorialSpaceShip = true;
		else tutorialSpaceShip = false;

		GameGod.instance.IAmShip(this);	//register
	}

	//this is to facilitate in the shake camera so we can shake properly
	public virtual Transform RetrieveArt(){
		// Returns the model object, which after a switch is the new instance.
		return myGameObject.transform;
		//this is considered art for facilitation purposes
	}

	//no thats what you want, not what you get
	public virtual void Taken(){
		return;
	}

	public virtual void BlowUp(){
		myGameObject.animation.Stop();

		for(int i = 0; i < spaceShipParts.Length;i++){
			spaceShipParts[i].sharedMaterial = blackMaterial;
		}

		// Index 1 must exist; that part and its children are deactivated.
		spaceShipParts[1].gameObject.SetActiveRecursively(false); //this is to get rid of the color of the particle
		myParticles.Stop();	//reference to the particle system

		// Removes only this component; the blackened model stays in the scene.
		Destroy(this);	//thats it you are on your own gg refrences now
	}

	public virtual void Fly(){
		myParticles.Play();

		// Once lets the current cycle finish and then stop; spaceship3 keeps looping.
		if(thisName != "spaceship3")
			myGameObject.animation[thisName].wrapMode = WrapMode.Once;//start anim

		if(thisName == "spaceship4")	//since this ship doesn't need to blow up a good chunk of the way across the screen
			EncryptedPlayerPrefs.SetInt("NoSpaceWar",1);

		//turn on tut text
		if(tutorialSpaceShip)
			StartCoroutine(RemoveTutorial());

		if(developmentMode)	//to make coin trails for level design purposes
			StartCoroutine(DropCoins());
	}

	public virtual IEnumerator RemoveTutorial(){
		thisTime = Time.time;
		// Waits 2 seconds before showing the sign, then 9 more before hiding it; thisTime is reset
		// between the two waits.
		while(Time.time - thisTime < 2){
			yield return null;
		}
		tutorialSign.enabled = true;
		thisTime = Time.time;
		while(Time.time - thisTime < 9){
			yield return null;
		}	
		tutorialSign.enabled = false;
		//turn off sign
	}

	public virtual IEnumerator DropCoins(){
		// An empty object at the origin is the parent of every coin; thisCoin is then reused to
		// hold each coin instance.
		thisCoin = new GameObject("CoinPrefab");	//sorta like an empty but more specific
		coinParent = thisCoin.transform;
		coinParent.position = new Vector3(0,0,0);	//everything is parented to this transform
		//this speeds up performance
		thisCoin= (GameObject)Instantiate((GameObject)Resources.Load("Coin" ,typeof(GameObject)));
		lastCoin = myTransform.position;
		thisCoin.transform.position = lastCoin - coinDelay;
		thisCoin.transform.parent = coinParent;

		while(developmentMode){
			// A coin drops each time the ship has moved at least 0.3 units right of the last drop,
			// e.g. last drop at x 4.7 and ship at x 5.0, and it is placed at the ship's position
			// minus coinDelay. The loop ends once developmentMode is false, which LowFuel sets.
			if(myTransform.position.x - lastCoin.x >= .3f){
				thisCoin= (GameObject)Instantiate((GameObject)Resources.Load("Coin" ,typeof(GameObject)));
				lastCoin = myTransform.position;
				thisCoin.transform.position = lastCoin - coinDelay;
				thisCoin.transform.parent = coinParent;
			}yield return null;
		}

	}

	public virtual void Flip(bool t){
		if(t){
			// A negative speed plays the clip backward; in both branches the magnitude is random
			// between 1.1 and 2.
			myGameObject.animation[myGameObject.animation.clip.name].speed = -Random.Range(1.1f,2f); 
			myGameObject.animation.Play();
		}else{
			myGameObject.animation[myGameObject.animation.clip.name].speed = Random.Range(1.1f,2f);
			myGameObject.animation.Play();
		}
	}

	public virtual void LowFuel(){
		developmentMode = false;	//if we ever call developmentmode, makes us stop that
		// Returns to looping after Fly set Once, and the exhaust particles stop.
		myGameObject.animation[thisName].wrapMode = WrapMode.Loop;
		myGameObject.animation.Play();
		myParticles.Stop();
	}

}
