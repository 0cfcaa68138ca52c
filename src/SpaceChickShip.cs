/*
 * Settles the ship on the surface below it, keeps it riding along with that planet, and when Fly
 * runs, launches it upward under physics for 20 seconds before destroying it. Start must run
 * before Fly, because Fly uses the planet, particle transforms and audio source that Start sets
 * up. fakeParent copies the planet's position and rotation every frame, so the ship follows the
 * planet without being its child.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpaceChickShip : MonoBehaviour {

	public ParticleSystem myParticles;
	public Rigidbody myRigidbody;
	public Transform myTransform;
	public GameObject myGameObject;
	public Transform fakeParent;
	public Transform myArt;
	public ParticleSystem otherParticles;
	
	private bool alive;
	private bool started;
	private bool flying;
	private Transform myParticlesTransform;
	private Vector3 myParticlesPosition;
	private RaycastHit hit;
	private Transform myPlanet;
	private GameObject myPlanetGO;
	private Transform otherParticlesTransform;
	
	public AudioClip mySound;
	private AudioSource myAudioSource;
	
	
	public bool taken;
	private float thisTime;
	
	public void Start(){
        if(started) return;
        started=true;
		myRigidbody.isKinematic=true;
		myAudioSource = gameObject.AddComponent<AudioSource>();
		myAudioSource.clip = mySound;
		myAudioSource.volume = 0.45f;
		myAudioSource.pitch = 1.5f;
		myGameObject=gameObject;
			// Casts down along the ship's own down axis for 1.3 times its height, first in layer
			// 18 and then in layer 10; whichever result is left in hit is used below.
			if(!Physics.Raycast(myTransform.position,myTransform.TransformDirection(Vector3.down),out hit,myTransform.lossyScale.y*1.3f,(1<<18))) Physics.Raycast(myTransform.position,myTransform.TransformDirection(Vector3.down),out hit,myTransform.lossyScale.y*1.3f,(1<<10)) ;
				myPlanet=hit.transform;
				myPlanetGO=myPlanet.gameObject;
				// Sits the ship 0.35 of its height above the hit point and turns its up axis to
				// the surface normal, flattened into the XY plane.
				myTransform.position=hit.point+(hit.normal*(myTransform.lossyScale.y*0.35f));
				myTransform.rotation = Quaternion.LookRotation(Vector3.forward, new Vector3(hit.normal.x,hit.normal.y,0));
				fakeParent.parent=myTransform.parent.parent;
				fakeParent.localScale=new Vector3(1,1,1);
				fakeParent.position=myPlanet.position;
				fakeParent.rotation=myPlanet.rotation;
				myTransform.parent=fakeParent;
				myParticlesTransform=myParticles.transform;
				Vector3 particlesPosition=myParticlesTransform.position;
				particlesPosition.z=myTransform.position.z-0.1f;
				myParticlesTransform.position=particlesPosition;
				// Stores the particles' local offset under their current parent, and Fly reapplies
				// it under the ship.
				myParticlesPosition=myParticlesTransform.localPosition;
				myParticlesTransform.parent=fakeParent.parent;
				otherParticlesTransform=otherParticles.transform;

			myPlanetGO.layer=10;
	
	}
	
	public void Update(){
		if(!flying && myPlanet!=null){
			fakeParent.position=myPlanet.position;
			fakeParent.rotation=myPlanet.rotation;
		}
		if(flying){
			// SqrMagnitude2d ignores z. Below a squared planar speed of 0.01 only the weaker 0.1
			// push is applied; for example, (0.05, 0.08) gives 0.0089.
			if(SqrMagnitude2d(myRigidbody.velocity)>=0.01f) {
				myRigidbody.AddForce(myTransform.TransformDirection(Vector3.up)*0.2f);
				// Eases the rotation 2.5 percent per frame toward the identity rotation, turning
				// the ship upright in world space.
				myTransform.rotation=Quaternion.Lerp(myTransform.rotation, Quaternion.FromToRotation(Vector3.up,Vector3.up), 0.025f);
			}else myRigidbody.AddForce(myTransform.TransformDirection(Vector3.up)*0.1f);
		}
	}
	
	public void Taken(){
		taken=true;
	}
	
	public void NoCollider(){
		myRigidbody.collider.enabled=false;
	}
	
	public IEnumerator Fly () {
		myAudioSource.Play();
		// The planet stays kinematic while the ship flies, and DestroyShip makes it non-kinematic
		// again.
		myPlanet.rigidbody.isKinematic=true;
		myTransform.parent=null;
		flying=true;
		myRigidbody.isKinematic=false;
		myParticlesTransform.parent=myTransform;
		myParticlesTransform.localPosition=myParticlesPosition;
		myParticles.Play();
		otherParticlesTransform.parent=null;
		otherParticles.Play();
		thisTime=Time.time;
		while(Time.time-thisTime<20)yield return null;
		
			flying=false;
			myParticles.Stop();
			DestroyShip();
	
	}
	
	public void DestroyShip(){
		if(myPlanet!=null){			
			myPlanet.rigidbody.isKinematic=false;
			Destroy(fakeParent.gameObject);
		}
		Destroy(myGameObject);
		
	}
	public float SqrMagnitude2d (Vector2 v) { return v.x*v.x+v.y*v.y; }
	

	public void Main () {}
}
