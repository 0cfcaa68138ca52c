/*
 * Shows a purchase confirmation dialog and works out the price of the item that the shared GameGod
 * singleton says is being bought. show(name) first calls caluteMoney, which resets GameGod's
 * buyBoxType, buyPrice and justBuy and then rewrites them, sometimes with buyType too. show reads
 * those fields only after that call, fills textName and textWarning from them, activates the
 * dialog hierarchy and sets isBuying. hide clears isBuying. For some coin-priced items,
 * caluteMoney deducts coins from the saved MyMoney balance or the player's in-game coins as soon
 * as show runs.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class BuyDlg : MonoBehaviour
{
	public TextMesh textName;
	public TextMesh textWarning;
	/// <summary>
	/// Both show overloads fetch this lazily from GameGod.instance. caluteMoney uses it without
	/// fetching, so it relies on show having run first.
	/// </summary>
	private GameGod gamegod;
	public Material[] itemIcons;
	public MeshRenderer[] btipMs;
	
	/// <summary>
	/// The name argument is only displayed and logged. The item being priced always comes from
	/// gamegod.getBuyItemString().
	/// </summary>
	public virtual void  show( string name  )
	{
		float zuixiao = 0.5f;
		Debug.Log("Show BuyDlg");
		if((gamegod == null))
		{
			gamegod = GameGod.instance;
		}
		string itemString = gamegod.getBuyItemString();
		// This call must come before the reads below, because it resets justBuy, buyBoxType and
		// buyPrice and then sets them for this item.
		int realPrice = caluteMoney(itemString);
		Debug.Log("BuyDlg----------------show==name=="+name);
		Debug.Log("BuyDlg----------------show==realPrice=="+realPrice);
		Debug.Log("BuyDlg----------------show==gamegod.justBuy=="+gamegod.justBuy);
		Debug.Log("BuyDlg----------------show==gamegod.buyType=="+gamegod.buyType);
		// justBuy is true only when caluteMoney found the player could afford the item with coins,
		// and "cst_cz" always takes this branch. The switch keeps buyType 10 to 14, which
		// caluteMoney sets for chickhammer, cologne, blade, mines and car. Every other value
		// becomes 8; for example, a stale buyType of 3 left from an earlier purchase becomes 8.
		if(((bool)gamegod.justBuy) || (itemString == "cst_cz"))
		{
			Debug.Log("BuyDlg : JustBuy | cst_cz 1");
			gamegod.buyPrice = realPrice;
			gamegod.buyName = itemString;
			switch(gamegod.buyType)
			{
			case 10:
			case 14:
			case 11:
			case 13:
			case 12:
			{
				break;
			}
			default:
			{
				gamegod.buyType = 8;
				break;
			}
			}
			textName.text = "立即领取"+name+"?";
			gameObject.SetActiveRecursively(true);
			textWarning.active = false;
		}
		else
		{
			if((bool)gamegod.justBuy || (itemString == "cst_cz"))
			{
				Debug.Log("BuyDlg : JustBuy | cst_cz 2");
				textName.text = "立即领取"+name+"?";
				gameObject.SetActiveRecursively(true);
				textWarning.active = false;
			}
			else
			{
				Debug.Log("BuyDlg : else");
				// caluteMoney sets this to 0 for plain in-app items, 3 for a coin shortfall, 4 for
				// exit, and 5 to 14 for specific items. A value with no case, such as 14 from
				// chicks4life, leaves the texts untouched and does not activate the dialog, but
				// isBuying is still set below.
				int buyBoxType = gamegod.buyBoxType;
				switch(buyBoxType)
				{
				case 0:
				{
					textName.text = "立即领取"+name+"?";
					gamegod.buyPrice = realPrice;
					gameObject.SetActiveRecursively(true);
					textWarning.active = false;
					break;
				}
				case 1:
				{
					textName.text = "一叠钱"+"?";
					textWarning.text = "购买后获得3000金币";
					gameObject.SetActiveRecursively(true);
					break;
				}
				case 2:
				{
					textWarning.text = "购买后获得7000金币";
					textName.text = "一箱钱"+"?";
					gameObject.SetActiveRecursively(true);
					break;
				}
				// This is the shortfall offer. caluteMoney has already switched the current shop
				// item to "15000" and set buyName and buyPrice for that pack.
				case 3:
				{
					textWarning.text = string.Empty;
					textName.text = "领取金币大礼包立获15000金币";
					// The cast truncates 0.5 to 0. TextMesh treats a fontSize of 0 as the font's
					// default size.
					textName.fontSize = (int)zuixiao;
					gameObject.SetActiveRecursively(true);
					break;
				}
				// Used for the exit prompt. The warning line is cleared and hidden, so only the
				// question shows.
				case 4:
				{
					textName.text = "是否退出游戏？";
					textWarning.text = string.Empty;
					textWarning.active = false;
					gameObject.SetActiveRecursively(true);
					break;
				}
				case 5:
				{
					textName.text = "解锁技能槽"+"?";
					textWarning.text = "可以激活3种属性技能";
					gameObject.SetActiveRecursively(true);
					break;
				}
				case 6:
				{
					textName.text = "血钱"+"?";
					textWarning.text = "每杀死一个坏蛋都会奖励100金币";
					gameObject.SetActiveRecursively(true);
					break;
				}
				case 7:
				{
					textName.text = "双重跳跃"+"?";
					textWarning.text = "可在空中实现双重跳跃";
					gameObject.SetActiveRecursively(true);
					break;
				}
				case 8:
				{
					textName.text = "额外3次生命"+"?";
					textWarning.text = "游戏开局将拥有额外3次生命";
					gameObject.SetActiveRecursively(true);
					break;
				}
				case 9:
				{
					textName.text = "淘金者"+"?";
					textWarning.text = "每救一个妹子都会奖励150金币";
					gameObject.SetActiveRecursively(true);
					break;
				}
				case 10:
				{
					textName.text = "绝不松手"+"?";
					textWarning.text = "绝不松手";
					gameObject.SetActiveRecursively(true);
					break;
				}
				case 11:
				{
					textName.text = "双倍金额奖励"+"?";
					textWarning.text = "捡起的金币双倍计算";
					gameObject.SetActiveRecursively(true);
					break;
				}
				case 12:
				{
					textName.text = "俄国之星"+"?";
					textWarning.text = "购买了此飞船后在飞船场景有几率出现不怕敌人飞船撞击";
					gameObject.SetActiveRecursively(true);
					break;
				}
				case 13:
				{
					textName.text = "左拥右抱"+"?";
					textWarning.text = "可同时背负两个妹子";
					gameObject.SetActiveRecursively(true);
					break;
				}
				}
			}
		}
		// Set on every path, including the one where no case matched and the dialog stayed
		// inactive.
		gamegod.isBuying = true;
	}
	
	/// <summary>
	/// Unlike the other overload, this one does not call caluteMoney, so justBuy, buyType and
	/// buyBoxType keep whatever values they had before. buyName becomes the display name itself,
	/// and buyPrice is parsed from the price string.
	/// </summary>
	public virtual void  show( string name,   int buyBoxType,   string price  )
	{
		if((gamegod == null))
		{
			gamegod = GameGod.instance;
		}
		textName.text = "立即领取"+name+"?";
		gameObject.SetActiveRecursively(true);
		gamegod.buyName = name;
		gamegod.buyPrice = UnityBuiltins.parseInt(price);
		gamegod.isBuying = true;
		textWarning.active = false;
	}
	
	public virtual void  hide()
	{
		gameObject.SetActiveRecursively(false);
		// The Unity object bool check lets hide run before any show has fetched the GameGod
		// reference.
		if(((bool)gamegod))
		{
			gamegod.isBuying = false;
		}
	}
	
	/// <summary>
	/// The three resets at the top stop a previous purchase's box type or justBuy flag from
	/// carrying over. Items with a fixed price return at once. "exit" returns 2 but leaves buyPrice
	/// at 0.
	/// </summary>
	public virtual int caluteMoney( string item  )
	{
		gamegod.buyBoxType = 0;
		gamegod.buyPrice = 0;
		gamegod.justBuy = false;
		Debug.Log(RuntimeServices.op_Addition("BuyDlg---------------caluteMoney==item==",item));
		if((item == "cst_cz"))
		{
			gamegod.buyPrice = 20;
			return gamegod.buyPrice;
		}
		if((item == "cst_car"))
		{
			gamegod.buyPrice = 2;
			return gamegod.buyPrice;
		}
		if((item == "jinengcao"))
		{
			gamegod.buyPrice = 2;
			gamegod.buyBoxType = 5;
			return gamegod.buyPrice;
		}
		if((item == "exit"))
		{
			gamegod.buyBoxType = 4;
			return 2;
		}
		if((item == "bloodMoney"))
		{
			gamegod.buyBoxType = 6;
			gamegod.buyPrice = 8;
			return gamegod.buyPrice;
		}
		if((item == "doubleJump"))
		{
			gamegod.buyBoxType = 7;
			gamegod.buyPrice = 4;
			return gamegod.buyPrice;
		}
		if((item == "threelifeextra"))
		{
			gamegod.buyBoxType = 8;
			gamegod.buyPrice = 10;
			return gamegod.buyPrice;
		}
		if((item == "goldDigger"))
		{
			gamegod.buyBoxType = 9;
			gamegod.buyPrice = 10;
			return gamegod.buyPrice;
		}
		if((item == "2chance"))
		{
			gamegod.buyBoxType = 10;
			gamegod.buyPrice = 15;
			return gamegod.buyPrice;
		}
		if((item == "coinDoubler"))
		{
			gamegod.buyBoxType = 11;
			gamegod.buyPrice = 15;
			return gamegod.buyPrice;
		}
		if((item == "e"))
		{
			gamegod.buyBoxType = 12;
			gamegod.buyPrice = 15;
			return gamegod.buyPrice;
		}
		if((item == "menage"))
		{
			gamegod.buyBoxType = 13;
			gamegod.buyPrice = 10;
			return gamegod.buyPrice;
		}
		if((item == "chicks4life"))
		{
			gamegod.buyBoxType = 14;
			gamegod.buyPrice = 5;
			return gamegod.buyPrice;
		}
		// These two items cost 2000 and 10500 coins, paid from the saved MyMoney balance and the
		// in-game coinsN together. Only these two deduct coins here, before the dialog is even
		// shown; justBuy then makes BuyOP finish the purchase.
		if((item == "chickhammer") || (item == "car"))
		{
			int money = EncryptedPlayerPrefs.GetInt("MyMoney");
			if((item == "chickhammer"))
			{
				gamegod.buyType = 10;
			}
			else
			{
				gamegod.buyType = 14;
			}
			if((item == "chickhammer"))
			{
				if(((money + gamegod.player1.coinsN) >= 2000) || (gamegod.player1.coinsN >= 2000) || (money >= 2000))
				{
					gamegod.buyPrice = UnityBuiltins.parseInt(gamegod.getItemPrice());
					gamegod.justBuy = true;
					// Payment order: the saved balance pays in full if it can, otherwise in-game
					// coins pay in full if they can. Failing both, all in-game coins are used and
					// the rest comes from the saved balance.
					if((money >= 2000))
					{
						EncryptedPlayerPrefs.SetInt("MyMoney",money - 2000);
					}
					else
					{
						if((gamegod.player1.coinsN >= 2000))
						{
							gamegod.player1.coinsN -= 2000;
							gamegod.player1.UpdateCoinsGUI();
						}
						else
						{
							if(((money + gamegod.player1.coinsN) >= 2000))
							{
								// Example: with money 1500 and coinsN 800, money drops by 2000 -
								// 800 = 1200, leaving 300 saved and 0 in-game coins.
								money -= 2000 - gamegod.player1.coinsN;
								gamegod.player1.coinsN = 0;
								gamegod.player1.UpdateCoinsGUI();
								EncryptedPlayerPrefs.SetInt("MyMoney",money);
							}
						}
					}
					return gamegod.buyPrice;
				}
				else
				{
					// When coins fall short, the current shop item is switched to the "15000" coin
					// pack. buyBoxType 3 makes show present that pack instead of the item.
					gamegod.setThisShopItem("15000");
					gamegod.buyPrice = UnityBuiltins.parseInt(gamegod.getItemPrice());
					gamegod.buyBoxType = 3;
					gamegod.buyName = "一麻袋的钱";
					return gamegod.buyPrice;
				}
			}
			if((item == "car"))
			{
				if(((money + gamegod.player1.coinsN) >= 10500) || (gamegod.player1.coinsN >= 10500) || (money >= 10500))
				{
					gamegod.buyPrice = UnityBuiltins.parseInt(gamegod.getItemPrice());
					gamegod.justBuy = true;
					if((money >= 10500))
					{
						EncryptedPlayerPrefs.SetInt("MyMoney",money - 10500);
					}
					else
					{
						if((gamegod.player1.coinsN >= 10500))
						{
							gamegod.player1.coinsN -= 10500;
							gamegod.player1.UpdateCoinsGUI();
						}
						else
						{
							if(((money + gamegod.player1.coinsN) >= 10500))
							{
								money -= 10500 - gamegod.player1.coinsN;
								gamegod.player1.coinsN = 0;
								gamegod.player1.UpdateCoinsGUI();
								EncryptedPlayerPrefs.SetInt("MyMoney",money);
							}
						}
					}
					return gamegod.buyPrice;
				}
				else
				{
					gamegod.setThisShopItem("15000");
					gamegod.buyPrice = UnityBuiltins.parseInt(gamegod.getItemPrice());
					gamegod.buyBoxType = 3;
					gamegod.buyName = "一麻袋的钱";
					return gamegod.buyPrice;
				}
			}
		}
		// This must come before isShopItemInAPP and getItemPrice, since both read the current shop
		// item.
		gamegod.setThisShopItem(item);
		if(gamegod.isShopItemInAPP())
		{
			// In-app items return with buyBoxType 0 and justBuy false, so show takes its case 0
			// and BuyOP routes the click to a payment tag.
			gamegod.buyPrice = UnityBuiltins.parseInt(gamegod.getItemPrice());
			return gamegod.buyPrice;
		}
		else
		{
			// These buyType values survive show's switch, and BuyOP later maps them to boxResult.
			if((item == "cologne"))
			{
				gamegod.buyType = 11;
			}
			if((item == "mines"))
			{
				gamegod.buyType = 13;
			}
			if((item == "blade"))
			{
				gamegod.buyType = 12;
			}
			int gap = gamegod.gapMoney();
			Debug.Log(RuntimeServices.op_Addition("BuyDlg----------------caluteMoney==gap==",gap));
			// A gap of 0 or more marks the item as affordable. From -1 down to -100000, the coin
			// pack is offered instead; for example, a gap of -5000 gives box type 3. A gap below
			// -100000 returns 0 with buyBoxType 0.
			if(gap >= 0)
			{
				gamegod.buyPrice = UnityBuiltins.parseInt(gamegod.getItemPrice());
				gamegod.justBuy = true;
				return gamegod.buyPrice;
			}
			else
			{
				if(gap >= -100000)
				{
					gamegod.setThisShopItem("15000");
					gamegod.buyPrice = UnityBuiltins.parseInt(gamegod.getItemPrice());
					gamegod.buyBoxType = 3;
					gamegod.buyName = "一麻袋的钱";
					return gamegod.buyPrice;
				}
				else
				{
					gamegod.buyPrice = 0;
					return 0;
				}
			}
		}
	}
	public virtual void  Main()
	{
	}
}
