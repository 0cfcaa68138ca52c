/*
 * Scrolls the assigned material's texture sideways every frame, moving its x offset back by 0.1
 * per second.
 */
using UnityEngine;

[System.Serializable]
public class BigBGPlanet : MonoBehaviour
{
	public Material rotationMat; 
	 
	
	public virtual void Update(){ 
		Vector2 offset = rotationMat.mainTextureOffset;
		offset.x = rotationMat.mainTextureOffset.x - .1f * (Time.deltaTime);
		rotationMat.mainTextureOffset = offset;
	}
	
	public virtual void Main(){}
}
