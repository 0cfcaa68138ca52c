/*
 * Looks up shop item data by key. The items, names, dscrs, titleMats and mats arrays are parallel
 * and indexed together, so they must have the same length and order in the inspector.
 * SetShopItemInfo fills a ShopItemSimple from the matching row, taking the price from GetItemPrice
 * and the payment type from IsItemBuyByMoneny, which asks GameGod.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class GoodsList : MonoBehaviour
{
	public string[] items;

	public string[] names;

	public string[] dscrs;

	public string[] prices;

	public Material[] mats;

	public Material[] titleMats;

	private GameGod ggod; //= null;

	public virtual void Start()
	{
		if (ggod == null)
		{
			ggod = GameGod.instance;
		}
	}

	/// <summary>
	/// An unknown key clears the text and materials but leaves Item and buyByMoney as they were.
	/// </summary>
	public virtual void SetShopItemInfo(ShopItemSimple info, string item)
	{
		if (ggod == null)
		{
			ggod = GameGod.instance;
		}
		int count = items.Length;
		for (int i = 0; i < count; i++)
		{
			if (items[i] == item)
			{
				// locker uses the 3upgrades key for price and payment, while its name, description
				// and materials still come from the locker row.
				if (item == "locker")
				{
					item = "3upgrades";
				}
				info.Item = item;
				info.Tname = names[i];
				info.Tprice = GetItemPrice(item);
				info.Tdscr = dscrs[i];
				info.TitleMat = titleMats[i];
				info.mat = mats[i];
				info.buyByMoney = IsItemBuyByMoneny(item);
				return;
			}
		}
		info.Tname = string.Empty;
		info.Tprice = string.Empty;
		info.Tdscr = string.Empty;
		info.mat = null;
		info.TitleMat = null;
	}

	/// <summary>
	/// Prices are returned as display strings, and any key not listed gets "1".
	/// </summary>
	public virtual string GetItemPrice(string item)
	{
		switch (item)
		{
			case "bloodMoney":
			{
				return "8";
			}
			case "goldDigger":
			{
				return "12";
			}
			case "2chance":
			{
				return "15";
			}
			case "coinDoubler":
			{
				return "15";
			}
			case "spaceShip3":
			{
				return "15";
			}
			case "rent6car":
			{
				return "10";
			}
			case "menage":
			{
				return "10";
			}
			case "3upgrades":
			case "locker":
			{
				return "18";
			}
			case "3hearts":
			{
				return "10";
			}
			case "doubleJump":
			{
				return "6";
			}
			case "xslb":
			case "xslbbig":
			{
				return "10";
			}
			default:
			{
				return "1";
			}
		}
	}

	/// <summary>
	/// xslb and xslbbig always count as bought with money. For any other key, the item is first set
	/// on GameGod and GameGod is then asked, so this call order is required.
	/// </summary>
	public virtual bool IsItemBuyByMoneny(string item)
	{
		if (item == "xslb" || item == "xslbbig")
		{
			return true;
		}
		ggod.setThisShopItem(item);
		return ggod.isShopItemInAPP();
	}

	/// <summary>
	/// Picks from titleMats by fixed positions that do not depend on the items array. Keys not
	/// listed return null.
	/// </summary>
	public virtual Material GetTitleIcon(string item)
	{
		switch (item)
		{
			case "bloodMoney":
			{
				return titleMats[0];
			}
			case "goldDigger":
			{
				return titleMats[1];
			}
			case "2chance":
			{
				return titleMats[2];
			}
			case "coinDoubler":
			{
				return titleMats[3];
			}
			case "spaceShip3":
			{
				return titleMats[4];
			}
			case "rent6car":
			{
				return titleMats[6];
			}
			case "menage":
			{
				return titleMats[8];
			}
			case "3upgrades":
			case "locker":
			{
				return titleMats[10];
			}
			case "3hearts":
			{
				return titleMats[11];
			}
			case "doubleJump":
			{
				return titleMats[7];
			}
			default:
			{
				return null;
			}
		}
	}

	public virtual void Main()
	{
	}
}
