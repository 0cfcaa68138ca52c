/*
 * Drives an enemy that stands on a planet or asteroid, turns its head and bazooka toward a player
 * within range, draws a laser sight and fires one missile at a time. Awake caches the starting
 * rotations and the missile's offset. Start then does one of three things: it removes the enemy,
 * replaces it with a "Bazooka" prefab, or finds the planet below and reparents the enemy under
 * fakeParent, which follows that planet. Becoming visible or invisible sets runRoutine, which
 * starts and stops the per-frame Routine coroutine. Hard collisions call Die, which plays shared
 * effects from GameGod and restores the planet's name.
 */
using System;
using System.Collections;
using UnityEngine;

 [Serializable]
 public class Bazooka : MonoBehaviour
{
	/// <summary>
	/// Shared by Start's planet raycast and Routine's sight raycast; Start reads hit.collider after
	/// its raycast to ignore collisions with the planet.
	/// </summary>
	private RaycastHit hit;

	public Transform myTransform;

	public GameObject myGameObject;

	public Transform head;

	private Quaternion headRotation;

	public Transform bazooka;

	private Quaternion bazookaRotation;

	public GameGod gamegod;

	public Laser myLaser;

	public SkinnedMeshRenderer mySM;

	public ParticleSystem shotParticles;

	private Transform thisHit;

	private GameObject thisHitGO;

	public bool runRoutine;

	private float myZ;

	/// <summary>
	/// Made the enemy's parent and moved onto the planet every Routine step, so the enemy rides
	/// along with its planet.
	/// </summary>
	public Transform fakeParent;

	private Vector3 lastNormal;

	public Transform myPlanet;

	public bool onAsteroid;

	private Vector3 myGravity;

	private float distanceToPlanet;

	public Transform laserDot;

	private Vector3 targetPos;

	private bool aiming;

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

	private Rigidbody thisRigidbody;

	private Vector3 transDifference;

	private float headZangle;

	/// <summary>
	/// Time the enemy last became visible; ShootMissile waits more than one second after it.
	/// </summary>
	private float timeToAct;

	private ParticleSystem liquidParticles;

	private Transform liquidParticlesT;

	private Transform powT;

	private GameObject powG;

	public Missile missile;

	public bool bulletGuy;

	public AudioClip mySound;

	private AudioSource myAudioSource;

	public bool p1Stealth;

	public bool p2Stealth;

	public bool spaceShipGuy;

	public GameObject myPlanetGO;

	private int nSections;

	public virtual void Awake()
	{
		// Added at runtime with mySound as its clip; ShootMissile plays it.
		myAudioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		myAudioSource.clip = mySound;
		// Pins the enemy to a fixed depth on z.
		var position = myTransform.position;
		position.z = 2.63493f;
		myTransform.position = position;
		if (!bulletGuy)
		{
			myGameObject.animation["idle"].speed = 0.7f;
		}
		else
		{
			myGameObject.animation["idlebullet"].speed = 3f;
		}
		// Captured before any aiming: headZangle is the rest angle that aiming limits are measured
		// from, and missileLocal is where each missile is placed relative to the bazooka.
		headRotation = head.rotation;
		bazookaRotation = bazooka.rotation;
		missileLocal = missile.myTransform.localPosition;
		headZangle = headRotation.eulerAngles.z;
	}

