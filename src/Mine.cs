/*
 * A mine waits at its starting position with its collider off until Place moves it to a point on a
 * planet and arms it. Place parents it to a helper transform that copies the planet's position and
 * rotation. Stick re-syncs that helper each frame, blinks the yellow renderer with a sound, and
 * resets the mine once the camera is more than 3 units away in x. A collision plays the explosion
 * at the mine's x and y and resets it through Unplace.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Mine : MonoBehaviour
{
	public GameObject explosion;
	Transform explosionT;
	Transform myTransform;
	GameObject myGO;
	Vector3 initialPos;
	Collider myCollider;
	float scale;
	public bool placed;
	public MeshRenderer red, yellow;
	public AudioSource audioSource;
	Transform myPlanet;
	Transform fakeParent;
	float timer;
	bool beep;
	Transform cam;
	public virtual void Start ()
	{
		cam = Camera.main.transform;
		explosionT = explosion.transform;
		// One empty object per mine, used as the parent in place of the planet itself.
		fakeParent = new GameObject().transform;
		myTransform = transform;
		myGO = gameObject;
		initialPos = myTransform.position;
		myCollider = myGO.collider;
		myCollider.enabled = false;
		// Only the x component is kept, and resets restore a uniform scale from it.
		scale = myTransform.localScale.x;
	}

	/// <summary>
	/// Only x and y come from thePoint, and z is whatever results after reparenting. The collider
	/// is enabled at once, the mine is armed a frame later, and it is nudged 0.01 along n a frame
	/// after that.
	/// </summary>
	public virtual IEnumerator Place (Transform t, Vector3 thePoint, Quaternion rot, Vector3 n) {
		Unplace();
		myPlanet = t;
		fakeParent.position = myPlanet.position;
		fakeParent.rotation = myPlanet.rotation;
		myTransform.parent = fakeParent;
		Vector3 position = myTransform.position;
		position.x = thePoint.x;
		myTransform.position = position;
		position = myTransform.position;
		position.y = thePoint.y;
		myTransform.position = position;
		myTransform.rotation = rot;
		myCollider.enabled = true;
		yield return null;
		placed = true;
		red.enabled = true;
		yield return null;	
		myTransform.position += n*0.01f;
		StartCoroutine(Stick());
	}
	
	public virtual void OnCollisionEnter (Collision c) {
		Vector3 pos = explosionT.position;
		pos.x = myTransform.position.x;
		explosionT.position = pos;
		
		pos = explosionT.position;
		pos.y = myTransform.position.y;
		explosionT.position = pos;
		explosionT.rotation = myTransform.rotation;
		explosion.animation.Play();
		explosion.animation["Explosion"].time = 0;
		Unplace();
	}
	
	public virtual void Unplace() {
		myTransform.parent = null;
		myTransform.position = initialPos;
		myCollider.enabled = false;
		myTransform.localScale = new Vector3(scale,scale,scale);
		yellow.enabled = false;
		placed = false;
	}
		public virtual IEnumerator Stick() {
		beep = false;
		timer = Time.time;
		while (placed) {
			if (Mathf.Abs(myTransform.position.x-cam.position.x) > 3) {
				Unplace();
				yield break;
			}
			// Every second the yellow light toggles and a beep plays, so it is lit for one second
			// out of every two.
			if (Time.time - timer > 1) {
				if (!beep) {
					yellow.enabled = true;
					if (!GameGod.instance.soundOff)
						audioSource.Play();
					beep = true;
				} else {
					yellow.enabled = false;
					if (!GameGod.instance.soundOff)
						audioSource.Play();
					beep = false;
				}
				timer = Time.time;
			}
			fakeParent.position = myPlanet.position;
			fakeParent.rotation = myPlanet.rotation;
			yield return null;
		}
	}
		/// <summary>
		/// Same reset as Unplace, but it waits one frame before disabling the whole object.
		/// </summary>
		public virtual IEnumerator UnplaceFinal() {
		myTransform.parent = null;
		myTransform.position = initialPos;
		myCollider.enabled = false;
		myTransform.localScale = new Vector3(scale,scale,scale);
		placed = false;
		yellow.enabled = false;
		yield return null;
		myGO.active = false;
	}
}
