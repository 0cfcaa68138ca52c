/*
 * The stamina refill dialog of the main menu. show and hide open and close dlg; the component sits on
 * an object that stays active, so that the billing SDK's answer finds it. Pay asks for a full refill
 * (shop node "FullHp") and keeps GobalData.isBuyingSth set until the answer, which MainMenu waits on.
 * A paid answer fills stamina to the cap and saves it.
 */
using UnityEngine;

[System.Serializable]
public class HPDlg : MonoBehaviour
{
	public GameObject dlg;
	private bool _IsPaying;

	public virtual void show()
	{
		dlg.SetActiveRecursively(true);
	}

	public virtual void hide()
	{
		dlg.SetActiveRecursively(false);
	}

	public virtual void Pay()
	{
		if (_IsPaying)
			return;
		_IsPaying = true;
		GobalData.Instance.isBuyingSth = true;
		SDKManager.Instance.PayShop("FullHp", gameObject.name, "PayCallback");
	}

	public virtual void PayCallback(string result)
	{
		_IsPaying = false;
		GobalData.Instance.isBuyingSth = false;
		if (SDKManager.Instance.IsPaySuccess(result))
		{
			GobalData.Instance.fillFullHp();
			EncryptedPlayerPrefs.SetInt("gameHp", GobalData.Instance.gameHp);
		}
	}
}
