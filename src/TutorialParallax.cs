/*
 * Moves an object along x against the main camera's x offset to give parallax, and for world
 * objects also turns it about y. SetFlags caches the starting local position and world scale.
 * SetPlanet reparents the object while keeping that world size, and OffPlanet detaches it, raises
 * it to y 1000 and stops the updates.
 */
using UnityEngine;

[System.Serializable]
public class TutorialParallax : MonoBehaviour
{
	public Transform myTransform;
	private Vector3 myLocalPos;

	public Transform myCamera;
	public bool worldObject;
	private float ratio;
	private bool off;

	private float myLocalScale;
	private Vector3 scale;

	public float ratioMultiplier;

	public bool store;
	private bool flagsSet;

	public TutorialParallax ()
	{
		ratioMultiplier = 1;
	}

	public virtual void Awake ()
	{
		SetFlags();
	}

	public virtual void SetFlags ()
	{
		myTransform = transform;
		myCamera = Camera.main.transform;
		// Update restores this cached position every frame, so the offset does not build up.
		myLocalPos = myTransform.localPosition + new Vector3(-0.01f, 0, 0);
		if (worldObject) ratio = 0.05f * ratioMultiplier;
		else ratio = 0.3f;
		myLocalScale = myTransform.localScale.x;
		off = false;
		// With store set, the object stays still until SetPlanet turns it on.
		if (store) off = true;
		scale = myTransform.lossyScale;
		flagsSet = true;
	}

	public virtual void Update ()
	{
		if (off) return;
		myTransform.localPosition = myLocalPos;
		Vector3 pos = myTransform.position;
		// With ratio 0.3, camera at x 10 and object at x 0, the object moves to x -3.
		pos.x = myTransform.position.x - (myCamera.position.x - myTransform.position.x) * ratio;
		myTransform.position = pos;
		if (worldObject)
		{
			Vector3 ea = myTransform.eulerAngles;
			ea.y = 180 + (myCamera.position.x - myTransform.position.x) * 0.1f * 90;
			myTransform.eulerAngles = ea;
		}
	}

	public virtual void SetPlanet (Transform t)
	{
		if (flagsSet != true)
			SetFlags();
		myTransform.parent = t;
		Vector3 localScale = myTransform.localScale;
		// Dividing the cached world scale by the new parent's scale keeps the object's world size
		// after reparenting.
		localScale.x = scale.x / t.lossyScale.x;
		myTransform.localScale = localScale;
		localScale = myTransform.localScale;
		localScale.y = scale.y / t.lossyScale.y;
		myTransform.localScale = localScale;
		localScale = myTransform.localScale;
		localScale.z = scale.z / t.lossyScale.z;
		myTransform.localScale = localScale;
		myTransform.localPosition = myLocalPos;
		off = false;
	}

	public virtual void OffPlanet ()
	{
		myTransform.parent = null;
		Vector3 pos = myTransform.position;
		pos.y = 1000;
		myTransform.position = pos;
		off = true;
	}
}
