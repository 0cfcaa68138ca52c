/*
 * Hides its own object for good once GobalData reports that the pack is bought.
 */
using UnityEngine;
//小时礼包UI控制类
public class XSlibao : MonoBehaviour
{
	public GobalData gobaldata;
    // Use this for initialization
	public virtual void Start ()
	{
		GameGod gamegod = GameGod.instance;
		gobaldata = GobalData.Instance;
		if (gobaldata.getHasBuyXs()) {
			gameObject.SetActiveRecursively(false);
		}
	}

	// Update is called once per frame
	public virtual void Update ()
	{
		// Catches a purchase made after Start; after the object is hidden, this check stops
		// running.
		if (gobaldata.getHasBuyXs()) {
			gameObject.SetActiveRecursively(false);
		}
	}
}
