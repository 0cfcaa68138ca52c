/*
 * Manages a planet's three ships. Initiate(1) keeps only ship2, Initiate(2) removes ship2, and
 * tutorial planets skip Initiate. Implode removes ship1, and also ship2 and ship3 unless the
 * planet is a tutorial planet.
 */
using UnityEngine;

[System.Serializable]
public class PlanetChick : MonoBehaviour {
	public GameObject ship1;
	public GameObject ship2;
	public GameObject ship3;
	public Vector3 theTransform;
	public bool tutorialPlanet;

	public void Awake  () {
		// Cached so that WhereYouAt still answers after ship2 is destroyed.
		theTransform = ship2.transform.position;
	}

	public void Initiate (int i) {
		if (tutorialPlanet) return;
		
		if (i == 1) {
			Destroy (ship1);
			Destroy (ship3);
		}
		else if (i == 2) {
			Destroy (ship2);
		}
		
		
	}

	public Vector3 WhereYouAt () {
		return theTransform;
	}

	public void Implode () {
		Destroy (ship1);
		if (tutorialPlanet) return;
		
		Destroy (ship3);
		Destroy (ship2);
	}

}
