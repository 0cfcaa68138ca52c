/*
 * Sits under a shop tile and holds the item the tile shows.
 */
using UnityEngine;

[System.Serializable]
public class Skin_InfoMgr : MonoBehaviour
{
	public string itemID;
}