	public virtual void Start()
	{
		gamegod = GameGod.instance;
		nSections = gamegod.numberOfSections;
		// With fewer than 3 sections, only spaceship enemies survive.
		if (nSections < 3 && !spaceShipGuy)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		else if (bulletGuy && nSections < 6)
		{
			// Reached only when nSections is at least 3 or spaceShipGuy is set. A bulletGuy with 3
			// to 5 sections is swapped for the loaded prefab at the same pose and parent, nudged
			// 0.02 down along its own up axis.
			myGameObject = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Bazooka", typeof(GameObject)));
			thisHit = myGameObject.transform;
			var position = thisHit.position;
			position.x = myTransform.position.x;
			thisHit.position = position;
			position = thisHit.position;
			position.y = myTransform.position.y;
			thisHit.position = position;
			position = thisHit.position;
			position.z = myTransform.position.z;
			thisHit.position = position;
			thisHit.rotation = myTransform.rotation;
			thisHit.position = thisHit.position + thisHit.TransformDirection(new Vector3(0f, -0.02f, 0f));
			thisHit.parent = myTransform.parent;
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			// Missile, fakeParent and laserDot move to the current parent before the enemy is
			// reparented, so they don't move with the enemy's own transform.
			missile.Deactivate(myTransform.parent);
			fakeParent.parent = myTransform.parent;
			laserDot.parent = myTransform.parent;
			if (!spaceShipGuy)
			{
				// Casts 1.1 units down from 0.2 above the enemy along its local axes at z
				// 3.158607. The collider found becomes myPlanet, and a planet named "a" marks an
				// asteroid.
				Physics.Raycast(new Vector3(myTransform.position.x, myTransform.position.y, 3.158607f) + myTransform.TransformDirection(Vector3.up) * 0.2f, myTransform.TransformDirection(Vector3.down), out hit, 1.1f, 262144);
				myPlanet = hit.transform;
				myPlanetGO = myPlanet.gameObject;
				if (myPlanetGO.name == "a")
				{
					onAsteroid = true;
				}
			}
			else
			{
				// Spaceship enemies run at once instead of waiting for visibility, and myPlanet
				// must already be assigned for the lines below.
				runRoutine = true;
			}
			fakeParent.position = myPlanet.position;
			fakeParent.rotation = myPlanet.rotation;
			myTransform.parent = fakeParent;
			transDifference = myTransform.position - myPlanet.position;
			multiplayer = gamegod.multiplayer;
			p1 = gamegod.Player1Transform();
			p2 = gamegod.Player2Transform();
			liquidParticles = gamegod.liquidParticles;
			liquidParticlesT = liquidParticles.transform;
			powT = gamegod.powT;
			powG = powT.gameObject;
			if (spaceShipGuy)
			{
				StartCoroutine(Routine());
			}
			else
			{
				Physics.IgnoreCollision(myTransform.collider, hit.collider);
			}
			// Renamed to "e" while this enemy lives on it, so a later raycast onto the same planet
			// won't set onAsteroid; Die renames it back.
			if (!spaceShipGuy && myPlanetGO.name == "a")
			{
				myPlanetGO.name = "e";
			}
		}
	}

	public virtual void OnBecameVisible()
	{
		runRoutine = true;
		// Restarting the clock delays the first shot after each appearance. A spaceship enemy's
		// Routine has run since Start and never stops.
		timeToAct = Time.time;
		if (!spaceShipGuy)
		{
			StartCoroutine(Routine());
		}
		if (p1.position.x < myTransform.position.x)
		{
			StartCoroutine(gamegod.CameraMidFocus(myTransform.position, 3000f));
		}
	}

	public virtual void OnBecameInvisible()
	{
		// Spaceship enemies, and any enemy after game over, keep running when off screen.
		if (!spaceShipGuy && !gamegod.gameover)
		{
			runRoutine = false;
			// An asteroid enemy that leaves view with |y| above 1.5, e.g. y = 2.0, dies.
			if (onAsteroid && !(Mathf.Abs(myTransform.position.y) <= 1.5f))
			{
				Die();
			}
			myLaser.Stop();
			var position = laserDot.position;
			position.y = laserDot.position.y + 100f;
			laserDot.position = position;
			// Eases the aim toward a point one unit to the left.
			AimAt(myTransform.position - new Vector3(1f, 0f, 0f));
		}
	}

