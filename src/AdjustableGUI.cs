/*
 * Shifts this object once at startup by how far the screen's aspect ratio differs from a 1.5
 * reference, then removes the component.
 */
using UnityEngine;

[System.Serializable]
public class AdjustableGUI : MonoBehaviour
{
	public bool adjustLeft = false;
	public bool adjustRight = false;
	public bool adjustUp = false;
	public bool adjustDown = false;
	public float cameraSize = 2.5f;

	private float iPhoneSize = 1.5f;
	private float thisFloat;
	private float newSize;
	private Transform myTransform;


public void Awake()
{

	myTransform = transform;
	
	
	// calculate the new ortho size
	iPhoneSize = cameraSize * 1.5f;
	newSize = Screen.width;
	// With cameraSize 2.5 at 1024x768 this gives 3.33 against the 3.75 reference, an offset of
	// about -0.42.
	newSize = cameraSize * ( newSize / Screen.height );
	
	// adjust horizontally if either true
	if ( adjustLeft )
	{
		thisFloat = newSize - iPhoneSize;
		Vector3 position = myTransform.position;
		position.x = myTransform.position.x - thisFloat;
		myTransform.position = position;
	}
	else if ( adjustRight )
	{
		thisFloat = newSize - iPhoneSize;
		Vector3 position = myTransform.position;
		position.x = myTransform.position.x + thisFloat;
		myTransform.position = position;
	}
	
	// repeat this calc for vertical adjust
	iPhoneSize = 0.6667f;
	newSize = Screen.height;
	newSize /= Screen.width;
	
	// Only downward shifts are applied here: 768/1024 gives 0.75, which moves the object down
	// about 0.083.
	if ( adjustDown )
	{
		thisFloat = newSize - iPhoneSize;
		Vector3 position = myTransform.position;
		position.y = myTransform.position.y - thisFloat;
		myTransform.position = position;
	};
	
	Destroy(this);

}


}
