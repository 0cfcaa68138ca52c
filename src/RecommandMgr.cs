/*
 * Shows two recommendation panels (0 and 1), each advertising a random shop product that hasn't
 * been bought. Per panel, arrays with the same index describe one product: products, hasBuy, rMs
 * materials, type, byteType, productName and price. Start fills hasBuy and publishes the static
 * instance. randRcmds picks the products, and ToBuy passes the pick to GameGod and BuyDlg.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class RecommandMgr : MonoBehaviour
{
	public MeshRenderer rcmdMs0;

	public MeshRenderer rcmdMs1;

	public Material[] rMs0;

	public Material[] rMs1;

	public string[] products0;

	public string[] productName0;

	public string[] productPrice0;

	public string[] productPrice1;

	public int[] type0;

	public bool[] hasBuy0;

	public string[] products1;

	public string[] productName1;

	public int[] type1;

	public bool[] hasBuy1;

	private GameGod gamegod;

	private bool needShow0;

	private bool needShow1;

	private int result0;

	private int result1;

	public BuyDlg buydlg;

	public int rcmdMsType;

	public int[] byteType0;

	public int[] byteType1;

	[NonSerialized]
	public static RecommandMgr instance;

	public virtual void Start()
	{
		RecommandMgr.instance = this;
		if (this.gamegod == null)
		{
			this.gamegod = GameGod.instance;
		}
		int index = 0;
		while (index < this.products0.Length)
		{
			// setThisShopItem must run before isShopItemBought, which reports on the item just
			// set. Each hasBuy array must be at least as long as its products array.
			this.gamegod.setThisShopItem(this.products0[index]);
			this.hasBuy0[index] = this.gamegod.isShopItemBought();
			if (!this.hasBuy0[index])
			{
				this.needShow0 = true;
			}
			index++;
		}
		index = 0;
		while (index < this.products1.Length)
		{
			this.gamegod.setThisShopItem(this.products1[index]);
			this.hasBuy1[index] = this.gamegod.isShopItemBought();
			if (!this.hasBuy1[index])
			{
				this.needShow1 = true;
			}
			index++;
		}
	}

	public virtual RecommandMgr getInstance()
	{
		return this;
	}

	public virtual void randRcmds()
	{
		// needShow is set only when some product is unbought, so the random retry has an entry to
		// land on. It starts at index 0 and keeps redrawing while the current index is bought.
		if (this.needShow0)
		{
			int index = 0;
			while (this.hasBuy0[index])
			{
				index = UnityEngine.Random.Range(0, this.hasBuy0.Length);
			}
			this.rcmdMs0.sharedMaterial = this.rMs0[index];
			this.result0 = index;
		}
		if (this.needShow1)
		{
			int index = 0;
			while (this.hasBuy1[index])
			{
				index = UnityEngine.Random.Range(0, this.hasBuy1.Length);
			}
			this.rcmdMs1.sharedMaterial = this.rMs1[index];
			this.result1 = index;
		}
	}

	public virtual void ToBuy(int type)
	{
		if (type == 0)
		{
			// Panel 0 sets rcmdMsType 1 and panel 1 sets it to 2. hide() uses this to know which
			// panel to deactivate.
			this.gamegod.buyType = this.byteType0[this.result0];
			this.rcmdMsType = 1;
			this.gamegod.buyBoxType = this.type0[this.result0];
			UnityEngine.Debug.Log("RecommandMgr-------------ToBuy==gamegod.buyType--" + this.gamegod.buyType);
			UnityEngine.Debug.Log("RecommandMgr-------------ToBuy==productName0[result0]--" + this.productName0[this.result0]);
			this.buydlg.show(this.productName0[this.result0], this.type0[this.result0], this.productPrice0[this.result0]);
		}

		if (type == 1)
		{
			this.rcmdMsType = 2;
			this.gamegod.buyType = this.byteType1[this.result1];
			this.gamegod.buyBoxType = this.type1[this.result1];
			UnityEngine.Debug.Log("RecommandMgr-------------ToBuy==gamegod.buyType--" + this.gamegod.buyType);
			UnityEngine.Debug.Log("RecommandMgr-------------ToBuy==productName1[result1]--" + this.productName1[this.result1]);
			this.buydlg.show(this.productName1[this.result1], this.type1[this.result1], this.productPrice1[this.result1]);
		}
	}

	public virtual void hide()
	{
		// Hides only the panel last used by ToBuy and resets the type to 0. The second check can't
		// also fire, because the first resets the type.
		if (this.rcmdMsType == 1)
		{
			this.rcmdMsType = 0;
			this.rcmdMs0.gameObject.SetActiveRecursively(false);
		}

		if (this.rcmdMsType == 2)
		{
			this.rcmdMsType = 0;
			this.rcmdMs1.gameObject.SetActiveRecursively(false);
		}
	}

	public virtual void Main()
	{
	}
}
