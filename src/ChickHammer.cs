/*
 * Builds a copy of the mesh's texture coordinates shifted right at startup, but applies it to the
 * mesh only when GetDirty is called. It also switches the collider between trigger and solid.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ChickHammer : MonoBehaviour {

	public MeshFilter meshFilter;
	public Collider myCollider;
	private Vector2[] myUV;
	private Mesh myMesh;

	// Use this for initialization
	public virtual void Awake () {
		myMesh = meshFilter.mesh;
		myUV = myMesh.uv;
		
		
		// Each UV x grows by 0.053, so 0.2 becomes 0.253. Mesh.uv returns a copy, so the mesh
		// looks unchanged until GetDirty assigns the array back.
		for (int i = 0;i < myUV.Length;i++)
			myUV[i].x += 0.053f;
		
		myCollider.isTrigger = true;
	}
	
	public virtual void GetDirty () {
		myMesh.uv = myUV;
	}
	
	public virtual void EnableCollider ()
	{
		myCollider.isTrigger = false;
	}
	
	public virtual void DisableCollider ()
	{
		myCollider.isTrigger = true;
	}
	
	public virtual void Main ()
	{
	}
}
