/*
 * Trigger at a section's end: depending on flags, it turns the scene purple, ends the demo, or
 * runs GameGod's section-reset coroutine.
 */
using UnityEngine;

[System.Serializable]
public class SectionEnd : MonoBehaviour {
	
	private GameGod gamegod;
	public bool changeColor;
	public bool demoEnd;
	
	public virtual void Start () {
		demoEnd = false;
		gamegod = GameGod.instance;
	}
	
	public virtual void OnTriggerEnter () {
		if (changeColor == true)
			gamegod.ChangePurple();
		else {
			if (demoEnd == true)
				gamegod.DemoEnd();
			else StartCoroutine(gamegod.ResetSection());
		}
	}
}
