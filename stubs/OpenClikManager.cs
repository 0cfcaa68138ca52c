/*
 * Stand-in for the ad network's banner manager. It shows no ads: it keeps whether it was told to
 * hide and prints it.
 */
using UnityEngine;

[System.Serializable]
public class OpenClikManager : MonoBehaviour
{
	public bool hidden;

	public virtual void Hide()
	{
		hidden = true;
		Debug.Log("OpenClik stand-in: Hide");
	}
}
