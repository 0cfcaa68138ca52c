/*
 * One projectile class acts as a bullet, a bomb (gravity-like pull, clamped speed) or a guided
 * missile (neither flag), depending on the flags set. Shot or Shot2 launches only when not alive.
 * It sets the first velocity, stamps the launch time and starts Live, which steers or pushes the
 * projectile each frame. When reloadTime runs out, Live explodes bombs and missiles and
 * deactivates every kind. Deactivate never destroys the projectile. It makes the rigidbody
 * kinematic and lifts it 100 units in y so it can be fired again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Missile : MonoBehaviour
{
	public Transform myTransform;
	public Rigidbody myRigidbody;
	public bool alive;
	GameObject thisGO;
	public Transform followWho;
	public float minFollowDistance;
	public GameObject explosion;
	public ParticleSystem smoke;
	Transform explosionT;
	float myTime;
	public bool canSleep = true;
	public GameObject myArt;
	/// <summary>
	/// Flight time in seconds. Bombs get 3.5 × 1.3 = 4.55.
	/// </summary>
	float reloadTime = 3.5f;
	public GameGod gamegod;
	Vector3 currentForce;
	int physicsFrame;
	float realMass = 1;
	public bool bomb;
	int velocityLimit = 1;
	public Transform myTarget;
	public bool slower;
	public TrailRenderer myTrail;
	public bool bullet;
	public AudioClip mySound;
	AudioSource myAudioSource;
	public virtual void Start () {
		gamegod = GameGod.instance;
		// Bullets play this clip once at full volume on ricochet, while missiles and bombs loop it
		// at 0.8 volume.
		myAudioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		myAudioSource.clip = mySound;
	
		if(bomb) {
			reloadTime *= 1.3f;
			smoke.playbackSpeed = 2;
		}
		else {
			if (bullet) {
				myAudioSource.loop = false;
				myAudioSource.volume = 1;
			}
			else {
				myAudioSource.loop = true;
				myAudioSource.pitch = 1;
				myAudioSource.volume = 0.8f;
			}
		}
	}
	/// <summary>
	/// explosionT is assigned only here, and Live and OnCollisionEnter read it for missiles and
	/// bombs. So this overload must run before such a projectile explodes.
	/// </summary>
	public virtual void Deactivate (Transform t) {
		if (bullet) {
			myTransform.parent = t;
			myRigidbody.isKinematic = true;
			Vector3 pos = myTransform.position;
			pos.y = myTransform.position.y+100;
			myTransform.position =  pos;
			alive = false;
		}
		else {
			explosionT = explosion.transform;
			explosionT.parent = t;
			myTransform.parent = t;
			myRigidbody.isKinematic = true;
			Vector3 pos = myTransform.position;
			pos.y = myTransform.position.y+100;
			myTransform.position =  pos;
			alive = false;
			smoke.Stop();
		}
	}
		public virtual void Deactivate () {
		if (!bullet) {
			myArt.animation.Stop();
			smoke.Stop();
			myAudioSource.Stop();
		} 
		else
			myTrail.time = 0f;
		myRigidbody.isKinematic = true;
		Vector3 pos = myTransform.position;
		pos.y = myTransform.position.y+100;
		myTransform.position =  pos;
		alive = false;
	}
		public virtual void Activate () {
		myRigidbody.isKinematic = false;
	}
		/// <summary>
		/// Every branch either yields or clears alive, so the loop ends on the frame the flight
		/// time runs out. A collision that clears alive also ends it.
		/// </summary>
		public virtual IEnumerator Live () {
		while(alive) {
			if (bomb) {
				if ((Time.time-myTime) < reloadTime) {
					// The counter runs 0, 1, 2, 3 and then resets, so the force is re-sampled
					// every fourth frame and applied on every frame.
					if(physicsFrame == 3) {
						physicsFrame = 0;
						DetectPhysics();
					}
					else
						physicsFrame ++;
					SimulatePhysics();
					// Each axis is clamped to ±velocityLimit. For example, (1.6, -0.4) becomes (1,
					// -0.4).
					if (myRigidbody.velocity.x > velocityLimit) {
						Vector3 velocity = myRigidbody.velocity;
						velocity.x = velocityLimit;
						myRigidbody.velocity =  velocity;
					}
					else if (myRigidbody.velocity.x < -velocityLimit) {
						Vector3 velocity = myRigidbody.velocity;
						velocity.x = -velocityLimit;
						myRigidbody.velocity =  velocity;
					}
					if (myRigidbody.velocity.y > velocityLimit) {
						Vector3 velocity = myRigidbody.velocity;
						velocity.y = velocityLimit;
						myRigidbody.velocity =  velocity;
					}
					else if (myRigidbody.velocity.y < -velocityLimit) {
						Vector3 velocity = myRigidbody.velocity;
						velocity.y = -velocityLimit;
						myRigidbody.velocity =  velocity;
					}
					yield return null;
				} else {
					alive = false;
					Vector3 posX = explosionT.position;
					posX.x = myTransform.position.x;
					explosionT.position =  posX;
					Vector3 posY = explosionT.position;
					posY.y = myTransform.position.y;
					explosionT.position =  posY;
					explosion.animation.Play();
					Deactivate();
				}
			}
			else {
				if (bullet) {
					if ((Time.time-myTime) < reloadTime) {
						// Velocity is reset every frame along the bullet's local up axis. After a
						// ricochet turns the bullet, it therefore flies the new way.
						myRigidbody.velocity = myTransform.TransformDirection(Vector3.up)*2.5f;
						yield return null;
					} else {
						alive = false;
						Deactivate();
					}
				}
				else {
					if ((Time.time-myTime) < reloadTime) {
						if (!slower) {
							// The look rotation faces (0,0,-1) with its up axis pointing at the
							// target, and the lerp turns the local up toward the target a little
							// each frame. The slower variant turns at half that rate and flies at
							// 1.4 instead of 1.7.
							myTransform.rotation = Quaternion.Lerp(myTransform.rotation,Quaternion.LookRotation(new Vector3(0,0,-1),myTarget.position-myTransform.position),Time.smoothDeltaTime);
							myRigidbody.velocity = myTransform.TransformDirection(Vector3.up)*1.7f;
						}
						else {
							myTransform.rotation = Quaternion.Lerp(myTransform.rotation,Quaternion.LookRotation(new Vector3(0,0,-1),myTarget.position-myTransform.position),Time.smoothDeltaTime*0.5f);
							myRigidbody.velocity = myTransform.TransformDirection(Vector3.up)*1.4f;
						}
						yield return null;
					} else {
						alive = false;
						Vector3 posX = explosionT.position;
						posX.x = myTransform.position.x;
						explosionT.position =  posX;
						Vector3 posY = explosionT.position;
						posY.y = myTransform.position.y;
						explosionT.position =  posY;
						explosion.animation.Play();
						Deactivate();
					}
				}
			}
		}
	}
		/// <summary>
		/// Same as Shot except that it sets slower. Shot never clears slower, so it keeps the value
		/// from the last Shot2.
		/// </summary>
		public virtual void Shot2 (Vector3 v, Transform t) {
		if (!alive) {
			slower = true;
			myTarget = t;
			if (!bullet) {
				smoke.Play();
				myArt.animation.Play();
				myAudioSource.Play();
			}
			if (bullet) {
				myRigidbody.velocity = v*2.5f;
				myTransform.rotation =  Quaternion.LookRotation(new Vector3(0,0,-1), v);
				myTrail.time = 0.5f;
			}
			else {
				if (!bomb) {
					myRigidbody.velocity = v*1.7f;
					myTransform.rotation =  Quaternion.LookRotation(new Vector3(0,0,-1), v);
				}
				else {
					// Bombs get no aimed rotation. They get a spin of 0.5 about z and their
					// animation rewound to the start.
					myArt.animation["redbomb"].time = 0;
					myRigidbody.velocity = v*1.3f;
					myRigidbody.angularVelocity = new Vector3(0,0,1)*0.5f;
				}
			}
			alive = true;
			myTime = Time.time;
			StartCoroutine(Live());
		}
	}
		public virtual void Shot (Vector3 v, Transform t) {
		if (!alive) {
			myTarget = t;
			if (!bullet) {
				smoke.Play();
				myArt.animation.Play();
				myAudioSource.Play();
			}
			if (bullet) {
				myRigidbody.velocity = v*2.5f;
				myTransform.rotation =  Quaternion.LookRotation(new Vector3(0,0,-1), v);
				myTrail.time = 0.5f;
			}
			else {
				if (!bomb) {
					myRigidbody.velocity = v*1.7f;
					myTransform.rotation =  Quaternion.LookRotation(new Vector3(0,0,-1), v);
				}
				else {
					myArt.animation["redbomb"].time = 0;
					myRigidbody.velocity = v*1.3f;
					myRigidbody.angularVelocity = new Vector3(0,0,1)*0.5f;
				}
			}
			alive = true;
			myTime = Time.time;
			StartCoroutine(Live());
		}
	}
		/// <summary>
		/// Returns true once more than reloadTime has passed since the last launch. Otherwise it
		/// deactivates the projectile and returns false.
		/// </summary>
		public virtual bool MissileReady () {
		if ((Time.time-myTime) > reloadTime) {
			return true;
		} else {
			Deactivate();
			return false;
		}
	}
		public virtual void DetectPhysics () {
		// The force is rebuilt from zero on each sample, so samples never accumulate.
		currentForce = new Vector3(0,0,0);
		currentForce += gamegod.PhysicsHereObj(myTransform.position);
	}
		public virtual void SimulatePhysics () {
		myRigidbody.AddForce(currentForce*realMass);
	}
	public virtual void OnCollisionEnter (Collision c) {
		thisGO = c.gameObject;
		if (!bomb) {
			if (bullet) {
				if (thisGO.layer == 18 || thisGO.layer == 10) {
					// -Reflect(-v, n) equals v mirrored about the contact normal, so the bullet's
					// up axis follows the bounce. Live then applies the speed along it on the next
					// frame.
					myTransform.rotation = Quaternion.LookRotation(new Vector3(0,0,-1),-Vector3.Reflect(-myRigidbody.velocity, c.contacts[0].normal));
					myAudioSource.pitch = Random.Range(2f, 2.5f);
					myAudioSource.Play();
				}
			}
			else {
				// Only missiles react here. Bombs ignore collisions, and bullets only ricochet.
				if (thisGO.layer == 18 || thisGO.layer == 16 || thisGO.layer == 17 || thisGO.layer == 10 || thisGO.layer == 25) {
					// Stopping first makes Play restart the explosion at the new contact point,
					// facing along the contact normal.
					explosion.animation.Stop();
					alive = false;
					Vector3 posX = explosionT.position;
					posX.x = c.contacts[0].point.x;
					explosionT.position =  posX;
					Vector3 posY = explosionT.position;
					posY.y = c.contacts[0].point.y;
					explosionT.position =  posY;
					explosionT.rotation = Quaternion.LookRotation(new Vector3(0,0,1), c.contacts[0].normal);
					explosion.animation.Play();
					Deactivate();
				}
			}
		}
	}
	public virtual void OnCollisionExit () {
	}
	/// <summary>
	/// Returns the difference of the two 2D vectors with z set to 0.
	/// </summary>
	public virtual Vector3 Subtract2d (Vector2 v, Vector2 v2) {
		return new Vector3(v.x-v2.x,v.y-v2.y,0);
	}
	public virtual float SqrMagnitude2d (Vector2 v) {
		// Squared length without a square root. For example, (3,4) gives 25.
		return (v.x * v.x) + (v.y * v.y);
	}
}
