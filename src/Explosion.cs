/*
 * Plays a set of particle systems with a randomly pitched explosion sound, then deactivates them
 * after five seconds. Start caches the shared boom object, camera and clip and switches the
 * particles off, returning early in menu mode. Explosions not flagged as the player's also move
 * the boom here and shake the camera.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Explosion : MonoBehaviour {
	
	public ParticleSystem[] piro;
	
	public GameObject thisGO;
	
	public MeshRenderer flash;
	
	public Transform myTransform;
	
	public bool playerExplosion;

	private GameGod gamegod;
	private int i;
	private float thisTime;

	private GameObject boom;
	private Transform boomT;
	private float boomZ;
	
	private AudioClip myExplosionSound;
	private AudioSource myAudioSource;
	

	private GameObject theCameraGO;
	
	public void Start(){
		myTransform = transform;
		myAudioSource = gameObject.AddComponent<AudioSource>();
		gamegod = GameGod.instance;
		if(gamegod.menuVersion) return;
		theCameraGO = gamegod.theCamera.gameObject;
		theCameraGO.animation["cameraShake"].speed = 6;
		boom = gamegod.boom;
		boomT = gamegod.boomT;
		myExplosionSound = gamegod.explosionSound;
		myAudioSource.clip = myExplosionSound;
		boomZ = boomT.position.z;
		for(i = 0; i < piro.Length; i++){
			piro[i].active = false;	
		}
	}
	
	public IEnumerator Explode(){
		for(i = 0; i < piro.Length; i++) {
			piro[i].active = true;
			// Restarts each system with a tiny simulated step before playing it.
			piro[i].Simulate(0.005f, true);
			piro[i].Play(true);
		}
		myAudioSource.pitch = Random.Range(0.8f, 1.6f);
		if(!GameGod.instance.soundOff) myAudioSource.Play();
		if (!playerExplosion){
			// Keeps the boom's own z and takes only x and y from this explosion.
			boomT.position = new Vector3(myTransform.position.x, myTransform.position.y, boomZ);
			boom.animation.Play();
			theCameraGO.animation.Play("cameraShake");
		} else {
			myAudioSource.volume = 0.5f;
		}
		thisTime = Time.time;
		// Polls each frame until five seconds have passed since the explosion started.
		while(Time.time - thisTime < 5){
			yield return null;
		}
		for(i = 0; i < piro.Length; i++){
			piro[i].active = false;	
		}
	}
}
