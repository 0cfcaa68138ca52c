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
		int num = 0;
		num = 0;
		while (num < this.products0.Length)
		{
			this.gamegod.setThisShopItem(this.products0[num]);
			bool flag;
			bool result = flag = this.gamegod.isShopItemBought();
			this.hasBuy0[num] = flag;
			if (!this.hasBuy0[num])
			{
				this.needShow0 = true;
			}
			num++;
		}
		num = 0;
		while (num < this.products1.Length)
		{
			this.gamegod.setThisShopItem(this.products1[num]);
			bool flag;
			bool result2 = flag = this.gamegod.isShopItemBought();
			this.hasBuy1[num] = flag;
			if (!this.hasBuy1[num])
			{
				this.needShow1 = true;
			}
			num++;
		}
	}

	public virtual RecommandMgr getInstance()
	{
		return this;
	}

	public virtual void randRcmds()
	{
		if (this.needShow0)
		{
			int num = 0;
			while (this.hasBuy0[num])
			{
				num = UnityEngine.Random.Range(0, this.hasBuy0.Length);
			}
			this.rcmdMs0.sharedMaterial = this.rMs0[num];
			this.result0 = num;
		}
		if (this.needShow1)
		{
			int num2 = 0;
			while (this.hasBuy1[num2])
			{
				num2 = UnityEngine.Random.Range(0, this.hasBuy1.Length);
			}
			this.rcmdMs1.sharedMaterial = this.rMs1[num2];
			this.result1 = num2;
		}
	}

	public virtual void ToBuy(int type)
	{
		if (type == 0)
		{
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
