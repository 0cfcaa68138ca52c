using UnityEngine;

// This script puts all the meshes underneath this object into one, so you can get better FPS.

[System.Serializable]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class CombineMeshes : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
	    Transform transform = this.transform;
	    
	    Vector3 oldPos = transform.position;
	    
	    MeshFilter filter=null;
		Component[] filters = GetComponentsInChildren(typeof(MeshFilter));
		CombineInstance[] combine = new CombineInstance[filters.Length];
		
		for (int i = 0; i<filters.Length; i++) {
		    filter = (MeshFilter)filters[i];
			combine[i].mesh = filter.mesh;
			combine[i].transform = filters[i].transform.localToWorldMatrix;
			filters[i].gameObject.active = false;
		}
		((MeshFilter)transform.GetComponent(typeof(MeshFilter))).mesh = new Mesh();
		((MeshFilter)transform.GetComponent(typeof(MeshFilter))).mesh.CombineMeshes(combine);
		transform.gameObject.active = true;
		
		transform.position = oldPos;
	}
	
	public virtual void Main ()
	{
	}
}
