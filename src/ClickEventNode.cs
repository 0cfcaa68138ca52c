/*
 * Hit-tests screen points against a rectangle. Start measures the rectangle once by projecting two
 * corner transforms through guiCamera, so later moves are not picked up. onClick returns the type
 * string for a point inside it.
 */
using UnityEngine;

[System.Serializable]
public class ClickEventNode : MonoBehaviour {
	
	private Vector2 EventLP;
	private Vector2 EventRP;
	public GameObject ClickGO;
	
	public Transform posLP;
	public Transform posRP;
	public Camera guiCamera;
	public string type;
	public bool myEnable;
	
	public virtual void Awake ()
	{
		myEnable=true;
	}
	
	// Use this for initialization
	public virtual void Start () {
		// Snap aligns the object first, so the corners are measured after it has been positioned.
		Snap align = (Snap)GetComponent(typeof(Snap));
		if(align!=null)
			align.align();
		
		
		Vector3 P1 = posLP.position;
		Vector3 P2 = posRP.position;
		
		P1 = guiCamera.WorldToScreenPoint (P1);
		P2 = guiCamera.WorldToScreenPoint (P2);
		
		EventLP = new Vector2 (P1.x, P1.y);
		EventRP = new Vector2 (P2.x, P2.y);
	}
	
	
	public virtual string onClick(Vector2 clickPt)
	{
		if(!ClickGO.active || !myEnable)
			return string.Empty;
	
		// LP is the upper-left corner and RP the lower-right, because screen y grows upward. With
		// LP (100,300) and RP (200,250), the point (150,280) matches.
		if (clickPt.x >= EventLP.x && 
			clickPt.x <= EventRP.x && 
			clickPt.y <= EventLP.y && 
			clickPt.y >= EventRP.y)
		{
			return type;
		}
		return string.Empty;
	}
	
	public virtual void Main ()
	{
	}
}
