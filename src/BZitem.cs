/*
 * Holds one shop slot's name, description and price text meshes and its icon renderer.
 */
using UnityEngine;

[System.Serializable]
public class BZitem : MonoBehaviour {
    public	TextMesh Name;
    public	TextMesh Dsrc;
    public	TextMesh Price;
    public	MeshRenderer Icon;
}
