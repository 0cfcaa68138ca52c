/*
 * Flies an enemy craft along +x while steering its height toward whichever player is nearer in x.
 * It aims its local up axis at a point one unit ahead and sets the rigidbody velocity along that
 * axis. SetScript caches shared game state; Start and Activate call it if it has not yet run.
 * FixedUpdate blends the aim height, rotation and speed each step. Collisions either nudge the aim
 * via col or call Die, after which the craft sinks until Activate revives it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyUFO : MonoBehaviour {
	
	//gamegod shortcut
	private GameGod gamegod;
	
	//gamegod gets
	private Transform player1;
	private Transform player2;
	
	public Transform myTransform;
	
	public GameObject prefabGameObject;
	
	//UFO local
	private Vector3 spaceshipGo;
	private Transform myTarget;
	private Rigidbody myRigidbody;
	
	//other local
	private bool multiplayer;
	private GameObject thisGO;
	private float myVelocity = 4;
	private bool moveAway = false;
	
	
	public Bazooka myBazooka;
	public bool hasBazooka = false;
	
	private float col = 0.0f;
	

	private bool dead = false;
	public Material normalMaterial;
	public Material blackMaterial;

	public bool flyUpFront = false;
	
	public MeshRenderer[] myRenderer;
	
	public ParticleSystem fire;
	
	private bool scriptSet = false;

	public void Start(){
		if(!scriptSet) SetScript();
	}
	
	public void SetScript(){
 	    scriptSet = true;
		gamegod = GameGod.instance;
		myTransform = transform;
		myRigidbody = rigidbody;
		multiplayer = gamegod.multiplayer;
		player1 = gamegod.Player1Transform();
		player2 = gamegod.Player2Transform();
		
		// Only craft that are not flyUpFront run the fire effect at five times speed.
		if(!flyUpFront) fire.playbackSpeed = 5;
		
		if(multiplayer){
			// A tie in x distance goes to player2.
			if(Mathf.Abs(myTransform.position.x - player1.position.x) < Mathf.Abs(myTransform.position.x - player2.position.x)){
				myTarget = player1;
			} else {
				myTarget = player2;
			}
		} else {
			myTarget = player1;
		}
	}

	/// <summary>
	/// Re-picks the nearer player every frame with the same rule as SetScript, so the target can
	/// switch mid-flight.
	/// </summary>
	public void Update () {
		if(multiplayer){
			if(Mathf.Abs(myTransform.position.x - player1.position.x) < Mathf.Abs(myTransform.position.x - player2.position.x)){
				myTarget = player1;
			} else {
				myTarget = player2;
			}
		} else {
			myTarget = player1;
		}
	}

	public void FixedUpdate () {
		if(!dead) {
			if(flyUpFront){
				// Aim height mirrors the craft across the target's y: craft at 2 and player at 5
				// aims for 8. spaceshipGo.y is eased toward that value, not set to it.
				spaceshipGo.y = SNFloatLerp(spaceshipGo.y, myTarget.position.y + (myTarget.position.y - myTransform.position.y), 10*Time.smoothDeltaTime);
			} else {
				spaceshipGo.y = SNFloatLerp(spaceshipGo.y, myTarget.position.y + (myTarget.position.y - myTransform.position.y) + col, 10*Time.smoothDeltaTime);
				// The ±3 collision offset decays toward zero at 15 per second of smoothed time,
				// fading over a few steps.
				if (col != 0) col = SNFloatLerp(col, 0.0f, 15*Time.smoothDeltaTime);
			}
		} else {
			// While dead the aim point sinks 10 units per second, tipping the nose down.
			spaceshipGo.y = spaceshipGo.y - 10*Time.smoothDeltaTime;
		}

		spaceshipGo.z = myTransform.position.z;

		// The aim point is always one unit ahead in x, so the craft heads along +x.
		spaceshipGo.x = myTransform.position.x + 1;
		
		// flyUpFront craft turn more slowly toward the aim point (0.4 against 0.6 per second).
		if(flyUpFront)myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.FromToRotation(Vector3.up, new Vector3(spaceshipGo.x, spaceshipGo.y, spaceshipGo.z) - myTransform.position), 0.4f * Time.smoothDeltaTime);
		else myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.FromToRotation(Vector3.up, new Vector3(spaceshipGo.x, spaceshipGo.y, spaceshipGo.z) - myTransform.position), 0.6f * Time.smoothDeltaTime);
		
		if(!flyUpFront){
			if(moveAway){
				myVelocity = SNFloatLerp(myVelocity, 0.5f, Time.deltaTime * 0.5f);
			} else {
				 // Behind the target by more than 0.5, speed eases toward 4. Up to 1 unit past the
				 // target it keeps its speed. Farther ahead it slows toward 0.5.
				 if(myTransform.position.x <= myTarget.position.x - 0.5f){
				 	myVelocity = SNFloatLerp(myVelocity, 4, 0.5f * Time.deltaTime);
				 } else if(myTransform.position.x <= myTarget.position.x + 1){
				 	
				 } else {
				 	myVelocity = SNFloatLerp(myVelocity, 0.5f, Time.deltaTime * 0.5f);
				 }
			}
		} else {
			// Here moving away speeds up toward 10. Within 2.5 units past the target speed eases
			// to 6, and beyond that to 1.8.
			if(moveAway){
				myVelocity = SNFloatLerp(myVelocity, 10, Time.deltaTime * 0.5f);
			} else {
				 if(myTransform.position.x <= myTarget.position.x - 0.5f){
				 	myVelocity = SNFloatLerp(myVelocity, 4, 0.5f * Time.deltaTime);
				 } else if(myTransform.position.x <= myTarget.position.x + 2.5f){
				 	myVelocity = SNFloatLerp(myVelocity, 6, Time.deltaTime * 0.5f);
				 } else {
				 	myVelocity = SNFloatLerp(myVelocity, 1.8f, Time.deltaTime * 0.5f);
				 }
			}
		}
		// Dead craft ignore all of the above and move at a fixed 3.
		if(dead) myVelocity = 3;
		myRigidbody.velocity = myTransform.TransformDirection(Vector3.up) * myVelocity;
	}

	/// <summary>
	/// Clamped linear blend: a weight below 0 returns from, above 1 returns to. From 0 to 4 with
	/// 0.25 gives 1.
	/// </summary>
	public float SNFloatLerp(float from, float to, float howMuch){
		if(howMuch >= 0){
			if(howMuch <= 1){
				return ((to-from)*howMuch)+from;
			} else {
				return to;
			}
		} else {
			return from;
		}
	}
	
	public void OnCollisionEnter(Collision collision){
		thisGO = collision.gameObject;
		if(thisGO.layer == 16){
			gamegod.trigger("俄国之星",1);
			gamegod.maskTrigger(1);
			gamegod.ReportEvent(888, 2, 0);
			// A contact normal pointing up shifts the aim by +3, otherwise by -3. Speed drops to
			// 30% and the craft turns 30% of the way toward the shifted point at once.
			if(collision.contacts[0].normal.y > 0) col = 3; else col = -3;
			myVelocity *= 0.3f;
			myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.FromToRotation(Vector3.up, new Vector3(myTransform.position.x + 1, spaceshipGo.y + col, myTransform.position.z) - myTransform.position), 0.3f);
		}
		if(thisGO.layer == 14){
			Die();
		}
	}
	
	/// <summary>
	/// Requires at least two entries in myRenderer. It hides the first and paints the second black;
	/// dead stays set until Activate.
	/// </summary>
	public void Die(){
		dead = true;
		rigidbody.collider.enabled = false;
		myRenderer[0].enabled = false;
		myRenderer[1].material = blackMaterial;
		fire.Play();
		gamegod.ReportEvent(4, 8, 3);
	}
	
	public void MoveAway(){
		// Ignored before SetScript has run and while dead.
		if(!scriptSet) return;
		if (!dead) moveAway = true;
	}

	public IEnumerator Activate(Vector3 v){
		if(!scriptSet) SetScript();
		// Waits one frame before repositioning and reviving.
		yield return null;
		moveAway = false;
		var position = myTransform.position;
		position.x = v.x;
		myTransform.position = position;
		position = myTransform.position;
		position.y = v.y;
		myTransform.position = position;
		dead = false;
		rigidbody.collider.enabled = true;
		// Craft without a bazooka get their visuals back, the second renderer taking the first's
		// shared material. Bazooka craft instead restart the bazooka routine.
		if(!hasBazooka) {
			myRenderer[0].enabled = true;
			myRenderer[1].material = myRenderer[0].sharedMaterial;
		} else {
			myBazooka.runRoutine = true;
			StartCoroutine(myBazooka.Routine());
		}
		fire.Stop();
	}
	
	public void OnBecameVisible () {
		Debug.Log("Eufo seen.");
	}
}
