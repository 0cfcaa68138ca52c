using UnityEngine;

[System.Serializable]
public class drag : MonoBehaviour {
	private Transform @object;
	private Vector3 offSet;
	
	// Update is called once per frame
	public void Update () {
		Ray ray=camera.ScreenPointToRay(Input.mousePosition);
		if(Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit,20))
			{
				@object=hit.transform;
				offSet=@object.position-ray.origin;
				if(@object.rigidbody)@object.rigidbody.isKinematic=true;
			}
		}
		else if(Input.GetMouseButtonUp(0)){
			if(@object && @object.rigidbody)@object.rigidbody.isKinematic=false;
			@object=null;
		}
		if(@object)@object.position=new   Vector3(ray.origin.x+offSet.x,ray.origin.y+offSet.y,@object.position.z);
	}
}
