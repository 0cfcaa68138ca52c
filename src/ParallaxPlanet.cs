/*
 * Keeps a planet turned toward the camera and wraps it forward along x. While its renderer is
 * visible, each frame points its local -X axis at the camera in the XY plane. Every 61 frames it
 * checks whether the planet has fallen left of mini and, if so, shifts it right by the
 * mini-to-maxi span.
 */
using UnityEngine;

[System.Serializable]
public class ParallaxPlanet : MonoBehaviour {

	private Transform myTransform;
	public Transform cam;
	private bool nowVisible;
	private int frameCounter;
	public Transform maxi;
	public Transform mini;

	public void Awake () {
		myTransform = transform;
	}

	public void OnBecameVisible  () {
		if (!nowVisible)
			nowVisible = true;
	}

	public void OnBecameInvisible  () {
		if (nowVisible)
			nowVisible = false;
	}

	public void Update  () {	
		
		if (nowVisible) {
			myTransform.rotation = Quaternion.FromToRotation (new Vector3(-1, 0, 0), Subtract2d (cam.position, myTransform.position));
		}
		
		frameCounter++;
		if (frameCounter > 60) {
			// naive testing, may not allow correct move direction, e.g., prev planet could be near, but still still be visible
			if (myTransform.position.x < mini.position.x) {
				Vector3 newPosition = myTransform.position;
				// For example, with mini.x 0 and maxi.x 100, a planet at -5 moves to 95.
				newPosition.x = myTransform.position.x + (maxi.position.x - mini.position.x);
				myTransform.position = newPosition;
				// Re-aims after the jump, because the visible-only update above may not run.
				myTransform.rotation = Quaternion.FromToRotation (new Vector3(-1, 0, 0),Subtract2d (cam.position, myTransform.position));
			}
			frameCounter = 0;
		}
		
	}

	public Vector3 Subtract2d (Vector3 v,  Vector3 v2) {
			return new Vector3 (v.x - v2.x, v.y - v2.y, 0);
	}


}
