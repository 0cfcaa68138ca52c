/*
 * The festival pack (5 rented cars and 5 continues, gift node "Festival"), on the main menu, the
 * stats menu and the run's festival page. ShowView opens page unless the pack was bought, Pay asks
 * the billing SDK for it, CloseView closes page. A paid answer grants the pack as a restored one is,
 * closes page and opens confirmPage (the "bought" note whose button closes it), when there is one.
 */
using UnityEngine;

[System.Serializable]
public class FestivalGift : MonoBehaviour
{
	public GameObject page;
	public GameObject confirmPage;
	private bool _IsPaying;

	public virtual void ShowView()
	{
		if (EncryptedPlayerPrefs.GetInt("FestivalGift") != 1)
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
		SDKManager.Instance.PayGift("Festival", gameObject.name, "PayCallback");
	}

	public virtual void PayCallback(string result)
	{
		_IsPaying = false;
		if (SDKManager.Instance.IsPaySuccess(result))
		{
			GobalData.Instance.addRentCar(5);
			EncryptedPlayerPrefs.SetInt("continues", EncryptedPlayerPrefs.GetInt("continues") + 5);
			EncryptedPlayerPrefs.SetInt("FestivalGift", 1);
			CloseView();
			if (confirmPage != null)
				confirmPage.SetActiveRecursively(true);
		}
	}
}
