/*
 * Shows a purchase-confirmation dialog for one shop item and handles the player's answer. Both
 * showBuyMsg overloads fill the name, price, description and icon from a ShopItemSimple, pause the
 * game and activate the dialog; one takes a ready item, the other looks it up by key through
 * glist. onNo hides the dialog and unpauses. onYes resolves a pay tag for the item and passes "0"
 * to callback. AfterWard refreshes the skill slot and new-buy tips, applies item-specific effects,
 * then hides and unpauses. The needUpdateList flag set at show time decides whether XszyTrigger(4)
 * fires on close.
 */
using UnityEngine;
using System;

[Serializable]
public partial class ConfirmBuyDlgTip : MonoBehaviour {

    public string Item;
    public TextMesh TxtName;
    public TextMesh TxtPrice;
    public TextMesh TxtDscr;
    public MeshRenderer Icon;
    public GameObject iconCoin;
	public GameObject iconRMB;
    public GoodsList glist;
    public bool needUpdateList;
    /// <summary>
    /// Fetched from GameGod.instance only in showBuyMsg and onYes, so onNo and AfterWard need one
    /// of those to have run first.
    /// </summary>
    private GameGod ggod;
	private GobalData gdata;

    public CheckboxHXHB checkBoxHXHB;

    public int payIndex;

	/// <summary>
	/// Keeps the item's price string even when the shown price text is cleared for money purchases.
	/// </summary>
	private string price = string.Empty;
	
	
	public virtual void showBuyMsg(ShopItemSimple info, bool ndupList)
	{
		if(ggod == null) ggod = GameGod.instance;
		ggod.PauseGame2();
		needUpdateList = ndupList;
		Item = info.Item;
		TxtName.text = info.Tname;
		TxtPrice.text = info.Tprice;
		price = info.Tprice;
		TxtDscr.text = info.Tdscr;
		Icon.sharedMaterial = info.mat;
		gameObject.SetActiveRecursively(true);
		
		// Money purchases show no price and no icon; otherwise only the coin icon is shown, since
		// iconRMB is hidden in both branches.
		if(info.buyByMoney){
			TxtPrice.text = null;
			iconCoin.SetActiveRecursively(false);
			iconRMB.SetActiveRecursively(false);
		}else{
			iconCoin.SetActiveRecursively(true);
			iconRMB.SetActiveRecursively(false);
		}
		
		checkBoxHXHB.gameObject.SetActiveRecursively(true);
		checkBoxHXHB.hide();
	}	
	
	public virtual void showBuyMsg(string item, bool ndupList)
	{
	    ShopItemSimple info = new ShopItemSimple();
		glist.SetShopItemInfo(info, item);
	    // Without a material the method returns early, so the dialog stays hidden and the game is
	    // not paused.
	    if(null == info.mat) return;
		if(ggod == null) ggod = GameGod.instance;
        needUpdateList = ndupList;
		ggod.PauseGame2();
		Item = info.Item;
		TxtName.text = info.Tname;
		TxtPrice.text = info.Tprice;
		price = info.Tprice;
		TxtDscr.text = info.Tdscr;
		Icon.sharedMaterial = info.mat;
		gameObject.SetActiveRecursively(true);
		
		if(info.buyByMoney){
			TxtPrice.text = null;
			iconCoin.SetActiveRecursively(false);
			iconRMB.SetActiveRecursively(false);
		}else{
			iconCoin.SetActiveRecursively(true);
			iconRMB.SetActiveRecursively(false);
		}
		
		checkBoxHXHB.gameObject.SetActiveRecursively(true);
		checkBoxHXHB.hide();
	}
	
	public virtual void hideBuyMsg()
	{
	    gameObject.SetActiveRecursively(false);
	}
	
	public virtual void onYes(){
		if(ggod == null) ggod = GameGod.instance;
		if(null == gdata) gdata =  GobalData.Instance;
		// Recorded on the component so the pay tag for the chosen item is available after
		// confirmation.
		payIndex = GameGod.getBuyItemTag(this.Item);
		Debug.Log("ConfirmBuyDlgTip-----------------onYes==payIndex--" + payIndex);
		callback("0");
    }
	
	public virtual void onNo(){
	    gameObject.SetActiveRecursively(false);
		ggod.UnpauseGame();
		if(needUpdateList) ggod.XszyTrigger(4);
	}
	
	public virtual void AfterWard(){
		ggod.UpdateSkillSlot();
		ggod.UpdateNewBuyTips();
		switch(Item){
		case "spaceShip3":	ggod.switchSpaceShip(); break;
				
			// gdata is only assigned in onYes, so this case needs onYes to have run before
			// AfterWard.
			case "rent1car": GobalData.Instance.addRentCar(1); if(gdata.useRC()) ggod.onClickRentCar(); break;
		}
		gameObject.SetActiveRecursively(false);
		ggod.UnpauseGame();
		if(needUpdateList) ggod.XszyTrigger(4);
	}
}
