/*
 * Runs a purchase confirmation dialog. showBuyMsg pauses the game and fills the texts and icons,
 * either from a given ShopItemSimple or from a GoodsList lookup. onYes starts payment. On PC it
 * calls PayCallback directly; otherwise SDKManager reports back to PayCallback, addressed by this
 * GameObject's name. When the payment succeeds, PayCallback records the purchase and AfterWard
 * applies its effects, hides the dialog and unpauses. onNo closes the dialog without buying.
 */
using UnityEngine;

[System.Serializable]
public class ConfirmBuyDlg : MonoBehaviour {

	public string Item;
	public TextMesh TxtName;
	public TextMesh TxtPrice;
	public TextMesh TxtDscr;
	public MeshRenderer TitleIcon;
	public MeshRenderer Icon;
	public GameObject Title;
	
	//if buy it by Coin, show this
	public GameObject iconCoin;
	//if buy it by Money(RMB), show this
	public GameObject iconRMB;
	
	public GoodsList glist;
	public bool needUpdateList;
	
	private GameGod ggod;
	private GobalData gdata;
	
	public int payIndex;
	private string price;
	private bool _IsPaying;
	
	public ConfirmBuyDlg(){
		price = string.Empty;
	}
	
	/// <summary>
	/// ggod is fetched lazily here because showBuyMsg may be the first method to run.
	/// </summary>
	public virtual void showBuyMsg(ShopItemSimple info, bool ndupList){
		if(ggod==null)
			ggod=GameGod.instance;
		
		ggod.PauseGame2 ();
		needUpdateList = ndupList;	
			
		Item = info.Item;
		TxtName.text = info.Tname;
		TxtPrice.text = info.Tprice;
		price = info.Tprice;
		TxtDscr.text = info.Tdscr;
		
		// The locker item always uses material 10 from glist.mats instead of info.mat.
		if (Item=="locker")
		{
			Icon.sharedMaterial=glist.mats[10];
		}
		else
		{
			Icon.sharedMaterial = info.mat;			
		}
		
		TitleIcon.sharedMaterial = glist.GetTitleIcon(Item);
		
		gameObject.SetActiveRecursively (true);
		
		// Items bought with money hide both currency icons, and coin items show the coin icon.
		if(info.buyByMoney){
			TxtPrice.text = null;
			iconCoin.SetActiveRecursively(false);
			iconRMB.SetActiveRecursively(false);
		}else{
			iconCoin.SetActiveRecursively(true);
			iconRMB.SetActiveRecursively(false);
		}
		
		// The title icon is shown only when GoodsList has one for this item.
		if(glist.GetTitleIcon(Item) == null)
		{
			TitleIcon.gameObject.SetActiveRecursively(false);
		}
		else
		{
			TitleIcon.gameObject.SetActiveRecursively(true);
		}
		
		// The price text is finally taken from GoodsList, replacing the values set above.
		TxtPrice.text = glist.GetItemPrice (Item);
	}
	
	/// <summary>
	/// Looks the item up in GoodsList. If no material is found, it returns before pausing or
	/// showing anything.
	/// </summary>
	public virtual void showBuyMsg (string item, bool ndupList)
	{
		ShopItemSimple info = new ShopItemSimple();
		glist.SetShopItemInfo (info, item);
		if(info.mat==null)
			return;
		
		if(ggod==null)
			ggod=GameGod.instance;
		
		needUpdateList = ndupList;
		
		ggod.PauseGame2 ();
		Item = info.Item;
		// For this one item name, the name field is hidden and the description shrinks to size
		// 0.7.
		if (info.Tname=="新手礼包")
		{
			TxtName.text = string.Empty;
			TxtName.active = false;
			TxtDscr.characterSize = 0.7f;
		}
		else
		{
			TxtName.text = info.Tname;
			TxtDscr.characterSize = 1f;
		}
		
		TxtPrice.text = info.Tprice;
		
		price = info.Tprice;
		TxtDscr.text = info.Tdscr;
		Icon.sharedMaterial = info.mat;
		
		TitleIcon.sharedMaterial = glist.GetTitleIcon(Item);
		
		gameObject.SetActiveRecursively (true);
		
		if(info.buyByMoney){
			TxtPrice.text = null;
			iconCoin.SetActiveRecursively(false);
			iconRMB.SetActiveRecursively(false);
		}else{
			iconCoin.SetActiveRecursively(true);
			iconRMB.SetActiveRecursively(false);
		}
		
		if(glist.GetTitleIcon(Item) == null)
		{
			TitleIcon.gameObject.SetActiveRecursively(false);
		}
		else
		{
			TitleIcon.gameObject.SetActiveRecursively(true);
		}
		
		TxtPrice.text = glist.GetItemPrice (Item);
	}
	
