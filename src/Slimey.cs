/*
 * Pins this object to the planet surface below it and explodes it on collision. Start finds the
 * planet with a downward raycast and places the object under fakeParent. While the object is
 * visible, MyUpdate copies the planet's pose onto fakeParent every frame. A collision reports an
 * event and plays the explode animation, and Die moves the shared liquid and pow effects to the
 * object's spot and hides it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Slimey : MonoBehaviour
{
	
	public Transform myTransform;
	public GameObject myGameObject;
	public GameGod gamegod;
	public Transform fakeParent;
	private Transform myPlanet;
	
	private ParticleSystem liquidParticles;
	private Transform liquidParticlesT;
	private Transform powT;
	private GameObject powG;
	
	private bool visibleNow = false;
	private bool dead = false;
	
	public bool hardMode;
	
	private float myZ;
	
	void OnBecameVisible() {
		visibleNow = true;
		if ( !dead ) StartCoroutine(MyUpdate());
	}
	
	void OnBecameInvisible() {
		visibleNow = false;
	}
	
	void Start()
	{
		gamegod = GameGod.instance;
		
		// In hard mode the object is kept only when the level has at least five sections.
		if ( hardMode && gamegod.numberOfSections < 5) {
			Destroy(gameObject);
			return;
		}
		
		fakeParent.parent = myTransform.parent;
		fakeParent.localScale = new Vector3(1,1,1);
		
		
		myZ = myTransform.position.z;
		RaycastHit hit;
		// The ray starts 0.2 above the object along its local up, at a fixed z, and reaches 1.1
		// units down; Start needs it to hit, since myPlanet comes from the hit.
		Physics.Raycast (new Vector3(myTransform.position.x,myTransform.position.y,3.158607f) + myTransform.TransformDirection (Vector3.up) * 0.2f, myTransform.TransformDirection (Vector3.down), out hit, 1.1f, 262144);
		myPlanet = hit.transform;
	 
		fakeParent.position = myPlanet.position;
		fakeParent.rotation = myPlanet.rotation;
		
		myTransform.parent = fakeParent;
		
		Vector3 myPosition = myTransform.position;
		myPosition.z = myZ;
		myTransform.position = myPosition;
		
		powT = gamegod.powT;
		powG = powT.gameObject;
		
		liquidParticles = gamegod.liquidParticles;
		liquidParticlesT = liquidParticles.transform;
		
		myGameObject.animation["explode"].speed = 1.7f;
		
		// Ignoring the planet's collider keeps contact with the surface from calling
		// OnCollisionEnter.
		Physics.IgnoreCollision(myTransform.collider, hit.collider);
	}
	
	public IEnumerator MyUpdate() {
		while(visibleNow) {
			fakeParent.position = myPlanet.position;
			fakeParent.rotation = myPlanet.rotation;
			yield return null;
		}
	}

	
	void OnCollisionEnter(Collision c)
	{
		GameObject theG = c.gameObject;
		bool tooFast = false;
		bool tooSlow = false;

		if ( theG.name == "a" ) tooFast = true;
		else if ( theG.name == "b" ) tooSlow = true;	

		// Detail 1 is sent for a collider named a, 2 for one named b, and 3 for layers 22 or 26;
		// any other hit sends no detail.
		if ( tooFast ) gamegod.ReportEvent(4,1,1);
		else if ( tooSlow ) gamegod.ReportEvent(4,1,2);
		else if ( theG.layer == 22 || theG.layer == 26) gamegod.ReportEvent(4,1,3);
		else gamegod.ReportEvent(4,1);
		myGameObject.animation.Play("explode");
	}
	
	public void Die()
	{
		//we want the liquid to go wherever the slimey was
		
		Vector3 liquidPosition = liquidParticlesT.position;
		// Only x and y follow the object; the effect keeps its own z.
		liquidPosition.x = myTransform.position.x;
		liquidParticlesT.position = liquidPosition;
		liquidPosition = liquidParticlesT.position;
		liquidPosition.y = myTransform.position.y;
		liquidParticlesT.position = liquidPosition;
		liquidParticles.Simulate(0.005f);
		liquidParticles.Play();
		
		Vector3 powPosition = powT.position;
		powPosition.x = myTransform.position.x;
		powT.position = powPosition;
		powPosition = powT.position;
		powPosition.y = myTransform.position.y;
		powT.position = powPosition;
		powG.animation.Play();
		 
		// Zero scale and deactivation hide it, and dead stops OnBecameVisible from restarting
		// MyUpdate.
		myTransform.localScale = new Vector3(0,0,0);
		gameObject.active = false;
		
		dead = true;
	}
	
	/// <summary>
	/// Interpolates x and y only and keeps from.z: from (0,0,5) to (10,4,9) at 0.5 gives (5,2,5).
	/// </summary>
	public Vector3 SNVector3Lerp(Vector3 from, Vector3 to, float howMuch) {
		Vector3 result = new Vector3( ((to.x - from.x) * howMuch + from.x), ((to.y - from.y) * howMuch + from.y), from.z);
		return result;
	}
}
