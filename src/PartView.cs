/*
 * Holds a Section and an index; its visibility callback does nothing.
 */
using UnityEngine;

[System.Serializable]
public class PartView : MonoBehaviour {

	public Section section;
	public int i;

	public void OnBecameVisible ()
	{
	}
}
