/*
 * The new-hand pack dialog, on the buttons "xsLibao" (ShowView), "XSLBYes" (Pay) and "XSLBNo"
 * (CloseView) of the menus. Pay asks the billing SDK for the pack (gift node "NewHand"). A paid
 * answer grants it as a restored one is (the luchador costume and the new-hand bonus) and closes
 * page; XSlibao then hides the pack's button.
 */
using UnityEngine;

[System.Serializable]
public class XSlibaoDlg : MonoBehaviour
{
	public GameObject page;
	private bool _IsPaying;

	public virtual void ShowView()
	{
		page.SetActiveRecursively(true);
	}

	public virtual void CloseView()
	{
		page.SetActiveRecursively(false);
	}

	public virtual void Pay()
	{
		if (_IsPaying)
			return;
		_IsPaying = true;
		SDKManager.Instance.PayGift("NewHand", gameObject.name, "PayCallback");
	}

	public virtual void PayCallback(string result)
	{
		_IsPaying = false;
		if (SDKManager.Instance.IsPaySuccess(result))
		{
			GameGod.instance.BuySth();
			GobalData.Instance.didBuyXs();
			GameGod.instance.UpdateRentCarBtn();
			CloseView();
		}
	}
}
