/*
 * Drives a turret that aims and fires a missile at whichever player is nearer along x. Start pins
 * the ship's depth, records the bazooka and missile placement, parks the missile and freezes the
 * turret animation. While the ship is visible, a coroutine runs once per frame: it counts how long
 * a layer-16 body stays in contact, turns the bazooka toward a player within 3 units, and fires
 * when a ray along the bazooka hits layer 16. Collision callbacks set the contact flag that the
 * coroutine reads.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BombShip : MonoBehaviour
{
	private RaycastHit hit; //Temporary variable
	public Transform myTransform;
	public GameObject myGameObject;
	public Transform bazooka;
	private Quaternion bazookaRotation;
	public GameGod gamegod;
	public ParticleSystem shotParticles;
	public bool p2Stealth;
	public bool p1Stealth;
	private Transform thisHit;
	private GameObject thisHitGO;
	private bool runRoutine;
	private float myZ; 
	private Vector3 lastNormal; //for smoothing the rotation
	private Transform myPlanet; //The input plane of this bombship
	private Vector3 myGravity; //The gravity I am applying to my ships
	private float distanceToPlanet; //How close the two are
	private Vector3 targetPos;
	private Quaternion thisRotation;
    private Vector3 thisVector3;
    private float thisfloat;
	private Vector3 missileLocal;
	private float p1distance;
	private float p2distance;
	private Transform p1;
	private Transform p2;
	private bool multiplayer;
	public LayerMask playerAndWorld;
	public GameObject cannon;
    private Rigidbody thisRigidbody;
	public Missile missile;
	private float missileZ;
	private AudioSource myAudioSource;
	public float runTime;
	public bool hesRunning;
	public GameObject thisGO;
	public AudioClip mySound;

	
	public virtual void Start() {
		gamegod = GameGod.instance; 
		// With fewer than two sections the object is destroyed and none of the setup below runs.
		if (gamegod.numberOfSections < 2) {Object.Destroy(gameObject); return;}
		Vector3 startPos = myTransform.position;
		startPos.z = 3.158607f;
		myTransform.position = startPos;
		bazookaRotation = bazooka.rotation;
		missileLocal = missile.myTransform.localPosition;
		missile.Deactivate(myTransform.parent);
		missileZ = missile.myTransform.position.z;
		myGameObject.animation["bombship"].speed = 0;
		// Casts one unit down from a point one unit above the ship, at the bazooka's depth;
		// whatever it hits becomes myPlanet.
		Physics.Raycast(new Vector3(myTransform.position.x, myTransform.position.y + 1, bazooka.position.z), myTransform.TransformDirection(Vector3.down), out hit, 1,262144);
		myPlanet = hit.transform;
		gamegod = GameGod.instance;
		multiplayer = gamegod.multiplayer;
		p1 = gamegod.Player1Transform();
		p2 = gamegod.Player2Transform();
		myAudioSource = (AudioSource)gameObject.AddComponent(typeof (AudioSource));
		myAudioSource.clip = mySound;
		myAudioSource.pitch = .5f;
	}

	
	public virtual void OnBecameVisible() {
		runRoutine = true;
		// Clearing runRoutine in OnBecameInvisible ends this loop on its next pass.
		StartCoroutine_Auto(Routine());
	}
	
	public virtual void OnBecameInvisible(){ runRoutine = false; }
	
	public virtual IEnumerator Routine() {
		while (runRoutine){
			if (hesRunning){
				runTime += Time.deltaTime; 
				// Reports only on the frame where the rounded time changes to a multiple of 3,
				// e.g. 2.49 to 2.51 rounds 2 to 3 and reports (int)2.51 = 2.
				if (Mathf.Round(runTime) % 3 == 0 && Mathf.Round(runTime - Time.deltaTime) != Mathf.Round(runTime)){gamegod.ReportEvent(15, (int)runTime, 0);
				}
			}
			
			p1distance = Mathf.Abs(myTransform.position.x - p1.position.x);
			// Scaling by 1000 keeps a stealthed player far outside the 3-unit aiming range.
			if (p1Stealth){p1distance *= 1000;}
			if (multiplayer) {
				p2distance = Mathf.Abs(myTransform.position.x - p2.position.x);
				if (p2Stealth){p2distance *= 1000;}
			} 
			else {
				// In single player, p2 is parked far away and given distance 200, so p1 wins the
				// comparison unless p1 is 200 or more away.
				p2.position = new Vector3(-2000, 0, 0);
				p2distance = 200;
			}
			
			if (p1distance < p2distance) {
				if (p1distance < 3) {AimAt(p1.position);}
			}
			else {if (p2distance < 3) {AimAt(p2.position);}}

						
			if (!missile.alive) {
				// The ray runs 5 units along the bazooka's up axis, and the hit transform is later
				// handed to the missile as its target.
				if (Physics.Raycast(myTransform.position, bazooka.TransformDirection(Vector3.up), out hit, 5, playerAndWorld)) {
					thisHit = hit.transform;
					thisHitGO = thisHit.gameObject;
					
					if (thisHitGO.layer == 16) {ShootMissile();}
				}
			}
			
			yield return null;
		}
	}
	
	public virtual void ShootMissile() {
		if(missile.MissileReady()){
			cannon.animation.Play();
			myAudioSource.Play();
			missile.Activate();
			shotParticles.Play();
			// The missile is placed at the offset recorded in Start, then its z is reset so it
			// stays on its original plane.
			missile.myTransform.position = bazooka.TransformPoint(missileLocal);
			Vector3 missilePos = missile.myTransform.position;
			missilePos.z = missileZ;
			missile.myTransform.position = missilePos;
			missile.Shot(bazooka.TransformDirection(Vector3.up), thisHit);
		}
	}
	
	public virtual void AimAt(Vector3 him) {
		targetPos = him;
		thisVector3 = new Vector3(targetPos.x, targetPos.y, myTransform.position.z) - myTransform.position;
		// With forward set to -z, the up vector points the bazooka's up axis at the target;
		// lerping by 1.7 × smoothDeltaTime eases the turn, about 0.028 per frame at 60 fps.
		thisRotation = Quaternion.LookRotation(new Vector3(0, 0, -1), thisVector3);
		thisRotation = Quaternion.Lerp(bazooka.rotation, thisRotation, 1.7f * Time.smoothDeltaTime);
		bazooka.rotation = thisRotation; 
		// The animation speed is zero, so the bazooka angle sets the frame: 90° gives time 1.8.
		myGameObject.animation["bombship"].time = bazooka.rotation.eulerAngles.z * .02f;
	}
	
	public virtual void OnCollisionEnter(Collision c) {
		thisGO = c.gameObject; 
		// The counter restarts at each new contact; on exit it stops counting but keeps its value.
		if(thisGO.layer == 16) {hesRunning = true; runTime = 0;}
	}
	public virtual void OnCollisionExit(Collision c) {
		thisGO = c.gameObject; 
		if(thisGO.layer == 16) {hesRunning = false;}
	}
	
	/// <summary>
	/// This is an unclamped lerp: from 2 to 4 with 0.5 gives 3, and amounts above 1 overshoot.
	/// </summary>
	public virtual float SNFloatLerp(float from, float to, float howMuch) {return (((to - from) * howMuch) + from);}
	
	public virtual Vector3 Subtract2d(Vector2 v, Vector2 v2) {return new Vector3(v.x - v2.x, v.y - v2.y, 0);}
	
	public virtual float MathAbs(float f) { if (f < 0) { f *= -1; } return f; }

	public virtual float SqrMagnitude2d(Vector2 v) {return v.x * v.x + v.y * v.y;}

	/// <summary>
	/// Only x and y are interpolated, and z stays at from.z.
	/// </summary>
	public virtual Vector3 SNVector3Lerp(Vector3 from, Vector3 to, float howMuch) {return new Vector3(((to.x - from.x) * howMuch) + from.x, ((to.y - from.y) * howMuch) + from.y, from.z);}

	public virtual void Main() {}
}
