/*
 * Runs one pooled rescue creature through drifting, landing, following, being carried and being
 * delivered. Awake and Start cache offsets and detach the art, shadow, balloon and fakeParent, so
 * Update can place them from myTransform each frame. TurnOn and TurnOff move the creature in and
 * out of play, with hair borrowed from gamegod. While airborne, FixedUpdate applies the field from
 * gamegod. OnCollisionEnter picks, by the other object's layer, a landing, a knock, safe ground or
 * boarding a ship. The coroutines run the timed transitions, all gated by the shared beingSaved,
 * touchingPlanet, attracted and safe flags.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class SpaceChick : MonoBehaviour {
	
	public GameObject myAnimation;
	public Transform myTransform;
	public Transform chickHead;
	public Transform helpBalloon;
	public GameGod gamegod;
	private MeshRenderer helpRenderer;
	private bool balloonOn;
	private Vector3 helpBalloonLocalPos;
	public GameObject myGO;
	/// <summary>
	/// Counts FixedUpdate steps since currentForce was last fetched from gamegod; Jump sets it to 6
	/// so that the next step queries again.
	/// </summary>
	private int physicsFrame;
	private Vector3 currentForce;
	private Rigidbody myRigidbody;
	private bool alive;
	/// <summary>
	/// True from a landing until Jump, Hurt, a lost ground ray or a reset; while set, FixedUpdate
	/// walks along the surface instead of applying the field.
	/// </summary>
	private bool touchingPlanet;
	private GameObject thisGO;
	private Transform thisTransform;
	private float orbitime;
	private Vector3 thisVector;
	private bool asteroid;
	private RaycastHit hit;
	/// <summary>
	/// Seconds since the last jump, knock or save. Update stops growing it at 0.15, and PlanetPull
	/// adds no force until it reaches 0.1.
	/// </summary>
	private float jumpCounter;
	private float planetGravity = 1.5f;
	private float holdMultiplier;
	public bool imConfused;
	public bool menuVersion;
	private bool askedForArrow;
	public Transform p1;
	public bool attracted;
	public bool attract;
	private int playerWhoPicked;
	private Transform myHair;
	private Vector3 hairSize;
	public bool available;
	private Transform playerSaving;
	private SpaceChickShip thisShip;
	private Vector3 tmp;
	private float jumpTime;
	/// <summary>
	/// Number of planet or grass colliders being touched: raised on enter, lowered on exit and
	/// floored at 0. Landing logic runs only for the first contact.
	/// </summary>
	private int numberOfContacts;
	private float jumpForce;
	/// <summary>
	/// Frame counter that throttles raycasts in Update: every third frame while airborne, every
	/// sixth while walking after the player.
	/// </summary>
	private int lookForPlanet;
	public float velocityLimit = 0.7f;
	private Vector3 lastNormal;
	private float myZ;
	/// <summary>
	/// Direction from the creature toward the surface it stands on, with z zeroed; walking velocity
	/// is built perpendicular to it.
	/// </summary>
	private Vector3 planetNormal;
	private float myHeight;
	public bool canSleep = true;
	private bool physicsObject;
	private bool repeatRotation;
	private LayerMask layerMask;
	public ParticleSystem love;
	public Transform myArt;
	public Transform myShadow;
	/// <summary>
	/// Offsets captured in Awake while art and shadow are still children; Update rebuilds their
	/// world positions from them after Start detaches them.
	/// </summary>
	private Vector3 localArtPosition;
	private Vector3 localShadowPosition;
	public bool safe;
	public bool help;
	private Vector3 myScale;
	private Vector3 planetScale;
	/// <summary>
	/// Detached transform that Update copies onto the landed surface while help is set. The body is
	/// parented to it so it rides a moving surface.
	/// </summary>
	public Transform fakeParent;
	/// <summary>
	/// True while carried or boarding a ship; it blocks FixedUpdate, most of Update and collision
	/// landing.
	/// </summary>
	private bool beingSaved;
	private int blinkCounter;
	private float thisTime;
	private float timeCounter;
	private bool hasHair;
	private Quaternion helpBalloonRot;
	public ShadowObject shadow;
	public bool instantPlay;

	// snippets
	private MeshRenderer myRenderer;
	private bool kinematic;
	private bool awake;
	private bool start;
	private bool visibleNow;
	private int hairType;

	// functions

	public void Awake(){

		// Makes repeated calls no-ops, so the local offsets are read only once, before Start
		// unparents art, shadow and balloon.
		if(awake)
			return;
		
		awake=true;

		localArtPosition = this.myArt.localPosition;
		localShadowPosition = this.myShadow.localPosition;

		helpBalloonLocalPos = this.helpBalloon.localPosition;
		this.myGO = this.gameObject;
		this.myRenderer = (MeshRenderer)this.myGO.renderer;
		this.myRigidbody = this.rigidbody;


		// Without instantPlay the component stays disabled, so Update and FixedUpdate do not run
		// until TurnOn enables it.
		if(!instantPlay)
			this.enabled = false;
		
		// World rotation kept so TurnOn can restore the balloon after earlier use changed it.
		helpBalloonRot = helpBalloon.rotation;
	}
	
	// awake

	public void Start(){

		// TurnOn calls Start directly, so this guard keeps a reused creature from detaching and
		// resetting its parts again.
		if(start)
			return;
		
		start=true;
		
		// The balloon is unparented so it does not turn with the body; Update and TurnOnBalloon
		// place it at the offset from chickHead.
		this.helpBalloon.parent = null;
		this.helpRenderer = (MeshRenderer)this.helpBalloon.renderer;
	
		this.myAnimation.animation["help"].speed = 0.5f ;
		this.myAnimation.animation["Hurt"].speed = 1f ;
		this.myAnimation.animation["Hold"].speed = 2f ;
		
		this.myTransform = this.transform;
		this.myZ = this.myTransform.position.z;
		// Body height in world units. Rays use it as their length, and half of it is the distance
		// from the centre to the feet.
		this.myHeight = this.myTransform.lossyScale.y;
		this.alive = true;
		this.myRigidbody.isKinematic = false;
		this.kinematic = false;
		this.myArt.parent = null;
		this.myShadow.parent = null;
		this.fakeParent.parent = null;
		this.numberOfContacts = 0;
		this.myScale = this.myTransform.lossyScale;
		this.fakeParent.localScale = new Vector3(1,1,1);
		this.balloonOn = true;
		this.helpRenderer.enabled = true;
		
		love.Play();

		// Particles are started and then deactivated unless instantPlay is set; HoldTimed and
		// Follow activate them later.
		if(!instantPlay)
			this.love.active  = false;

		this.myAnimation.animation.Stop();

		this.p1 = gamegod.Player1Transform();
	}

	// start

	public void TurnOff(){
		
		// Returns the creature to the pool. The hair goes back to gamegod with the scale saved in
		// TurnOn, and all state flags are cleared.
		this.shadow.ForceRequest(false);
		
		if(this.hasHair){
			
			this.gamegod.RetrieveHair(this.myHair);
			this.myHair.localScale = this.hairSize;
		}
		
		if(this.balloonOn)
			this.TurnOffBalloon();
		
		this.attracted = false;
		this.hasHair = false;
		this.beingSaved = false;
		this.safe = false;
		this.help = false;
		this.enabled = false;
		this.touchingPlanet = false;
		// Art, shadow and body are lifted 100 units out of view instead of being deactivated;
		// because enabled is now false, Update no longer pulls the art back.
		Vector3 artPosition = this.myArt.position;
		artPosition.y = artPosition.y + 100;
		this.myArt.position = artPosition;
		Vector3 shadowPosition = this.myShadow.position;
		shadowPosition.y = shadowPosition.y + 100;
		this.myShadow.position = shadowPosition;
		this.available = true;
		this.fakeParent.parent = null; 
		this.myTransform.parent = null; 
		this.helpBalloon.parent = null;
		this.myArt.parent = null;
		Vector3 myPosition = this.myTransform.position;
		myPosition.y = myPosition.y + 100;
		this.myTransform.position = myPosition;
		this.myAnimation.animation.Stop();
	} // turnoff

	public void TurnOn(Vector3 v){

		// Runs setup when a pooled creature is turned on before Unity has called Start; the guard
		// makes later calls no-ops.
		this.Start();
		
		this.visibleNow = false;
		this.myRigidbody.isKinematic = false;
		this.kinematic = false;
		this.attracted = false;
		this.touchingPlanet = false;
		this.playerWhoPicked = 0;
		
		this.love.active = false;
		
		// Layer 24 is the unsaved layer; Save switches it to 11 and ResetChick back to 24.
		this.myGO.layer = 24;
		this.myHair = gamegod.AskHair();
		string hairname = this.myHair.gameObject.name;
		
		
		// Reads the number after the first four characters of the hair object's name: one digit at
		// index 4 for five-character names, two digits otherwise. Digits "12" give 12, which
		// IdentifyHair maps to 2. Non-digits make int.Parse throw.
		if(hairname.Length == 5)	
			this.hairType = int.Parse(string.Empty + hairname[4]);

		else	
			this.hairType = int.Parse(string.Empty+ hairname[4]+ hairname[5]);
	
	
		hairType = IdentifyHair(hairType);

		this.hasHair = true;
		// Scale and local position are read before reparenting to chickHead and written back
		// after, so the hair keeps them; hairSize also restores the scale in TurnOff.
		this.hairSize = this.myHair.localScale;
		Vector3 hairPosition = this.myHair.localPosition;
		this.myHair.rotation = this.chickHead.rotation;
		this.myHair.parent = this.chickHead;
		this.myHair.localScale = this.hairSize;
		this.myHair.localPosition = hairPosition;

		this.myGO.collider.enabled = true;
		this.beingSaved = false;
		this.alive = true;
		this.safe = false;
		this.help = false;
		this.enabled = true;
		this.available = false;
		
		this.myTransform.position = v;
		
		this.myRenderer.enabled = true;
		this.helpBalloon.rotation = helpBalloonRot;
		this.shadow.ForceRequest(true);

	} // turnon

	/// <summary>
	/// Folds hair numbers 1 to 14 into types 1, 2 or 3, and anything else into 0; the type is
	/// reported to gamegod when a ship is boarded.
	/// </summary>
	public int IdentifyHair(int hairN){ // 1,2,3,4,5,6,7,8,9,10,11,12,13,14 
		switch(hairN){
			case 1 : return 1;
			case 2 : return 1;
			case 3 : return 3;
			case 4 : return 2;
			case 5 : return 2;
			case 6 : return 3;
			case 7 : return 1;
			case 8 : return 1;
			case 9 : return 3;
			case 10 : return 2;
			case 11 : return 1;
			case 12 : return 2;
			case 13 : return 2;
			case 14 : return 3;
			default : return 0;
		}
	} // end identifyhair

	public void OnBecameVisible(){
		
		// Records visibility so LoveIfVisible starts following only once the renderer has been
		// seen. With attract set, following starts right away.
		this.visibleNow = true;
		
		if(this.attract)
			StartCoroutine(this.Follow(p1));
		
		gamegod.trigger("名牌香水", 2);
		gamegod.maskTrigger(2);
	}

	public void LoveIfVisible(){
		// Follow acts only while attracted is false, so repeated calls start following just once.
		if(this.visibleNow) StartCoroutine(this.Follow(p1));
	}

	// On visible

	public void FixedUpdate() {
		// Nothing runs while beingSaved, because the body is kinematic and parented to the carrier
		// or moving into a ship.
		if(!this.beingSaved){
		if(this.touchingPlanet){
			// On the ground, only safe or attracted creatures walk; one calling for help is
			// kinematic on fakeParent and stays still.
			if(this.safe || this.attracted){
				// Safe creatures walk over grass (layer 10) and attracted ones over planet (layer
				// 18).
				if(this.safe) this.layerMask = (1 << 10); else if(this.attracted) this.layerMask = (1 << 18); 

				if(this.kinematic)
					return;
				
				// Velocity is zeroed every step so that RunPlanet sets it fresh from the current
				// normal.
				this.myRigidbody.velocity = new Vector3(0,0,0);
				
				// A ray of half the body height toward the surface; a hit means the creature is
				// still standing.
				if(Physics.Raycast(this.myTransform.position, this.planetNormal, out hit, this.myHeight*.5f, layerMask)){
					this.lastNormal = this.planetNormal;
					this.planetNormal = -hit.normal;
					this.planetNormal.z = 0;
					
					if(asteroid){
						Vector3 asteroidPoint = hit.point;
	
						// On asteroids, the normal is averaged with the previous one, and position
						// and rotation are eased instead of snapped. With smoothDeltaTime 0.02,
						// the factors are 0.6 for position and 0.2 for rotation. The feet are held
						// 0.02 inside half height from the hit point.
						this.planetNormal = this.SNVector3Lerp(this.planetNormal, this.lastNormal, 0.5f);	
						
						this.myTransform.position = this.SNVector3Lerp(this.myTransform.position, asteroidPoint - (this.planetNormal*((this.myHeight*.5f) - 0.02f)), 30*Time.smoothDeltaTime);
						this.myTransform.rotation = Quaternion.Lerp(this.myTransform.rotation, Quaternion.LookRotation(Vector3.forward, -new Vector3(planetNormal.x,planetNormal.y,0)), 10*Time.smoothDeltaTime );
					} else this.myTransform.rotation = Quaternion.LookRotation(Vector3.forward, -new Vector3(planetNormal.x,planetNormal.y,0));
		
					
					this.RunPlanet();
				}

				else{	// não estou encostado no planeta
					// No surface within half height, so the creature falls off: z rotation is
					// unfrozen, and the next step applies airborne physics.
					touchingPlanet = false;
					this.myRigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
				
					this.myAnimation.animation.Play("Hurt");
				}
			}
		} else {
			
			// The field is queried when the counter reaches 5 and reused on the five steps
			// between, so queries happen every sixth step.
			if(physicsFrame >= 5){
				
				this.currentForce = this.gamegod.PhysicsHereObj(this.myTransform.position);
				
				// Outside the menu, x is held between -50 and -11 by a push equal to the
				// overshoot. At x = -53 it adds +3 in x; at x = -8 it adds -3.
				if(!menuVersion) if(this.myTransform.position.x < -50)
					this.currentForce += new Vector3(-50-this.myTransform.position.x,0,0) ; else
					
					if(this.myTransform.position.x > -11)
						this.currentForce += new Vector3(-11-this.myTransform.position.x,0,0) ; 
				
				
				physicsFrame = 0;
				this.PlanetPull(currentForce);
			}	else{
				this.PlanetPull(currentForce);
				physicsFrame++;
			}
			
		}
		}
	} // fupdate

	/// <summary>
	/// Component-wise absolute ratio of v1 to v2; a zero component in v2 gives an infinite or NaN
	/// result.
	/// </summary>
	public Vector3 ConvertScale(Vector3 v1, Vector3 v2){
		v1.x = this.MathAbs(v1.x/v2.x);
		v1.y = this.MathAbs(v1.y/v2.y);
		v1.z = this.MathAbs(v1.z/v2.z);
		return(v1);
	}

	public void TurnOffBalloon(){
		this.helpRenderer.enabled = false;
		this.balloonOn = false;
	}

	public void TurnOnBalloon(){
		this.helpRenderer.enabled = true;
		this.balloonOn = true;
		// Placed at once, so the balloon does not show for a frame at its last position.
		helpBalloon.position = chickHead.TransformPoint(helpBalloonLocalPos);
	}

	// Update is called once per frame
	public void Update () {
		
		// Art and shadow are detached, so they follow the body here each frame; the shadow takes
		// only position, not rotation.
		this.myArt.position = this.myTransform.TransformPoint(this.localArtPosition);
		this.myArt.rotation = this.myTransform.rotation;
		this.myShadow.position = this.myTransform.TransformPoint(this.localShadowPosition);
			
		// While calling for help, fakeParent tracks the landed surface, so a moving surface
		// carries the creature with it.
		if(this.help){
			this.fakeParent.position = this.thisTransform.position;
			this.fakeParent.rotation = this.thisTransform.rotation;
			
			// balões
			this.helpBalloon.position = chickHead.TransformPoint(helpBalloonLocalPos);
		} // end if help
		
		if(!beingSaved){
		if(!touchingPlanet){
			
			
			// Every third airborne frame, a 5-unit ray along the velocity looks for a planet
			// ahead. If it finds one, the feet are turned slowly toward the direction of travel.
			// The frames between repeat that turn at four times the rate.
			if(lookForPlanet >= 2){
				
				lookForPlanet = 0;
				repeatRotation = false;
				
				if(Physics.Raycast(this.myTransform.position, this.myRigidbody.velocity, 5, 1 << 18)){
					this.myTransform.rotation = Quaternion.Lerp(this.myTransform.rotation, Quaternion.LookRotation(Vector3.forward, -this.myRigidbody.velocity), Time.smoothDeltaTime );
					repeatRotation = true;
				} 
				
			} else {
				if(repeatRotation)
					this.myTransform.rotation = Quaternion.Lerp(this.myTransform.rotation, Quaternion.LookRotation(Vector3.forward, -this.myRigidbody.velocity), 4*Time.smoothDeltaTime );
				lookForPlanet++;
			}

			if(jumpCounter < 0.15f)
				jumpCounter += Time.deltaTime;
			
			// Each axis is clamped to plus or minus velocityLimit on its own, so diagonal speed
			// can reach limit times √2, about 0.99 with the default 0.7.
			if(this.myRigidbody.velocity.x > velocityLimit){
				Vector3 velocity = this.myRigidbody.velocity;
				velocity.x = velocityLimit;
				this.myRigidbody.velocity = velocity;
			}
			else if(this.myRigidbody.velocity.x < -velocityLimit){
				Vector3 velocity = this.myRigidbody.velocity;
				velocity.x = -velocityLimit;
				this.myRigidbody.velocity = velocity;
			}
			
			if(this.myRigidbody.velocity.y > velocityLimit){
				Vector3 velocity = this.myRigidbody.velocity;
				velocity.y = velocityLimit;
				this.myRigidbody.velocity = velocity;
			}
			else if(this.myRigidbody.velocity.y < -velocityLimit){
				Vector3 velocity = this.myRigidbody.velocity;
				velocity.y = -velocityLimit;
				this.myRigidbody.velocity = velocity;
			}
				
			// Airborne with exactly one contact means a touch that did not land it. TryAgain
			// switches the collider off for a frame, so the surface can register again as a new
			// contact.
			if(this.numberOfContacts == 1) 
				this.StartCoroutine(this.TryAgain());
		
		
		} // not touchingplanet
		
		else if(attracted){
				
				
				// Within 0.75 units of the player's x, the creature counts as under the player.
				// Every sixth frame it jumps if it has one contact, its last jump is over a second
				// old, and a 2-unit ray up and forward hits layer 16.
				if(Mathf.Abs(p1.position.x - this.myTransform.position.x) < 0.75f){ // está em cima
					
					if(lookForPlanet >= 5){
						lookForPlanet = 0;
						if(this.numberOfContacts == 1 && Time.time - jumpTime > 1 &&
						Physics.Raycast(this.myTransform.position, this.myTransform.TransformDirection(
						new Vector3(0.5f,1,0)), out hit, 2, (1 << 16)))
							
							this.Jump();
					}else lookForPlanet++;
					
				}
				
				else{
				
					// Away from the player, it jumps only when the same ray hits a planet whose
					// centre lies on the player's side, so it hops toward the player.
					if(lookForPlanet >= 5){
						lookForPlanet = 0;
					if(this.numberOfContacts == 1 && Time.time - jumpTime > 1 &&
						Physics.Raycast(this.myTransform.position, this.myTransform.TransformDirection(
							new Vector3(0.5f,1,0)), out hit, 2, (1 << 18))){
						
						if(p1.position.x > this.myTransform.position.x){
							
							if(hit.transform.position.x > this.myTransform.position.x)
								this.Jump();
						}
						
						else if(p1.position.x < this.myTransform.position.x){
							
							if(hit.transform.position.x < this.myTransform.position.x)
								this.Jump();
						}
					}
						
					}else lookForPlanet++;
					
				}
				
			}	
	} // end if else - is not beingsaved
	} // update

	/// <summary>
	/// Default carry-offset scale of 1.
	/// </summary>
	public bool Hold(Transform t, Quaternion rot, int i){
		this.holdMultiplier = 1;
		return(this.Hold(t,rot,i, 1));
	}

	public bool Hold(Transform t, Quaternion rot, int i, float e){
		// Pickup is refused once safe, or during the half second after being knocked loose. The
		// player index is kept so that ChickSavedBy can credit the delivery; the return value
		// tells whether the pickup was accepted.
		if(!this.safe && !this.imConfused){
			this.holdMultiplier = e;
			this.StartCoroutine(HoldTimed(t, rot));
			this.playerWhoPicked = i;
			return(true);
		} else return(false);
	} // hold

	IEnumerator TryAgain(){
		this.myRigidbody.collider.enabled = false;
		yield return null;
		
		// The collider comes back only if the creature was not picked up during that frame,
		// because carrying keeps it off.
		if(!this.beingSaved)
			this.myRigidbody.collider.enabled = true;
	}

	IEnumerator HoldTimed(Transform t, Quaternion rot){
	
		// Carrying makes the body kinematic, turns its collider off and parents it to t. For 0.7 s
		// it eases 40% per frame toward the carry offset and 30% toward t's rotation. The loop
		// ends early if Hurt clears beingSaved.
		this.thisTime = Time.time;
		this.myRigidbody.isKinematic = true;
		this.kinematic = true;
		this.love.active = true;
		this.playerSaving = t;
		this.myRigidbody.collider.enabled = false;
		this.numberOfContacts = 0;
		this.beingSaved = true;
		this.help = false;
		this.TurnOffBalloon();
		this.myAnimation.animation.Play("Hold");
		this.myTransform.parent = t;
		
		while(Time.time - this.thisTime < 0.7f && this.beingSaved){
			this.myTransform.localPosition = SNVector3Lerp(this.myTransform.localPosition, new Vector3(-0.6378896f,0.173106f,0)*this.holdMultiplier, 0.4f);
			this.myTransform.rotation = Quaternion.Lerp(this.myTransform.rotation, t.rotation, 0.3f);
			yield return null;
		}

		// Snaps to the final offset and asks for the arrow; askedForArrow lets Hurt remove the
		// arrow if the creature is knocked loose.
		if(this.beingSaved){
			
			this.myTransform.parent = t;
			this.myTransform.rotation = t.rotation;
			this.myTransform.localPosition = new Vector3(-0.6378896f,0.173106f,0)*this.holdMultiplier;
			this.gamegod.ActivateArrow(this.myTransform);
			this.askedForArrow = true;
		}
	} //holdtimed

	IEnumerator SaveTimed(){
		
		this.thisTime = Time.time;
		// The ship's collider is disabled and the creature is placed one unit in front of the ship
		// in z. For 1.2 s it then moves 20% of the way toward the ship in x and y each frame.
		this.thisShip.NoCollider();
		
		Vector3 chickPosition = this.myTransform.position;
		chickPosition.z = this.thisShip.myTransform.position.z - 1;
		this.myTransform.position = chickPosition;
		
		
		while(Time.time - this.thisTime < 1.2f){
			this.myTransform.position = this.SNVector3Lerp(this.myTransform.position - new Vector3(0,0,-1), this.thisShip.myTransform.position - new Vector3(0,0,-0.5f), 0.2f);
			yield return null;
		} // while
		
		// TurnOff clears beingSaved, so it is set again afterwards to keep collision handling off
		// until the next TurnOn.
		this.TurnOff();
		this.beingSaved = true;
		this.StartCoroutine(this.thisShip.Fly());
		this.TurnOffBalloon();
	} // end savetimed

	public void Jump(){
		// Resetting jumpCounter holds PlanetPull off for 0.1 s, so the launch is not cancelled at
		// once by the field. The launch speed is twice velocityLimit away from the surface, and
		// physicsFrame 6 forces a fresh field query.
		this.jumpCounter = 0;
		this.jumpTime = Time.time;
		this.myAnimation.animation.Play("Hurt");
		this.myRigidbody.velocity = new Vector3(0,0,0);
		if(!asteroid) this.myRigidbody.velocity = -this.planetNormal*velocityLimit*2 ; else this.myRigidbody.velocity = -this.planetNormal*velocityLimit*2 ;
		this.jumpForce = (-this.planetNormal.x)*2;
		this.touchingPlanet = false;
		this.physicsFrame = 6;
		this.myRigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
		
	} // end jump

	public void PlanetPull(Vector3 v){
		// The field is scaled by planetGravity plus a horizontal jump push. A field of (0,-2,0)
		// with jumpForce 1 gives a force of (1,-3,0).
		if(!this.touchingPlanet && this.jumpCounter >= 0.1f){
			this.myRigidbody.AddForce(v*this.planetGravity + new Vector3(this.jumpForce,0,0));
		} // if fora do planeta
	}

	public void RunPlanet(){
		// (-n.y, n.x) is the normal turned 90°, the surface tangent. A normal of (0,-1) gives
		// (1,0), walking toward +x at 0.8 when attracted and 0.5 when safe. The added force
		// presses the creature into the surface.
		if(this.attracted) this.myRigidbody.velocity =  new Vector3(-this.planetNormal.y,this.planetNormal.x,0)*.8f; 
		else this.myRigidbody.velocity =  new Vector3(-this.planetNormal.y,this.planetNormal.x,0)*.5f;
		if(!asteroid) this.myRigidbody.AddForce(this.planetNormal*9); else  this.myRigidbody.AddForce(this.planetNormal*7);
	}

	/// <summary>
	/// The knock direction is always local (-1,0.7,0) times 40, whatever vector is passed in; a
	/// creature that follows the player keeps its particles.
	/// </summary>
	public void Hurt(Vector3 v){
		if(!attracted) this.love.active = false;
		
		if(askedForArrow){
			gamegod.DeactivateArrow();
			askedForArrow = false;
		} 
		
		this.myTransform.parent = null;
		this.jumpCounter = 0;
		this.myRigidbody.isKinematic = false;
		this.kinematic = false;
		this.myRigidbody.velocity = new Vector3(0,0,0);
		this.touchingPlanet = false;
		this.help = false;
		this.TurnOffBalloon();
		this.myRigidbody.collider.enabled = true;
		v = this.myTransform.TransformDirection(-1,0.7f,0);
		this.myRigidbody.AddForce(v*40);
		this.myAnimation.animation.Play("Hurt");
		
		// Knocked loose from a carrier, the creature starts ImConfused, which makes Hold refuse
		// for 0.5 s.
		if(this.beingSaved){
			this.beingSaved = false;
			this.StartCoroutine(this.ImConfused());
		}
		
	} // end hurt

	IEnumerator ImConfused(){
		this.imConfused = true;
		this.thisTime = Time.time;
		while(Time.time - this.thisTime < 0.5f)
			yield return null;
		this.imConfused = false;
	} // end imconfused

	/// <summary>
	/// Drops the creature at its carrier's position, marked safe on layer 11, and lets physics run
	/// again. This needs playerSaving, which HoldTimed sets.
	/// </summary>
	public void Save(Vector3 v){
		this.myGO.layer = 11;
		this.love.active = false;
		this.safe = true;
		this.myTransform.parent = null;
		this.myTransform.position = this.playerSaving.position;
		this.myTransform.rotation = this.playerSaving.rotation;
		this.jumpCounter = 0;
		this.myRigidbody.isKinematic = false;
		this.kinematic = false;
		this.touchingPlanet = false;
		this.help = false;
		this.TurnOffBalloon();
		this.myRigidbody.collider.enabled = true;
		this.myAnimation.animation.Play("Hurt");
		this.beingSaved = false;
	}

	/// <summary>
	/// Undoes Save's layer and safe flag; OnCollisionExit calls it when a safe creature leaves
	/// grass.
	/// </summary>
	public void ResetChick(){
		this.myGO.layer = 24;
		this.love.active = false;
		this.safe = false;
		this.jumpCounter = 0;
		this.myRigidbody.isKinematic = false;
		this.kinematic = false;
		this.touchingPlanet = false;
		this.help = false;
		this.TurnOffBalloon();
		this.myRigidbody.collider.enabled = true;
		this.myAnimation.animation.Play("Hurt");
		this.beingSaved = false;		
	}

	public void OnCollisionEnter(Collision c){
		this.thisGO = c.gameObject;
		
		if(this.thisGO.layer == 18 && !this.help && !this.beingSaved){
			
			this.numberOfContacts++;
			
			if(!this.touchingPlanet)
			{
				// A surface named "a" counts as an asteroid. One named "b" sets physicsObject and
				// ends handling here without landing, although the contact is still counted.
				if(this.thisGO.name == "a") this.asteroid = true;
				else this.asteroid = false;
				
				if(!this.asteroid){
					if(this.thisGO.name == "b"){
						this.physicsObject = true;
						return;
					} else this.physicsObject = false;
				}
				
				// On the asteroid path, physicsObject still holds its value from an earlier
				// contact.
				if(this.physicsObject && !this.attracted) return;	
				if(this.numberOfContacts > 1) return;
				
				this.myRigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
				
				// The contact normal is checked with a full-height ray and flipped if that ray
				// finds no planet.
				this.planetNormal = -c.contacts[0].normal; 
				if(!Physics.Raycast(this.myTransform.position, this.planetNormal, this.myHeight, 1 << 18) ) this.planetNormal = -this.planetNormal ;
				
				// Not following: the feet are snapped half the height from the hit point. The
				// rotation is set so down lies along the normal, and x and y euler angles are
				// stripped to keep it in the plane.
				if(!this.attracted){
				
				// hit
				if(Physics.Raycast(this.myTransform.position, this.planetNormal, out hit, this.myHeight*.5f, 1 << 18)){
					
					this.planetNormal.z = 0;
					this.myTransform.position = hit.point-(this.planetNormal*(this.myHeight*.5f));
					this.myTransform.rotation = Quaternion.FromToRotation(Vector3.down, this.planetNormal);
					Vector3 angles = this.myTransform.eulerAngles;
					angles.y = 0;
					this.myTransform.eulerAngles = angles; 
					angles = this.myTransform.eulerAngles;
					angles.x = 0;
					this.myTransform.eulerAngles = angles;
					
					this.lastNormal = this.planetNormal;
					this.planetNormal = -hit.normal;
					this.planetNormal.z = 0;
					
					if(this.asteroid){
						Vector3 asteroidPoint = hit.point;
						this.myTransform.position = asteroidPoint - this.planetNormal*((this.myHeight*.5f));
						this.thisTransform = hit.transform;
					}else{
						this.myTransform.rotation = Quaternion.LookRotation(Vector3.forward, -new Vector3(this.planetNormal.x,this.planetNormal.y,0));
						this.thisTransform = this.thisGO.transform;
					}
				} else{ // ! hit
										
					this.myTransform.rotation = Quaternion.LookRotation(Vector3.forward, -new Vector3(this.planetNormal.x,this.planetNormal.y,0));
					this.thisTransform = this.thisGO.transform;
				} // ! hit
				
				// The creature becomes kinematic, calls for help with the balloon, and rides
				// fakeParent.
				this.help = true;
				this.myAnimation.animation.Play("help");
				this.timeCounter = 0;
				this.myRigidbody.isKinematic = true;
				this.kinematic = true;
				this.fakeParent.position = this.thisTransform.position;
				this.fakeParent.rotation = this.thisTransform.rotation;
				this.myTransform.parent = this.fakeParent;
				this.TurnOnBalloon();
			} else { // if it is attracted
					
				// Following: it lands still dynamic and plays run2, so FixedUpdate walks it after
				// the player.
				this.planetNormal = -c.contacts[0].normal;
				if(!Physics.Raycast(this.myTransform.position, this.planetNormal, this.myHeight, 1 << 18) ) this.planetNormal = -this.planetNormal ;
				this.planetNormal.z = 0;
				this.myTransform.rotation = Quaternion.FromToRotation(Vector3.down, this.planetNormal);
				this.myRigidbody.isKinematic = false;
				this.kinematic = false;
					this.thisTransform = c.transform;
					this.myAnimation.animation.Play("run2");
				} // if it is attracted
				
				this.alive = false;
				this.orbitime = 0;
				this.touchingPlanet = true;
				this.lookForPlanet = 0;
				this.jumpForce = 0;
				
			} // if touchingplanet
		} // if planet
		
		
		
		else if(this.thisGO.layer == 15 && !this.help && !this.beingSaved)
			this.myRigidbody.AddForce(c.contacts[0].normal*20);
			
		
		
		else if(this.thisGO.layer == 10){ // grass
			
			// The first grass contact lands the creature as safe and walking, and reports the save
			// to gamegod.
			this.numberOfContacts++;
			
			if(!this.touchingPlanet && this.numberOfContacts == 1)
			{
			this.attracted = false;
			this.myRigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
			this.myAnimation.animation.Play("run");
			
			this.planetNormal = -c.contacts[0].normal; 
			if(!Physics.Raycast(this.myTransform.position, this.planetNormal, this.myHeight, 1 << 10) ) this.planetNormal = -this.planetNormal ;
			this.planetNormal.z = 0;
			this.myTransform.rotation = Quaternion.FromToRotation(Vector3.down, this.planetNormal);
			
			this.safe = true;
			
			this.myRigidbody.isKinematic = false;
			this.kinematic = false;
				this.thisTransform = this.thisGO.transform;
						
			
			this.alive = false;
			this.orbitime = 0;
			this.touchingPlanet = true;
			this.lookForPlanet = 0;
			this.jumpForce = 0;
			
			this.gamegod.saveChick();
					
					
					
			bool isChicks4Life;
			bool isMenage;
			bool isGoldDigger;
					
			// Each setThisShopItem must come just before its isShopItemBought, since the query
			// reads the item last set.
			gamegod.setThisShopItem("chicks4life");
			isChicks4Life = !gamegod.isShopItemBought();
					
					gamegod.setThisShopItem("menage");
					isMenage = !gamegod.isShopItemBought();
					
					gamegod.setThisShopItem("goldDigger");
					isGoldDigger = !gamegod.isShopItemBought();
					
					// At most one branch runs, in priority order. Each sets isNotShowType to 1, 2
					// or 3, logs, and clears its own saveChick flag so it fires only once.
					if(gamegod.is3chicks() && isChicks4Life && gamegod.saveChick3 && !gamegod.isNotShowHXHB)
					{
						// 显示 好心有好报
						
						gamegod.isNotShowType = 1;
						Debug.Log("该版本不显示《好心有好报》界面");
						gamegod.saveChick3 = false;
					}
					else if(gamegod.checkChickShips() >= 2 && isMenage && gamegod.saveChick2 && !gamegod.isNotShowZYYB)
					{
						// 显示 左拥右抱
						 
						gamegod.isNotShowType = 2;
						Debug.Log("该版本不显示《左拥右抱》界面");
						gamegod.saveChick2 = false;
					}
					else if(isGoldDigger && gamegod.saveChick1 && !gamegod.isNotShowTJZ)
					{
						// 淘金者
						gamegod.isNotShowType = 3;
						Debug.Log("该版本不显示《淘金者》界面");
						gamegod.saveChick1 = false;
					}
			}
			
			// if numberOfContacts == 1
			
		} // layer == grass
		
		
			
		else if(this.thisGO.layer == 9){ // shipdrag
			
			// A ship already taken is ignored, so only one creature boards it. playerWhoPicked is
			// 0 if the creature was never carried since TurnOn.
			this.thisShip = (SpaceChickShip)thisGO.GetComponent("SpaceChickShip");
			
			if(!thisShip.taken){				
				
				this.thisShip.Taken();
				gamegod.ReportEvent(3, 0, hairType);
				gamegod.ChickSavedBy(playerWhoPicked);
				this.StartCoroutine(this.SaveTimed());}
			
		} // shipdrag
		
		else if(this.thisGO.layer == 25 && !this.safe){ // hurt
			// Hurt surfaces (layer 25) no longer affect a creature once it is safe.
			this.Hurt(c.contacts[0].normal);
		} // hurt
	}
	
	IEnumerator Follow(Transform t){
		
		// Only the first call acts. The collider is off for one frame while following begins, then
		// the body is dynamic again and lands later through the attracted branch.
		if(!this.attracted){
			this.attracted = true;
			this.p1 = t;	
			this.love.active = true;
			this.help = false;
			this.TurnOffBalloon();
			this.touchingPlanet = false;
			this.myGO.collider.enabled = false;
			yield return null;
			this.myRigidbody.isKinematic = false;
			this.kinematic = false;
			this.myGO.collider.enabled = true;
		}
		
	}
	
	public void OnCollisionExit(Collision c){
		
		thisGO = c.gameObject;
		
		if(thisGO.layer == 18){ 
			// planet
			this.numberOfContacts--;
			// Exits are always counted, but enters on layer 18 are skipped during help or
			// carrying, so the floor keeps the count from going negative.
			if(this.numberOfContacts < 0) this.numberOfContacts = 0;
			
		} // end layer 18
		
		else if(thisGO.layer == 10){
			// grass
			this.numberOfContacts--;
			if(this.numberOfContacts < 0) this.numberOfContacts = 0;
			
			if(safe) ResetChick();
			
		 // end layer 10
		}
	}
	
	public Vector3 Subtract2d(Vector2 v, Vector2 v2){ 
		return(new Vector3(v.x - v2.x, v.y - v2.y, 0)); 
	}
	
	public float SqrMagnitude2d(Vector2 v){
		return(v.x*v.x + v.y*v.y);
	}
	
	/// <summary>
	/// Interpolates only x and y and keeps from.z, so depth never changes. The factor is not
	/// clamped, and values above 1 overshoot. From (0,0,5) to (10,4,0) at 0.5 gives (5,2,5).
	/// </summary>
	public Vector3 SNVector3Lerp(Vector3 from, Vector3 to, float howMuch){
		return(new Vector3((to.x - from.x)*howMuch + from.x, (to.y - from.y)*howMuch + from.y, from.z)); }
	
	public float MathAbs(float f){
		if(f < 0) f *= -1;
		return(f);
	}
}
