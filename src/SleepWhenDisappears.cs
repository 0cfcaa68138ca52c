/*
 * Makes the rigidbody kinematic while no camera renders it, and dynamic once visible.
 */
using UnityEngine;


[System.Serializable]
public class SleepWhenDisappears : MonoBehaviour
{
	public Rigidbody thisRigidbody;
	
	void OnBecameVisible() {
		thisRigidbody.isKinematic = false;
	}
	
	void OnBecameInvisible() {
		thisRigidbody.isKinematic = true;
	}
}
