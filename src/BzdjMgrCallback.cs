/*
 * BzdjMgr's answer half. onAutoPayYes calls callback("0"): the good is then paid for through the
 * billing SDK, which answers here with "code;tradeNo". The good is Item, or the 15000-coin pack
 * (payIndex 24) when three hearts or double jump cost more gold than there is. A paid answer grants
 * it through the run's store (rented cars through AfterWard) and closes the panel with AfterWard;
 * an unpaid one leaves the panel open.
 */
public partial class BzdjMgr
{
	private bool _IsPaying;
	private string good;

	public virtual void callback(string result)
	{
		if (result.IndexOf(';') < 0)
		{
			if (!_IsPaying)
			{
				good = payIndex == GameGod.getBuyItemTag("15000") ? "15000" : Item;
				_IsPaying = true;
				SDKManager.Instance.PayShop(ShopMenu.PayNode(good), gameObject.name, "callback");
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
			if (good != "rent1car" && good != "rent6car")
			{
				ggod.shop.theStore.Settle(good, result);
			}
			AfterWard();
		}
	}
}
