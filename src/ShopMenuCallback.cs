/*
 * The store's answer half. callback is what the Debug build calls in place of the billing SDK; it
 * settles thisShopItem as PayCallback does, only when the result says paid. PayNode and Settle serve
 * the run's buy dialogs (BuyOP, ConfirmBuyDlgTip, BzdjMgr), which pay through the run's store.
 */
using UnityEngine;

public partial class ShopMenu
{
    public virtual void callback(string result)
    {
        PayCallback(result);
    }

    // The shop node that pays for an item reference, as a store item of it names it.
    public static string PayNode(string reference)
    {
        ShopItem item = new ShopItem();
        item.reference = reference;
        return item.Reference2Name();
    }

    // Grants in a run the good that a paid result bought: the new-hand pack as ConfirmBuyDlg does,
    // a store item as PayCallback does, then the player takes it up as GameGod.ShoppingBehavior has it.
    public virtual void Settle(string reference, string result)
    {
        GameGod gamegod = GameGod.instance;
        if (reference == "xslb" || reference == "xslbbig")
        {
            if (SDKManager.Instance.IsPaySuccess(result))
            {
                gamegod.BuySth();
                GobalData.Instance.didBuyXs();
                gamegod.UpdateRentCarBtn();
            }
            return;
        }
        ShopItem found = null;
        foreach (ShopItem item in allShopItems)
        {
            if (item.reference == reference)
            {
                found = item;
                break;
            }
        }
        if (found == null)
        {
            Debug.Log("ShopMenu: no store item " + reference);
            return;
        }
        thisShopItem = found;
        ResetMoney();
        PayCallback(result);
        bool isDoubleJump = gamegod.isPlayerTutorialDoubleJump();
        gamegod.player1.SetPurchases();
        if (gamegod.needTutorialSkill && isDoubleJump)
        {
            gamegod.setPlayerTutorialDoubleJump(true);
        }
    }
}
