/*
 * Hides this object and its children as soon as GobalData.getHasBuyXs() returns true, checked once
 * in Start and again every frame in Update; onClick shows the dlg object and its children, if dlg
 * is assigned.
 */
using UnityEngine;

[System.Serializable]
public partial class XSYHlibao : MonoBehaviour {

    public GameObject dlg;
    [System.NonSerialized]
    public static XSYHlibao instance;
    public GameGod gamegod;
    public GobalData gobaldata;
		
	// Use this for initialization
	public void Start () {
		gamegod=GameGod.instance; 
        gobaldata=GobalData.Instance;
        if (gobaldata.getHasBuyXs()) gameObject.SetActiveRecursively(false);
        instance = this;
    }
	
	// Update is called once per frame
	public void Update () 
    {
        if (gobaldata.getHasBuyXs()) gameObject.SetActiveRecursively(false);
    }

    public void onClick()
    {        
        if (dlg == null) return;
        dlg.SetActiveRecursively(true);
    }

}
