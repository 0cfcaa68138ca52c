/*
 * BuyOP's answer half. onClick calls callback("0") once the player said yes. A re-spin already paid
 * in gold is done at once. Otherwise the good that payIndex names is paid for through the billing
 * SDK, which answers here with "code;tradeNo": a paid answer grants it through the run's store and
 * closes the dialog as "No" does; an unpaid one leaves the dialog open.
 */
using System;

public partial class BuyOP
{
	// The goods that GameGod.getBuyItemTag gives a pay index of their own.
	private static readonly string[] taggedGoods = { "rent1car", "chickhammer", "doubleJump", "3000", "chicks4life", "bloodMoney", "xslb", "7000", "5", "3hearts", "menage", "rent6car", "goldDigger", "coinDoubler", "2chance", "car", "spaceShip3", "norris", "seagel", "10", "3upgrades", "15000", "airdropParadise", "mj", "santa" };
	private bool _IsPaying;
	private string good;

	public virtual void callback(string result)
	{
		if (result.IndexOf(';') < 0)
		{
			bool respinPaidInGold = gamegod.buyName == "一麻袋钱" && !isEnoughCoinsToBuyCZ;
			isEnoughCoinsToBuyCZ = false;
			if (respinPaidInGold)
			{
				gamegod.round();
				onClick(0);
			}
			else if (!_IsPaying)
			{
				good = Array.Find(taggedGoods, g => GameGod.getBuyItemTag(g) == payIndex) ?? gamegod.getBuyItemString();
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
			gamegod.shop.theStore.Settle(good, result);
			onClick(0);
		}
	}
}
