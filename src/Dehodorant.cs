/*
 * Scrolls the renderer's shared material texture leftward at 0.8 offset units per second, keeping
 * only the fractional part of the x offset so it never grows without bound.
 */
using UnityEngine;

[System.Serializable]
public class Dehodorant : MonoBehaviour {
	
	public Rigidbody thisRigidbody;
	public Transform myTransform;
	public Transform thisTransform;
	public GameObject thisGO;
	public GameObject[] otherGOs;
	public Material smell;
	
	//private
	private int numberOfChicks;
	private SpaceChick thisSpaceChick;
	private bool ready;
	
	public void Awake () {
		smell = gameObject.renderer.sharedMaterial;
	}
	
	public void Update () {
		Vector2 offset = smell.mainTextureOffset;
		offset.x = OffsetControl(smell.mainTextureOffset.x - Time.deltaTime * 0.8f);
		smell.mainTextureOffset = offset;
	}
	
	/// <summary>
	/// Truncates toward zero and keeps the remainder: -1.3 gives -1.3 - (-1) = -0.3, so results
	/// stay strictly between -1 and 1.
	/// </summary>
	public float OffsetControl(float f){
		int noFloat = (int)f;
		f = f - noFloat;
		return f;
	}
}
