/*
 * Shows the tip object on request, and Update hides it once five real-time seconds have passed.
 */
using UnityEngine;

[System.Serializable]
public class AddCoinsTip : MonoBehaviour {
	private float TimeCount;
	public bool showingGuide = false;

	public void Update() {
	if (!showingGuide)
		return;

	// Uses unscaled time, so a zero timeScale does not stop the countdown.
	if (Time.realtimeSinceStartup - TimeCount > 5)
		hide();
	}

	public void show() {
	if (showingGuide)
		return;

	gameObject.SetActiveRecursively(true);
	showingGuide = true;
	TimeCount = Time.realtimeSinceStartup;
	}

	public void hide() {
	if (!showingGuide)
		return;

	gameObject.SetActiveRecursively(false);
	TimeCount = 0;
	showingGuide = false;
	}
}
