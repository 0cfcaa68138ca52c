/*
 * ConfirmBuyDlgTip's answer half. onYes calls callback("0"): Item is then paid for through the
 * billing SDK, which answers here with "code;tradeNo". A paid answer grants Item through the run's
 * store (a rented car through AfterWard) and closes the dialog with AfterWard, as ConfirmBuyDlg does;
 * an unpaid one leaves it open.
 */
public partial class ConfirmBuyDlgTip
{
	private bool _IsPaying;

	public virtual void callback(string result)
	{
		if (result.IndexOf(';') < 0)
		{
			if (!_IsPaying)
			{
				_IsPaying = true;
				SDKManager.Instance.PayShop(ShopMenu.PayNode(Item), gameObject.name, "callback");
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
			if (Item != "rent1car")
			{
				ggod.shop.theStore.Settle(Item, result);
			}
			AfterWard();
		}
	}
}
