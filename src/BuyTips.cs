/*
 * Shows short-lived purchase tips for shop items in a fixed pool of slots. trigger claims the
 * first free slot and fills in its icon, price and name, but only when that item type is not
 * already on screen, its trigger is armed and the item is not yet bought; Update frees each slot
 * once its time runs out. The slot arrays (btips, btipMs, btipCosts, names, isUsed, timeCounts,
 * timeRecords, typeUsing) are indexed by slot, while typeUsed and needTrigers are indexed by item
 * type 0-5, so each group must share one length.
 */
using UnityEngine;

[System.Serializable]
public class BuyTips : MonoBehaviour {
	//    0-doubleJump
	//    1-spaceship3
	//    2-cologne
	//    3-menage
	// --------------------------
	//    4-2chance
	//    5-chicks4life
	public Material[] itemIcons;
	public MeshRenderer[] btipMs;
	public GameObject[] btips;
	public TextMesh[] btipCosts;
	public float[] timeCounts;
	public float[] timeRecords;
	public string[] names;
	public bool[] isUsed;
	public bool[] typeUsed;
	public int[] typeUsing;
	public bool[] needTrigers;
	private GameGod gamegod;
	void Start ()
	{
		if(!gamegod)
			gamegod = GameGod.instance;
	}
	/// <summary>
	/// Arms a type so trigger may show it; trigger itself never re-arms or disarms it.
	/// </summary>
	public void clearTrigger(int _type)
	{
		needTrigers[_type] = true;
	}
	public void maskTrigger(int _type)
	{
		needTrigers[_type] = false;
	}
	public string getName(int i)
	{
		if(i<0 || i>=isUsed.Length)
			return string.Empty;
		if(isUsed[i])
			return names[i];
		else
			return string.Empty;
	}
	/// <summary>
	/// Returns 0 for an out-of-range slot, -1 for a free slot, and the shown type plus one
	/// otherwise, so type 0 reads as 1.
	/// </summary>
	public int getType(int i)
	{
		if(i<0 || i>=isUsed.Length)
			return 0;
		if(isUsed[i])
			return typeUsing[i]+1;
		else
			return -1;
	}
	public void trigger(string name,int _type)
	{
		int id = getAccessID();
		if(id==-1)
			return;
		if(typeUsed[_type])
			return;
		if(!needTrigers[_type])
			return;
		if(!checkType(_type))
			return;
		
		btipMs[id].sharedMaterial = itemIcons[_type];
		btips[id].SetActiveRecursively(true);
		
		// In-app items get a yuan sign before the price string from GameGod.
		if(checkInApp(_type))
			btipCosts[id].text = "￥"+getItemPrice(_type);
		else
			btipCosts[id].text = getItemPrice(_type);
		
		names[id] = name;
		isUsed[id] = true;
		timeCounts[id] = Time.realtimeSinceStartup;
		// Lifetime in seconds, measured against realtimeSinceStartup so it keeps running when
		// timeScale is zero.
		timeRecords[id] = 5f;
		typeUsed[_type] = true;
		typeUsing[id] = _type;
	}
	public bool checkType(int type)
	{
		string item = null;
		switch(type)
		{
		case 0:
			item = "doubleJump";
			break;
		case 1:
			item = "spaceShip3";
			break;
		case 2:
			item = "cologne";
			break;
		case 3:
			item = "menage";
			break;
		case 4:
			item = "2chance";
			break;
		case 5:
			item = "chicks4life";
			break;
		}
		
		if(!gamegod)
			gamegod = GameGod.instance;
		
		// setThisShopItem selects the item that the following GameGod query reads, so it must come
		// first.
		gamegod.setThisShopItem(item);
		return !gamegod.isShopItemBought();//在GAMEGOD中是相反的，购买为true
	}
	
	public string getItemPrice(int type)
	{
		string item = null;
		switch(type)
		{
		case 0:
			item = "doubleJump";
			break;
		case 1:
			item = "spaceShip3";
			break;
		case 2:
			item = "cologne";
			break;
		case 3:
			item = "menage";
			break;
		case 4:
			item = "2chance";
			break;
		case 5:
			item = "chicks4life";
			break;
		}
		
		if(!gamegod)
			gamegod = GameGod.instance;
		
		gamegod.setThisShopItem(item);
		return gamegod.getItemPrice();
	}
	
	public bool checkInApp(int type)
	{
		string item = null;
		switch(type)
		{
		case 0:
			item = "doubleJump";
			break;
		case 1:
			item = "spaceShip3";
			break;
		case 2:
			item = "cologne";
			break;
		case 3:
			item = "menage";
			break;
		case 4:
			item = "2chance";
			break;
		case 5:
			item = "chicks4life";
			break;
		}
		
		if(!gamegod)
			gamegod = GameGod.instance;
		
		gamegod.setThisShopItem(item);
		return gamegod.isShopItemInAPP();
	}
	
	void Update()
	{
		int i = 0;
		int t = 0;
		for(i=0;i<isUsed.Length;i++)
		{
			if(!isUsed[i])
				continue;
			// Remaining seconds are truncated toward zero: after 4.2 s, 5 - 4.2 = 0.8 becomes 0
			// and the tip hides, so a tip stays up a little over four seconds.
			t = (int)(timeRecords[i]-(Time.realtimeSinceStartup-timeCounts[i]));
			if(t<=0)
			{
				isUsed[i] = false;
				btips[i].SetActiveRecursively(false);
				// Lets trigger show this item type again.
				typeUsed[typeUsing[i]] = false;
			}
			
		}
	}
	public int getAccessID()
	{
		int i = 0;
		for(i=0;i<isUsed.Length;i++)
			if(!isUsed[i])
				return i;
		return -1;
	}
	public bool isUsing(int i)
	{
		if(i<0 || i>=isUsed.Length)
			return false;
		return isUsed[i];
	}
}
