using UnityEngine;


[System.Serializable]
public class SmallSection : MonoBehaviour
{

	// Use this for initialization
	void Start () {
		GameGod currentGameGod = GameGod.instance;
		currentGameGod.SmallerSectionPosition();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
