/*
 * Drives a physics coin: InsertCoin enables its rigidbody, places it near a point, pushes it and
 * starts Live and Disappear, which share the alive, usePhysics and blinking flags. Live clamps
 * speed every frame and, on a seven-frame cycle, has DetectPhysics rebuild currentForce from a
 * follow target, GameGod's field or the body the coin rests on; SimulatePhysics applies that force
 * each frame. Disappear clears alive after ten seconds, which stops Live, then blinks for five
 * more and calls ResetCoin. Collisions record the resting body or start Picked, which hides the
 * coin and disables its collider.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Coin : MonoBehaviour
{
	public virtual void Start()
	{
		myAnimation.animation["coin"].speed = 1.6f;
		myRenderer = (MeshRenderer) renderer;
		myCollider = collider;
		// Squared once so DetectPhysics can compare them with SqrMagnitude2d without a square root.
		maxFollowDistance *= maxFollowDistance;
		minFollowDistance *= minFollowDistance;
		gamegod = GameGod.instance;
		alive = true;
	}
	
	public virtual void StartLostCoin()
	{
		special = true;
		myTransform.parent = null;
	}
	
	public virtual void Awake()
	{
		myTransform = transform;
		myRigidbody = rigidbody;
		myRigidbody.mass = 0.001f;
		// Read before z is pinned, so ResetCoin restores the original z rather than 3.1586.
		firstPosition = myTransform.position;
		spriteOn = true;
		Vector3 position = myTransform.position;
		position.z = 3.1586f;
		myTransform.position = position;
		myAnimation.animation.cullingType = AnimationCullingType.BasedOnRenderers;
	}
	
	public virtual void ResetCoin()
	{
		myTransform.parent = null;
		myTransform.position = firstPosition;
		myRigidbody.active = false;
		usePhysics = false;
	}
	
	public virtual bool InsertCoin(Vector3 v1, Vector3 v2)
	{
		// While a Disappear cycle runs the coin is not reinserted and the caller gets false.
		if (!blinking)
		{
			myRigidbody.mass = 1f;
			myRigidbody.active = true;
			myRigidbody.isKinematic = false;
			myTransform.position = v1 + v2 * 0.1f;
			touchingPlanet = false;
			usePhysics = true;
			alive = true;
			StartCoroutine(Live());
			myRigidbody.AddExplosionForce(1f, v1, 0.1f, 0f);
			StartCoroutine(Disappear());
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Unlike InsertCoin it ignores blinking, starts no coroutines and applies no push.
	/// </summary>
	public virtual void ForceInsertCoin(Vector3 v1, Vector3 v2)
	{
		myRigidbody.mass = 0.1f;
		myRigidbody.active = true;
		myRigidbody.isKinematic = false;
		myTransform.position = v1 + v2 * 0.005f;
		myRenderer.enabled = true;
		touchingPlanet = false;
		usePhysics = true;
	}
	
	public virtual System.Collections.IEnumerator Disappear()
	{
		blinking = true;
		blinkTimer = 0f;
		while (blinkTimer < 10f)
		{
			blinkTimer += Time.deltaTime;
			yield return null;
		}
		alive = false;
		blinkTimer = 0f;
		blinkCounter = 0.3f;
		while (blinkTimer < 5f)
		{
			blinkTimer += Time.deltaTime;
			// blinkCounter keeps the next toggle 0.3 s ahead: the renderer hides once blinkTimer
			// passes 0.3, and the next flip waits until blinkTimer passes about 0.6.
			if (blinkTimer > blinkCounter)
			{
				blinkCounter = blinkTimer + 0.3f;
				if (spriteOn)
				{
					spriteOn = false;
					myRenderer.enabled = false;
				}
				else
				{
					spriteOn = true;
					myRenderer.enabled = true;
				}
			}
			yield return null;
		}
		// Ends visible, and clearing blinking afterwards lets the next InsertCoin succeed.
		myRenderer.enabled = true;
		spriteOn = true;
		ResetCoin();
		blinking = false;
	}
	
	public virtual System.Collections.IEnumerator Live()
	{
		while (alive && usePhysics)
		{
			// Each axis is clamped separately to just inside the limit; with the default 0.6, an x
			// speed of 0.9 becomes 0.5. z is not clamped.
			if (myRigidbody.velocity.x > velocityLimit)
			{
				Vector3 velocity = myRigidbody.velocity;
				velocity.x = velocityLimit - 0.1f;
				myRigidbody.velocity = velocity;
			}
			else if (myRigidbody.velocity.x < -velocityLimit)
			{
				Vector3 velocity = myRigidbody.velocity;
				velocity.x = -velocityLimit + 0.1f;
				myRigidbody.velocity = velocity;
			}
			if (myRigidbody.velocity.y > velocityLimit)
			{
				Vector3 velocity = myRigidbody.velocity;
				velocity.y = velocityLimit - 0.1f;
				myRigidbody.velocity = velocity;
			}
			else if (myRigidbody.velocity.y < -velocityLimit)
			{
				Vector3 velocity = myRigidbody.velocity;
				velocity.y = -velocityLimit + 0.1f;
				myRigidbody.velocity = velocity;
			}
			// physicsFrame cycles 0 to 6, so DetectPhysics runs every seventh frame; on frame 3, a
			// coin more than one unit from y=0 is pushed by (0, -y, 0) instead.
			if (physicsFrame == 6)
			{
				physicsFrame = 0;
				DetectPhysics();
			}
			else if (physicsFrame == 3)
			{
				if (MathAbs(myTransform.position.y) > 1f)
				{
					myRigidbody.AddForce(Subtract2d(new Vector3(myTransform.position.x, 0f, 0f), myTransform.position));
				}
				physicsFrame++;
			}
			else
			{
				physicsFrame++;
			}
			SimulatePhysics();
			yield return null;
		}
	}
	
	public virtual void DetectPhysics()
	{
		currentForce = new Vector3(0f, 0f, 0f);
		if (animate)
		{
			myAnimation.animation["rock"].speed = myRigidbody.angularVelocity.z * 0.5f;
		}
		if (follow)
		{
			thisVector = Subtract2d(followWho.position, myTransform.position);
			if (SqrMagnitude2d(thisVector) >= maxFollowDistance)
			{
				// The offset times 4 beyond maxFollowDistance, times 3 between the limits, nothing
				// within minFollowDistance.
				currentForce += thisVector * 4f;
			}
			else if (SqrMagnitude2d(thisVector) > minFollowDistance)
			{
				currentForce += thisVector * 3f;
			}
		}
		if (!touchingPlanet)
		{
			if (orbitime > 1f)
			{
				currentForce += gamegod.PhysicsHereObj(myTransform.position);
			}
			else
			{
				// orbitime advances only when DetectPhysics runs, so reaching 1 takes about seven
				// seconds of real time.
				orbitime += Time.deltaTime;
				currentForce += gamegod.PhysicsHereObj(myTransform.position);
				// Halving after the sum also halves any follow force.
				currentForce *= 0.5f;
			}
		}
		else if (thisTransform != null)
		{
			if (!asteroid)
			{
				// Pulls toward the contacted body's centre.
				currentForce += Subtract2d(thisTransform.position, myTransform.position) * realMass;
			}
			else
			{
				currentForce += Subtract2d(thisTransform.position, myTransform.position) * 0.1f;
			}
		}
	}
	
	public virtual void SimulatePhysics()
	{
		// The cached force is reapplied on every frame until it is recomputed; realMass is applied
		// here and in the resting pull, so that pull scales with its square.
		myRigidbody.AddForce(currentForce * realMass * 0.3f);
	}
	
	public virtual void OnCollisionEnter(Collision c)
	{
		thisGO = c.gameObject;
		// Layer-18 contacts count only when nowVisible is set: the first enables physics, later
		// ones record the body and restart orbitime.
		if (thisGO.layer == 18)
		{
			if (!nowVisible)
			{
				return;
			}
			if (!usePhysics)
			{
				usePhysics = true;
			}
			else
			{
				orbitime = 0f;
				thisTransform = thisGO.transform;
				touchingPlanet = true;
			}
		}
		else if (thisGO.layer != 21)
		{
			if (thisGO.layer == 16 || thisGO.layer == 31)
			{
				StartCoroutine(Picked());
			}
			else if (nowVisible)
			{
				if (!usePhysics)
				{
					usePhysics = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Any exit clears contact, so DetectPhysics falls back to field gravity.
	/// </summary>
	public virtual void OnCollisionExit()
	{
		asteroid = false;
		touchingPlanet = false;
	}
	
	/// <summary>
	/// Vector3 arguments convert to Vector2, dropping z, so results lie in the z=0 plane.
	/// </summary>
	public virtual Vector3 Subtract2d(Vector2 v, Vector2 v2)
	{
		return new Vector3(v.x - v2.x, v.y - v2.y, 0f);
	}
	
	public virtual float SqrMagnitude2d(Vector2 v)
	{
		return v.x * v.x + v.y * v.y;
	}
	
	public virtual float MathAbs(float f)
	{
		if (f < 0f)
		{
			f *= -1f;
		}
		return f;
	}
	
	public virtual void OnDestroy()
	{
		destroying = true;
	}
	
	public virtual System.Collections.IEnumerator Picked()
	{
		myRenderer.enabled = false;
		// Hidden and moved ten units along +z at once; the rest of the state changes two frames
		// later.
		myTransform.position = myTransform.position + Vector3.forward * 10f;
		destroying = true;
		yield return null;
		yield return null;
		blinking = false;
		usePhysics = false;
		spriteOn = true;
		myAnimation.active = false;
		destroying = true;
		myCollider.enabled = false;
	}
	
	public virtual void Main()
	{
	}
	
	public Coin()
	{
		velocityLimit = 0.6f;
		realMass = 1;
		canSleep = true;
	}
	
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

	public bool usePhysics;

	private MeshRenderer myRenderer;

	private Collider myCollider;

	private bool magnet;

	private bool nowVisible;

	public float velocityLimit;

	public int realMass;

	public bool follow;

	public Transform followWho;

	public float maxFollowDistance;

	public float minFollowDistance;

	public bool destroying;

	public bool special;

	public bool canSleep;

	public Vector3 firstPosition;

	private float blinkTimer;

	private float blinkCounter;

	private bool blinking;

	private bool spriteOn;
}
