/*
 * The air-drop crate's body (GameGod.parachute). GameGod hides myGameObject between sections and,
 * on the sections it picks, shows it again and calls ParachuteRestart: the crate is put back
 * dropHeight above a planet of the new section with its parachute open, and falls, held to
 * velocityLimit by the parachute, under GameGod.PhysicsHereObj until it lands on a planet, where
 * it stays. HelpKit, on the same crate, is the pick-up.
 */
using System;
using UnityEngine;

[Serializable]
public class PhysicsBody : MonoBehaviour {
	public GameObject myGameObject;		// the whole crate, shown and hidden by GameGod
	public Transform myTransform;
	public Rigidbody myRigidbody;
	public Renderer parachuteRenderer;
	public float dropHeight = 2f;
	public float velocityLimit = 0.3f;
	public float realMass = 1f;

	private GameGod gamegod;
	private bool landed = true;
	private Vector3 thisVelocity;

	public virtual void Awake() {
		myTransform = transform;
		myRigidbody = rigidbody;
		if(myGameObject == null) myGameObject = gameObject;
	}

	// Above a planet picked at random (moving planets, whose myXs is -1000, are skipped: the field
	// of PhysicsHereObj leaves them out).
	public virtual void ParachuteRestart() {
		gamegod = GameGod.instance;
		Section s = gamegod.section;
		int n = s.myPlanetoids.Length;
		int i = UnityEngine.Random.Range(0, n);
		for(int k = 0; k < n && (s.myPlanetoids[i] == null || s.myXs[i] == -1000); k++)
			i = (i + 1) % n;
		Vector3 p = myTransform.position;
		p.x = (s.myPlanetoids[i] != null) ? s.myPlanetoids[i].myTransform.position.x : s.leftMost;
		p.y = dropHeight;
		myTransform.position = p;
		landed = false;
		myRigidbody.isKinematic = false;
		myRigidbody.velocity = Vector3.zero;
		myRigidbody.collider.enabled = true;
		if(parachuteRenderer != null) parachuteRenderer.enabled = true;
	}

	public virtual void FixedUpdate() {
		if(landed || gamegod.section == null) return;
		thisVelocity = myRigidbody.velocity + gamegod.PhysicsHereObj(myTransform.position) * realMass * Time.deltaTime;
		thisVelocity.x = Mathf.Max(-velocityLimit, Mathf.Min(velocityLimit, thisVelocity.x));
		thisVelocity.y = Mathf.Max(-velocityLimit, Mathf.Min(velocityLimit, thisVelocity.y));
		myRigidbody.velocity = thisVelocity;
	}

	public virtual void OnCollisionEnter(Collision c) {
		if(!landed && (c.gameObject.layer == 18 || c.gameObject.layer == 10)) {
			landed = true;
			myRigidbody.velocity = Vector3.zero;
			myRigidbody.isKinematic = true;
		}
	}
}
