/*
 * Moves a rigidbody that trails a target transform and draws a rope to it each frame. BladeStart,
 * or the object becoming visible, starts the Live coroutine, which runs while alive is true. Each
 * pass clamps the velocity, recomputes the force one frame in four, and applies the stored force
 * every frame. Touching a body on layer 18 swaps the gravity query for a pull toward that body,
 * and any collision exit undoes the swap.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Blade : MonoBehaviour {
	
	
	private Transform myTransform;
	public GameObject myAnimation;
	
	private GameGod gamegod;
	private int physicsFrame;
	private Vector3 currentForce;
	private Rigidbody myRigidbody;
	private bool alive;
	
	private bool touchingPlanet;
	
	private GameObject thisGO;
	private Transform thisTransform;
	private float orbitime;
	
	private Vector3 thisVector;
	
	public bool animate;
	private bool asteroid;
	
	private float thisDistance;
	
	public Laser myRope;
	public float velocityLimit = 0.4F;
	public float realMass = 1;
	
	public bool follow;
	public Transform followWho;
	public float maxFollowDistance;
	public float minFollowDistance;
	
	public Transform myArt;
	
	public bool canSleep = true;
	
	public virtual void Awake() {
		// Squared once so they can be compared with SqrMagnitude2d without a square root; 5 becomes
		// 25.
		maxFollowDistance *= maxFollowDistance;
		minFollowDistance *= minFollowDistance;
		
		gamegod = GameGod.instance;
		
		myTransform = transform;
		myRigidbody = rigidbody;
		alive = true;
		// The art is detached so Live can copy the position onto it; BladeEnd reattaches it.
		myArt.parent = null;
		
	}
	
	public virtual void BladeStart(Transform t) {
		Follow(t);
		alive = true;
		StopCoroutine("Live");
		StartCoroutine("Live");
		
	}
	public virtual void BladeEnd(Transform t) {
		alive = false;
		myArt.parent = myTransform;
		
	}
	
	public virtual void OnBecameVisible() {
		
		if( canSleep ) {
		alive = true;
		StopCoroutine("Live");
		StartCoroutine("Live");
		}
	}
	
	public virtual void OnBecameInvisible() {
			
		if( canSleep ) {
		alive = false;
		myRigidbody.Sleep();
		}
	}
	
	public virtual IEnumerator Live() {
		while( alive ) {
			
			
			
			
		myArt.position = myTransform.position;
		myRope.Run(followWho.position, myTransform.position, true);
				
				// Each of x and y is clamped to plus or minus velocityLimit on its own, while z is
				// left as it is; with a limit of 0.4, an x of 0.9 becomes 0.4.
				if(myRigidbody.velocity.x > velocityLimit) {
				Vector3 newv = myRigidbody.velocity;
				newv.x = velocityLimit;
				myRigidbody.velocity = newv;
				
			}else if(myRigidbody.velocity.x < -velocityLimit) {
				Vector3 newv = myRigidbody.velocity;
				newv.x = -velocityLimit;
				myRigidbody.velocity = newv;
				
			}
				
			if(myRigidbody.velocity.y > velocityLimit) {
				Vector3 newv = myRigidbody.velocity;
				newv.y = velocityLimit;
				myRigidbody.velocity = newv;
				
			}else if(myRigidbody.velocity.y < -velocityLimit) {
				Vector3 newv = myRigidbody.velocity;
				newv.y = -velocityLimit;
				myRigidbody.velocity = newv;
				
			}
				
			// physicsFrame cycles from 0 to 3, so the force is recomputed every fourth frame.
			if(physicsFrame == 3) {
				physicsFrame = 0;
				DetectPhysics();
			}else {
				physicsFrame++;
			}
			SimulatePhysics();
			yield return null;
		}
	}
	
	
	
	public virtual void Follow(Transform t) {
		followWho = t;
	}
	
	
	public virtual void DetectPhysics() {
		
		currentForce = new Vector3(0,0,0);
		
		
			if(animate)
			myAnimation.animation["rock"].speed = myRigidbody.angularVelocity.z * .5F;
			if(follow) {
				thisVector = Subtract2d(followWho.position, myTransform.position);
				thisDistance = SqrMagnitude2d(thisVector);
				
				if(thisDistance >= maxFollowDistance) {
				currentForce += thisVector * 4;
				}else if(thisDistance > minFollowDistance) {
				currentForce += thisVector * 3;
				}
			}
			
			if(!touchingPlanet) {
				// orbitime starts at 0 and is reset on contact, so for about a second the gravity
				// term is added and then the whole sum, follow pull included, is halved.
				if(orbitime > 1) {
				currentForce += gamegod.PhysicsHereObj(myTransform.position);
				}else {
				orbitime += Time.deltaTime;
				currentForce += gamegod.PhysicsHereObj(myTransform.position);
				currentForce *= .5F;
				}
			}else {
				if(!asteroid) {
				currentForce += Subtract2d(thisTransform.position, myTransform.position) * realMass * .5F;
				}else {
				currentForce += Subtract2d(thisTransform.position, myTransform.position) * .1F;
				}
				// Adds the force turned a quarter turn counterclockwise, scaled by 0.6, which
				// gives a sideways push.
				currentForce += new Vector3(-currentForce.y, currentForce.x, 0) * .6F;
			}
			
			
	}
	
	
	public virtual void SimulatePhysics() {
		// realMass multiplies again here, so the planet pull scales with realMass squared.
		myRigidbody.AddForce(currentForce * realMass);
	}
	
	public virtual void OnCollisionEnter(Collision c) {
		thisGO = c.gameObject;
		if(thisGO.layer == 18) {
			if(thisGO.name == "a") {
			asteroid = true;
			}
			orbitime = 0;
			thisTransform = thisGO.transform;
			touchingPlanet = true;
		}
	}
	
	/// <summary>
	/// Any exit clears both flags, whatever the layer.
	/// </summary>
	public virtual void OnCollisionExit() {
		asteroid = false;
		touchingPlanet = false;
		
	}
	
	/// <summary>
	/// Vector3 arguments convert implicitly to Vector2, which drops z.
	/// </summary>
	public virtual Vector3 Subtract2d(Vector2 v, Vector2 v2) {
		return new Vector3( v.x - v2.x, v.y - v2.y, 0);
	}
	
	
	public virtual float SqrMagnitude2d(Vector2 v) {
		return v.x * v.x + v.y * v.y;
	}
	
}