	public virtual void onYes(){
		if(ggod==null)
			ggod = GameGod.instance;
		if (gdata == null)
			gdata = GobalData.Instance;
		
		// Locker is paid as 3upgrades, so Item2Name sends ThreeSkillSlot, and PayCallback and
		// AfterWard see 3upgrades.
		if (Item == "locker")
		{
			Item = "3upgrades";	
		}
		
		// On PC, PayCallback runs at once with a fixed result string, and SDKManager.IsPaySuccess
		// decides whether it counts as paid.
		if(GameConfig.SDK==GameConfig.SDKType.PC)
			PayCallback("0;null");
		else
		{
			// _IsPaying blocks repeated taps until PayCallback clears it. The reply is routed by
			// this GameObject's name, so renaming the object stops it from arriving.
			if(!_IsPaying)
			{
				SDKManager.Instance.PayShop(Item2Name(),this.gameObject.name,"PayCallback");
				_IsPaying=true;
			}
		}		
	}
	
	/// <summary>
	/// Uses ggod as set by an earlier showBuyMsg or onYes.
	/// </summary>
	public virtual void onNo(){
		gameObject.SetActiveRecursively (false);
		ggod.UnpauseGame ();
		if(needUpdateList)
			ggod.XszyTrigger (4);
	}
	
	/// <summary>
	/// Runs only after a successful payment. Skill slots and new-buy tips are refreshed for every
	/// item.
	/// </summary>
	public virtual void AfterWard () {
		// buy three slot
		ggod.UpdateSkillSlot ();	
		ggod.UpdateNewBuyTips();
		
		switch(Item)
		{	//buy spaceShip
			case "spaceShip3" : 	ggod.switchSpaceShip ();
						break;			
			// Adds one rent car. If player1 is not using a car, the button updates only when
			// useRentCar succeeds.
			case "rent1car" :		GobalData.Instance.addRentCar(1);
									if (!ggod.player1.isPlayer1UseCar())
									{
										if(ggod.player1.useRentCar())
											ggod.UpdateRentCarBtn();
									}
									else
									{																		
										ggod.UpdateRentCarBtn();										
									}
									break;
			case "rent6car" :		GobalData.Instance.addRentCar(6);
									ggod.UpdateRentCarBtn();
									break;
		}

		gameObject.SetActiveRecursively (false);
		ggod.UnpauseGame();
		
		if(needUpdateList)
			ggod.XszyTrigger (4);
	}
	
	
	public virtual void PayCallback(string result)
	{
		// The flag is cleared before the result is checked, so after a failed payment the dialog
		// stays open and the user can retry.
		_IsPaying=false;
		if(SDKManager.Instance.IsPaySuccess(result))
		{
			if (Item=="xslb" || Item=="xslbbig")
			{
				ggod.BuySth ();
				gdata.didBuyXs ();
				ggod.UpdateRentCarBtn();
			}
			else	
			{
				ggod.setThisShopItem(Item);
				ggod.ShoppingBehavior ();	
			}
			
			AfterWard ();
		}
	}
	
	
	/// <summary>
	/// Maps item keys to payment product names, so 7000 becomes MoneyBag. Unmatched keys go through
	/// ReadConfig.WordFormat.
	/// </summary>
	public virtual string Item2Name()
	{
		print("Item = "+Item);
		switch(Item)
		{
			case "10":
				return "Continues10";
			case "5":	
				return "Continues5";
			case "3hearts":
				return "ThreeHearts";	
			case "3upgrades":
				return "ThreeSkillSlot";	
			case "2chance":
				return "TwoChance";
			case "3000":
				return "FullWallet";	
			case "7000":
				return "MoneyBag";	
			case "15000":
				return "Millionaire";	
			case "spacesheep":
				return "SpaceSheep";
			default:
				return ReadConfig.WordFormat(Item);
		}
	}
	
	public virtual void Main ()
	{
	}
}
