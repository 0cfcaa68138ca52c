/*
 * Makes a periodic eruption that only fires while on screen: every loopTime seconds it plays
 * sound, animation and smoke, then for about 1.4 seconds pushes rigidbodies inside its trigger.
 * Start either swaps a fire variant for a prefab instance or attaches itself, through fakeParent,
 * to the planet found by a raycast. Update then keeps fakeParent following that planet.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Gaizer : MonoBehaviour
{
	public Transform myTransform;
	public GameObject myGameObject;
	public GameGod gamegod;
	public Transform fakeParent;
	private Transform myPlanet;
	public ParticleSystem gaizerSmoke;
	public bool fireGaizer;
	public Rigidbody thisRigidbody;
	public Collider myCollider;
	public bool colliderEnabled;
	private float timer;
	private float myZ;
	public float startTime;
	public float loopTime;
	public AudioClip mySound;
	private AudioSource myAudioSource;
	private bool nowVisible;

	public void Awake()
	{
		// The source is added in Awake so it exists before any eruption; the fire variant is
		// louder and higher pitched.
		myAudioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		myAudioSource.clip = mySound;
		if (fireGaizer)
		{
			myAudioSource.volume = 0.6f;
			myAudioSource.pitch = 2.5f;
		}
		else
		{
			myAudioSource.volume = 0.2f;
			myAudioSource.pitch = 1.3f;
		}
	}

	public void Start()
	{
		gamegod = GameGod.instance;
		// The replacement takes this object's timings, position, rotation and parent, and then
		// this object destroys itself.
		if (fireGaizer && gamegod.numberOfSections < 4)
		{
			Gaizer gaizer = (Gaizer)Object.Instantiate((Gaizer)Resources.Load("Gaizer", typeof(Gaizer)));
			myGameObject = gaizer.gameObject;
			gaizer.loopTime = loopTime;
			gaizer.startTime = startTime;
			myPlanet = myGameObject.transform;
			myPlanet.rotation = myTransform.rotation;
			Vector3 position = myPlanet.position;
			position.x = myTransform.position.x;
			myPlanet.position = position;
			Vector3 position2 = myPlanet.position;
			position2.y = myTransform.position.y;
			myPlanet.position = position2;
			Vector3 position3 = myPlanet.position;
			position3.z = myTransform.position.z;
			myPlanet.position = position3;
			myPlanet.parent = myTransform.parent;
			Object.Destroy(gameObject);
		}
		else
		{
			fakeParent.parent = myTransform.parent;
			fakeParent.localScale = new Vector3(1f, 1f, 1f);
			myZ = myTransform.position.z;
			myCollider = collider;
			RaycastHit hitInfo;
			// The ray runs 1.1 units from a fixed depth back along local -z, and myPlanet is taken
			// from whatever it hits.
			Physics.Raycast(new Vector3(myTransform.position.x, myTransform.position.y, 3.158607f) + myTransform.TransformDirection(new Vector3(0f, 0f, 1f)) * 0.2f, myTransform.TransformDirection(new Vector3(0f, 0f, -1f)), out hitInfo, 1.1f, 262144);
			myPlanet = hitInfo.transform;
			fakeParent.position = myPlanet.position;
			fakeParent.rotation = myPlanet.rotation;
			// Reparenting can move the world z, so the saved depth is restored afterwards.
			myTransform.parent = fakeParent;
			Vector3 position4 = myTransform.position;
			position4.z = myZ;
			myTransform.position = position4;
			myGameObject.animation["explode"].speed = 1f;
			gaizerSmoke.playbackSpeed = 0.8f;
			// A loopTime of zero falls back to a five-second cycle.
			if (loopTime == 0)
				loopTime = 5;
			// For example, with startTime 2 and loopTime 5 the first eruption comes seven seconds
			// after Start.
			timer = Time.time + startTime;
			collider.enabled = true;
		}
	}

	public void OnBecameVisible()
	{
		nowVisible = true;
		gaizerSmoke.enableEmission = true;
		Debug.Log("Gaizer------------OnBecameVisible==");
		gamegod.trigger("双重跳跃", 0);
		gamegod.maskTrigger(0);
		if (gamegod.needTutorialSkill)
		{
			if (!gamegod.isPlayerTutorialDoubleJump())
				gamegod.XszyTrigger(0);
		}
		else if (!gamegod.isShowDoubleJumped && EncryptedPlayerPrefs.GetInt("doubleJump") == 0)
		{
			gamegod.isShowDoubleJumped = true;
			gamegod.XszyTrigger(6);
		}
	}

	public void OnBecameInvisible()
	{
		nowVisible = false;
		gaizerSmoke.enableEmission = false;
	}

	public void Update()
	{
		// The timer resets even while off screen, so cycles are skipped rather than queued; the
		// push window closes 1.4 seconds after a reset.
		if (Time.time - timer > loopTime)
		{
			timer = Time.time;
			if (nowVisible)
			{
				myAudioSource.Play();
				myGameObject.animation.Play();
				gaizerSmoke.Play();
				colliderEnabled = true;
			}
		}
		else if (colliderEnabled && Time.time - timer > 1.4f)
			colliderEnabled = false;
		// Position always follows the planet, but rotation only follows it while visible.
		fakeParent.position = myPlanet.position;
		if (nowVisible)
			fakeParent.rotation = myPlanet.rotation;
	}

	/// <summary>
	/// Makes the collider solid for one frame, then turns it back into a trigger.
	/// </summary>
	public IEnumerator Burn()
	{
		myCollider.isTrigger = false;
		yield return null;
		myCollider.isTrigger = true;
	}

	public void OnTriggerStay(Collider c)
	{
		if (!colliderEnabled)
			return;
		thisRigidbody = c.rigidbody;
		if (thisRigidbody != null)
		{
			// Each physics step inside the window adds 15 along the local +z axis.
			thisRigidbody.AddForce(myTransform.TransformDirection(new Vector3(0f, 0f, 15f)));
			if (fireGaizer)
				StartCoroutine(Burn());
		}
	}

	/// <summary>
	/// Only x and y blend and z stays from from, so (0,0,3) to (10,4,9) at 0.5 gives (5,2,3).
	/// </summary>
	public Vector3 SNVector3Lerp(Vector3 from, Vector3 to, float howMuch)
	{
		return new Vector3((to.x - from.x) * howMuch + from.x, (to.y - from.y) * howMuch + from.y, from.z);
	}
}
