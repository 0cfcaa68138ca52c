/*
 * Turns the start of a single-finger touch into menu actions. Each frame Update tests whether one
 * touch has just begun and whether GameGod allows node clicks. If both hold, it asks the nodes in
 * nodeList in order whether the point hits them, and the first non-empty type string starts the
 * Handle coroutine. Handle usually plays the node's press animation, waits half a second of real
 * time, then calls the matching dialog, shop item or guide object. While a guide runs, many cases
 * stop early unless the guide type fits the case, and several share GameGod's enterStoreClicked
 * and buttonNodeClicked flags.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class MenuCamarer : MonoBehaviour
 {
 	/// <summary>
 	/// Scanned in array order on each touch, so when several nodes report a hit the earliest entry
 	/// wins; null entries are skipped.
 	/// </summary>
 	public ClickEventNode[] nodeList;
	public ConfirmBuyDlg  confirm;
	public BzdjMgr bzdjMgr; //开始办证大酬宾
	public ConfirmBuyDlgTip confirmTip;
	public ConfirmBuyDlgSY confirmsy;
	public ConfirmBuyDlgSH confirmsh;
	public XszyMgr xszy;  //新手指引
	public BzdjMgr xszy_bzdj; 
	public Checkbox checkbox; //不再提示设置框
	public CheckboxHXHB  checkboxHXHB; 
	private GameGod ggod;
	private GobalData gdata;
	//---------------------------------------------------------------
	public ClickEventNode carBtn;
	public ClickEventNode carBtnSY;
 	void  Start (){
		ggod = GameGod.instance;          
		gdata = GobalData.Instance;
		// The trial car button starts disabled; the rentCarForGuide case disables it again and
		// enables carBtn once the guided rental is done.
		carBtnSY.myEnable = false;
 	}
 	//-------------------------------------------------------------------
 	void  Update (){
 		Vector2 touchPos = new Vector2();
 		// Reset every frame, so caught is true only in the frame where a node accepted the touch.
 		ggod.caught = false;
 		bool begin = false;
 		// Only exactly one finger counts, and only in its Began phase, so held, moved or
 		// multi-finger touches never reach a node.
 		if (Input.touchCount == 1) {    
            Touch touch = Input.GetTouch(0);  
            touchPos = new Vector2(touch.position.x,touch.position.y);
            if (touch.phase == TouchPhase.Began) begin = true;
        }  
 		if(begin && GameGod.instance.GetClickNodeEnable()){
			int n = nodeList.Length;
			for(int i = 0; i < n; i++){
				ClickEventNode node = nodeList[i];
				if (node == null) continue;
				string type = node.onClick(touchPos);   
				// An empty string means the node did not take the touch; any other value picks a
				// case in Handle.
				if(type != string.Empty){
					ggod.caught = true;
					StartCoroutine( Handle(type,node));
					break;
				}
			}
		}
 	}
 	//-------------------------------------------------------------------
    IEnumerator Handle(string type,ClickEventNode node)
	{ 	
		Debug.Log("MenuCamarer-----------Handle==type--"+type);
		Debug.Log("MenuCamarer-----------Handle==node--"+node);
		// Guide state is read once before any wait, so a change during the half-second delay does
		// not alter which branch runs.
		bool isGuiding = xszy.isInGuide();
		int xType = xszy.getType();
        switch (type){               
            case "YES":
		  		node.gameObject.animation.Play(); 
		  		float time = Time.realtimeSinceStartup;
		  		// Uses realtimeSinceStartup instead of WaitForSeconds so the delay still ends when
		  		// Time.timeScale is zero, such as while the game is paused.
		  		while (Time.realtimeSinceStartup - time < 0.5f)
		  		    yield return null;
				confirm.onYes();
                break;
			case "NO":
				node.gameObject.animation.Play(); 
		  		float time1 = Time.realtimeSinceStartup;
		  		while (Time.realtimeSinceStartup - time1 < 0.5f)
		  		    yield return null;
				confirm.onNo();
				break;
			case "BuyTipsNo":
				node.gameObject.animation.Play(); 
		  		float time2 = Time.realtimeSinceStartup;
		  		while (Time.realtimeSinceStartup - time2 < 0.5f)
		  		    yield return null;
				confirmTip.onNo();
				break;
			case "BuyTipsYes":
				node.gameObject.animation.Play(); 
		  		float time3 = Time.realtimeSinceStartup;
		  		while (Time.realtimeSinceStartup - time3 < 0.5f)
		  		    yield return null;
				confirmTip.onYes();
				break;
			case "SHIYONG":
				node.gameObject.animation.Play(); 
		  		float time4 = Time.realtimeSinceStartup;
		  		while (Time.realtimeSinceStartup - time4 < 0.5f)
		  		    yield return null;
				confirmsy.onYes();
				break;
			case "shdj":
				node.gameObject.animation.Play(); 
		  		float time5 = Time.realtimeSinceStartup;
		  		while (Time.realtimeSinceStartup - time5 < 0.5f)
		  		    yield return null;
				confirmsh.onYes();				
				break;
			case "Back":
				if(isGuiding)
					yield break;
                break;
			case "scty":
				// During a guide, scty runs only when the guide type is 0; xq needs 1,
				// rentCarForGuide 3, and the promotItem and close cases 4, matching the index each
				// passes to ToBuySy and unTrigger.
				if(isGuiding && xType != 0)
					yield break;
				ShopItemSimple sis = (ShopItemSimple)(node.GetComponent(typeof(ShopItemSimple)));
				sis.Play();
		  		float time6 = Time.realtimeSinceStartup;
		  		while (Time.realtimeSinceStartup - time6 < 0.5f)
		  		    yield return null;
		  		sis.ToBuySy(0);
		  		(sis).gameObject.SetActiveRecursively(false);
		  		xszy.unTrigger(0);
		  		ggod.EndForceGuide();
				break;
			case "xq":
				if(isGuiding && xType != 1)
					yield break;
				ShopItemSimple sis1 = (ShopItemSimple)(node.GetComponent(typeof(ShopItemSimple)));
				sis1.Play();
		  		float time7 = Time.realtimeSinceStartup;
		  		while (Time.realtimeSinceStartup - time7 < 0.5f)
		  		    yield return null;
		  		sis1.ToBuySy(1);
		  		(sis1).gameObject.SetActiveRecursively(false);
		  		xszy.unTrigger(1);
		  		ggod.EndForceGuide();
				break;
			case "rentCarForGuide":
		  		// A pending enterStoreClicked is consumed by this touch, which then does nothing;
		  		// the next touch on the node goes through.
		  		if(GameGod.instance.enterStoreClicked){
		  			GameGod.instance.enterStoreClicked = false;
		  			yield break;
		  		}
		  		// Set before the guide check and cleared only after the WaitForSeconds at the end
		  		// of this case.
		  		GameGod.instance.buttonNodeClicked = true;
		  		if(isGuiding && xType != 3)
					yield break;
				ShopItemSimple shopItem2 = (ShopItemSimple)(node.GetComponent(typeof(ShopItemSimple)));
				shopItem2.Play();
		  		float time8 = Time.realtimeSinceStartup;
		  		while (Time.realtimeSinceStartup - time8 < 0.5f)
		  		    yield return null;
		  		shopItem2.ToBuySy(3);  
		  		(shopItem2).gameObject.SetActiveRecursively(false);
		  		xszy.unTrigger(3);
		  		ggod.EndForceGuide();
		  		carBtnSY.myEnable = false;
		  		carBtn.myEnable = true;
				// Unlike the press delay, this wait uses scaled time.
				yield return new WaitForSeconds(0.5f);
		 		GameGod.instance.buttonNodeClicked = false;
				break;
			case "rentCar":		
				Debug.Log("MenuCamarer-----------Handle-------rentCar===");
		  		if(GameGod.instance.enterStoreClicked){
		  			Debug.Log("enterStoreClicked");
		  			GameGod.instance.enterStoreClicked = false;
		  			yield break;
		  		}
		  		GameGod.instance.buttonNodeClicked = true; 
		  		// Unlike the other guided cases, rentCar stops for any guide type.
		  		if(isGuiding){
		  			Debug.Log("isGuiding");
					yield break;
		  		}
				RCShow rc = (RCShow)(node.GetComponent(typeof(RCShow)));
				rc.Play();
		  		float time9 = Time.realtimeSinceStartup;
		  		while (Time.realtimeSinceStartup - time9 < 0.5f)
		  		    yield return null;
				if(ggod.rcBtn != null){
					ggod.rcBtn.hideGuide();
					ggod.rcBtn.show();
				} 
				// Three outcomes: if the player is not using a car and useRentCar succeeds, the
				// button is refreshed and the coroutine ends; if useRentCar fails, the node's
				// ShopItemSimple starts a purchase; if a car is already in use, only the delayed
				// flag reset runs.
				if(!ggod.player1.isPlayer1UseCar()){
					Debug.Log("玩家没有使用车");
					if(ggod.player1.useRentCar()){
						Debug.Log("玩家有车");
						ggod.UpdateRentCarBtn();
						yield break;
					}
					else
					{
						Debug.Log("玩家要买车");
						ShopItemSimple shopItem = (ShopItemSimple)(node.GetComponent(typeof(ShopItemSimple)));
						shopItem.Play();
				  		float time0 = Time.realtimeSinceStartup;
				  		while (Time.realtimeSinceStartup - time0 < 0.5f)
				  		    yield return null;
						shopItem.ToBuy();
					}
				}
				else{
					Debug.Log("玩家在使用车");
				}
				yield return new WaitForSeconds(0.5f);
				GameGod.instance.buttonNodeClicked = false;
				break;
			// Five type strings share one handler that opens the node's ShopItemSimple purchase,
			// guarded by the same store flag and guide check as rentCar.
			case "newTips":
			case "ATips":
			case "SS0":
			case "SS1":
			case "SS2":
		  		if(GameGod.instance.enterStoreClicked){
		  			GameGod.instance.enterStoreClicked = false;
		  			yield break;
		  		}
				GameGod.instance.buttonNodeClicked = true;
				if(isGuiding)
					yield break;
				ShopItemSimple sis2 = (ShopItemSimple)(node.GetComponent(typeof(ShopItemSimple)));
				sis2.Play();
				float time11 = Time.realtimeSinceStartup;
				while (Time.realtimeSinceStartup - time11 < 0.5f)
				    yield return null;
				sis2.ToBuy();
				
				yield return new WaitForSeconds(0.5f);
				GameGod.instance.buttonNodeClicked = false;
				break;			
			//---------------------------------------------
			case "promotItem1":
			case "promotItem2":
			case "promotItem3":
			case "promotItem4":
				if(isGuiding && xType != 4)
					yield break;
				// The node must carry a BzdjItem component; its Irefrence picks the entry bzdjMgr
				// shows.
				BzdjItem bzdj =  (BzdjItem)(node.GetComponent(typeof(BzdjItem)));
				Debug.Log("MenuCamarer-------Handle---------bzdj=="+bzdj);
				bzdj.Play();
		  		float time12 = Time.realtimeSinceStartup;
		  		while (Time.realtimeSinceStartup - time12 < 0.5f)
		  		    yield return null;
				Debug.Log("MenuCamarer-------Handle---------promotItem1=="+bzdj.Irefrence);
                bzdjMgr.showBuyMsg(bzdj.Irefrence, true, true);
				xszy.unTrigger(4);
				break;
			case "close":
				if(isGuiding && xType != 4)
					yield break;
				node.gameObject.animation.Play();    
		  		float time13 = Time.realtimeSinceStartup;
		  		while (Time.realtimeSinceStartup - time13 < 0.5f)
		  		    yield return null;
				xszy_bzdj.hide();
				xszy.unTrigger(4);
				break;
			//---------------------
			//-----checkbox----------gamecheckbox
			case "gamecheckbox":
				// Toggles isNotShowBCDJ: the checkbox is shown when the flag becomes true and
				// hidden when it becomes false.
				if(ggod.isNotShowBCDJ){
					checkbox.hide();
					ggod.isNotShowBCDJ = false;
				}
				else{
					checkbox.show();
					ggod.isNotShowBCDJ = true;
				}
				break;
			case "HXHBcheckbox":
				// isNotShowType picks which of three flags the shared checkboxHXHB toggles; each
				// else-if binds to the outer type test because each inner if already has its own
				// else, and any other type value changes nothing.
				if(ggod.isNotShowType == 1)
					if(ggod.isNotShowHXHB){
						checkboxHXHB.hide();
						ggod.isNotShowHXHB = false;
					}
					else{
						checkboxHXHB.show();
						ggod.isNotShowHXHB = true;
					}
				else if(ggod.isNotShowType == 2)
					if(ggod.isNotShowZYYB){
						checkboxHXHB.hide();
						ggod.isNotShowZYYB = false;
					}
					else{
						checkboxHXHB.show();
						ggod.isNotShowZYYB = true;
					}
				else if(ggod.isNotShowType == 3)
					if(ggod.isNotShowTJZ){
						checkboxHXHB.hide();
						ggod.isNotShowTJZ = false;
					}
					else{
						checkboxHXHB.show();
						ggod.isNotShowTJZ = true;
					}
				break;
			//----新年礼包确认页面------
			case "FestivalYes":
				// Unpausing before the wait is fine because the delay runs on real time.
				ggod.UnpauseGame();
				node.gameObject.animation.Play();
		  		float time16 = Time.realtimeSinceStartup;
		  		while (Time.realtimeSinceStartup - time16 < 0.5f)
		  		    yield return null;
		  		FestivalGift festivalGiftYes = (FestivalGift)(node.GetComponent(typeof(FestivalGift)));
		  		festivalGiftYes.Pay();
				break;
			case "FestivalNo":
				ggod.UnpauseGame();
				node.gameObject.animation.Play();
		  		float time15 = Time.realtimeSinceStartup;
		  		while (Time.realtimeSinceStartup - time15 < 0.5f)
		  		    yield return null;
		  		FestivalGift festivalGiftNo = (FestivalGift)(node.GetComponent(typeof(FestivalGift)));
		  		festivalGiftNo.CloseView();
				break;
			case "FestivalConfirm":
				node.gameObject.animation.Play();
		  		float time14 = Time.realtimeSinceStartup;
		  		while (Time.realtimeSinceStartup - time14 < 0.5f)
		  		    yield return null;
				// The node must carry an XSYHlibaoDlg; after onClick(0) the rent car button is
				// refreshed.
				XSYHlibaoDlg festivalGiftConfirm = (XSYHlibaoDlg)(node.GetComponent(typeof(XSYHlibaoDlg)));
		  		festivalGiftConfirm.onClick(0);
				ggod.UpdateRentCarBtn();		
				break;
			
        }
	}
  	//-------------------------------------------------------------------
 	void  Main (){}
 	//-------------------------------------------------------------------
 }
 //-------------------------------------------------------------------
