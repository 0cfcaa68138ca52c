/*
 * Handles the purchase dialog's buttons, acting on the state that BuyDlg.show and caluteMoney left
 * in the shared GameGod. Code 0 cancels: it closes the dialog and resumes the game for some buy
 * types. Code 1 either completes a purchase through ShoppingBehavior when justBuy is set, or picks
 * a payment tag into payIndex and calls callback("0"). The string overload makes the same split
 * but takes its tag straight from the current buy item.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public partial class BuyOP : MonoBehaviour
{
	public BuyDlg dlg;
	public GameGod gamegod;
	/// <summary>
	/// Holds the tag from GameGod.getBuyItemTag. It is set just before each callback("0").
	/// </summary>
	public int payIndex;
	/// <summary>
	/// Set only on the buyBoxType 0 path, and never reset in this class.
	/// </summary>
	public bool isEnoughCoinsToBuyCZ;
	
	public virtual void  Start()
	{
		// onClick uses gamegod without a null check, so Start must run before any click.
		gamegod = GameGod.instance;
	}
	
	public virtual void  onClick( int _type  )
	{
		if((_type == 0))
		{
			if(dlg != null)
			{
				dlg.hide();
			}
			// Cancelling resumes the game for buy types below 7 and for 17, 23, 24 and 25. Other
			// types leave the game paused.
			if(gamegod.buyType < 7 || (gamegod.buyType == 23) || (gamegod.buyType == 24) || (gamegod.buyType == 17) || (gamegod.buyType == 25))
			{
				gamegod.UnpauseGame();
			}
			else
			{
				if(gamegod.buyType >= 15 && gamegod.buyType <= 21)
				{
				}
			}
		}
		if((_type == 1))
		{
			Debug.Log(RuntimeServices.op_Addition("BuyOP---------------gamegod.buyName==",gamegod.buyName));
			Debug.Log(RuntimeServices.op_Addition("BuyOP---------------gamegod.justBuy==",gamegod.justBuy));
			// The current shop item must be set before ShoppingBehavior. For chickhammer and car,
			// caluteMoney has already taken the coins.
			if(((bool)gamegod.justBuy))
			{
				string itemString = gamegod.getBuyItemString();
				Debug.Log(RuntimeServices.op_Addition("BuyOP---------------item==",itemString));
				Debug.Log(RuntimeServices.op_Addition("BuyOP---------------gamegod.buyType==",gamegod.buyType));
				gamegod.setThisShopItem(gamegod.getBuyItemString());
				gamegod.ShoppingBehavior();
				if(dlg != null)
				{
					dlg.hide();
				}
				// Maps buy types 9 to 14 to 0 to 5. For example, 10 (chickhammer) gives 1 and 14
				// (car) gives 5. The default type 8 from show leaves boxResult unchanged.
				if(gamegod.buyType > 8 && gamegod.buyType < 15)
				{
					gamegod.boxResult = gamegod.buyType - 9;
				}
				if(gamegod.buyType < 15)
				{
					gamegod.UnpauseGame();
				}
				if(gamegod.buyType >= 15 && gamegod.buyType <= 21)
				{
				}
			}
			else
			{
				// This path costs 500 coins, deducted in the same order caluteMoney uses. If the
				// combined total is under 500, the click falls through to the box-type mapping
				// below, with buyName already replaced.
				if((gamegod.buyName == "cst_cz"))
				{
					gamegod.buyName = "一麻袋钱";
					int money = EncryptedPlayerPrefs.GetInt("MyMoney");
					if(money >= 500)
					{
						money -= 500;
						EncryptedPlayerPrefs.SetInt("MyMoney",money);
						callback("0");
						return ;
					}
					else
					{
						if((gamegod.player1.coinsN >= 500))
						{
							gamegod.player1.coinsN -= 500;
							gamegod.player1.UpdateCoinsGUI();
							callback("0");
							return ;
						}
						else
						{
							if(((money + gamegod.player1.coinsN) >= 500))
							{
								// Example: with money 200 and coinsN 400, money drops by 100,
								// leaving 100 saved and 0 in-game coins.
								money -= 500 - gamegod.player1.coinsN;
								gamegod.player1.coinsN = 0;
								gamegod.player1.UpdateCoinsGUI();
								EncryptedPlayerPrefs.SetInt("MyMoney",money);
								callback("0");
								return ;
							}
						}
					}
				}
				// Box types 1, 2 and 3 map to coin-pack tags, 5 also uses "15000", and 12 and 103
				// share "bloodMoney". Values with no branch, such as 4 or 6, end the click without
				// a callback.
				if((gamegod.buyBoxType == 0))
				{
					isEnoughCoinsToBuyCZ = true;
					payIndex = GameGod.getBuyItemTag(gamegod.getBuyItemString());
					callback("0");
				}
				else
				{
					if((gamegod.buyBoxType == 1))
					{
						payIndex = GameGod.getBuyItemTag("3000");
						callback("0");
					}
					else
					{
						if((gamegod.buyBoxType == 2))
						{
							payIndex = GameGod.getBuyItemTag("7000");
							callback("0");
						}
						else
						{
							if((gamegod.buyBoxType == 3))
							{
								payIndex = GameGod.getBuyItemTag("15000");
								callback("0");
							}
							else
							{
								if((gamegod.buyBoxType == 5))
								{
									payIndex = GameGod.getBuyItemTag("15000");
									callback("0");
								}
								else
								{
									if((gamegod.buyBoxType == 12) || (gamegod.buyBoxType == 103))
									{
										payIndex = GameGod.getBuyItemTag("bloodMoney");
										callback("0");
									}
									else
									{
										if((gamegod.buyBoxType == 101))
										{
											payIndex = GameGod.getBuyItemTag("coinDoubler");
											callback("0");
										}
										else
										{
											if((gamegod.buyBoxType == 102))
											{
												payIndex = GameGod.getBuyItemTag("goldDigger");
												callback("0");
											}
											else
											{
												if((gamegod.buyBoxType == 104))
												{
													payIndex = GameGod.getBuyItemTag("menage");
													callback("0");
												}
												else
												{
													if((gamegod.buyBoxType == 105))
													{
														payIndex = GameGod.getBuyItemTag("airdropParadise");
														callback("0");
													}
													else
													{
														if((gamegod.buyBoxType == 106))
														{
															payIndex = GameGod.getBuyItemTag("rent6car");
															callback("0");
														}
														else
														{
															if((gamegod.buyBoxType == 107))
															{
																payIndex = GameGod.getBuyItemTag("chickhammer");
																callback("0");
															}
															else
															{
																if((gamegod.buyBoxType == 108))
																{
																	payIndex = GameGod.getBuyItemTag("doubleJump");
																	callback("0");
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The name argument is only logged. The justBuy path matches onClick(1), while the other path
	/// ignores buyBoxType and uses the current buy item's tag.
	/// </summary>
	public virtual void  onClick( string name  )
	{
		Debug.Log(RuntimeServices.op_Addition("BuyOp onClick string",name));
		if(((bool)gamegod.justBuy))
		{
			Debug.Log("GameGod justBuy");
			gamegod.setThisShopItem(gamegod.getBuyItemString());
			gamegod.ShoppingBehavior();
			if(dlg != null)
			{
				dlg.hide();
			}
			if(gamegod.buyType > 8 && gamegod.buyType < 15)
			{
				gamegod.boxResult = gamegod.buyType - 9;
			}
			if(gamegod.buyType < 15)
			{
				gamegod.UnpauseGame();
			}
			if(gamegod.buyType >= 15 && gamegod.buyType <= 21)
			{
			}
		}
		else
		{
			Debug.Log("else");
			payIndex = GameGod.getBuyItemTag(gamegod.getBuyItemString());
			callback("0");
		}
	}
	
	
	
	public virtual void  Main()
	{
	}
}
