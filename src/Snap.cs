/*
 * Shifts the object sideways in screen space by half the gap between the screen width and a
 * 1.765-aspect width at the same height; 1920x1080 gives 6 pixels.
 */
using UnityEngine;

[System.Serializable]
public class Snap : MonoBehaviour
{

	public Camera uiCamera;
	public bool alignLeft;
	public bool alignRight;
	
	public void align () {
		Vector3 result = uiCamera.WorldToScreenPoint(gameObject.transform.position);
		
		int targetRes = (int)(((float)Screen.width - (float)Screen.height * 1.765f)*.5f);
		if ( alignLeft ) result.x -= targetRes;
		else if ( alignRight ) result.x += targetRes;
		result = uiCamera.ScreenToWorldPoint(result);
		
		gameObject.transform.position = result;
	}
}