	public virtual IEnumerator Routine()
	{
		while (runRoutine)
		{
			aiming = false;
			fakeParent.position = myPlanet.position;
			if (!spaceShipGuy)
			{
				fakeParent.rotation = myPlanet.rotation;
			}
			// Positive when the player is left of the enemy: an enemy at x 10 and a player at x 8
			// give 2, which is in range because it lies strictly between 0 and 3.
			p1distance = myTransform.position.x - p1.position.x;
			if (multiplayer)
			{
				p2distance = myTransform.position.x - p2.position.x;
			}
			else
			{
				// In single player, p2distance of -5 never satisfies the range test.
				p2.position = new Vector3(0f, 0f, 0f);
				p2distance = -5f;
			}
			bool p1InRange = !(p1distance <= 0f) && p1distance < 3f;
			if (p1InRange || !(p2distance <= 0f) && !(p2distance >= 3f))
			{
				// Picks p1 when it is in range and its distance is strictly greater than p2's or p2
				// is out of range on the left, otherwise p2 in multiplayer. In single player, any p1
				// in range is chosen.
				if (p1InRange && (!(p1distance <= p2distance) || p2distance >= 3f))
				{
					// A stealthed target gets no aim: the laser stops and the dot is hidden 100
					// units up.
					if (!p1Stealth)
					{
						AimAt(p1.position);
						aiming = true;
						myLaser.Stop();
					}
					else
					{
						myLaser.Stop();
						var position = laserDot.position;
						position.y = laserDot.position.y + 100f;
						laserDot.position = position;
					}
				}
				else if (multiplayer)
				{
					if (!p2Stealth)
					{
						AimAt(p2.position);
						aiming = true;
						myLaser.Stop();
					}
					else
					{
						myLaser.Stop();
						var position = laserDot.position;
						position.y = laserDot.position.y + 100f;
						laserDot.position = position;
					}
				}
				// The sight ray runs 5 units along the bazooka's right axis, which AimAt points at
				// the target, and counts only while aiming.
				if (Physics.Raycast(myLaser.myTransform.position, bazooka.TransformDirection(Vector3.right), out hit, 5f, playerAndWorld) && aiming)
				{
					thisHit = hit.transform;
					thisHitGO = thisHit.gameObject;
					// A layer 16 hit fires if no missile is alive; otherwise the sight is hidden.
					if (thisHitGO.layer == 16)
					{
						if (!missile.alive)
						{
							ShootMissile();
						}
						else
						{
							myLaser.Stop();
							var position = laserDot.position;
							position.y = laserDot.position.y + 100f;
							laserDot.position = position;
						}
					}
					else
					{
						// Any other hit draws the laser 0.1 past the hit point and moves the dot
						// to its x and y, keeping the dot's z.
						myLaser.Run(hit.point + bazooka.TransformDirection(Vector3.right) * 0.1f, true);
						var position = laserDot.position;
						position.x = hit.point.x;
						laserDot.position = position;
						position = laserDot.position;
						position.y = hit.point.y;
						laserDot.position = position;
					}
				}
				else if (aiming)
				{
					// With nothing hit, the laser is drawn 10 units out and the dot is hidden.
					myLaser.Run(myLaser.myTransform.position + bazooka.TransformDirection(Vector3.right) * 10f, true);
					var position = laserDot.position;
					position.y = laserDot.position.y + 100f;
					laserDot.position = position;
				}
			}
			else
			{
				myLaser.Stop();
				var position = laserDot.position;
				position.y = laserDot.position.y + 100f;
				laserDot.position = position;
			}
			// One pass per frame until runRoutine is cleared.
			yield return null;
		}
	}

	public virtual void OnCollisionEnter(Collision c)
	{
		var collisionObject = c.gameObject;
		if (collisionObject.layer == 18)
		{
			var simpleObjectCollided = false;
			var physicsObjectCollided = false;
			if (collisionObject.name == "a")
			{
				simpleObjectCollided = true;
			}
			else if (collisionObject.name == "b")
			{
				physicsObjectCollided = true;
			}
			// Layer 18 objects named "a" or "b" kill only if the contact normal dotted with the
			// relative velocity exceeds 0.3, and only while the routine runs.
			if ((simpleObjectCollided || physicsObjectCollided) && !(Vector3.Dot(c.contacts[0].normal, c.relativeVelocity) <= 0.3f) && runRoutine)
			{
				StartCoroutine(gamegod.CameraFocus(myTransform.position, 3f));
				StartCoroutine(gamegod.SlowMotionMoment());
				Die();
				if (simpleObjectCollided)
				{
					// Second event argument is 5 for bulletGuy and 3 otherwise; third is 1 for "a"
					// and 2 for "b".
					if (bulletGuy)
					{
						gamegod.ReportEvent(4, 5, 1);
					}
					else
					{
						gamegod.ReportEvent(4, 3, 1);
					}
				}
				else if (physicsObjectCollided)
				{
					if (bulletGuy)
					{
						gamegod.ReportEvent(4, 5, 2);
					}
					else
					{
						gamegod.ReportEvent(4, 3, 2);
					}
				}
			}
		}
		else if (collisionObject.layer == 26 || collisionObject.layer == 22)
		{
			if (runRoutine)
			{
				StartCoroutine(gamegod.CameraFocus(myTransform.position, 3f));
				StartCoroutine(gamegod.SlowMotionMoment());
			}
			if (bulletGuy)
			{
				gamegod.ReportEvent(4, 5, 3);
			}
			else
			{
				gamegod.ReportEvent(4, 3, 3);
			}
			Die();
		}
	}

