/*
 * Opens the beginner-guide shop offers by type and keeps track of which guide is active. 1000 in
 * xType means no guide. trigger shows an item for types 0 to 3, while types 5 to 7 go through
 * showGuide, which opens a buy panel that Update closes after 5 seconds of real time. unTrigger
 * clears the active type only when it matches.
 */
using UnityEngine;

public class XszyMgr : MonoBehaviour
{
	public ShopItemSimple xszy_scty;
	public ShopItemSimple xszy_xq;
	public ShopItemSimple xszy_buy_ufo;
	public ShopItemSimple xszy_buy_xq;
	public ShopItemSimple xszy_buy_scty;
	
	public ShopItemSimple xszy_car;
	public ClickEventNode carBtn;
	
	public ConfirmBuyDlgSH xszy_sh;
	
	private float TimeCount;
	
	public BzdjMgr xszy_bzdj;
	
	public Checkbox checkbox;
	
	public bool showingGuide = false;
	public int xType = 1000;
	
	public int showGuideType = 1000;
	
	public TextMesh rentCarDesc;
	
	private GameGod ggod;
	
	public virtual void  trigger (int type)
	{
		// Sets both type fields before dispatching; types 4 to 7 then reset xType so that
		// isInGuide is false.
		Debug.Log("新手引导 : " + type);
		xType = type;
		if (!showingGuide) showGuideType = type; // an offer on screen keeps its type until Update hides it
		if (ggod == null) {
			ggod = GameGod.instance;
		}
		if (type == 0) {
			xszy_scty.SetShopItemInfo();
			xszy_scty.gameObject.SetActiveRecursively(true);
			ggod.StartForceGuide();
			return;
		}
		else if (type == 1) {
			xszy_xq.SetShopItemInfo();
			xszy_xq.gameObject.SetActiveRecursively(true);
			
			ggod.StartForceGuide();
			return;
		}		
		else if (type == 2) {
			xszy_sh.showQR();			
			return;
		}		
		else if (type == 3) {
			// Disables the car button and enables the ClickEventNode on the guide's car item, so
			// only the guide item responds.
			carBtn.myEnable = false;
			
			ReadConfig readConfig  = ReadConfig.Instance;
			// The label text joins the config strings for the keys "Use" and "SpaceRentCar".
			string str = readConfig.Content("Use") + readConfig.Content("SpaceRentCar");						
			rentCarDesc.text = str;
			(xszy_car.GetComponent(typeof(ClickEventNode)) as ClickEventNode).myEnable = true;
			
			xszy_car.gameObject.SetActiveRecursively(true);
		
			ggod.StartForceGuide();
			return;
		}	
		else if (type == 4) {
			xType = 1000;
			Debug.Log("该版本不弹《快速补充道具》界面");
			return;
		}	
		else if (type == 5) {
			showGuide(showGuideType);
			xType = 1000;
			return;
		}			
		else if (type == 6) {
			showGuide(showGuideType);
			xType = 1000;
			return;
		}			
		else if (type == 7) {
			showGuide(showGuideType);
			xType = 1000;
			return;
		}
	}
	
	public virtual void  Update ()
	{
		if (!showingGuide) {
			return;
		}
		// Uses real time so the 5-second timeout holds even when game time is scaled.
		if ((Time.realtimeSinceStartup - TimeCount) > 5) {
			hideGuide(showGuideType);
		}
	}
	
	public virtual void  showGuide (int type)
	{
		// Only one panel at a time, and never while the level-clear screen is up.
		if (showingGuide || ggod.isShowLevelClear) {
			return;
		}
		switch (type) {
		// 血钱
		case 5:
			Debug.Log("新手引导--打开血钱界面");
			xszy_buy_xq.SetShopItemInfo();
			xszy_buy_xq.gameObject.SetActiveRecursively(true);
			break;
		// 双重跳跃
		case 6:
			Debug.Log("新手引导--打开双重跳跃界面");
			break;
		// UFO
		case 7:
			Debug.Log("新手引导--打开UFO界面");
			xszy_buy_ufo.SetShopItemInfo();
			xszy_buy_ufo.gameObject.SetActiveRecursively(true);
			break;
		}
		
		showingGuide = true;
		TimeCount = Time.realtimeSinceStartup;
	}
	
	public virtual void  hideGuide (int type)
	{
		if (!showingGuide) {
			return;
		}
		switch (type) {
		// 血钱
		case 5:
			xszy_buy_xq.gameObject.SetActiveRecursively(false);
			break;
		// 双重跳跃
		case 6:
			xszy_buy_scty.gameObject.SetActiveRecursively(false);
			break;
		// UFO
		case 7:
			xszy_buy_ufo.gameObject.SetActiveRecursively(false);
			break;
		}
		
		TimeCount = 0;
		showingGuide = false;
	}
	
	public virtual void  unTrigger (int type)
	{
		// A guide type that is not the active one is ignored.
		if (xType != type) {
			return;
		}
		
		xType = 1000;
	}
	
	public virtual bool  isInGuide ()
	{
		return !(xType == 1000);
	}
	
	
	public virtual int  getType ()
	{
		return xType;
	}
}
