/*
 * XSYHlibao's answer half. XSYHlibaoDlg calls callback("0") when the player takes the pack: the
 * new-hand pack (gift node "NewHand") is then paid for through the billing SDK, which answers here
 * with "code;tradeNo". A paid answer grants it as a restored one is (the luchador costume and the
 * new-hand bonus); Update then hides the button.
 */
public partial class XSYHlibao
{
	private bool _IsPaying;

	public void callback(string result)
	{
		if (result.IndexOf(';') < 0)
		{
			if (!_IsPaying)
			{
				_IsPaying = true;
				SDKManager.Instance.PayGift("NewHand", gameObject.name, "callback");
			}
			return;
		}
		if (!_IsPaying)
		{
			return;
		}
		_IsPaying = false;
		if (SDKManager.Instance.IsPaySuccess(result))
		{
			GameGod.instance.BuySth();
			GobalData.Instance.didBuyXs();
		}
	}
}
