/*
 * Advances this object's animation clip by unscaled real time multiplied by yourTimeScale, so the
 * clip keeps moving even when Time.timeScale is zero.
 */
using UnityEngine;

[System.Serializable]
public class PausedItems : MonoBehaviour {
	
	public float yourTimeScale;
	private GameObject myGO;
	private float timeCounter;
	private float realTime;
	private string animationName;

	public PausedItems () {
		yourTimeScale = 2;
	}

	public void Start () {
		myGO = gameObject;
		timeCounter = Time.realtimeSinceStartup;
		animationName = myGO.animation.clip.name;
	}

	public void LateUpdate () {
		realTime = Time.realtimeSinceStartup;
		// timeCounter holds the previous frame's real time; here it becomes the elapsed seconds.
		timeCounter = realTime - timeCounter;
		if (myGO.animation.isPlaying)
			myGO.animation[animationName].time = myGO.animation[animationName].time + (timeCounter * yourTimeScale);
		timeCounter = realTime;
	}

}
