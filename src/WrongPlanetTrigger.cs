/*
 * Sends a player who enters a hidden zone back to that zone's respawn point and restarts the
 * zone's animation.
 */
using UnityEngine;
public class WrongPlanetTrigger : MonoBehaviour {
	// This script is just used to trigger the hidden "wrongPlanets" objects
	public Transform re;		// The respawn point for this WrongPlanet
	public GameObject anim;		// The animation to play when "dying", used just on the block 2
	private Transform thisTransform;
	private Player player1;
	private Player player2;	
	private GameGod gamegod;
	
	public virtual void Start () {
		gamegod = GameGod.instance;
		player1 = gamegod.player1;
		player2 = gamegod.player2;
	}

	public virtual void OnTriggerEnter (Collider c) {
		GameObject g = c.gameObject;
		int l = g.layer;
		// Layer 29 maps to player1 and layer 30 to player2; other layers do nothing.
		if ((l == 29)||(l == 30)) {
			if (l == 29)
				StartCoroutine(player1.OverridePosition(re.position));
			else
				if (l == 30)
					StartCoroutine(player2.OverridePosition(re.position));

			// Stopping first makes Play start the animation over from the start.
			anim.animation.Stop();
			anim.animation.Play();
		}
	}
}
