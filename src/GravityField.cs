/*
 * One per planet. Section pulls bodies toward each planet by myMass / distance².
 */
using UnityEngine;

[System.Serializable]
public class GravityField : MonoBehaviour
{
	public Transform myTransform;
	public float myMass = 1f;

	public virtual void Awake()
	{
		myTransform = transform;
	}
}
