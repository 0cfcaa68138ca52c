/*
 * When the object wakes, it raises the audio pitch and sets fixed playback speeds for one mesh
 * animation and three wind animations, so winds needs at least three entries.
 */
using UnityEngine;

[System.Serializable]
public class BlackHole : MonoBehaviour
{
    private Rigidbody thisRigidbody;
	private Vector3 myPos; 
	public GameObject bigMesh;
	public GameObject[] winds;
	public AudioSource audioSource;

   
	
	public virtual void Awake(){
		myPos = transform.position; 
		audioSource.pitch = 1.5f;
		bigMesh.animation["Bh01"].speed = .75f;
		winds[0].animation["Bh03"].speed = .3f;
		winds[1].animation["Bh04"].speed = .3f;
		winds[2].animation["Bh05"].speed = .3f;
	}
	
	public virtual void Main(){}
}
