/*
 * Drags the object hit by a left-click ray within 20 units, following the pointer in x and y but
 * keeping its z; a hit rigidbody stays kinematic until release.
 */
using UnityEngine;

[System.Serializable]
public class drag : MonoBehaviour {
	private Transform dragged;
	private Vector3 offSet;
	
	// Update is called once per frame
	public void Update () {
		Ray ray=camera.ScreenPointToRay(Input.mousePosition);
		if(Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit,20))
			{
				dragged=hit.transform;
				// The stored offset keeps the object from jumping onto the ray origin.
				offSet=dragged.position-ray.origin;
				if(dragged.rigidbody)dragged.rigidbody.isKinematic=true;
			}
		}
		else if(Input.GetMouseButtonUp(0)){
			if(dragged && dragged.rigidbody)dragged.rigidbody.isKinematic=false;
			dragged=null;
		}
		if(dragged)dragged.position=new   Vector3(ray.origin.x+offSet.x,ray.origin.y+offSet.y,dragged.position.z);
	}
}
