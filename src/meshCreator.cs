using UnityEngine;

[System.Serializable]
public class meshCreator : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		
	}

}
