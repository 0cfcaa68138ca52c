/*
 * Shows the powers chosen for a level in three slots. Start fills the title from config and hides
 * the whole object. showPowerInfo shows it again, masks slots 0 to 2, then unmasks each slot whose
 * item flag is stored as 1.
 */
using UnityEngine;


[System.Serializable]
public class SkillSlot : MonoBehaviour
{

	//This is an object attached with choosen items during each level
	
	public string[] items; //Name of item for each slot
	
	public GameObject[] ssMask;
	
	public ShopItemSimple[] sis;
	
	private GameGod ggod;
	
	void Start()
	{
		TextMesh theText = (TextMesh)transform.Find("Title").GetComponent(typeof(TextMesh));
		theText.text = ReadConfig.Instance.Content("ActivatedPower");
		//Set all sisetm to false
		gameObject.SetActiveRecursively(false);
	}
	
	public void showPowerInfo()
	{
		gameObject.SetActiveRecursively(true);
		if ( ggod == null ) ggod = GameGod.instance;
		
		// Indices 0 to 2 are fixed, so items, sis and ssMask each need at least three entries.
		decActive(0,items[0],true);
		decActive(1,items[1],true);
		decActive(2,items[2],true);
		
		int xx = 0;
		int max = items.Length;
		int schemaFound=0;
		
		int upgrades3 = EncryptedPlayerPrefs.GetInt("3upgrades");
		
		bool[] schemaActive = new bool[max];
		bool[] itemBought = new bool[max];
		
		for ( xx = 0; xx < max; xx ++ ) {
			if ( EncryptedPlayerPrefs.GetInt(items[xx]+"_Flag") == 1) {
				schemaFound ++;
				schemaActive[xx] = true;
			}
			else {
				schemaActive[xx] = false;
			}
			ggod.setThisShopItem(items[xx]);
			itemBought[xx] = ggod.isShopItemBought();
		}
		
		for ( xx = 0; xx < max; xx ++ ) {
			// Active items are shown unmasked but with their click disabled.
			if ( schemaActive[xx] ) setActive(xx, items[xx],false);
		}
		
		// Runs after the flag loop, so unless the stored 3upgrades value is 1, slot 2 shows the
		// clickable locker even if its own item was active.
		if (upgrades3!=1) setActive(2, "locker",true);
	}
	
	/// <summary>
	/// Unmasks a slot and shows its item; enable decides whether the slot's click node responds.
	/// </summary>
	public void setActive(int slotId, string item, bool enable)
	{
		sis[slotId].gameObject.SetActiveRecursively(true);
		sis[slotId].SetShopItemInfo(item);
		ssMask[slotId].SetActiveRecursively(false);
		
		ClickEventNode ce = (ClickEventNode)sis[slotId].GetComponent(typeof(ClickEventNode));
		if ( ce != null) ce.myEnable = enable;
	}
	
	public void decActive(int slotId, string item, bool enable)
	{
		sis[slotId].SetShopItemInfo(item);
		ssMask[slotId].SetActiveRecursively(true);
		
		ClickEventNode ce = (ClickEventNode)sis[slotId].GetComponent(typeof(ClickEventNode));
		if ( ce != null) ce.myEnable = enable;
	}
	
	public void hide()
	{
	}
	
	public void show()
	{
	}
}
