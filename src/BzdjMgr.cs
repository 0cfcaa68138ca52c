/*
 * Runs a pop-up offer panel of up to four items and the purchase of one chosen item. Show walks
 * BzdjItemsName in order and skips bought items, except rent6car, which is always kept; xslbbig is
 * skipped once GobalData records it. It fills the BzdjItems slots, hides the unused ones and
 * pauses the game. showBuyMsg loads an item through glist and at once runs onAutoPayYes. That
 * method pays with coins for two items when the player can afford them, and otherwise passes a
 * payment tag to callback.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public partial class BzdjMgr : MonoBehaviour
{
	public string[] BzdjItemsName;
	/// <summary>
	/// Needs at least four entries whenever anything is shown, because Show fills or hides indexes
	/// 0 to 3.
	/// </summary>
	public BzdjItem[] BzdjItems;
	public ShopItemSimple info;
	private GameGod ggod;
	public GoodsList goodlist;
	public GobalData gobaldata;
	public GobalData gdata;
	public string TxtPrice;
	public string TxtName;
	public int payIndex;
	public string Item;
	public bool needUpdateList;
	public GoodsList glist;
	
	public virtual void  Start()
	{
		ggod = GameGod.instance;
		gobaldata = GobalData.Instance;
	}
	
	public virtual void  Show()
	{
		if((ggod == null))
		{
			ggod = GameGod.instance;
		}
		if((gobaldata == null))
		{
			gobaldata = GobalData.Instance;
		}
		int index = 0;
		int count = 0;
		ShopItemSimple goodInfo = new ShopItemSimple();
		int itemMax = BzdjItemsName.Length;
		bool bAdd = false;
		for(index = 0;index < itemMax;index++)
		{
			bAdd = true;
			if((BzdjItemsName[index] == "xslbbig"))
			{
				if(((bool)gobaldata.getHasBuyXs()))
				{
					bAdd = false;
				}
			}
			else
			{
				// The current shop item must be set before isShopItemBought reads it.
				ggod.setThisShopItem(BzdjItemsName[index]);
				if((BzdjItemsName[index] != "rent6car") && ((bool)ggod.isShopItemBought()))
				{
					bAdd = false;
				}
			}
			if(bAdd)
			{
				goodlist.SetShopItemInfo(goodInfo,BzdjItemsName[index]);
				BzdjItems[count].setInfo(goodInfo);
				count += 1;
				if(count >= 4)
				{
					break;
				}
			}
		}
		// When no item qualifies, the panel is hidden and the game is never paused.
		if((count == 0))
		{
			gameObject.SetActiveRecursively(false);
		}
		else
		{
			gameObject.SetActiveRecursively(true);
			for(; count < 4; count += 1)
			{
				BzdjItems[count].setVisible(false);
			}
			ggod.PauseGame2();
		}
	}
	
	public virtual void  hide()
	{
		gameObject.SetActiveRecursively(false);
		ggod.UnpauseGame();
		// The BzdjHandler coroutine is started only after the game has been unpaused.
		StartCoroutine_Auto(ggod.BzdjHandler());
	}
	
	public virtual void  showBuyMsg( string item,   bool ndupList,   bool autoPay  )
	{
		Debug.Log(RuntimeServices.op_Addition("BzdjMgr-----------showBuyMsg--autoPay",autoPay));
		ShopItemSimple goodInfo = new ShopItemSimple();
		glist.SetShopItemInfo(goodInfo,item);
		needUpdateList = ndupList;
		Item = goodInfo.Item;
		TxtName = goodInfo.Tname;
		TxtPrice = goodInfo.Tprice;
		onAutoPayYes();
	}
	
	public virtual void  onAutoPayYes()
	{
		Debug.Log("BzdjMgr-----------onAutoPayYes--");
		if((ggod == null))
		{
			ggod = GameGod.instance;
		}
		if((gdata == null))
		{
			gdata = GobalData.Instance;
		}
		// A "locker" is bought and tagged as "3upgrades".
		if((Item == "locker"))
		{
			Item = "3upgrades";
		}
		// 3hearts costs 7500 coins and doubleJump 4000. They are paid in the same order as in
		// BuyDlg: saved balance first, then in-game coins, then both together.
		if((Item == "3hearts") || (Item == "doubleJump"))
		{
			int gap;
			gap = default(int);
			int money = EncryptedPlayerPrefs.GetInt("MyMoney");
			if((Item == "3hearts"))
			{
				gap = 7500;
			}
			else
			{
				gap = 4000;
			}
			if(((money + ggod.player1.coinsN) >= gap) || (ggod.player1.coinsN >= gap) || (money >= gap))
			{
				if((money >= gap))
				{
					EncryptedPlayerPrefs.SetInt("MyMoney",money - gap);
				}
				else
				{
					if((ggod.player1.coinsN >= gap))
					{
						ggod.player1.coinsN -= gap;
						ggod.player1.UpdateCoinsGUI();
					}
					else
					{
						if(((money + ggod.player1.coinsN) >= gap))
						{
							money -= gap - ggod.player1.coinsN;
							ggod.player1.coinsN = 0;
							ggod.player1.UpdateCoinsGUI();
							EncryptedPlayerPrefs.SetInt("MyMoney",money);
						}
					}
				}
				ggod.setThisShopItem(Item);
				ggod.ShoppingBehavior();
				AfterWard();
				return ;
			}
		}
		// This is reached only when coins fell short for these two items. They use the fixed tag
		// 24 rather than a lookup.
		if((Item == "3hearts") || (Item == "doubleJump"))
		{
			payIndex = 24;
			callback("0");
		}
		else
		{
			payIndex = GameGod.getBuyItemTag(Item);
			callback("0");
		}
	}
	
	/// <summary>
	/// Runs only after a coin purchase here. rent1car is put to use at once if the player has no
	/// car in use.
	/// </summary>
	public virtual void  AfterWard()
	{
		ggod.UpdateSkillSlot();
		ggod.UpdateNewBuyTips();
		switch(Item)
		{
		case "spaceShip3":
		{
			ggod.switchSpaceShip();
			break;
		}
		case "rent1car":
		{
			GobalData.Instance.addRentCar(1);
			if(!((bool)ggod.player1.isPlayer1UseCar()))
			{
				if((bool)ggod.player1.useRentCar())
				{
					ggod.UpdateRentCarBtn();
				}
			}
			else
			{
				ggod.UpdateRentCarBtn();
			}
			break;
		}
		case "rent6car":
		{
			GobalData.Instance.addRentCar(6);
			ggod.UpdateRentCarBtn();
			break;
		}
		default:
		{
			break;
		}
		}
		gameObject.SetActiveRecursively(false);
		ggod.UnpauseGame();
		// needUpdateList comes from showBuyMsg's ndupList argument.
		if(((bool)needUpdateList))
		{
			ggod.XszyTrigger(4);
		}
	}
	
	public virtual void  Main()
	{
	}
}