	public virtual void Die()
	{
		// Gives the planet back its "a" name so another enemy can claim it.
		if (!spaceShipGuy && myPlanetGO.name == "e")
		{
			myPlanetGO.name = "a";
		}
		// Moves the shared liquid effect to the enemy's x and y, keeping its own z.
		var position = liquidParticlesT.position;
		position.x = myTransform.position.x;
		liquidParticlesT.position = position;
		position = liquidParticlesT.position;
		position.y = myTransform.position.y;
		liquidParticlesT.position = position;
		liquidParticles.Simulate(0.005f, true);
		liquidParticles.Play(true);
		// Shared pow effect placed the same way, then its animation plays.
		position = powT.position;
		position.x = myTransform.position.x;
		powT.position = position;
		position = powT.position;
		position.y = myTransform.position.y;
		powT.position = position;
		powG.animation.Play();
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void ShootMissile()
	{
		// Needs a ready missile and more than one second since becoming visible: visible at 10.0,
		// the earliest shot comes after 11.0.
		if (missile.MissileReady() && !(Time.time - timeToAct <= 1f))
		{
			missile.Activate();
			shotParticles.Play();
			myAudioSource.Play();
			// Places the missile at the offset from Awake, in the bazooka's current pose.
			missile.myTransform.position = bazooka.TransformPoint(missileLocal);
			if (!spaceShipGuy)
			{
				missile.Shot(bazooka.TransformDirection(Vector3.right), thisHit);
			}
			else
			{
				// Spaceship enemies pass the inverse-transformed direction to Shot2. Both calls
				// pass the transform the sight ray hit.
				missile.Shot2(bazooka.InverseTransformDirection(Vector3.right), thisHit);
			}
		}
	}

	public virtual void ForceAimAt(Vector3 him)
	{
		targetPos = him;
		// Flattens the target onto the head's depth.
		thisVector3 = new Vector3(targetPos.x, targetPos.y, head.position.z) - head.position;
		// Turning (x, y) into (y, -x) and using it as the up vector of a rotation facing -z makes
		// the rotation's right axis point at the target.
		thisVector3 = new Vector3(thisVector3.y, 0f - thisVector3.x, thisVector3.z);
		thisRotation = Quaternion.LookRotation(new Vector3(0f, 0f, -1f), thisVector3);
		// Angle from rest, wrapped down when above 180: 350 - 10 = 340 becomes -20.
		thisfloat = thisRotation.eulerAngles.z - headZangle;
		while (thisfloat > 180f)
		{
			thisfloat -= 360f;
		}
		// The head turns only within (-30, 34) degrees of rest and the bazooka within (-60, 34);
		// outside those ranges each keeps its last rotation.
		if (!(thisfloat >= 34f) && !(thisfloat <= -30f))
		{
			head.rotation = thisRotation;
		}
		if (!(thisfloat >= 34f) && !(thisfloat <= -60f))
		{
			bazooka.rotation = thisRotation;
		}
	}

	public virtual void AimAt(Vector3 him)
	{
		targetPos = him;
		thisVector3 = new Vector3(targetPos.x, targetPos.y, head.position.z) - head.position;
		thisVector3 = new Vector3(thisVector3.y, 0f - thisVector3.x, thisVector3.z);
		thisRotation = Quaternion.LookRotation(new Vector3(0f, 0f, -1f), thisVector3);
		// Eases from the bazooka's current rotation by 0.7 * smoothDeltaTime, about 0.0117 at 60
		// fps, so the turn is gradual; the head gets the same eased rotation.
		thisRotation = Quaternion.Lerp(bazooka.rotation, thisRotation, 0.7f * Time.smoothDeltaTime);
		thisfloat = thisRotation.eulerAngles.z - headZangle;
		while (thisfloat > 180f)
		{
			thisfloat -= 360f;
		}
		if (!(thisfloat >= 34f) && !(thisfloat <= -30f))
		{
			head.rotation = thisRotation;
		}
		if (!(thisfloat >= 34f) && !(thisfloat <= -60f))
		{
			bazooka.rotation = thisRotation;
		}
	}

	public virtual Vector3 Subtract2d(Vector2 v, Vector2 v2)
	{
		// 2D difference with z set to 0.
		return new Vector3(v.x - v2.x, v.y - v2.y, 0f);
	}

	public virtual float MathAbs(float f)
	{
		if (!(f >= 0f))
		{
			f *= -1f;
		}
		return f;
	}

	public virtual float SqrMagnitude2d(Vector2 v)
	{
		// Squared length, avoiding a square root.
		return v.x * v.x + v.y * v.y;
	}

	public virtual Vector3 SNVector3Lerp(Vector3 from, Vector3 to, float howMuch)
	{
		// Interpolates only x and y and keeps from.z; howMuch isn't clamped, so values above 1
		// overshoot.
		return new Vector3((to.x - from.x) * howMuch + from.x, (to.y - from.y) * howMuch + from.y, from.z);
	}
}
