/*
 * Drives an enemy that lands on planets, runs along their surface, watches for players and jumps
 * toward them. Start either removes the pirate, swaps it for a regular pirate, or initialises it.
 * FixedUpdate keeps a grounded pirate pinned to the surface and running, or applies the field
 * force from GameGod while it is airborne. Update tracks players only while the pirate is grounded
 * and visible, and collisions handle landing and death. touchingPlanet, planetNormal,
 * numberOfContacts and lookForPlanet are shared between these callbacks and decide which path each
 * one takes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpacePirate : MonoBehaviour {
	
	public GameObject myAnimation;
	private Transform myTransform;
	private GameGod gamegod;
	/// <summary>
	/// Cycles 0 to 5, and both branches of FixedUpdate apply the pull each step; Jump sets it to 6
	/// so the next step resets it to 0.
	/// </summary>
	private int physicsFrame;
	private Vector3 currentForce;
	private Rigidbody myRigidbody; 
	private bool alive;
	private bool touchingPlanet; 
	private GameObject thisGO;
	private Transform thisTransform;
	private float orbitime;
	private Vector3 thisVector;
	private bool asteroid;
	private RaycastHit hit;
	private float jumpCounter;
	private float planetGravity=1.5f;
	private Transform collisionAxis; 
	private ParticleSystem liquidParticles;
	private Transform liquidParticlesT;
	/// <summary>
	/// A hard hit kills when Dot(contact normal, relative velocity) exceeds this value: 1.5 for
	/// bigGuy, 1.3 otherwise.
	/// </summary>
	private float forceForDeath;
	private Transform powT;
	private GameObject powG;
	private bool dead;
	public ParticleSystem runSmoke;
	private float jumpTime;
	/// <summary>
	/// Current contacts with layers 18 or 10; exactly one contact gates jumping and starts
	/// TryAgain.
	/// </summary>
	private int numberOfContacts;
	private float jumpForce;
	/// <summary>
	/// Frame counter while grounded and visible: the sight and jump check runs when it reaches 5,
	/// so it runs once every sixth frame.
	/// </summary>
	private int lookForPlanet;
	/// <summary>
	/// Squared distance from the planet's centre at landing; the pirate counts as grounded while it
	/// stays within this plus 0.01.
	/// </summary>
	private float distanceToPlanet;
	private Vector3 playerPosition;
	public GameObject exclamation;
	private MeshRenderer exclamationRenderer;
	
	private float p1distance;
	private float p2distance;
	private Transform p1;
	private Transform p2;
	private bool multiplayer;
	
	
	public float velocityLimit = 1.5f;
	
	private bool goLeft;
	public int realMass = 1;
	public bool follow;
	public Transform followWho;
	public float maxFollowDistance;
	public float minFollowDistance;
	private bool hasSight;
	private float visionDistance;
	private bool physicsObject;
	private Vector3 lastNormal;
	private float myZ;
	private Vector3 planetNormal;
	private float myHeight;
	private Vector3 patrolPoint;
	public bool canSleep=true;
	
	private bool repeatRotation;
	public LayerMask planetMask;
	public bool bigGuy;
	
	/// <summary>
	/// Set only in the full setup branch of Start, so collisions are ignored until then.
	/// </summary>
	private bool available; 
	
	private Rigidbody thisRigidbody;
	
	public Transform myArt;
	
	private Vector3 localArtPosition;
	
	
	public void Start () {
		gamegod=GameGod.instance;
		myTransform=transform;
		// With no sections the pirate removes itself; a bigGuy with fewer than 7 sections is
		// replaced by a regular pirate loaded from Resources.
		if(gamegod.numberOfSections<1){
			dead=true;
			Destroy(gameObject);
		}else if (bigGuy && gamegod.numberOfSections<7){
			
			
			GameObject instantiatedObject = (GameObject)Instantiate(Resources.Load("SpacePirate", typeof(GameObject)));
			
			Transform spawnTransform = instantiatedObject.transform;
			Vector3 spawnPosition = spawnTransform.position;
			spawnPosition.x=myTransform.position.x;
			spawnPosition.y=myTransform.position.y;
			spawnTransform.position=spawnPosition;
			spawnTransform.rotation=myTransform.rotation;
			// The replacement keeps this x, y and rotation, is nudged 0.04 down along its own
			// axis, shares the parent and gets a fixed local z.
			spawnTransform.position=spawnTransform.position+spawnTransform.TransformDirection(new Vector3(0,-0.04f,0));
			spawnTransform.parent=myTransform.parent;
			Vector3 spawnLocalPosition = spawnTransform.localPosition;
			spawnLocalPosition.z=0.01470637f;
			spawnTransform.localPosition=spawnLocalPosition;
			
			dead=true;
			Destroy(gameObject);
		}else{
			p1=gamegod.Player1Transform();
			p2=gamegod.Player2Transform();
			multiplayer=gamegod.multiplayer;
			available=true;
			exclamationRenderer=(MeshRenderer)exclamation.renderer;
			
			myAnimation.animation["land"].speed=2;
			myAnimation.animation["Hurt"].speed=1.7f;	
			// Squared here so it can be compared with squared distances.
			maxFollowDistance*=maxFollowDistance;
			
			liquidParticles=gamegod.liquidParticles;
			liquidParticlesT=liquidParticles.transform;
			
			myZ=myTransform.position.z;
			myHeight=myTransform.lossyScale.y;
			
			myRigidbody = rigidbody; 
			alive=true;
			
			// The art is moved out from under the pirate; Update places it at the stored offset
			// every frame, and death parents it back.
			localArtPosition=myArt.localPosition;
			myArt.parent=myTransform.parent;
			
			patrolPoint=myTransform.position;
			exclamationRenderer.enabled=false;
			exclamation.animation.Stop();
			
			powT=gamegod.powT;
			powG=powT.gameObject;
			runSmoke.active=false;
			smokeActive=false;
			if(bigGuy) forceForDeath=1.5f; else forceForDeath=1.3f;
		}
	}
	
	private bool visibleNow;
	public bool p1Stealth;
	public bool p2Stealth;
	
	public void OnBecameVisible(){
		visibleNow=true;
		runSmoke.active=true;
		smokeActive=true;
	}
	public void OnBecameInvisible(){
		if(gamegod.gameover)return;
		visibleNow=false;
		runSmoke.active=false;
		smokeActive=false;
	}
	
	public void FixedUpdate(){
	
		if(dead)return;
		
		if(touchingPlanet){
			myRigidbody.velocity=new Vector3(0,0,0);
			
			// On "a" or "b" objects, a ray 0.7 heights long into layer 18 re-reads the surface.
			// The new normal is blended halfway with the previous one.
			if(asteroid || physicsObject) if(Physics.Raycast(myTransform.position,planetNormal,out hit,myHeight*0.7f,(1<<18))){
				lastNormal=planetNormal;
				planetNormal=-hit.normal;
				planetNormal.z=0;
				Vector3 hitPoint = hit.point;
				planetNormal=SNVector3Lerp(planetNormal,lastNormal,(0.5f));
				// Pulls toward a point half a height minus 0.02 above the hit point. At a
				// smoothDeltaTime of 0.02 the factor is 0.6.
				myTransform.position=SNVector3Lerp(myTransform.position,hitPoint - (planetNormal*(myHeight*0.5f-0.02f)), 30*Time.smoothDeltaTime);
				myTransform.rotation=Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(Vector3.forward, -new Vector3(planetNormal.x, planetNormal.y, 0)), 10*Time.smoothDeltaTime);	
				RunPlanet();
			}else{
				// The surface ray missed, so the pirate becomes airborne and Z rotation is
				// unfrozen.
				touchingPlanet=false;
				myRigidbody.constraints= RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			}else if((myTransform.position-thisTransform.position).sqrMagnitude< distanceToPlanet+0.01f){
				
				// On a regular planet the normal points at the planet's centre. For example, with
				// a landing squared distance of 4, the pirate stays grounded out to about 2.0025.
				planetNormal= -(myTransform.position-thisTransform.position);
				myTransform.rotation = Quaternion.LookRotation(Vector3.forward, -new Vector3(planetNormal.x,planetNormal.y,0));
				RunPlanet();
			
			}else{
				// The pirate drifted beyond the landing distance, so it becomes airborne.
				if(!bigGuy && smokeActive) runSmoke.Stop();
				touchingPlanet=false;
				myAnimation.animation.Play("Hurt");
				myRigidbody.constraints= RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				
			}

		}else{
			if(physicsFrame>=5){
				physicsFrame=0;
				PlanetPull(currentForce);
			}else{
				PlanetPull(currentForce);
				physicsFrame++;
			}
		}
	}
	
	
	
	/// <summary>
	/// Toggles the collider off for one frame; Update starts a new run every visible airborne frame
	/// with exactly one contact.
	/// </summary>
	public IEnumerator TryAgain()
	{
		myRigidbody.collider.enabled=false;
		yield return null;
		myRigidbody.collider.enabled=true;
	}
	
	
	
	public void Update () {
		if(dead)return;
		
		// The art is positioned even while off-screen; everything after the visibility check needs
		// the pirate to be on camera.
		myArt.position=myTransform.TransformPoint(localArtPosition);
		if(!visibleNow)return;
		myArt.rotation=myTransform.rotation;
	
		if(!touchingPlanet){
			// Sampled here and applied in FixedUpdate through PlanetPull.
			currentForce=gamegod.PhysicsHereEnemy(myTransform.position);
			lookForPlanet=0;
			repeatRotation=false;
			// When a planetMask surface lies within 5 units along the velocity, the feet turn
			// toward the direction of motion; repeatRotation keeps that turning going once the ray
			// misses.
			if(Physics.Raycast(myTransform.position,myRigidbody.velocity,5,planetMask)){
				myTransform.rotation=Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(Vector3.forward, -myRigidbody.velocity),Time.smoothDeltaTime*5);	
				repeatRotation=true;
			}else{
				if(repeatRotation) myTransform.rotation=Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(Vector3.forward, -myRigidbody.velocity),4*Time.smoothDeltaTime);	
				lookForPlanet++;
			}
			// Jump resets this to 0; PlanetPull adds no force until it reaches 0.1.
			if(! (jumpCounter>=0.15f))jumpCounter+= Time.deltaTime;
			// Each axis is clamped on its own; with a limit of 1.5, (2, -3) becomes (1.5, -1.5).
			if(myRigidbody.velocity.x>velocityLimit){
				Vector3 limitedVelocity=myRigidbody.velocity;
				limitedVelocity.x=velocityLimit;
				myRigidbody.velocity=limitedVelocity;
			}else if(myRigidbody.velocity.x<-velocityLimit){
				Vector3 limitedVelocity=myRigidbody.velocity;
				limitedVelocity.x=-velocityLimit;
				myRigidbody.velocity=limitedVelocity;
			}
			if(myRigidbody.velocity.y>velocityLimit){
				Vector3 limitedVelocity=myRigidbody.velocity;
				limitedVelocity.y=velocityLimit;
				myRigidbody.velocity=limitedVelocity;
			}else if(myRigidbody.velocity.y<-velocityLimit){
				Vector3 limitedVelocity=myRigidbody.velocity;
				limitedVelocity.y=-velocityLimit;
				myRigidbody.velocity=limitedVelocity;
			}
			
			if(numberOfContacts==1) StartCoroutine(TryAgain());
		}else if(visibleNow){
			if(lookForPlanet>=5){
				// Vision range grows once a player is seen, so sight is kept at a longer distance
				// than it is gained. Only x distances are compared.
				if(multiplayer){
					if(!bigGuy){
						if(hasSight) visionDistance=3.2f; else visionDistance= 1;
					}else{
						if(hasSight) visionDistance=5; else visionDistance= 2;
					}
					
					p1distance=MathAbs(p1.position.x-myTransform.position.x);
					p2distance=MathAbs(p2.position.x-myTransform.position.x);
					 if(p1distance<visionDistance||p2distance<visionDistance){
						// The nearer player is targeted; if that player is stealthed, the method
						// returns before lookForPlanet resets, so the check repeats next frame.
						if(p1distance<p2distance){
							if(!p1Stealth) playerPosition=p1.position; else {
								exclamationRenderer.enabled=false;
								hasSight=false;
								return;
							}
						}else{
							if(!p2Stealth) {
								// p1distance holds the nearer distance, which the jump test below
								// uses.
								p1distance=p2distance;
								playerPosition=p2.position;
							}else{
								exclamationRenderer.enabled=false;
								hasSight=false;
								return;
							}
						}
						if(!hasSight) {
							exclamationRenderer.enabled=true;
							exclamation.animation.Play();
						}
						if(playerPosition.x>=myTransform.position.x)goLeft=false; else goLeft=true;
						hasSight=true;
					}else{
						// With no player in range the pirate heads for patrolPoint, its position
						// at Start.
						playerPosition=patrolPoint;
						if(playerPosition.x>=myTransform.position.x)goLeft=false; else goLeft=true;
						lookForPlanet=0;
						if(hasSight){
							exclamationRenderer.enabled=false;
							exclamation.animation.Stop();
						}
						hasSight=false;
					}
				}else{
					// While player 1 is stealthed, goLeft and hasSight keep their previous values.
					if(!p1Stealth){
						if(!bigGuy){
							if(hasSight) visionDistance=2; else visionDistance= 0.8f;
						}else{
							if(hasSight) visionDistance=5; else visionDistance= 2;
						}
						p1distance=MathAbs(p1.position.x-myTransform.position.x);
					
						 if(p1distance<visionDistance){
							
							playerPosition=p1.position;
							if(!hasSight) {
								exclamationRenderer.enabled=true;
								exclamation.animation.Play();
							}
							
							if(playerPosition.x>=myTransform.position.x)goLeft=false; else goLeft=true;
							hasSight=true;
						}else{
							playerPosition=patrolPoint;
							if(playerPosition.x>=myTransform.position.x)goLeft=false; else goLeft=true;
							lookForPlanet=0;
							if(hasSight){
								exclamationRenderer.enabled=false;
								exclamation.animation.Stop();
							}
							hasSight=false;
						}
					}
				}
				
				lookForPlanet=0;
				// Jumps need exactly one contact and more than one second since the last jump.
				if(numberOfContacts==1 && Time.time-jumpTime>1)
				{
				
				// Close to a target that is higher, the pirate treats it as being on the left. A
				// 2-unit ray up and forward in layer 18 then compares the hit object's y position.
				if(p1distance<0.4f){
					if(playerPosition.y>myTransform.position.y) goLeft=true;
					if(Physics.Raycast(myTransform.position,myTransform.TransformDirection(new Vector3(0.5f,1,0)),out hit,2, (1<<18))){
						if(!goLeft){
							
							if(!(hit.transform.position.y<=myTransform.position.y  -0.1f )) Jump();
						}else{
							if(!(hit.transform.position.y>=myTransform.position.y +0.1f)) Jump();
							}
						
					}
				}else{
					// Farther away, a jump needs the hit object's x to lie more than 0.2 ahead on
					// the side set by goLeft.
					if(Physics.Raycast(myTransform.position,myTransform.TransformDirection(new Vector3(0.5f,1,0)),out hit,2, (1<<18))){
						if(!goLeft){
							if(!(hit.transform.position.x<=myTransform.position.x+0.2f)) Jump();
						}else{
							if(!(hit.transform.position.x>=myTransform.position.x-0.2f)) Jump();
							}
						
					}
				}
				}
			}else lookForPlanet++;
		}
	
	}
	
	public void Jump(){
		jumpTime=Time.time;
		jumpCounter=0;
		myAnimation.animation.Play("Hurt");
		if(hasSight) {
			exclamation.animation.Stop();
			exclamationRenderer.enabled=false;
		}
		myRigidbody.velocity=new Vector3(0,0,0);
		// The asteroid branches give the same speed: 4 along local up, or 7 for bigGuy.
		if(!bigGuy)
			if(!asteroid) myRigidbody.velocity=myTransform.TransformDirection(Vector3.up)*4; else myRigidbody.velocity=myTransform.TransformDirection(Vector3.up)*4;
			else
				if(!asteroid) myRigidbody.velocity=myTransform.TransformDirection(Vector3.up)*7; else myRigidbody.velocity=myTransform.TransformDirection(Vector3.up)*7;
				
					
		// Sideways push that PlanetPull adds while airborne, opposite to the normal's x.
		jumpForce=-planetNormal.x*2;
		touchingPlanet=false;
		physicsFrame=6;
		myRigidbody.constraints= RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		if(!bigGuy && smokeActive) runSmoke.Stop();
	}
	
	
	/// <summary>
	/// Force is v times 1.5 plus jumpForce times 1.3 on x; for example, planetNormal.x 0.5 gives
	/// jumpForce -1 and adds -1.3.
	/// </summary>
	public void PlanetPull(Vector3 v){
		if(!touchingPlanet)if(jumpCounter>=0.1f){
				myRigidbody.AddForce(v*planetGravity+new Vector3(jumpForce,0,0)*1.3f);
		}
	}
	
	public void RunPlanet(){
		
		// Speed is 0.45, or 0.7 for bigGuy, along local right, or along the tangent (-n.y, n.x) on
		// asteroids.
		if(!bigGuy)
			if(!asteroid) myRigidbody.velocity=myTransform.TransformDirection(Vector3.right)*0.45f; else myRigidbody.velocity=new Vector3(-planetNormal.y, planetNormal.x,0)*0.45f;
			else
				if(!asteroid) myRigidbody.velocity=myTransform.TransformDirection(Vector3.right)*0.7f; else myRigidbody.velocity=new Vector3(-planetNormal.y, planetNormal.x,0)*0.7f;
		
		// Presses toward the surface: 5 on "b" objects, 16 otherwise.
		if(physicsObject)myRigidbody.AddForce(planetNormal*5); else
		myRigidbody.AddForce(planetNormal*16);
	}
	
	private bool smokeActive;
	
	public void OnCollisionEnter (Collision c) { 
		if(!available)return;
		thisGO=c.gameObject;
		if(thisGO.layer==18 || thisGO.layer==10)
		{
			numberOfContacts++;
			// Landing runs when airborne, or on every new contact while on a "b" object.
			if(!touchingPlanet || physicsObject){
				if(!bigGuy && smokeActive)runSmoke.Play();
				if(thisGO.name=="a"){
					asteroid=true;
					if(!bigGuy && smokeActive)runSmoke.Stop();
				}else asteroid=false;	
				// If the pirate is on an asteroid, physicsObject keeps its previous value.
				if(!asteroid)if(thisGO.name=="b"){
					physicsObject=true;
					if(!bigGuy && smokeActive)runSmoke.Stop();
				}else physicsObject=false;
				
				myRigidbody.constraints= RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
				myAnimation.animation.Stop();
				myAnimation.animation.Play("land");
				myAnimation.animation.PlayQueued("run");
				// The contact normal is flipped to point into the surface, then flipped back if a
				// ray one height long hits nothing in planetMask.
				planetNormal=-c.contacts[0].normal;
				if(!Physics.Raycast(myTransform.position,planetNormal,myHeight,planetMask)) planetNormal=-planetNormal;
				planetNormal.z=0;
				myTransform.rotation=Quaternion.FromToRotation(Vector3.down, planetNormal);
				// Zeroing the x and y Euler angles keeps the pirate turned only within the 2D
				// plane.
				Vector3 landingAngles=myTransform.eulerAngles;
				landingAngles.y=0;
				myTransform.eulerAngles=landingAngles;
				landingAngles=myTransform.eulerAngles;
				landingAngles.x=0;
				myTransform.eulerAngles=landingAngles;
				
				if(hasSight){
					exclamation.animation.Play();
					exclamationRenderer.enabled=true;
				}
			
				thisTransform=thisGO.transform;
				distanceToPlanet= (myTransform.position-thisTransform.position).sqrMagnitude;
				alive=false;
				orbitime=0;
				touchingPlanet=true;
				
				lookForPlanet=0;
				jumpForce=0;
			}else{
				bool simpleObjectCollided=false;
				bool physicsObjectCollided=false;
				if(thisGO.name=="a") simpleObjectCollided=true; else if(thisGO.name=="b") physicsObjectCollided=true;
				// While grounded on another planet, a hit from an "a" or "b" object kills when the
				// impact exceeds forceForDeath; 1.4 kills a regular pirate but not a bigGuy.
				if(simpleObjectCollided || physicsObjectCollided) if(!(Vector3.Dot(c.contacts[0].normal,c.relativeVelocity) <= forceForDeath)){
					if(visibleNow){
						StartCoroutine(gamegod.CameraFocus(myTransform.position, 3));
		  				StartCoroutine(gamegod.SlowMotionMoment());
					}
					if(simpleObjectCollided) if(bigGuy)  gamegod.ReportEvent(4,7,1); else gamegod.ReportEvent(4,6,1); 
					else if(physicsObjectCollided) if(bigGuy)  gamegod.ReportEvent(4,7,2); else gamegod.ReportEvent(4,6,2); 					
					
					Vector3 burstPosition=liquidParticlesT.position;
					burstPosition.x=myTransform.position.x;
					burstPosition.y=myTransform.position.y;
					liquidParticlesT.position=burstPosition;
					
					// GameGod's shared liquid burst is moved to this x, y, keeping its own z.
					liquidParticles.Simulate(.005f,true);
					liquidParticles.Play(true);
					// The art is parented back so deactivation hides it too.
					myArt.parent=myTransform;
					
					Vector3 powPosition=powT.position;
					powPosition.x=myTransform.position.x;
					powPosition.y=myTransform.position.y;
					powT.position=powPosition;
					powG.animation.Play();
					gameObject.SetActiveRecursively( false);
				}

			}
		}else if(thisGO.layer==26 || thisGO.layer==22){
				// Touching layer 26 or 22 kills at once, whatever the impact force.
				if(bigGuy) gamegod.ReportEvent(4,7,3); else gamegod.ReportEvent(4,6,3);
				Vector3 burstPosition=liquidParticlesT.position;
				burstPosition.x=myTransform.position.x;
				burstPosition.y=myTransform.position.y;
				liquidParticlesT.position=burstPosition;
				
				liquidParticles.Simulate(.005f,true);
				liquidParticles.Play(true);
				myArt.parent=myTransform;
					
					Vector3 powPosition=powT.position;
					powPosition.x=myTransform.position.x;
					powPosition.y=myTransform.position.y;
					powT.position=powPosition;
					powG.animation.Play();
					gameObject.SetActiveRecursively( false);
					
		}
	}
	
	public void OnCollisionExit (Collision c) {
		thisGO=c.gameObject;
		if(thisGO.layer==18 || thisGO.layer==10)
		{
			// Unlike the enter handler, this decrement does not check available.
			numberOfContacts--;
		}
	}
	
	public Vector3 Subtract2d (Vector2 v, Vector2 v2) { return new Vector3(v.x-v2.x,v.y-v2.y,0);}
	public float MathAbs (float f) {if(f<0) f*=-1;return f;}
	public float SqrMagnitude2d (Vector2 v) { return v.x*v.x+v.y*v.y; }
	
	/// <summary>
	/// Lerps only x and y, keeps from.z and does not clamp; from (0,0,5) to (2,4,1) at 0.5 gives
	/// (1,2,5).
	/// </summary>
	public Vector3 SNVector3Lerp(Vector3 from, Vector3 to, float howMuch)
	{
		return new Vector3(((to.x-from.x) * howMuch)+from.x, ((to.y-from.y) * howMuch)+from.y, from.z);
	}
	
	/// <summary>
	/// The art is parented elsewhere after Start, so it is destroyed separately; dead stops both
	/// update loops.
	/// </summary>
	public void PrepareForDestroy(){
		Destroy(myArt.gameObject);
		dead=true;
	}
	
	public void OnDestroy () {
	}
	
	
	public void Main () {}
}
