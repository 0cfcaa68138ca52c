/*
 * Steers a ball rigidbody by hand. Each physics step clamps the x and y velocity, recomputes a
 * steering force from time to time in DetectPhysics, and applies it through SimulatePhysics scaled
 * by realMass. Collisions set the state that DetectPhysics reads: a hit on layer 18 or 10 reflects
 * the ball and records that body as the one to pull toward, while other hits set kicked so the
 * ball falls under GameGod's field. OnCollisionExit clears the contact flags.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class SoccerBall : MonoBehaviour {
	public GameObject myAnimation;
	public bool animate;
	public bool parachute;
	public Transform parachuteDropObject;
	public MeshRenderer parachuteRenderer;
	public float velocityLimit = .7f;
	public float realMass = 1f;
	public bool follow;
	public Transform followWho;
	public float maxFollowDistance;
	public float minFollowDistance;
	public float frameCounter;
	public AudioSource myAudioSource;
	public AudioClip ballSound;
	public bool kicked;
	public Transform myPlanet;
	public float forgetTest;
	public bool visibleNow;
	public float timer;
	public bool canSleep = true;
	private Transform myTransform;
	private GameObject myGameObject;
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
	private bool destroying;
	private bool asteroid;
	private bool parachuteClosed;
	public void Awake() {
		myTransform = transform;
		myRigidbody = rigidbody;
		
	}
	public void Start() {
		visibleNow = true;
		alive = true;
		myAudioSource.clip = ballSound;
		// Squared once so they can be compared with squared 2D distances, e.g. 3 becomes 9; running
		// Start twice would square them again.
		maxFollowDistance *= maxFollowDistance;
		minFollowDistance *= minFollowDistance;
		gamegod = GameGod.instance;
		myGameObject = gameObject;
		if (parachute) myAnimation.animation["paraclose"].speed = 2.5f;
		else if (myGameObject.name == "b") realMass = 3f;
		
		// Starting kicked makes DetectPhysics take the free-flight branch, since myPlanet is only
		// set by a collision.
		kicked = true;
	}
	/// <summary>
	/// Every 5 seconds while unseen, a squared speed under 0.5 (about 0.71 speed) turns the ball
	/// kinematic and sets alive false, which also stops FixedUpdate.
	/// </summary>
	public IEnumerator TurnIntoKinematic() {
		while (alive && !visibleNow) {
			timer = Time.time;
			while (Time.time - timer < 5) yield return null;
			if (myRigidbody.velocity.sqrMagnitude < .5f && !visibleNow) {
				alive = false;
				myRigidbody.isKinematic = true;
			}
		}
	}
	public void FixedUpdate() {
		if (alive) {
			// Each axis is clamped on its own, and z is zeroed whenever a clamp fires: with limit
			// 0.7, (1.2, 0.3, 0.1) becomes (0.7, 0.3, 0).
			if (myRigidbody.velocity.x > velocityLimit) {
				myRigidbody.velocity = new Vector3(velocityLimit, myRigidbody.velocity.y, 0);
			}
			else if (myRigidbody.velocity.x < -velocityLimit) {
				myRigidbody.velocity = new Vector3(-velocityLimit, myRigidbody.velocity.y, 0);
			}
			if (myRigidbody.velocity.y > velocityLimit) {
				myRigidbody.velocity = new Vector3(myRigidbody.velocity.x, velocityLimit, 0);
			}
			else if (myRigidbody.velocity.y < -velocityLimit) {
				myRigidbody.velocity = new Vector3(myRigidbody.velocity.x, -velocityLimit, 0);
			}
			// The force is recomputed every 21 steps in free flight and every 6 on contact; in
			// between, the last currentForce keeps being applied.
			if (!touchingPlanet) {
				if (frameCounter > 20) {
					frameCounter = 0;
					DetectPhysics();
				}
			}
			else if (frameCounter > 5) {
				frameCounter = 0;
				DetectPhysics();
			}
			SimulatePhysics();
			frameCounter++;
		}
	}
	public IEnumerator UpdateParachute() {
		if (parachuteClosed) {
			myGameObject.animation.Stop();
			yield break;
		}
		// Eases 20% per call toward facing -z with the up axis opposite the pull.
		myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(new Vector3(0, 0, -1), -currentForce), 0.2f);
		yield return null;
	}
	public void DetectPhysics() {
		// The force is rebuilt from zero; the unkicked branch overwrites any follow force.
		currentForce = new Vector3(0f, 0f, 0f);
		if (animate) myAnimation.animation["rock"].speed = myRigidbody.angularVelocity.z * 0.5f;
		if (follow) {
			thisVector = Subtract2d(followWho.position, myTransform.position);
			// Offset (3,0) with squared limit 4 gives 9 ≥ 4, so force (12,0,0); inside
			// minFollowDistance nothing is added.
			if (SqrMagnitude2d(thisVector) >= maxFollowDistance) currentForce += thisVector * 4f;
			else if (!(SqrMagnitude2d(thisVector) <= minFollowDistance)) currentForce += thisVector * 2.5f;
		}
		if (!touchingPlanet) {
			if (kicked) {
				orbitime += Time.deltaTime;
				currentForce += gamegod.PhysicsHereObj(myTransform.position) * 0.7f; 
				// The pull toward y = 0 is added after the 0.3 scale; at y = 2 it is (0,-0.6,0).
				currentForce *= 0.3f;
				currentForce += -new Vector3(0, myTransform.position.y * 0.3f, 0);
			}
			else {
				currentForce = Subtract2d(myPlanet.position, myTransform.position);
				forgetTest = currentForce.sqrMagnitude;
				// Dividing by squared length strengthens the pull nearby: offset (0.5,0) gives
				// (2,0,0).
				if (forgetTest > .6f) kicked = true;
				else currentForce = currentForce / forgetTest * 1f;
			}
		}
		else {
			// realMass scales this here and again in SimulatePhysics.
			if (!asteroid)
				currentForce += Subtract2d(thisTransform.position, myTransform.position) * realMass * 0.3f;
			else currentForce += Subtract2d(thisTransform.position, myTransform.position) * 0.1f;
		}
	}
	public void SimulatePhysics() {
		myRigidbody.AddForce(currentForce * realMass);
	}
	public IEnumerator Kill() {
		yield break;
	}
	public void OnCollisionEnter(Collision c) {
		thisGO = c.gameObject;
		myAudioSource.volume = 1f;
		myAudioSource.pitch = Random.Range(1f, 1.5f);
		if (myAudioSource.enabled) myAudioSource.Play();
		// Objects named "b" get only the sound, and "a" keeps touchingPlanet false; velocity
		// mirrors about the first contact normal.
		if (thisGO.layer == 18 || thisGO.layer == 10) {
			if (thisGO.name == "a") asteroid = true;
			if (thisGO.name == "b") return;
			orbitime = 0;
			thisTransform = thisGO.transform;
			myPlanet = thisTransform;
			myRigidbody.velocity = Vector3.Reflect(myRigidbody.velocity, c.contacts[0].normal);
			if (!asteroid) touchingPlanet = true;
		}
		else if (thisGO.layer == 16) {
			// Velocity becomes exactly the contact normal, a push of length 1.
			myRigidbody.velocity = c.contacts[0].normal;
			kicked = true;
		}
		else if (thisGO.layer == 25) {
			StartCoroutine(Kill());
			myRigidbody.velocity = c.contacts[0].normal;
			kicked = true;
		}
		else {
			// The normal is added to the current velocity rather than replacing it.
			myRigidbody.velocity = myRigidbody.velocity + c.contacts[0].normal;
			kicked = true;
		}
	}
	public void OnCollisionExit(Collision c) {
		thisGO = c.gameObject;
		// Leaving any body on these layers returns DetectPhysics to free flight.
		if (thisGO.layer == 18 || thisGO.layer == 10) {
			asteroid = false;
			touchingPlanet = false;
		}
	}
	public void ParachuteFunction() {
		parachuteClosed = true;
		// With the collider off, no further collision callbacks arrive.
		myGameObject.collider.enabled = false;
		realMass = 3f;
		velocityLimit = .7f;
	}
	public void ParachuteFunction2() {
		parachuteRenderer.enabled = false;
	}
	public void OnDestroy() {
		PrepareForDestroy();
	}
	public void PrepareForDestroy() {
		destroying = true;
		StopAllCoroutines();
	}
	/// <summary>
	/// Vector3 arguments convert to Vector2, so z is dropped and the result lies in the xy plane.
	/// </summary>
	public Vector3 Subtract2d(Vector2 v, Vector2 v2) {
		return new Vector3(v.x - v2.x, v.y - v2.y, 0);
	}
	public float SqrMagnitude2d(Vector2 v) {
		return v.x * v.x + v.y * v.y;
	
}
}
