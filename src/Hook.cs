/*
 * Makes a hook stick to whatever it first collides with: on impact it stops its animation, parents
 * itself to the struck object, freezes its physics and starts the player's pull toward the contact
 * point. TurnOn undoes this by restoring the parent and local pose recorded in Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class Hook : MonoBehaviour
{
	public Transform myTransform;

	public GameObject myGO;

	public Rigidbody myRigidBody;

	public Player thisPlayer;

	public Laser myLaser;

	private Vector3 localPos;

	private Quaternion localRot;

	private Transform myParent;

	private bool awaken;

	public Hook()
	{
	}

	public virtual void Awake()
	{
		myTransform = gameObject.transform;
		myGO = gameObject;
		myRigidBody = rigidbody;
		awaken = true;
		myParent = myTransform.parent;
		localPos = myTransform.localPosition;
		localRot = myTransform.localRotation;
	}

	public virtual void OnCollisionEnter( Collision collision )
	{
		myGO.animation.Stop();
		myTransform.parent = collision.gameObject.transform;
		rigidbody.isKinematic = true;
		myRigidBody.collider.enabled = false;
		StartCoroutine(thisPlayer.SuperGravity( myTransform.position ));
	}

	public virtual void TurnOn()
	{
		// Before Awake runs there is no recorded parent or pose, so resetting would place the hook
		// wrongly.
		if ( ! awaken) return;
		myTransform.parent = myParent;
		myTransform.localPosition = localPos;
		myTransform.localRotation = localRot;
		myRigidBody.collider.enabled = true;
		rigidbody.isKinematic = false;
	}

	public virtual void Main()
	{
	}
}
