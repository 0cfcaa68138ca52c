/*
 * InGameMenus' answer half. "ToContinue" calls callback("0") when the player buys a continue: the
 * continue pack (gift node "continue", 6 continues) is then paid for through the billing SDK, which
 * answers here with "code;tradeNo". Paid: the continues are added and, when they cover the price,
 * spent at once to go on, as "SaveMe" does. Otherwise the countdown runs again at the same price
 * (GoBackOneMultiplier, as ShopCamera.GetContinues does before the countdown replays).
 */
public partial class InGameMenus
{
	private bool _IsPaying;

	public void callback(string result)
	{
		if (result.IndexOf(';') < 0)
		{
			if (!_IsPaying)
			{
				_IsPaying = true;
				SDKManager.Instance.PayGift("continue", gameObject.name, "callback");
			}
			return;
		}
		if (!_IsPaying)
		{
			return;
		}
		_IsPaying = false;
		buyingcontiune = false;
		if (SDKManager.Instance.IsPaySuccess(result))
		{
			int cont = EncryptedPlayerPrefs.GetInt("continues") + 6;
			int mult = EncryptedPlayerPrefs.GetInt("multiplier");
			if (cont >= mult)
			{
				EncryptedPlayerPrefs.SetInt("continues", cont - mult);
				gamegod.saveMe = true;
				gamegod.waitForContinue = false;
				gamegod.DeactivateMenu();
				return;
			}
			EncryptedPlayerPrefs.SetInt("continues", cont);
		}
		Continue.instance.GoBackOneMultiplier();
		gamegod.continueGO.animation.Play();
	}
}
